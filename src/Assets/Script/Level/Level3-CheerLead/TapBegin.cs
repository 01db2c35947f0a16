/*
 * Shows a pulsing prompt that waits for a click, raises OnTapBegin, then hides itself.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class TapBegin : MonoBehaviour
{
    public event Action OnTapBegin;

    public Transform content;

    void Start()
    {
        
    }
    public void showTap()
    {
        content.localScale = Vector3.one;
        gameObject.SetActive(true);
        // Killing old tweens before starting an endless 1 to 0.8 yoyo stops repeated showTap calls
        // from stacking pulses.
        content.DOKill();
        content.DOScale(Vector3.one * 0.8f, 0.5f).SetLoops(-1,LoopType.Yoyo);
        AudioManager.Instance.PlaySoundEffect("Lv3/areyouready");
    }

    public void OnClick()
    {
        OnTapBegin?.Invoke();
        AudioManager.Instance.PlaySoundEffect("UI/button36");
        gameObject.SetActive(false);
    }
}
