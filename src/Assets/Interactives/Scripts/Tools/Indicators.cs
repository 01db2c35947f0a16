/*
 * Manages the target-zone markers that tools show while dragging. The manager is a singleton that
 * Instance creates on demand, parented under "TopCanvas" when that exists. Markers are keyed by
 * name: showing a name replaces its old marker, and removing a name kills its tweens and destroys
 * it. The instance is not kept across scene loads; after its object is destroyed, Unity's null
 * check makes Instance build a new one.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class Indicators : MonoBehaviour
{
    private static Indicators m_instance;

    /// <summary>
    /// Holds at most one marker per name; this is what lets removeIndicator target a single zone.
    /// </summary>
    private readonly Dictionary<string, ToolTips> m_indicators = new Dictionary<string, ToolTips>();

    public static Indicators Instance
    {
        get
        {
            if (m_instance == null)
            {
                GameObject go = new GameObject("Indicators");
                GameObject canvas = GameObject.Find("TopCanvas");
                if (canvas != null)
                {
                    go.transform.SetParent(canvas.transform, false);
                }
                m_instance = go.AddComponent<Indicators>();
            }
            return m_instance;
        }
    }

    void Awake()
    {
        // A manager placed in a scene becomes the current instance. When Instance adds the
        // component, this assigns the same object.
        m_instance = this;
    }

    public void showIndicator(Vector3 position, string indicatorName)
    {
        // Removing first keeps one marker per name and destroys any earlier one.
        removeIndicator(indicatorName);

        GameObject go = Instantiate(Resources.Load<GameObject>("UI/Indicator"));
        go.transform.SetParent(transform, false);

        ToolTips tips = go.GetComponent<ToolTips>();
        tips.showIndicator(position, indicatorName);
        m_indicators[indicatorName] = tips;
    }

    public void removeIndicator(string indicatorName)
    {
        ToolTips tips;
        if (m_indicators.TryGetValue(indicatorName, out tips))
        {
            m_indicators.Remove(indicatorName);
            DestroyIndicator(tips);
        }
    }

    public void removeIndicators()
    {
        // DestroyIndicator does not change the dictionary, so the loop can enumerate Values
        // directly and clear it afterwards.
        foreach (ToolTips tips in m_indicators.Values)
        {
            DestroyIndicator(tips);
        }
        m_indicators.Clear();
    }

    void DestroyIndicator(ToolTips tips)
    {
        // Entries whose object was already destroyed are skipped through Unity's null check.
        if (tips != null)
        {
            tips.transform.DOKill();
            Destroy(tips.gameObject);
        }
    }
}
