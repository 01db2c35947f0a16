/*
 * Runs a step-by-step bow-tie dressing popup. The player drags along each arrTip segment in order,
 * and each accepted drag cross-fades in the next tie_ sprite. After the last segment, a single tap
 * pops in the bead and the popup closes. curTip is the shared progress counter, which OnDrag and
 * AddBead advance through FinishTip. A FingerTips guide is created on demand to hint each step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BowTieView : PopView
{
    public Image bowTie;
    public Image bowTie1;
    public TipPos[] arrTip;
    public Image bead;
    public GameObject btnClose;
    public ParticleSystem tipPar;
    public Action OnSuccess;
    /// <summary>
    /// Index of the current step: it runs from 0 to arrTip.Length for the drags, then to
    /// arrTip.Length + 1 after the bead tap, which starts Success.
    /// </summary>
    private int curTip;
    /// <summary>
    /// Hint for the current step; it is created on demand and destroyed as soon as a drag is
    /// accepted.
    /// </summary>
    private FingerTips finger;

    private const string BasePath = "Level2/UI/BowTieView/tie_";

    [System.Serializable]
    public class TipPos
    {
        public Transform start;
        public Transform end;
    }

    protected override void Start()
    {
        base.Start();
        curTip = 0;
        bead.transform.localScale = Vector3.zero;
        EventTriggerListener.Get(btnClose).OnDown += delegate(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
        {
            hide();
        };
        EventTriggerListener.Get(bowTie.gameObject).OnDragging += OnDrag;
        OnShowEnd += delegate
        {
            if (finger == null)
            {
                finger = FingerTips.Create(content);
            }
            // Runs when the show animation ends, so the first hint appears only once the popup is
            // in place.
            finger.showTips(arrTip[curTip].start.position, arrTip[curTip].end.position, 1, -1);
        };
    }

    private void OnDrag(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (arrTip.Length <= curTip)
        {
            return;
        }

        // The expected direction comes from the world positions of the tip markers, while the drag
        // delta is in screen pixels; only the direction is compared, so the different scales do
        // not matter.
        Vector2 sTip = arrTip[curTip].end.position - arrTip[curTip].start.position;
        Vector2 move = eventData.position - eventData.pressPosition;
        // A drag counts when it points within 30 degrees of the expected direction; for a target
        // to the right, a drag up to 30 degrees above or below horizontal is accepted.
        if (Vector2.Dot(sTip, move) > 0 && Vector2.Angle(sTip, move) < 30)
        {
            if (finger != null)
            {
                Destroy(finger.gameObject);
                finger = null;
            }

            Image preI;
            Image curI;
            // The two images alternate: on even steps bowTie fades out and bowTie1 receives the
            // new sprite, on odd steps the reverse, so each step cross-fades from the previous
            // one.
            if (curTip % 2 == 0)
            {
                preI = bowTie;
                curI = bowTie1;
            }
            else
            {
                preI = bowTie1;
                curI = bowTie;
            }
            
            AudioManager.Instance.PlaySoundEffect("UI/shiny");
            // Dragging keeps firing while the pointer moves, so the listener is switched off until
            // the fade completes; this stops one gesture from advancing several steps.
            EventTriggerListener.Get(bowTie.gameObject).enabled = false;
            StartCoroutine(LoadSpriteAndReplace(BasePath + (curTip + 1) + ".png", curI, true, (t) =>
            {
                preI.DOFade(0, 0.3f);
                curI.DOFade(1, 0.3f).OnComplete(() =>
                {
                    EventTriggerListener.Get(bowTie.gameObject).enabled = true;
                    FinishTip();
                });
            }));
        }
    }

    private void AddBead(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        AudioManager.Instance.PlaySoundEffect("UI/Click");
        bead.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack).OnComplete(FinishTip);
        // Unsubscribing makes the bead a one-tap action.
        EventTriggerListener.Get(bowTie.gameObject).OnClick -= AddBead;
    }

    void FinishTip()
    {
        // Worked case with three tips: the drags move curTip to 1, 2 and 3. At 3 the drag handler
        // is swapped for the bead tap, and the tap moves it to 4, which starts Success.
        curTip++;
        if (curTip < arrTip.Length)
        {
            if (finger == null)
            {
                finger = FingerTips.Create(content);
            }
            finger.showTips(arrTip[curTip].start.position, arrTip[curTip].end.position, 1, -1);
        }
        else if (curTip == arrTip.Length)
        {
            EventTriggerListener.Get(bowTie.gameObject).OnDragging -= OnDrag;
            EventTriggerListener.Get(bowTie.gameObject).OnClick += AddBead;
            if (finger == null)
            {
                finger = FingerTips.Create(content);
            }
            finger.showScale(bead.transform.position, Vector3.one, Vector3.one * 0.7f, 0.5f);
        }
        else
        {
            StartCoroutine(Success());
        }

        tipPar.Play();
    }

    private IEnumerator Success()
    {
        yield return new WaitForSeconds(1f);
        // Subscribing here makes OnSuccess run only after the close animation started by this
        // hide.
        OnCloseEnd += OnSuccess;
        hide();
    }
}
