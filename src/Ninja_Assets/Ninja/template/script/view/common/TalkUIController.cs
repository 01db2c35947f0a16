/*
 * A dialogue bubble UI with a left and a right speaker panel, created under TopCanvas. Showing one
 * side hides the other, fills in the text, avatar and name image, and pops the panel in from zero
 * scale. Hide shrinks the whole UI and then destroys it.
 */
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
    }

    public void ShowLeft(string text, string sound, Sprite avatar, Sprite talkName)
    {
        rightTalk.gameObject.SetActive(false);
        show(leftTalk, leftText, leftAvatar, leftName, text, avatar, talkName);
    }

    public void ShowRight(string text, string sound, Sprite avatar, Sprite talkName)
    {
        leftTalk.gameObject.SetActive(false);
        show(rightTalk, rightText, rightAvatar, rightName, text, avatar, talkName);
    }

    void show(Transform talk, Text textLabel, Image avatarImage, Image nameImage, string text, Sprite avatar, Sprite talkName)
    {
        textLabel.text = text;

        // A null avatar or name hides its image instead of showing an empty one.
        avatarImage.gameObject.SetActive(avatar != null);
        avatarImage.sprite = avatar;

        nameImage.gameObject.SetActive(talkName != null);
        nameImage.sprite = talkName;

        talk.gameObject.SetActive(true);
        // Killing the running tween and resetting the scale lets a new line restart the pop-in,
        // even in the middle of an animation.
        talk.DOKill();
        talk.localScale = Vector3.zero;
        talk.DOScale(Vector3.one, tweenTime).SetEase(Ease.OutBack);
    }

    public void Hide()
    {
        // Hide runs only once; later calls during the shrink are ignored.
        if (m_isHiding)
        {
            return;
        }
        m_isHiding = true;

        // Stops any panel pop-in still running before the root starts to shrink.
        leftTalk.DOKill();
        rightTalk.DOKill();
        transform.DOScale(Vector3.zero, tweenTime).SetEase(Ease.InBack).OnComplete(() =>
        {
            Destroy(gameObject);
        });
    }
}
