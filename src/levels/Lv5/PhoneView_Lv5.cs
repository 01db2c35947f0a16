/*
 * Phone pop-up played in two taps. Tapping the closed message fades in the message and voice box,
 * and only then enables tapping the voice box. That tap plays the voice line with a talk bubble
 * for 9 s, then hides the view with OnSuccess attached to its close. Each tap handler unsubscribes
 * itself, so each step runs once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PhoneView_Lv5 : PopView {
    [Header("Dialog")]
    public CollisionClickTool btnMsg;
    public Image msg_Close;
    public Image msg_Name;
    public Image msg_Open;
    public Image showMsg;
    public Animator playVoice;
    public SpriteRenderer voiceBox;

    public Transform fingerCanvas;

    [Header("Story")]
    public Sprite avatar;
    public Sprite name;

    public event Action OnSuccess;

    Sequence seq;

    FingerTips m_finger;

    public float jumpHeight = 25;

    protected override void Start () {
        base.Start();
        // The opened message, shown message and voice box start fully transparent.
        Color c = new Color(1, 1, 1, 0);
        msg_Open.color = c;
        showMsg.color = c;
        voiceBox.color = c;
        // The tap listener is attached only once the show has finished.
        OnShowEnd += ()=>{
            EventTriggerListener.Get(msg_Close.gameObject).OnDown += OnMsgPastered;
        };
    }

    /// <summary>
    /// Bounces the closed message up by jumpHeight, back down, up by half of it, then down, 0.1 s
    /// per step; with 25 that is 25 then 12.5 in a 0.4 s cycle, and -1 loops it without end.
    /// </summary>
    void PlayJumpAnim () {
        seq = DOTween.Sequence();
        float basePos = msg_Close.transform.localPosition.y;
        seq.Append(msg_Close.transform.DOLocalMoveY(basePos + jumpHeight, .1f));
        seq.Append(msg_Close.transform.DOLocalMoveY(basePos, .1f));

        seq.Append(msg_Close.transform.DOLocalMoveY(basePos + jumpHeight /2, .1f));
        seq.Append(msg_Close.transform.DOLocalMoveY(basePos, .1f));

        seq.SetLoops(-1);

        seq.Play();
    }

    void OnMsgPastered (GameObject go, UnityEngine.EventSystems.PointerEventData eventData) {
        AudioManager.Instance.PlaySoundEffect("Lv5/New_Message_3");
        EventTriggerListener.Get(msg_Close.gameObject).OnDown -= OnMsgPastered;

        StartCoroutine(DoShowMsg());
    }

    IEnumerator DoShowMsg () {

        msg_Close.color = new Color(1, 1, 1, 0);
        msg_Name.color = new Color(1, 1, 1, 0);
        yield return showMsg.DOFade(1, 0.3f).WaitForCompletion();
        yield return new WaitForSeconds(0.2f);
        yield return voiceBox.DOFade(1, 0.5f).WaitForCompletion();

        // The voice box accepts taps only after it has fully faded in.
        btnMsg.OnPastered += OnVoiceBoxPastered;

        // Reuses an existing hint rather than creating a second one.
        if (m_finger == null) {
            m_finger = FingerTips.Create(fingerCanvas);
        }
        m_finger.showScale(voiceBox.transform.position, Vector3.one, Vector3.one * .7f, .5f, -1);
    }

    void OnVoiceBoxPastered (CollisionClickTool tool) {
        tool.OnPastered -= OnVoiceBoxPastered;

        StartCoroutine(DoVoiceBoxPastered());
    }

    IEnumerator DoVoiceBoxPastered () {

        if (m_finger != null) {
            Destroy(m_finger.gameObject);
            m_finger = null;
        }

        playVoice.SetTrigger("Play");
        AudioManager.Instance.PlaySoundEffect("Lv5/jason2");
        TalkUIController talkController = TalkUIController.Create();
        talkController.ShowLeft("Haley, I need to talk to you face to face. I am on my way to your home.", "Lv5/jason2", avatar, name);
        // The bubble is hidden after a fixed 9 s.
        yield return new WaitForSeconds(9f);
        talkController.Hide();

        playVoice.SetTrigger("Stop");
        // OnSuccess runs when the close finishes, not at the tap.
        OnCloseEnd += OnSuccess;
        hide();

    }
}
