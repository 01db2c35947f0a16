/*
 * Handles drag-to-target for world sprites, driven by SpriteDrag events. A drag start records the
 * start position and shows indicators over the usable zones. The first time the object's position
 * falls inside a zone, hovering is latched for the rest of the drag, indicators are cleared and
 * onHover fires. When the drag ends, indicators are cleared, onEndDrag fires, and the object
 * springs back over 0.3 s unless it hovered.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class SpriteCollisionTriggerTool : MonoBehaviour
{
    public SpriteDrag drag;
    public Collider2D[] colliders = new Collider2D[0];

    [Header("Events")]
    public UnityEvent onBeginDrag = new UnityEvent();
    public UnityEvent onEndDrag = new UnityEvent();
    public UnityEvent onHover = new UnityEvent();

    private const float BACK_TIME = 0.3f;

    private Vector3 m_startPosition;
    private bool m_isHovered;

    void Awake()
    {
        if (drag == null)
        {
            // Falls back to a SpriteDrag on the same object; Start subscribes to whatever this
            // finds.
            drag = GetComponent<SpriteDrag>();
        }
    }

    void Start()
    {
        drag.OnBeginDragAction += OnBeginDragTool;
        drag.OnDragAction += OnDragTool;
        drag.OnEndDragAction += OnEndDragTool;
    }

    void OnBeginDragTool(SpriteDrag spriteDrag)
    {
        // Killing a running return tween means the new start position is wherever the object is
        // now, which can be mid-return.
        transform.DOKill();
        m_startPosition = transform.position;
        m_isHovered = false;

        foreach (Collider2D col in colliders)
        {
            if (col != null && col.enabled && col.gameObject.activeInHierarchy)
            {
                Indicators.Instance.showIndicator(col.bounds.center, col.gameObject.name);
            }
        }

        onBeginDrag.Invoke();
    }

    void OnDragTool(SpriteDrag spriteDrag)
    {
        // After the first hit, later moves are not checked, so leaving the zone does not undo the
        // hover.
        if (m_isHovered)
        {
            return;
        }

        foreach (Collider2D col in colliders)
        {
            // Tests the object's own position rather than a separate trigger point, and checks
            // only x and y against the zone's bounds.
            if (col != null && col.enabled && col.gameObject.activeInHierarchy && BaseTool.isPointInZone(col, transform.position))
            {
                m_isHovered = true;
                removeIndicators();
                onHover.Invoke();
                return;
            }
        }
    }

    void OnEndDragTool(SpriteDrag spriteDrag)
    {
        removeIndicators();
        onEndDrag.Invoke();

        if (!m_isHovered)
        {
            // The return uses OutBack, so the sprite slightly overshoots its start before
            // settling.
            transform.DOMove(m_startPosition, BACK_TIME).SetEase(Ease.OutBack);
        }
    }

    public void removeIndicators()
    {
        Indicators.Instance.removeIndicators();
    }
}
