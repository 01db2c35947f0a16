/*
 * Handles a drop-into-zone tool. On every drag step the trigger point is tested against the usable
 * zones. A hit sets canDrag to false, which makes UGUIDrag ignore further moves and stops BaseTool
 * from sending the tool back, then clears the indicators and raises OnEnterZone.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class CollisionEnterTool : BaseTool
{
    public event Action<CollisionEnterTool, Collider2D> OnEnterZone;

    protected override void Start()
    {
        base.Start();

        if (drag != null)
        {
            drag.OnDragAction += CheckEnterZone;
        }
    }

    void CheckEnterZone(UGUIDrag drag, PointerEventData eventData)
    {
        Vector3 point = drag.triggerPos.position;
        foreach (Collider2D col in colliders)
        {
            if (isUsableZone(col) && isPointInZone(col, point))
            {
                enterZone(col);
                // A listener may set canDrag back to true; the loop then keeps testing the
                // remaining zones, and several zones can be entered in one step.
                if (!drag.canDrag)
                {
                    return;
                }
            }
        }
    }

    protected virtual void enterZone(Collider2D col)
    {
        drag.canDrag = false;
        removeIndicators();

        if (OnEnterZone != null)
        {
            OnEnterZone(this, col);
        }
    }
}
