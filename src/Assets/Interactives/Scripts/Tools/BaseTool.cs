/*
 * Provides the base behaviour for draggable UI tools. It pairs with a UGUIDrag on the same object,
 * subscribes to that component's begin, end and tween-over events in Start, and turns them into
 * sounds, indicator markers, UnityEvents and C# events. Target zones are a Collider2D array,
 * refreshed from collidersContainer when one is set. Indicators appear over usable zones when a
 * drag begins and are cleared when it ends. A looping drag sound is played as tracked AudioManager
 * music, and its id is kept so that drag end or ResetStatus can stop it. Subclasses extend the
 * drag callbacks, showIndicators and ResetStatus.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BaseTool : MonoBehaviour, IPointerDownHandler
{
    public string toolName;

    [Header("Image")]
    public Image tool_default_Image;
    public Image tool_bottom_img;

    /// <summary>
    /// UGUIDrag.OnBeginDrag also reads this flag from the sibling tool, so false blocks both press
    /// sounds and dragging.
    /// </summary>
    public bool canUse = true;

    [Header("Zones")]
    public Collider2D[] colliders = new Collider2D[0];
    public Transform collidersContainer;

    [Header("Sound")]
    public AudioClip clickToolSound;
    public AudioClip startDragSound;
    public AudioClip dragingToolSound;

    [Header("Events")]
    public UnityEvent onToolStart = new UnityEvent();
    public UnityEvent onToolEnd = new UnityEvent();

    /// <summary>
    /// Raised at most once per component, through finishTool.
    /// </summary>
    public event Action<BaseTool> OnFinished;
    public event Action<UGUIDrag> OnToolTweenOver;
    public event Action OnDragStart;
    public event Action OnDragEnd;

    protected UGUIDrag m_drag;
    /// <summary>
    /// Captured in Awake and restored by ResetStatus.
    /// </summary>
    protected Vector3 m_cacheToolScale = Vector3.one;
    /// <summary>
    /// Holds the GUID returned by AudioManager.PlayMusic for the looping drag sound; it is null
    /// when no loop is playing.
    /// </summary>
    protected string m_dragingToolSoundId;
    protected bool m_isDragging;

    /// <summary>
    /// Latch for finishTool; nothing in this class clears it.
    /// </summary>
    private bool m_isFinished;

    /// <summary>
    /// Looks the component up lazily and caches it. Because the check uses Unity's null, a
    /// destroyed UGUIDrag is looked up again, and the property returns null when there is none.
    /// </summary>
    public UGUIDrag drag
    {
        get
        {
            if (m_drag == null)
            {
                m_drag = GetComponent<UGUIDrag>();
            }
            return m_drag;
        }
    }

    void Awake()
    {
        if (tool_default_Image != null)
        {
            m_cacheToolScale = tool_default_Image.transform.localScale;
        }
    }

    /// <summary>
    /// Subclasses call base.Start first and then add their own OnDragAction handlers.
    /// </summary>
    protected virtual void Start()
    {
        if (collidersContainer != null)
        {
            updateContainer();
        }

        if (drag != null)
        {
            drag.OnBeginDragAction += OnDragToolBegin;
            drag.OnEndDragAction += OnDragToolEnd;
            drag.OnTweenOverAction += OnDragTweenOver;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // A press makes no sound while the tool or its drag component is disabled, or while canUse
        // is false.
        if (!enabled || !canUse || (drag != null && !drag.enabled))
        {
            return;
        }

        if (clickToolSound != null)
        {
            AudioManager.Instance.PlaySoundEffect(clickToolSound);
        }
    }

    protected virtual void OnDragToolBegin(UGUIDrag drag, PointerEventData eventData)
    {
        m_isDragging = true;

        if (startDragSound != null)
        {
            AudioManager.Instance.PlaySoundEffect(startDragSound);
        }
        if (dragingToolSound != null)
        {
            // The sound loops through PlayMusic rather than as an effect, so it keeps playing
            // until StopDragingSound stops it by GUID.
            m_dragingToolSoundId = AudioManager.Instance.PlayMusic(dragingToolSound, 1, true);
        }

        showIndicators();

        onToolStart.Invoke();
        if (OnDragStart != null)
        {
            OnDragStart();
        }
    }

    protected virtual void OnDragToolEnd(UGUIDrag drag, PointerEventData eventData)
    {
        m_isDragging = false;

        StopDragingSound();
        removeIndicators();

        onToolEnd.Invoke();
        if (OnDragEnd != null)
        {
            OnDragEnd();
        }

        // A handler that accepted the drop can set canDrag to false, as CollisionEnterTool does,
        // which leaves the tool where it was dropped. Otherwise the tool animates back to where
        // the drag began.
        if (drag.canDrag)
        {
            drag.BackPosition();
        }
    }

    void OnDragTweenOver(UGUIDrag drag)
    {
        if (OnToolTweenOver != null)
        {
            OnToolTweenOver(drag);
        }
    }

    public void finishTool()
    {
        // Only the first call raises OnFinished; later calls return here.
        if (m_isFinished)
        {
            return;
        }
        m_isFinished = true;

        if (OnFinished != null)
        {
            OnFinished(this);
        }
    }

    /// <summary>
    /// Stops the drag sound and indicators, then restores the cached scale; it does not touch the
    /// finished latch or the drag position.
    /// </summary>
    public virtual void ResetStatus()
    {
        m_isDragging = false;
        StopDragingSound();
        removeIndicators();

        if (tool_default_Image != null)
        {
            tool_default_Image.transform.localScale = m_cacheToolScale;
        }
    }

    public void SetDragEnable(bool enable)
    {
        if (drag != null)
        {
            drag.enabled = enable;
        }
    }

    /// <summary>
    /// With a container, the zones become every Collider2D under it; GetComponentsInChildren skips
    /// inactive objects by default. Without one, the array is filtered in place, so a destroyed or
    /// inactive zone is dropped for good, even if it becomes active later.
    /// </summary>
    public void updateContainer()
    {
        if (collidersContainer != null)
        {
            colliders = collidersContainer.GetComponentsInChildren<Collider2D>();
        }
        else
        {
            colliders = Array.FindAll(colliders, col => col != null && col.gameObject.activeInHierarchy);
        }
    }

    public virtual void showIndicators()
    {
        foreach (Collider2D col in colliders)
        {
            if (isUsableZone(col))
            {
                showIndicator(col);
            }
        }
    }

    public void showIndicator(Collider2D col)
    {
        showIndicator(col, Vector3.zero);
    }

    public void showIndicator(Collider2D col, Vector3 offset)
    {
        // Indicators are keyed by the zone's GameObject name, so two zones with the same name
        // share one marker, and the later call replaces the earlier one.
        Indicators.Instance.showIndicator(col.bounds.center + offset, col.gameObject.name);
    }

    public void removeIndicator(string indicatorName)
    {
        Indicators.Instance.removeIndicator(indicatorName);
    }

    public void removeIndicators()
    {
        Indicators.Instance.removeIndicators();
    }

    public void PlayRotateAnim()
    {
        // Killing first stops any earlier wobble. It also kills every other tween on this
        // transform, including a return-to-start move.
        transform.DOKill();
        transform.localRotation = Quaternion.identity;
        // 6 yoyo loops of 0.125 s swing to 15° and back three times, 0.75 s in total; the rotation
        // then snaps back to zero.
        transform.DOLocalRotate(new Vector3(0, 0, 15), 0.125f).SetEase(Ease.InOutSine).SetLoops(6, LoopType.Yoyo).OnComplete(() =>
        {
            transform.localRotation = Quaternion.identity;
        });
    }

    public void showToolParticles(Vector3 position)
    {
        // Walks from this object up through its parents and hands the particles to the nearest
        // UIController. Nothing happens if there is none.
        for (Transform node = transform; node != null; node = node.parent)
        {
            UIController controller = node.GetComponent<UIController>();
            if (controller != null)
            {
                controller.showToolParticles(position);
                return;
            }
        }
    }

    void StopDragingSound()
    {
        if (!string.IsNullOrEmpty(m_dragingToolSoundId))
        {
            AudioManager.Instance.StopMusicByGUID(m_dragingToolSoundId);
            m_dragingToolSoundId = null;
        }
    }

    /// <summary>
    /// A zone counts only if it is non-null, its collider is enabled and its GameObject is active
    /// in the hierarchy.
    /// </summary>
    protected static bool isUsableZone(Collider2D col)
    {
        return col != null && col.enabled && col.gameObject.activeInHierarchy;
    }

    /// <summary>
    /// Tests only x and y against the collider's axis-aligned bounds, ignoring z and the collider's
    /// real shape. For example, a circle of radius 1 at the origin accepts (0.9, 0.9), although
    /// that point lies outside the circle. col must not be null.
    /// </summary>
    public static bool isPointInZone(Collider2D col, Vector3 point)
    {
        Bounds bounds = col.bounds;
        return point.x >= bounds.min.x && point.x <= bounds.max.x && point.y >= bounds.min.y && point.y <= bounds.max.y;
    }
}
