/*
 * A yes/no confirmation popup created from a prefab through PopUpManager. Show sets the message,
 * wires both buttons and opens the view. The first answer hides the view and passes the result to
 * the callback. When OnCloseEnd fires, the view is unregistered and destroyed.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ConfirmPopUpController : PopView
{
    public Text msg;
    public GameObject btnYes;
    public GameObject btnNo;

    private Action<bool> m_answer;
    private bool m_answered;

    public static ConfirmPopUpController CreateAlert()
    {
        GameObject go = PopUpManager.Instance.createView("PopView/ConfirmPopUp", null);
        return go.GetComponent<ConfirmPopUpController>();
    }

    public void Show(string message, Action<bool> answer)
    {
        msg.text = message;
        m_answer = answer;
        // The answer is given on pointer down, not on click.
        EventTriggerListener.Get(btnYes).OnDown += OnClickYes;
        EventTriggerListener.Get(btnNo).OnDown += OnClickNo;
        OnCloseEnd += () =>
        {
            PopUpManager.Instance.removeView(transform);
            Destroy(gameObject);
        };
        show(content.position);
    }

    void OnClickYes(GameObject go, PointerEventData eventData)
    {
        answer(true);
    }

    void OnClickNo(GameObject go, PointerEventData eventData)
    {
        answer(false);
    }

    void answer(bool result)
    {
        // Guards against a second press, so hide and the callback run only once.
        if (m_answered)
        {
            return;
        }
        m_answered = true;
        hide();
        if (m_answer != null)
        {
            m_answer(result);
        }
    }
}
