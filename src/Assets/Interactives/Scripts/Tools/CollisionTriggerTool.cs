/*
 * Tracks hovering during a drag in Update. Each frame it collects the usable zones that contain
 * the trigger point, hides their indicators and passes them to OnToolHover. When the point leaves
 * every zone, OnToolHoverOut fires once and shows the indicators again. Ending a drag while
 * hovering runs the hover-out before the base end handling.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class CollisionTriggerTool : BaseTool
{
    private bool m_isHovering;

    void Update()
    {
        // Hover stops being tracked once a drop has been accepted and canDrag is false.
        if (!m_isDragging || drag == null || !drag.enabled || !drag.canDrag)
        {
            return;
        }

        Vector3 point = drag.triggerPos.position;
        // A fresh list is built every frame, so OnToolHover receives only the zones hit in this
        // frame.
        List<Collider2D> hoverObjs = new List<Collider2D>();
        foreach (Collider2D col in colliders)
        {
            if (isUsableZone(col) && isPointInZone(col, point))
            {
                hoverObjs.Add(col);
            }
        }

        if (hoverObjs.Count > 0)
        {
            m_isHovering = true;
            foreach (Collider2D col in hoverObjs)
            {
                removeIndicator(col.gameObject.name);
            }
            // While the pointer stays inside, OnToolHover fires every frame, not only on entry.
            OnToolHover(hoverObjs.ToArray());
        }
        else if (m_isHovering)
        {
            m_isHovering = false;
            OnToolHoverOut();
        }
    }

    protected virtual void OnToolHover(Collider2D[] hoverObjs)
    {
    }

    protected virtual void OnToolHoverOut()
    {
        showIndicators();
    }

    protected override void OnDragToolEnd(UGUIDrag drag, PointerEventData eventData)
    {
        // Hover-out runs first so that the indicators it shows again are removed by the base end
        // handler that follows.
        if (m_isHovering)
        {
            m_isHovering = false;
            OnToolHoverOut();
        }

        base.OnDragToolEnd(drag, eventData);
    }
}
