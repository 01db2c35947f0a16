/*
 * Lets a UI object be dragged with the EventSystem, keeping the offset between the object and the
 * pointer. The static s_dragging records which instance is dragging, so SpriteDrag can refuse to
 * start meanwhile. A drag is blocked by canDrag and by a sibling BaseTool whose canUse is false.
 * After the end event, the owner chooses BackPosition, which either springs the object back to its
 * drag-start position and re-enables dragging or fades it out and destroys it. OnTweenOverAction
 * fires after either effect, while BackImmediate jumps back without that event.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UGUIDrag : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public enum DragBackEffect
    {
        TweenPosition,
        FadeOutDestroy
    }

    public DragBackEffect backEffect = DragBackEffect.TweenPosition;
    /// <summary>
    /// This is the point tools test against their zones; Awake defaults it to this object's
    /// transform.
    /// </summary>
    public Transform triggerPos;
    /// <summary>
    /// Set to false during a return tween and when a tool accepts a drop; OnDrag ignores movement
    /// while it is false.
    /// </summary>
    public bool canDrag = true;

    public event Action<UGUIDrag, PointerEventData> OnBeginDragAction;
    public event Action<UGUIDrag, PointerEventData> OnDragAction;
    public event Action<UGUIDrag, PointerEventData> OnEndDragAction;
    public event Action<UGUIDrag> OnTweenOverAction;

    private const float BACK_TIME = 0.3f;

    /// <summary>
    /// Only one instance is recorded at a time. StopDragging clears it only when it is this
    /// instance.
    /// </summary>
    private static UGUIDrag s_dragging;

    private BaseTool m_tool;
    private Vector3 m_startLocalPosition;
    private Vector3 m_offset;
    private bool m_isDragging;

    public static bool isDragging
    {
        get { return s_dragging != null; }
    }

    void Awake()
    {
        if (triggerPos == null)
        {
            triggerPos = transform;
        }
        m_tool = GetComponent<BaseTool>();
        // Awake gives an initial return target; OnBeginDrag overwrites it, so the object returns
        // to where the latest drag began.
        m_startLocalPosition = transform.localPosition;
    }

    void OnDisable()
    {
        StopDragging();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (!enabled || !canDrag || (m_tool != null && !m_tool.canUse))
        {
            return;
        }

        transform.DOKill();
        m_startLocalPosition = transform.localPosition;
        // The offset is in world units between the object and the pointer; z is zeroed so only x
        // and y follow the pointer.
        m_offset = transform.position - ScreenToWorld(eventData.position);
        m_offset.z = 0;
        m_isDragging = true;
        s_dragging = this;

        if (OnBeginDragAction != null)
        {
            OnBeginDragAction(this, eventData);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!m_isDragging || !enabled || !canDrag)
        {
            return;
        }

        Vector3 position = ScreenToWorld(eventData.position) + m_offset;
        // The current z is kept so that dragging never changes depth.
        position.z = transform.position.z;
        transform.position = position;

        if (OnDragAction != null)
        {
            OnDragAction(this, eventData);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // End is still handled after canDrag was turned off mid-drag, so a tool that accepted a
        // drop still receives its end event.
        if (!m_isDragging || !enabled)
        {
            return;
        }

        StopDragging();

        if (OnEndDragAction != null)
        {
            OnEndDragAction(this, eventData);
        }
    }

    public void BackPosition()
    {
        // Dragging stays blocked until the return tween completes; FadeOutDestroy never re-enables
        // it because the object is destroyed.
        canDrag = false;
        transform.DOKill();

        if (backEffect == DragBackEffect.FadeOutDestroy)
        {
            FadeOutDestroy();
            return;
        }

        transform.DOLocalMove(m_startLocalPosition, BACK_TIME).SetEase(Ease.OutBack).OnComplete(() =>
        {
            canDrag = true;
            TweenOver();
        });
    }

    /// <summary>
    /// Jumps straight to the drag-start position and re-enables dragging; it does not raise
    /// OnTweenOverAction.
    /// </summary>
    public void BackImmediate()
    {
        StopDragging();
        transform.DOKill();
        transform.localPosition = m_startLocalPosition;
        canDrag = true;
    }

    void FadeOutDestroy()
    {
        // Only images on active objects are collected, and their starting colours are saved so
        // each one fades from its own alpha.
        Image[] images = GetComponentsInChildren<Image>();
        Color[] colors = new Color[images.Length];
        for (int i = 0; i < images.Length; i++)
        {
            colors[i] = images[i].color;
        }

        float alpha = 1;
        DOTween.To(() => alpha, v =>
        {
            alpha = v;
            for (int i = 0; i < images.Length; i++)
            {
                if (images[i] != null)
                {
                    // Scales each image's original alpha: an image at 0.5 becomes 0.2 at v = 0.4
                    // and ends at 0. The null check skips images destroyed during the fade.
                    images[i].color = new Color(colors[i].r, colors[i].g, colors[i].b, colors[i].a * v);
                }
            }
        }, 0, BACK_TIME).OnComplete(() =>
        {
            // Listeners are notified before Destroy, and Destroy takes effect only at the end of
            // the frame.
            TweenOver();
            Destroy(gameObject);
        });
    }

    void TweenOver()
    {
        if (OnTweenOverAction != null)
        {
            OnTweenOverAction(this);
        }
    }

    void StopDragging()
    {
        m_isDragging = false;
        if (s_dragging == this)
        {
            s_dragging = null;
        }
    }

    static Vector3 ScreenToWorld(Vector2 screenPosition)
    {
        // Uses Camera.main at a distance of zero, so a camera tagged MainCamera must exist.
        return Camera.main.ScreenToWorldPoint(new Vector3(screenPosition.x, screenPosition.y, 0));
    }
}
