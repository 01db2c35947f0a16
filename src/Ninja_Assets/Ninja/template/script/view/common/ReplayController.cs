/*
 * Shows a replay button that pops in and accepts a single press. Presses count only after the
 * pop-in tween completes. Each press disables further presses until showReplayBtn is called again.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class ReplayController : MonoBehaviour
{

    public Transform replayBtn;

    public event Action OnClickReplay;

    private bool m_clickEnable;

    void Awake()
    {
        EventTriggerListener.Get(replayBtn.gameObject).OnDown += (go, eventData) =>
        {
            if (!m_clickEnable)
            {
                return;
            }
            // Cleared before OnClickReplay is raised, so a second quick tap cannot raise it again.
            m_clickEnable = false;

            AudioManager.Instance.PlaySoundEffect(SoundConfig.Sound_ClickBtn);
            if (OnClickReplay != null)
            {
                OnClickReplay();
            }
        };
    }

    public void showReplayBtn()
    {
        gameObject.SetActive(true);

        replayBtn.DOKill();
        replayBtn.localScale = Vector3.zero;
        replayBtn.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).OnComplete(() =>
        {
            m_clickEnable = true;
        });

        AudioManager.Instance.PlaySoundEffect(SoundConfig.Sound_Pop_Up_Open);
    }
}
