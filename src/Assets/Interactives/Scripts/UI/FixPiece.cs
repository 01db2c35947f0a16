/*
 * A draggable repair piece that grows while held and snaps into its own fixTarget. Hovering over
 * the enabled target disables that collider and runs a 0.9 s sequence: move onto the target (0.2
 * s), one full spin (0.5 s), then scale back (0.2 s). At the end it raises OnFixed and disables
 * the target.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using System;
using System.Collections;

public class FixPiece : CollisionTriggerTool
{
    public event Action<FixPiece> OnFixed;
    public Collider2D fixTarget;
    
    Vector3 initLocalPosition;
    public string fixSoundPath = string.Empty;

    protected override void Start()
    {
        base.Start();

        this.OnToolTweenOver += (obj) =>
        {
            // When the tool tweens back, for example after being dropped elsewhere, it returns to
            // its cached scale, undoing the 1.3x enlargement from the drag start.
            tool_default_Image.transform.localScale = m_cacheToolScale;
        };
    }

    protected override void OnDragToolBegin(UGUIDrag drag, PointerEventData eventData)
    {
        base.OnDragToolBegin(drag, eventData);
        
        tool_default_Image.transform.localScale = m_cacheToolScale * 1.3f;
    }

    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        foreach (Collider2D col in hoverObjs)
        {
            if (col != null && col.enabled && col == fixTarget)
            {
                Fix(col.transform.position);
                // The collider is disabled at once so further hover events do not start a second
                // Fix while the sequence runs.
                col.enabled = false;
                break;
            }
        }
    }

    void Fix(Vector3 position)
    {
        if (!string.IsNullOrEmpty(fixSoundPath))
        {
            AudioManager.Instance.PlaySoundEffect(fixSoundPath);
        }
        
        SetDragEnable(false);
        m_drag.enabled = false;
        
        Sequence sequence = DOTween.Sequence();
        sequence.Append(transform.DOMove(fixTarget.transform.position, 0.2f));
        // LocalAxisAdd spins a full 360 degrees relative to the current angle; the rotation is
        // then reset to identity to remove float drift.
        sequence.Append(transform.DOLocalRotate(new Vector3(0, 0, 360), 0.5f, RotateMode.LocalAxisAdd).OnComplete(() => {
            transform.localRotation = Quaternion.identity;
        }));
        sequence.Append(tool_default_Image.transform.DOScale(m_cacheToolScale, 0.2f).OnComplete(() => {
            if (OnFixed != null)
            {
                OnFixed(this);
            }
            fixTarget.enabled = false;
        }));
        sequence.Play();
    }

    IEnumerator FixAni()
    {
        yield return transform.DOLocalRotate(Vector3.zero, 0.5f, RotateMode.LocalAxisAdd).OnComplete(() => {
            transform.localRotation = Quaternion.identity;
        }).WaitForCompletion();
        
        if (OnFixed != null)
        {
            OnFixed(this);
        }
        fixTarget.enabled = false;
    }
}
