/*
 * Counts rub strokes per zone. On each drag event where the trigger point has moved, every usable
 * zone that contains the point gets one more rub, up to rubCount. The rub that reaches the limit
 * removes the indicator and raises OnRubSuccessEvent once for that zone. Further rubs on a
 * finished zone are ignored until ResetStatus sets the counts back to zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class RubTool : BaseTool
{
    [Header("Rub")]
    public int rubCount = 10;
    /// <summary>
    /// When true, the zone list is rebuilt from the container at the start of each drag, so zones
    /// added under the container are picked up.
    /// </summary>
    public bool UpdateColsStartDrag = true;

    /// <summary>
    /// Keyed by the collider's GameObject name, so zones that share a name also share a count.
    /// </summary>
    public Dictionary<string, int> rubedCountDic = new Dictionary<string, int>();

    public event Action<RubTool, Collider2D> OnRubSuccessEvent;

    private Vector3 m_lastRubPoint;

    protected override void Start()
    {
        base.Start();

        if (drag != null)
        {
            drag.OnDragAction += Rub;
        }
    }

    protected override void OnDragToolBegin(UGUIDrag drag, PointerEventData eventData)
    {
        if (UpdateColsStartDrag && collidersContainer != null)
        {
            updateContainer();
        }
        // Seeding the last point means a drag event with no movement at the start does not count
        // as a rub.
        m_lastRubPoint = drag.triggerPos.position;

        base.OnDragToolBegin(drag, eventData);
    }

    void Rub(UGUIDrag drag, PointerEventData eventData)
    {
        Vector3 point = drag.triggerPos.position;
        // Unity compares Vector3 values with a small tolerance, so near-zero movement is not
        // counted.
        if (point == m_lastRubPoint)
        {
            return;
        }
        m_lastRubPoint = point;

        foreach (Collider2D col in colliders)
        {
            if (!isUsableZone(col) || !isPointInZone(col, point))
            {
                continue;
            }

            // With rubCount = 10, a count of 9 becomes 10, which calls OnRub and then OnRubEnd; on
            // the next event the count is 10, so the zone is skipped.
            int count = getCount(col.name);
            if (count >= rubCount)
            {
                continue;
            }

            rubedCountDic[col.name] = count + 1;
            OnRub(col);

            if (count + 1 >= rubCount)
            {
                OnRubEnd(col);
            }
        }
    }

    /// <summary>
    /// Also inserts a zero entry for a new name, so the name exists when ResetStatus runs.
    /// </summary>
    public int getCount(string colName)
    {
        int count;
        if (!rubedCountDic.TryGetValue(colName, out count))
        {
            rubedCountDic[colName] = 0;
        }
        return count;
    }

    protected virtual void OnRub(Collider2D col)
    {
        removeIndicator(col.gameObject.name);
    }

    protected virtual void OnRubEnd(Collider2D col)
    {
        removeIndicator(col.gameObject.name);

        if (OnRubSuccessEvent != null)
        {
            OnRubSuccessEvent(this, col);
        }
    }

    public override void ResetStatus()
    {
        base.ResetStatus();

        // The keys are copied first because writing to a dictionary while enumerating its Keys
        // throws.
        foreach (string key in new List<string>(rubedCountDic.Keys))
        {
            rubedCountDic[key] = 0;
        }
    }
}
