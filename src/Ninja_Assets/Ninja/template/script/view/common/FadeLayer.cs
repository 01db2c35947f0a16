/*
 * Runs a fade transition after fadeDelayTime: the layer fades in over fadeTime and onFadeEnd fires
 * while the screen is covered. It then fades out and onShowEnd fires. With the defaults this takes
 * a 1 s wait, 0.5 s in and 0.5 s out.
 */
using DG.Tweening;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class FadeLayer : MonoBehaviour
{

    public Image layer;
    public float fadeDelayTime = 1f;
    public float fadeTime = 0.5f;

    public event Action onFadeEnd;
    public event Action onShowEnd;

    private Coroutine m_changeCoroutine;

    void Awake()
    {
        // Starts fully transparent and inactive, so it covers nothing until changeView runs.
        layer.color = new Color(layer.color.r, layer.color.g, layer.color.b, 0);
        layer.gameObject.SetActive(false);
    }

    public void changeView()
    {
        // A new call restarts the sequence from the delay.
        if (m_changeCoroutine != null)
        {
            StopCoroutine(m_changeCoroutine);
        }
        m_changeCoroutine = StartCoroutine(doChangeView());
    }

    IEnumerator doChangeView()
    {
        yield return new WaitForSeconds(fadeDelayTime);

        layer.gameObject.SetActive(true);
        layer.DOKill();
        yield return layer.DOFade(1, fadeTime).WaitForCompletion();

        if (onFadeEnd != null)
        {
            onFadeEnd();
        }

        yield return layer.DOFade(0, fadeTime).WaitForCompletion();
        layer.gameObject.SetActive(false);
        m_changeCoroutine = null;

        if (onShowEnd != null)
        {
            onShowEnd();
        }
    }
}
