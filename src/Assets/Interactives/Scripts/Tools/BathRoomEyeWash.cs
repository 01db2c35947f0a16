/*
 * A drop-zone tool whose targets count only while their sprite is visible, meaning alpha above
 * zero. Indicators and zone entry both skip hidden or renderer-less colliders. All colliders are
 * enabled before base start-up runs.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Bone2D;

public class BathRoomEyeWash : CollisionEnterTool
{
    protected override void Start()
    {
        foreach (Collider2D col in colliders)
        {
            if (col != null)
            {
                col.enabled = true;
            }
        }

        base.Start();
    }

    public override void showIndicators()
    {
        foreach (Collider2D col in colliders)
        {
            if (col == null)
                continue;

            SpriteRenderer renderer = col.GetComponent<SpriteRenderer>();
            if (renderer != null)
            {
                if(renderer.color.a > 0)
                    showIndicator(col);
            }
        }
    }

    protected override void enterZone(Collider2D col)
    {
        SpriteRenderer renderer = col.GetComponent<SpriteRenderer>();
        if (renderer != null)
        {
            // A collider with no SpriteRenderer, or a fully transparent one, never triggers entry.
            if (renderer.color.a > 0)
                base.enterZone(col);
        }
    }
}
