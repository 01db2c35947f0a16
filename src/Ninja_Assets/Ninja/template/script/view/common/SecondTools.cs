/*
 * Slides a tool holder in from the left and back out, loading tool prefabs from Resources as its
 * children. Start offsets it 200 units left. popTools tweens local x to 0 after a one-second delay
 * and raises OnPopTools when done. hideTools tweens it back to -200, destroys the first child and
 * raises OnHideTools.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class SecondTools : MonoBehaviour
{

    public event Action OnPopTools;
    public event Action OnHideTools;

    void Start()
    {
        transform.localPosition += new Vector3(-200, 0, 0);
    }

    public void popTools()
    {
        transform.DOLocalMoveX(0, 1).SetEase(Ease.OutBack).SetDelay(1).OnComplete(
            () =>
            {
                if (OnPopTools != null)
                {
                    OnPopTools();
                }
            });

        AudioManager.Instance.PlaySoundEffect(SoundConfig.Sound_RopeSwing, 1, 0.5f);
    }

    public void hideTools(float delay = 0)
    {
        transform.DOLocalMoveX(-200, 1).SetDelay(delay).OnComplete(() =>
        {
            // Only child 0 is removed, so a second loaded tool stays. DestroyImmediate removes it
            // before OnHideTools runs.
            if (transform.childCount > 0)
            {
                GameObject.DestroyImmediate(transform.GetChild(0).gameObject);
            }

            if (OnHideTools != null)
            {
                OnHideTools();
            }

        });
        AudioManager.Instance.PlaySoundEffect(SoundConfig.Sound_RopeSwing, 1, delay);
    }

    public Transform loadSecondTools(string url)
    {
        Transform toolPrefab = Resources.Load<Transform>(url);
        // Instantiate throws if no prefab exists at url, since Resources.Load then returns null.
        Transform tool = Instantiate(toolPrefab);
        // Passing false keeps the prefab's local position, rotation and scale under this holder.
        tool.SetParent(this.transform, false);
        return tool;
    }

}
