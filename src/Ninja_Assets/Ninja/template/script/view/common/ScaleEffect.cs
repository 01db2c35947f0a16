/*
 * Hides its object by zeroing its scale in Start, then, when shown, animates uniform scale in the
 * way scaleType selects. None leaves the object at zero scale.
 */
using UnityEngine;
using DG.Tweening;

public class ScaleEffect : Effect {

    public enum ScaleType { 
        None,
        Enter,
        Loop,
        EnterAndLoop
    }

    public ScaleType scaleType;
    public float scaleFrom;
    public float tweenTime = 0.5f;
    public float scaleTo = 1;


    protected override void Start()
    {
        this.transform.localScale = Vector3.zero;

        // autoShow, delayShow and delay come from Effect.
        if (autoShow)
        {
            delayShow(delay);
        }
    }

    public override void show()
    {
        if (scaleType == ScaleType.Enter)
        {
            ScaleEnter();
        }
        else if (scaleType == ScaleType.Loop)
        {
            ScaleLoop();
        }
        else if (scaleType == ScaleType.EnterAndLoop)
        {

            ScaleEnterAndLoop();

        }

    }

    void ScaleEnter()
    {
        this.transform.localScale = Vector3.one * scaleFrom;
        this.transform.DOScale(Vector3.one * scaleTo, tweenTime);
    }

    void ScaleLoop()
    {

        this.transform.localScale = Vector3.one * scaleFrom;
        // A loop count of -1 repeats forever, and Yoyo swings back and forth between scaleFrom and
        // scaleTo.
        this.transform.DOScale(Vector3.one * scaleTo, tweenTime).SetLoops(-1, LoopType.Yoyo);

    }

    void ScaleEnterAndLoop()
    {
        // Unlike Enter, this grows from the current scale, which is zero after Start. With
        // scaleFrom 0.8 and scaleTo 1, it grows from 0 to 0.8, then pulses between 0.8 and 1.
        this.transform.DOScale(Vector3.one * scaleFrom, tweenTime).OnComplete(()=>{
            this.transform.DOScale(Vector3.one * scaleTo, tweenTime).SetLoops(-1, LoopType.Yoyo);
        });

    }

}
