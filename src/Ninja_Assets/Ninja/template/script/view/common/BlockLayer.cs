/*
 * Keeps at most one blocking layer, loaded from Resources and placed under TopCanvas when that
 * object is found. Calling Show while a layer exists only cancels any pending delayed removal.
 * Remove destroys the layer immediately or after a delay.
 */
using System.Collections;
using UnityEngine;

public class BlockLayer : MonoBehaviour
{
    private static BlockLayer m_instance;

    public static void Show()
    {
        if (m_instance != null)
        {
            m_instance.StopAllCoroutines();
            return;
        }
        GameObject go = Instantiate(Resources.Load<GameObject>("PopView/BlockLayer"));
        GameObject topCanvas = GameObject.Find("TopCanvas");
        if (topCanvas != null)
        {
            go.transform.SetParent(topCanvas.transform, false);
        }
        m_instance = go.GetComponent<BlockLayer>();
    }

    public static void Remove(float delay = 0)
    {
        if (m_instance == null)
        {
            return;
        }
        if (delay > 0)
        {
            // The delay coroutine runs on the layer itself, so destroying the layer, or calling
            // Show, also ends it.
            m_instance.StartCoroutine(m_instance.removeDelay(delay));
        }
        else
        {
            remove();
        }
    }

    IEnumerator removeDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        remove();
    }

    static void remove()
    {
        Destroy(m_instance.gameObject);
        m_instance = null;
    }
}
