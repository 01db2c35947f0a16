/*
 * Reveals an x-ray view through a sprite mask while the tool is dragged, and raises OnSuccess once
 * the tool has hovered over a target for hoverTime seconds. Starting a drag tweens the mask open
 * to maskUseRect, and the drag's tween-over callback snaps it shut. Hovering starts a blinking
 * backdrop, a one-shot timer and a short lock sound. Hovering out cancels the blink and the timer,
 * so the hold must be unbroken. When the timer fires, dragging is disabled and a one-second
 * wind-down returns the tool before success is raised.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class WardRoomXRayTool : CollisionTriggerTool {
    public SpriteMask mask;
    public SpriteRenderer xrayBack;
    public Rect maskUseRect; 
    [Header("sound")]
    public AudioClip lockSound;

    protected override void Start() {
        base.Start();
        mask.maskSize = Rect.zero;

        // Whenever the drag reports that its tween is over, any opening animation stops and the
        // mask collapses, so the x-ray view disappears.
        drag.OnTweenOverAction += (drag) =>
        {
            if (maskTweenWidth != null) maskTweenWidth.Kill();
            if (maskTweenHeight != null) maskTweenHeight.Kill();
            if (maskTweenX != null) maskTweenX.Kill();
            if (maskTweenY != null) maskTweenY.Kill();
            mask.maskSize = Rect.zero;
        };
    }

    protected override void OnDragToolBegin(UGUIDrag drag, UnityEngine.EventSystems.PointerEventData eventData) {
        base.OnDragToolBegin(drag, eventData);

        // Killing the old tweens first keeps two sets of tweens from writing the mask rect at the
        // same time.
        if (maskTweenWidth != null) maskTweenWidth.Kill();
        if (maskTweenHeight != null) maskTweenHeight.Kill();
        if (maskTweenX != null) maskTweenX.Kill();
        if (maskTweenY != null) maskTweenY.Kill();

        maskTweenWidth = DOTween.To(() =>
        {
            return mask.maskSize.width;
        }, v =>
        {
            mask.maskSize.width = v;
        }, maskUseRect.width, 0.2f);
        maskTweenHeight = DOTween.To(() =>
        {
            return mask.maskSize.height;
        }, v =>
        {
            mask.maskSize.height = v;
        }, maskUseRect.height, 0.2f);
        maskTweenX = DOTween.To(() =>
        {
            return mask.maskSize.x;
        }, v =>
        {
            mask.maskSize.x = v;
        }, maskUseRect.x, 0.2f);
        maskTweenY = DOTween.To(() =>
        {
            return mask.maskSize.y;
        }, v =>
        {
            mask.maskSize.y = v;
        }, maskUseRect.y, 0.2f);

        m_timeCount = null;
    }

    protected override void OnDragToolEnd(UGUIDrag drag, UnityEngine.EventSystems.PointerEventData eventData) {
        // Stopping the timer before the base handler runs means that releasing the tool early
        // never leads to success.
        if (m_timeCount != null) {
            StopCoroutine(m_timeCount);
            m_timeCount = null;
        }
        base.OnDragToolEnd(drag, eventData);
    }

    #region 进度
    public event System.Action OnSuccess;
    public float hoverTime = 2f;
    Tween bkTween;
    string m_lockSoundId = string.Empty;

    Tween maskTweenWidth, maskTweenHeight, maskTweenX, maskTweenY;
    Coroutine m_timeCount;
    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        if (hoverObjs != null && hoverObjs.Length > 0)
        {
            // Hover is reported repeatedly, and the null checks make sure only one blink tween and
            // one timer run per hover.
            if (bkTween == null)
                bkTween = xrayBack.DOColor(Color.green, 0.5f).SetLoops(-1, LoopType.Yoyo);
            if (m_timeCount == null)
                m_timeCount = StartCoroutine(TimeCount());
            playLockSound();
        }
        base.OnToolHover(hoverObjs);
    }

    protected override void OnToolHoverOut()
    {
        if (bkTween != null)
        {
            bkTween.Kill();
            bkTween = null;
        }
        if (m_timeCount != null)
        {
            StopCoroutine(m_timeCount);
            m_timeCount = null;
        }
        xrayBack.color = Color.black;
        base.OnToolHoverOut();
    }

    IEnumerator TimeCount()
    {
        // With the default 2 s, success is raised about 3 s after the hover begins: 2 s here plus
        // the two 0.5 s waits in DelaySuccess.
        yield return new WaitForSeconds(hoverTime);
        drag.enabled = false;
        StartCoroutine(DelaySuccess());
    }

    #endregion

    IEnumerator DelaySuccess()
    {
        if (bkTween != null)
        {
            bkTween.Kill();
            bkTween = null;
        }

        if (dragingToolSound && !string.IsNullOrEmpty(m_dragingToolSoundId)) AudioManager.Instance.StopMusicByGUID(m_dragingToolSoundId);
        removeIndicators();
        yield return new WaitForSeconds(0.5f);
        xrayBack.color = Color.black;
        drag.BackPosition();
        yield return new WaitForSeconds(0.5f);
        if (OnSuccess != null) OnSuccess.Invoke();
    }

    void playLockSound()
    {
        // The id also works as a busy flag. While it is set, further hover calls start no new lock
        // sound, and clearLockSound clears it 0.5 s later.
        if (string.IsNullOrEmpty(m_lockSoundId) && lockSound != null)
        {
            m_lockSoundId = AudioManager.Instance.PlayMusic(lockSound,1, true);
            StartCoroutine(clearLockSound());
        }
    }

    IEnumerator clearLockSound()
    {
        yield return new WaitForSeconds(0.5f);
        if (!m_lockSoundId.Equals(string.Empty))
        {
            AudioManager.Instance.StopMusicByGUID(m_lockSoundId);
            m_lockSoundId = string.Empty;
        }
    }

}
