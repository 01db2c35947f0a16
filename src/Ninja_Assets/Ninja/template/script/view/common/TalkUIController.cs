using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TalkUIController : MonoBehaviour
{

    [Header("Left")]
    public Transform leftTalk;
    public Text leftText;
    public Image leftAvatar;
    public Image leftName;

    [Header("Right")]
    public Transform rightTalk;
    public Text rightText;
    public Image rightAvatar;
    public Image rightName;

    public float tweenTime = 0.3f;

    private string m_sound;
    private bool m_isHiding;

    public static TalkUIController Create()
    {
        GameObject go = Instantiate(Resources.Load<GameObject>("UI/TalkUI"));
        go.transform.SetParent(GameObject.Find("TopCanvas").transform, false);
        return go.GetComponent<TalkUIController>();
    }

    void Awake()
    {
        leftTalk.gameObject.SetActive(false);
        rightTalk.gameObject.SetActive(false);

        //点击对话框重播语音
        EventTriggerListener.Get(leftTalk.gameObject).OnDown += onClickTalk;
        EventTriggerListener.Get(rightTalk.gameObject).OnDown += onClickTalk;
    }

    public void ShowLeft(string text, string sound, Sprite avatar, Sprite talkName)
    {
        rightTalk.gameObject.SetActive(false);
        show(leftTalk, leftText, leftAvatar, leftName, text, sound, avatar, talkName);
    }

    public void ShowRight(string text, string sound, Sprite avatar, Sprite talkName)
    {
        leftTalk.gameObject.SetActive(false);
        show(rightTalk, rightText, rightAvatar, rightName, text, sound, avatar, talkName);
    }

    void show(Transform talk, Text textLabel, Image avatarImage, Image nameImage, string text, string sound, Sprite avatar, Sprite talkName)
    {
        m_sound = sound;

        textLabel.text = text;

        avatarImage.gameObject.SetActive(avatar != null);
        avatarImage.sprite = avatar;

        nameImage.gameObject.SetActive(talkName != null);
        nameImage.sprite = talkName;

        talk.gameObject.SetActive(true);
        talk.DOKill();
        talk.localScale = Vector3.zero;
        talk.DOScale(Vector3.one, tweenTime).SetEase(Ease.OutBack);
    }

    void onClickTalk(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (m_isHiding || string.IsNullOrEmpty(m_sound))
        {
            return;
        }
        AudioManager.Instance.PlaySoundEffect(m_sound);
    }

    public void Hide()
    {
        if (m_isHiding)
        {
            return;
        }
        m_isHiding = true;

        leftTalk.DOKill();
        rightTalk.DOKill();
        transform.DOScale(Vector3.zero, tweenTime).SetEase(Ease.InBack).OnComplete(() =>
        {
            Destroy(gameObject);
        });
    }
}
