/*
 * Turns the base rub callback into a sparser OnRubEvent that fires once every
 * rubEventTriggerInterval rubs, while the count stays within rubCount.
 */
using System;
using UnityEngine;

public class HairRubTool : RubTool
{
    private int triger;

    [Header("HairRub")]
    public int rubEventTriggerInterval = 20;

    public event Action<HairRubTool, Collider2D> OnRubEvent;

    protected override void Start()
    {
        base.Start();
        triger = 0;
    }

    public override void ResetStatus()
    {
        base.ResetStatus();
        triger = 0;
    }

    protected override void OnRub(Collider2D col)
    {
        triger++;
        // With an interval of 20 and a rubCount of 100, events fire on rubs 20, 40, 60, 80 and
        // 100, then stop.
        if (triger > rubCount || (triger % rubEventTriggerInterval != 0))
        {
            return;
        }

        if (OnRubEvent != null)
        {
            OnRubEvent(this, col);
        }
    }
}
