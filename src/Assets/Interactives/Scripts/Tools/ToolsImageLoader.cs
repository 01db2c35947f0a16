/*
 * Controls a select button that is hidden in Awake. showSelectBtn pops it in by scaling it from
 * zero to its original scale over 0.3 s with a sound. A click hides it again, plays a click sound
 * and raises OnSelectItem.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class ToolsImageLoader : MonoBehaviour
{
    public GameObject selectBtn;

    public event Action OnSelectItem;

    private Vector3 m_selectBtnScale;

    void Awake()
    {
        // The scale is cached before hiding, so each pop-in returns to the button's authored size;
        // selectBtn must be assigned in the inspector.
        m_selectBtnScale = selectBtn.transform.localScale;
        selectBtn.SetActive(false);
        EventTriggerListener.Get(selectBtn).OnClick += OnSelectBtnClick;
    }

    public void showSelectBtn()
    {
        // While the button is visible, repeated calls do not restart the pop animation or replay
        // the sound.
        if (selectBtn.activeSelf)
        {
            return;
        }

        selectBtn.SetActive(true);
        selectBtn.transform.localScale = Vector3.zero;
        selectBtn.transform.DOScale(m_selectBtnScale, 0.3f).SetEase(Ease.OutBack);
        AudioManager.Instance.PlaySoundEffect(SoundConfig.Sound_Pop_Up_Open);
    }

    void OnSelectBtnClick(GameObject go, PointerEventData eventData)
    {
        // Killing the tween stops an unfinished pop-in before the button is hidden.
        selectBtn.transform.DOKill();
        selectBtn.SetActive(false);
        AudioManager.Instance.PlaySoundEffect(SoundConfig.Sound_ClickBtn);

        if (OnSelectItem != null)
        {
            OnSelectItem();
        }
    }
}
