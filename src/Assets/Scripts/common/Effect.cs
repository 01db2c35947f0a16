/*
 * Base show and hide behaviour for a target object, which defaults to this object's own transform;
 * it raises start and end events around each change. The base versions switch the target's active
 * state at once and fire the start and end events back to back. Subclasses override show and
 * disAppear and call the protected helpers to raise these events around their own animation. With
 * autoShow set, Start shows the target after delay seconds.
 */
using System;
using System.Collections;
using UnityEngine;

public class Effect : MonoBehaviour
{
    public Transform effectTarget;
    public bool autoShow;
    public float delay;

    public event Action OnShowStart;
    public event Action OnShowEnd;
    public event Action OnDisAppearStart;
    public event Action OnDisAppearEnd;

    protected virtual void Start()
    {
        if (effectTarget == null)
        {
            effectTarget = transform;
        }
        if (autoShow)
        {
            delayShow(delay);
        }
    }

    public virtual void show()
    {
        showStart();
        effectTarget.gameObject.SetActive(true);
        showEnd();
    }

    public virtual void disAppear()
    {
        disAppearStart();
        effectTarget.gameObject.SetActive(false);
        disAppearEnd();
    }

    public void delayShow(float delay)
    {
        // A delay of zero or less shows the target at once, within the same call.
        if (delay > 0)
        {
            StartCoroutine(doDelayShow(delay));
        }
        else
        {
            show();
        }
    }

    IEnumerator doDelayShow(float delay)
    {
        yield return new WaitForSeconds(delay);
        show();
    }

    protected void showStart()
    {
        if (OnShowStart != null)
        {
            OnShowStart();
        }
    }

    protected void showEnd()
    {
        if (OnShowEnd != null)
        {
            OnShowEnd();
        }
    }

    protected void disAppearStart()
    {
        if (OnDisAppearStart != null)
        {
            OnDisAppearStart();
        }
    }

    protected void disAppearEnd()
    {
        if (OnDisAppearEnd != null)
        {
            OnDisAppearEnd();
        }
    }
}
