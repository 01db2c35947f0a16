/*
 * Keeps the paper tool's image fully transparent while idle and shows it opaque white only while
 * it is dragged. Ending the drag or finishing a rub hides it again after the base class has run.
 */
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine;

public class WardRoomPaperTool : RubTool {
    protected override void Start()
    {
        base.Start();
        tool_default_Image.color = new Color(1, 1, 1, 0);
    }

    protected override void OnDragToolBegin(UGUIDrag drag, PointerEventData eventData)
    {
        base.OnDragToolBegin(drag, eventData);
        tool_default_Image.color = Color.white;
    }

    protected override void OnDragToolEnd(UGUIDrag drag, PointerEventData eventData)
    {
        base.OnDragToolEnd(drag, eventData);
        tool_default_Image.color = new Color(1, 1, 1, 0);
    }

    protected override void OnRubEnd(Collider2D col)
    {
        base.OnRubEnd(col);
        tool_default_Image.color = new Color(1, 1, 1, 0);
    }
}
