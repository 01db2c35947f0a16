/*
 * A popup phone call with an answer and a hang-up button. Once the show animation ends, it wires
 * press handlers to both buttons and starts a looping bounce on the answer button. Either press
 * kills the bounce and hides the popup. Answering also adds OnAnswer to OnCloseEnd, so OnAnswer's
 * subscribers run only after the close finishes.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class PhoneView : PopView
{

    public GameObject btnAnswer;
    public GameObject btnHangUp;

    private Sequence seq;

    public float jumpHeight = 25;


    public event Action OnAnswer;

    protected override void Start()
    {
        base.Start();

        OnShowEnd += delegate
        {
            EventTriggerListener.Get(btnAnswer).OnDown += delegate (GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
            {
                seq.Kill();
                OnCloseEnd += OnAnswer;
                hide();
            };

            EventTriggerListener.Get(btnHangUp).OnDown += delegate (GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
            {
                seq.Kill();
                hide();
            };

            PlayJumpAnim();

        };
    }

    void PlayJumpAnim()
    {

        seq = DOTween.Sequence();
        // y is read once, so every step returns to the same resting height instead of drifting.
        float y = btnAnswer.transform.localPosition.y;
        seq.Append(btnAnswer.transform.DOLocalMoveY(y + jumpHeight, .2f));
        seq.Append(btnAnswer.transform.DOLocalMoveY(y, .2f));

        seq.Append(btnAnswer.transform.DOLocalMoveY(y + jumpHeight/2, .2f));
        seq.Append(btnAnswer.transform.DOLocalMoveY(y, .2f));

        // A loop count of -1 repeats the 0.8 s bounce forever, until a button press kills it.
        seq.SetLoops(-1);
        seq.Play();

    }
}
