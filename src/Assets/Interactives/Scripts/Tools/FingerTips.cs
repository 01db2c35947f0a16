/*
 * Shows an animated hint finger loaded from "UI/FingerTips". It is parented under the given
 * transform, or else under "TopCanvas" when that exists. Each show method kills the previous tween
 * before starting a move, a path or a scale pulse. PlayLoops decides the object's lifetime: a
 * positive loop count plays that many loops and then destroys the finger, while zero or less loops
 * forever.
 */
using DG.Tweening;
using UnityEngine;

public class FingerTips : MonoBehaviour
{
    public static FingerTips Create(Transform parent = null)
    {
        // GetComponent at the end expects FingerTips to sit on the prefab's root.
        GameObject go = Instantiate(Resources.Load<GameObject>("UI/FingerTips"));

        if (parent == null)
        {
            GameObject canvas = GameObject.Find("TopCanvas");
            if (canvas != null)
            {
                parent = canvas.transform;
            }
        }
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }

        return go.GetComponent<FingerTips>();
    }

    void OnDisable()
    {
        // Killing tweens when the object is disabled prevents an animation from continuing on a
        // hidden finger.
        transform.DOKill();
    }

    public void showTips(Vector3 from, Vector3 to, float time, int loops = 0)
    {
        transform.DOKill();
        // This overload works in world positions, while the path overload uses local positions.
        transform.position = from;
        PlayLoops(transform.DOMove(to, time).SetEase(Ease.InOutSine), loops, LoopType.Restart);
    }

    public void showTips(Vector3[] path, float time, int loops)
    {
        transform.DOKill();
        // path must hold at least one point. Each following segment takes the full time, so 3
        // points with a time of 0.5 give 1 s per loop.
        transform.localPosition = path[0];

        Sequence sequence = DOTween.Sequence();
        for (int i = 1; i < path.Length; i++)
        {
            sequence.Append(transform.DOLocalMove(path[i], time).SetEase(Ease.Linear));
        }
        PlayLoops(sequence, loops, LoopType.Restart);
        sequence.Play();
    }

    public void showScale(Vector3 position, Vector3 fromScale, Vector3 toScale, float time, int loops = 0)
    {
        transform.DOKill();
        transform.position = position;
        transform.localScale = fromScale;
        // A yoyo loop counts one direction only, so the count is doubled. For example, loops = 2
        // becomes 4 half-cycles, growing and shrinking twice, before the finger is destroyed.
        PlayLoops(transform.DOScale(toScale, time).SetEase(Ease.InOutSine), loops * 2, LoopType.Yoyo);
    }

    void PlayLoops(Tween tween, int loops, LoopType loopType)
    {
        if (loops > 0)
        {
            tween.SetLoops(loops, loopType).OnComplete(() =>
            {
                Destroy(gameObject);
            });
        }
        else
        {
            // Minus one makes the tween loop forever, so the finger stays until it is destroyed or
            // disabled.
            tween.SetLoops(-1, loopType);
        }
    }
}
