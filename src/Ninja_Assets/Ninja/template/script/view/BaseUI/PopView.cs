/*
 * Shows a panel by moving its content from a given point to a stored resting position while
 * scaling it up, and hides it by shrinking it to zero and then deactivating the object. show
 * stores the resting position on first use and activates the object. It then starts the tween at
 * once, or when the optional preloader calls back. m_isShow flips at the start of show and hide,
 * so a repeated call in the same state returns early. Each transition raises a start event, and an
 * end event when its scale tween completes.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class PopView : BaseLoad
{

    public PreLoadResourcesManager preload;
    public Transform content;
    private bool m_isShow;
    /// <summary>
    /// Null until the first show, which stores content's position here. Later shows reuse it
    /// because show overwrites content.position with the start point, and a hide that kills the
    /// move midway would otherwise leave content at a wrong target.
    /// </summary>
    private Vector3? m_endPosition;


    public float tweenTime = 0.5f;
    public Vector3 showStartScale = Vector3.zero;
    public Vector3 scaleTo = Vector3.one;
    public Vector3 hideStartScale = Vector3.one;

    [Header("sound")]
    public string openSoundPath = "UI/pop_up_open";
    public string closeSoundPath = "UI/pop_up_close";

    public event Action OnShow;
    public event Action OnShowEnd;
    public event Action OnClose;
    public event Action OnCloseEnd;

    public bool isShow {
        get {
            return m_isShow;
        }
    }


    /// <summary>
    /// An object that starts active counts as already shown, so the first hide works without a
    /// show.
    /// </summary>
    protected virtual void Start()
    {
        m_isShow = gameObject.activeSelf;
    }

    public virtual void show(Vector3 startPos) {

        if (m_isShow)
        {
            return;
        }
        m_isShow = true;

        if (content == null)
        {
            content = transform;
        }

        Vector3 startPosition = startPos;
        // Only x and y come from the caller; keeping content's own z stops the move from changing
        // depth.
        startPosition.z = content.position.z;
        var endPosition = m_endPosition ?? content.position;
        m_endPosition = endPosition;
        content.position = startPosition;
        content.localScale = showStartScale;
        gameObject.SetActive(true);
        
        // With a preloader, the panel is already active at showStartScale while loading, and the
        // events, tweens and sound wait for its callback.
        if (preload != null)
        {
            preload.StartPreLoad(()=> {
                onShow(startPos, endPosition);
            });
        }
        else {
            onShow(startPos, endPosition);
        }
    }

    void onShow(Vector3 startPos,Vector3 endPosition) {

        if (OnShow != null)
        {
            OnShow();
        }

        // DOKill without completing drops any running hide tween, so its deactivate callback
        // cannot fire after the panel is shown again.
        content.DOKill();
        content.DOMove(endPosition, tweenTime);
        // OnShowEnd waits on the scale tween; the move runs for the same tweenTime.
        content.DOScale(scaleTo, tweenTime).OnComplete(() => {
            if (OnShowEnd != null)
            {
                OnShowEnd();
            }
        });
        AudioManager.Instance.PlaySoundEffect(openSoundPath);
    }

    public virtual void hide()
    {

        if (!m_isShow)
        {
            return;
        }

        // Cleared before any tween starts, so show may run again during the hide animation.
        m_isShow = false;

        if (OnClose != null)
        {
            OnClose();
        }

        content.DOKill();

        // With the default scales and a scaleTo of one, this goes straight to the shrink. If
        // scaleTo were 1.2, the panel would first return to one in 0.2 s, then shrink over
        // tweenTime.
        if (content.localScale != hideStartScale)
        {
            content.DOScale(hideStartScale, 0.2f).OnComplete(() =>
            {
                content.DOScale(Vector3.zero, tweenTime).OnComplete(() =>
                {
                    gameObject.SetActive(false);

                    if (OnCloseEnd != null)
                    {
                        OnCloseEnd();
                    }

                });
            }
                );
        }
        else
        {
            content.DOScale(Vector3.zero, tweenTime).OnComplete(() =>
            {
                gameObject.SetActive(false);

                if (OnCloseEnd != null)
                {
                    OnCloseEnd();
                }

            });
        }



        AudioManager.Instance.PlaySoundEffect(closeSoundPath);
    }
}
