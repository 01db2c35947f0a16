/*
 * A popup where the player fits a bone tool into place in three steps. Each paste event tweens the
 * tool to the next pose in m_posTip and m_rotTip, with a finger hint shown between steps; after
 * the last pose it waits half a second, hooks OnSuccess to the close event and hides. If the bone
 * is already connected, show puts the tool straight into the final pose and Init skips the paste
 * handling.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class BoneView : PopView
{
    public event Action OnSuccess;
    public CollisionClickTool boneTool;
    public GameObject btnClose;
    /// <summary>
    /// This and m_rotTip are both indexed by curTip and must keep the same length; the first two
    /// poses share a position and differ only in a rotation of -11.25 or 11.25 degrees about z.
    /// </summary>
    Vector3[] m_posTip = { new Vector3(37, -63), new Vector3(37, -63), new Vector3(38, -60) };
    Vector3[] m_rotTip = { new Vector3(0, 0, -11.25f), new Vector3(0, 0, 11.25f), new Vector3(0, 0, 0) };

    /// <summary>
    /// Index of the next pose; it reaches m_posTip.Length when the bone is done.
    /// </summary>
    int curTip;
    FingerTips m_finger;
    bool boneConnected;

    protected override void Start()
    {
        base.Start();

        curTip = 0;
        // Input is wired only after the show animation finishes, since Init runs from OnShowEnd.
        OnShowEnd += Init;
    }

    public void show(Vector3 startPos, bool boneConnected)
    {
        base.show(startPos);

        this.boneConnected = boneConnected;
        if (boneConnected)
        {
            // Disabling the tool stops further paste events for an already connected bone.
            boneTool.enabled = false;
            boneTool.transform.localPosition = m_posTip[m_posTip.Length - 1];
            boneTool.transform.localRotation = Quaternion.Euler(m_rotTip[m_rotTip.Length - 1]);
        }
    }

    void Init()
    {
        if (!boneConnected)
        {
            boneTool.OnPastered += OnBoneToolPastered;
            ShowFinger();
        }
        EventTriggerListener.Get(btnClose).OnDown += (go, eventData) =>
        {
            hide();
        };
    }

    void OnBoneToolPastered(CollisionClickTool tool)
    {
        // Ignores pastes that arrive after all three poses are reached.
        if (curTip >= m_posTip.Length)
            return;

        if (m_finger != null)
        {
            Destroy(m_finger.gameObject);
            m_finger = null;
        }
        // Disabled during the 0.3 second tween so a paste mid-motion can't skip a step; it is
        // enabled again only if poses remain.
        boneTool.enabled = false;

        boneTool.transform.DOLocalMove(m_posTip[curTip], 0.3f);
        boneTool.transform.DOLocalRotate(m_rotTip[curTip], 0.3f).OnComplete(() =>
        {
            if (++curTip == m_posTip.Length)
            {
                StartCoroutine(DoSuccess());
            }
            else
            {
                ShowFinger();
                boneTool.enabled = true;
            }
        });
    }

    void ShowFinger()
    {
        if (m_finger == null)
            m_finger = FingerTips.Create(boneTool.transform);
        m_finger.showScale(boneTool.transform.position, Vector3.one, Vector3.one * 0.7f, 0.3f);
    }

    IEnumerator DoSuccess()
    {
        yield return new WaitForSeconds(0.5f);
        // Attaching OnSuccess to the close event means subscribers run after the hide animation,
        // not before it.
        OnCloseEnd += OnSuccess;
        hide();
    }

    public override void hide()
    {
        // Removes the finger hint first so it doesn't stay on screen once the view is closed.
        if (m_finger != null)
        {
            Destroy(m_finger.gameObject);
            m_finger = null;
        }
        base.hide();
    }
}
