/*
 * A view popup built on UIEffect: Awake fixes the settings so the view drops in from nine units
 * above its current position without showing itself. Show fades a mask to half opacity and tweens
 * the view into place; disappear fades the mask out, shrinks the view to zero and destroys it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ViewEffect : UIEffect
{
    public Image mask;
    private void Awake()
    {
        // Awake runs before base Start reads these fields, so these values override anything set
        // in the Inspector.
        autoShow = false;
        disAppearAffterEffect = false;
        appearDirection = AppearDirection.Up;
        targetType = TargetType.CURRENT;
        appearOffset = 9.0f;
        tweenTime = 0.8f;
    }
    protected override void Start()
    {
        base.Start();
        if (mask != null)
        {
            var maskColor = mask.color;
            maskColor.a = 0f;
            mask.color = maskColor;
        }
    }

    public override void show()
    {
        if (mask != null)
        {
            mask.DOFade(0.5f, 0.25f);
        }
        // showStart fires when the tween actually starts, after the delay, not when show is
        // called.
        effectTarget.DOLocalMove(targetPos, tweenTime).SetEase(Ease.OutBack).SetDelay(delay).OnStart(()=>
        {
            showStart();
        }).OnComplete(()=> 
        {
            showEnd();
        });
    }

    public override void disAppear()
    {
        disAppearStart();
        if (mask != null)
        {
            mask.DOFade(0.0f, 0.25f);
        }
        // The GameObject is destroyed at the end, so a view can't be shown again after it
        // disappears.
        effectTarget.DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack).OnComplete(()=>
        {
            disAppearEnd();
            Destroy(gameObject);
        });
    }
}
