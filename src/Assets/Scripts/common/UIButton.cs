/*
 * Pops buttons in with a scale tween. Each button starts at zero scale, grows to its original
 * scale when ShowUIButton is called, and shrinks to zero on the UI disappear event that
 * MySceneManager broadcasts. Only enabled buttons are in the static list and subscribed to that
 * event.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public float tweenTime = 0.5f;

    private static List<UIButton> m_buttons = new List<UIButton>();
    private Vector3 m_originScale;

    void Awake()
    {
        m_originScale = transform.localScale;
        transform.localScale = Vector3.zero;
    }

    void OnEnable()
    {
        m_buttons.Add(this);
        Messenger.AddListener("event_ui_disappear_effect", disAppear);
    }

    void OnDisable()
    {
        m_buttons.Remove(this);
        Messenger.RemoveListener("event_ui_disappear_effect", disAppear);
    }

    public static void ShowUIButton()
    {
        // Loops over a copy, so the list can change during the loop.
        foreach (UIButton button in m_buttons.ToArray())
        {
            button.show();
        }
    }

    void show()
    {
        transform.DOKill();
        transform.DOScale(m_originScale, tweenTime).SetEase(Ease.OutBack);
    }

    void disAppear()
    {
        transform.DOKill();
        transform.DOScale(Vector3.zero, tweenTime).SetEase(Ease.InBack);
    }
}
