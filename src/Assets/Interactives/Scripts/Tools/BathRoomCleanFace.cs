/*
 * Clears face marks by rubbing, fading each marked collider's sprite as its rub count grows. Each
 * collider whose rubbing ends is disabled and counted. When the count equals colliders.Length,
 * dragging stops, the tool tweens home and then finishes. ResetStatus re-enables the colliders and
 * restores slot alpha.
 */
using DG.Tweening;

using UnityEngine;
using UnityEngine.UI;

public class BathRoomCleanFace : RubTool
{
    private int m_spriteCleanedCount;

    protected override void Start()
    {
        base.Start();

        UpdateColsStartDrag = false;

        foreach (Collider2D item in colliders)
        {
            if (item != null)
            {
                // getCount is called for every named collider at start, before showIndicators and
                // OnRub look up rubedCountDic by collider name.
                getCount(item.name);
            }
        }

    }

    public override void showIndicators()
    {
        foreach (var item in colliders)
        {
            // Indicators show only on marks that still need rubbing.
            if (item != null && rubedCountDic[item.name] < rubCount)
            {
                showIndicator(item);
            }
        }
    }

    protected override void OnRub(Collider2D col)
    {
        base.OnRub(col);
        SpriteRenderer renderer = col.transform.GetComponent<SpriteRenderer>();

        if (renderer != null && rubedCountDic[col.name] < rubCount)
        {
            // Alpha falls linearly with progress. For example, with rubCount 10 and a count of 4,
            // alpha is (10-4)/10 = 0.6.
            var alpha = (float)(rubCount - getCount(col.name)) / rubCount;
            renderer.color = new Color(renderer.color.r, renderer.color.g, renderer.color.b, alpha);
        }
    }

    protected override void OnRubEnd(Collider2D col)
    {
        base.OnRubEnd(col);
        col.enabled = false;
        m_spriteCleanedCount++;

        SpriteRenderer renderer = col.transform.GetComponent<SpriteRenderer>();
        renderer.color = new Color(renderer.color.r, renderer.color.g, renderer.color.b, 0);

        if (m_spriteCleanedCount == this.colliders.Length)
        {
            this.SetDragEnable(false);
            // finishTool runs only after the tool has tweened back to its start position.
            drag.OnTweenOverAction += (obj) => { finishTool(); };
            drag.BackPosition();
        }
    }

    public override void ResetStatus()
    {
        base.ResetStatus();

        m_spriteCleanedCount = 0;

        foreach (Collider2D col in colliders)
        {
            if (col == null)
                continue;
            col.enabled = true;

            Bone2D.Slot slot = col.transform.GetComponent<Bone2D.Slot>();
            if (slot != null)
            {
                slot.color = new Color(slot.color.r, slot.color.g, slot.color.b, 1);
            }
        }
    }
}
