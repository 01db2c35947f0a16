/*
 * Pop-up in which each bar is dragged onto a target, turned into chocolate by an animation and
 * returned. Handlers and the finger hint are attached in Init, which runs on OnShowEnd, after the
 * show. While one bar runs its sequence every bar is locked. When the count of finished bars
 * reaches bars.Length, OnSuccess is attached to OnCloseEnd and the view hides after a delay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Spine.Unity;
using Spine;
using AnimationState = Spine.AnimationState;
using EventType = Spine.EventType;

public class ChocolateView : PopView {
    public GameObject btnClose;
    public CollisionEnterTool[] bars;
    public Transform target;
    public Animator barAni;
    public Sprite chocolateBar;

    public event Action OnSuccess;

    /// <summary>
    /// Bars finished so far, compared against bars.Length.
    /// </summary>
    int m_finishedNum;

    FingerTips m_finger;

    protected override void Start () {
        base.Start();

        m_finishedNum = 0;
        barAni.gameObject.SetActive(false);
        OnShowEnd += Init;
    }

    void Init () {
        EventTriggerListener.Get(btnClose).OnDown += (go, eventData)=>{
            hide();
        };

        for (int i = 0; i < bars.Length; i++) {
            bars[i].OnDragStart += OnBarDrag;
            bars[i].OnEnterZone += OnBarEnterZone;
            bars[i].OnFinished += OnToolFinished;
        }

        m_finger = FingerTips.Create(content);
        m_finger.showTips(bars[0].transform.position, target.position, 1, -1);
    }

    void OnBarDrag () {
        if (m_finger != null) {
            Destroy(m_finger.gameObject);
            m_finger = null;
        }
    }

    /// <summary>
    /// Every bar stays locked until OnToolFinished re-enables them, so only one sequence runs at a
    /// time.
    /// </summary>
    void OnBarEnterZone (CollisionEnterTool tool, Collider2D col) {
        for (int i = 0; i < bars.Length; i++) {
            bars[i].drag.enabled = false;
        }

        StartCoroutine(DoEnterZone(tool, col));
    }

    IEnumerator DoEnterZone (CollisionEnterTool tool, Collider2D col) {

        if (m_finger) {
            Destroy(m_finger.gameObject);
            m_finger = null;
        }

        // Move and rotation both take 0.3 s; only the rotation is awaited because they end
        // together.
        tool.transform.DOMove(target.position, .3f);
        yield return tool.transform.DOLocalRotateQuaternion(target.localRotation, .3f).WaitForCompletion();

        // The bar is hidden and given the chocolate sprite while the pouring animation plays over
        // it.
        tool.tool_default_Image.color = new Color(1, 1, 1, 0);
        tool.tool_default_Image.sprite = chocolateBar;

        barAni.gameObject.SetActive(true);
        barAni.Play("animation");
        // The two pour sounds play at 1.3 s and 2.0 s, and the animation is hidden at 6.2 s.
        yield return new WaitForSeconds(1.3f);
        AudioManager.Instance.PlaySoundEffect("Lv5/PouringCaramel");
        yield return new WaitForSeconds(.7f);
        AudioManager.Instance.PlaySoundEffect("Lv5/PouringCaramel");
        yield return new WaitForSeconds(4.2f);
        barAni.gameObject.SetActive(false);
        tool.tool_default_Image.color = Color.white;

        // finishTool is called only after the bar has tweened back to its position.
        tool.drag.OnTweenOverAction += (drag)=>{
            tool.finishTool();
        };
        tool.drag.BackPosition();
    }

    void OnToolFinished (BaseTool tool) {

        for (int i = 0; i < bars.Length; i++) {
            bars[i].drag.enabled = true;
        }
        AudioManager.Instance.PlaySoundEffect("UI/Click");
        // A finished bar no longer takes raycasts, so it cannot be picked up again.
        tool.tool_default_Image.raycastTarget = false;
        if (++m_finishedNum >= bars.Length) {
            // OnSuccess is tied to the end of closing, so listeners run after the 2 s delay and
            // the hide.
            OnCloseEnd += OnSuccess;
            StartCoroutine(DelayClose());
        }
    }

    IEnumerator DelayClose (float time = 2) {
        yield return new WaitForSeconds(time);
        hide();
    }

    /// <summary>
    /// Also destroys any finger hint still showing.
    /// </summary>
    public override void hide () {
        base.hide();
        if (m_finger != null) {
            Destroy(m_finger.gameObject);
        }
    }

}
