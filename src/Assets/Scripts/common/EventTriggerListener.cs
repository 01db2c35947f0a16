/*
 * Adds pointer-down, click and drag callbacks to any UI object. It can also play a press effect,
 * tweened with DOTween, that shrinks the object to 90% and back over 0.2 seconds. Get reuses an
 * existing component, so repeated calls share one listener, and callers add handlers to its public
 * delegates.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class EventTriggerListener : MonoBehaviour, IPointerDownHandler, IPointerClickHandler, IDragHandler
{
    public delegate void VoidDelegate(GameObject go, PointerEventData eventData);

    public VoidDelegate OnDown;
    public VoidDelegate OnClick;
    public VoidDelegate OnDragging;

    public bool showEffect = true;
    private const float EFFECT_SCALE = 0.9f;
    private const float EFFECT_TIME = 0.1f;

    private Vector3 m_originScale;
    private Sequence m_effect;

    public static EventTriggerListener Get(GameObject go)
    {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null)
        {
            listener = go.AddComponent<EventTriggerListener>();
        }
        return listener;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // A disabled component ignores pointer events and plays no effect.
        if (!enabled)
        {
            return;
        }
        if (showEffect)
        {
            playEffect();
        }
        if (OnDown != null)
        {
            OnDown(gameObject, eventData);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!enabled)
        {
            return;
        }
        if (OnClick != null)
        {
            OnClick(gameObject, eventData);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!enabled)
        {
            return;
        }
        if (OnDragging != null)
        {
            OnDragging(gameObject, eventData);
        }
    }

    void playEffect()
    {
        // A press during a running effect kills the tween and resets the stored original scale, so
        // rapid taps never make the shrunken scale the new original.
        if (m_effect != null)
        {
            m_effect.Kill();
            transform.localScale = m_originScale;
        }
        else
        {
            // The original scale is captured only when no effect is running.
            m_originScale = transform.localScale;
        }
        m_effect = DOTween.Sequence();
        m_effect.Append(transform.DOScale(m_originScale * EFFECT_SCALE, EFFECT_TIME));
        m_effect.Append(transform.DOScale(m_originScale, EFFECT_TIME));
        m_effect.Play().OnComplete(() =>
        {
            // Cleared so the next press captures the current scale again.
            m_effect = null;
        });
    }
}
