/*
 * Slides this panel on local X between its placed (shown) position and a hidden one, with a swing
 * sound each time, and can switch its child tools off for a while. Awake hides the panel at once,
 * so PopTools must run before the panel is seen. SetBlock(false) remembers which tools it switched
 * off, so that SetBlock(true) turns only those back on.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ToolsPlate : MonoBehaviour
{

    public event Action OnPopTools;

    public float hideOffsetX = -3f;
    public float tweenTime = 1f;

    private float m_showX;
    private float m_hideX;
    private List<BaseTool> m_blockedTools = new List<BaseTool>();

    void Awake()
    {
        m_showX = transform.localPosition.x;
        // With hideOffsetX at -3, a panel placed at x 2 hides at x -1.
        m_hideX = m_showX + hideOffsetX;

        Vector3 pos = transform.localPosition;
        pos.x = m_hideX;
        transform.localPosition = pos;
    }

    public void PopTools(float delay = 0)
    {
        // Killing the running move first lets a pop cut off an unfinished hide, and the other way
        // round.
        transform.DOKill();
        transform.DOLocalMoveX(m_showX, tweenTime).SetEase(Ease.OutBack).SetDelay(delay).OnComplete(() =>
        {
            if (OnPopTools != null)
            {
                OnPopTools();
            }
        });

        AudioManager.Instance.PlaySoundEffect(SoundConfig.Sound_RopeSwing, 1, delay);
    }

    public void HideTools(float delay = 0)
    {
        transform.DOKill();
        transform.DOLocalMoveX(m_hideX, tweenTime).SetEase(Ease.InBack).SetDelay(delay);

        AudioManager.Instance.PlaySoundEffect(SoundConfig.Sound_RopeSwing, 1, delay);
    }

    //false: 其他交互进行中, 道具不可用; true: 恢复被挡住的道具
    public void SetBlock(bool enable)
    {
        if (enable)
        {
            foreach (BaseTool tool in m_blockedTools)
            {
                if (tool != null)
                {
                    tool.canUse = true;
                }
            }
            m_blockedTools.Clear();
        }
        else
        {
            foreach (BaseTool tool in GetComponentsInChildren<BaseTool>())
            {
                if (tool.canUse)
                {
                    tool.canUse = false;
                    // Tools that are already unusable are not recorded, so unblocking leaves them
                    // off.
                    m_blockedTools.Add(tool);
                }
            }
        }
    }
}
