/*
 * A rating prompt created through PopUpManager. Rate opens the store page and then closes the
 * prompt, while Close only closes it. Both go through close, which hides the view once. When
 * OnCloseEnd fires, the view is unregistered and destroyed, and then onClose runs.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class RateUS : PopView
{
    public enum RateUSType
    {
        ByAuto
    }

    private const string RATE_URL = "https://play.google.com/store/apps/details?id=com.ninja.cheerleadersrevenge";

    public GameObject btnRate;
    public GameObject btnClose;

    private bool m_closing;

    public static void ShowRateUS(Transform parent, RateUSType type, Action onClose)
    {
        GameObject go = PopUpManager.Instance.createView("PopView/RateUS", parent);
        RateUS rateUS = go.GetComponent<RateUS>();
        rateUS.init(onClose);
    }

    void init(Action onClose)
    {
        EventTriggerListener.Get(btnRate).OnDown += OnClickRate;
        EventTriggerListener.Get(btnClose).OnDown += OnClickClose;
        OnCloseEnd += () =>
        {
            PopUpManager.Instance.removeView(transform);
            Destroy(gameObject);
            if (onClose != null)
            {
                onClose();
            }
        };
        show(content.position);
    }

    void OnClickRate(GameObject go, PointerEventData eventData)
    {
        // Rate is ignored once closing has begun, so the page opens at most once.
        if (m_closing)
        {
            return;
        }
        Application.OpenURL(RATE_URL);
        close();
    }

    void OnClickClose(GameObject go, PointerEventData eventData)
    {
        close();
    }

    void close()
    {
        // Repeated presses during the hide animation do nothing.
        if (m_closing)
        {
            return;
        }
        m_closing = true;
        hide();
    }
}
