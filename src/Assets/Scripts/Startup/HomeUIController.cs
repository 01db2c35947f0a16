/*
 * Drives the home screen's intro and buttons. Start freezes the title animation and waits for
 * resource preloading, then fades out the shade and runs Init. Init chains the character's
 * slide-in, two Spine animations and the title's entrance, and ends by showing the play button.
 * Sound effects run on their own timed coroutine alongside. Every button routes through one
 * handler that ignores input until m_clickEnable is set at the end of the intro. Ad callbacks
 * pause and resume game time while a plugin ad is on screen.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Spine.Unity;

public class HomeUIController : MonoBehaviour
{
    public Image shade;
    [Header("Animation")]
    public UIEffect girl1Appear;
    public UIEffect otherAppear;
    public SkeletonAnimation girl1;
    public SkeletonAnimation title;

    [Header("Btn")]
    public GameObject btnPlay;
    public GameObject btnShop;
    public GameObject btnRateUs;
    public GameObject btnPrivacy;
    public GameObject btnReset;

    /// <summary>
    /// False until showPlayBtn runs, and false again once play is pressed; OnClickButton drops
    /// every press while it is false.
    /// </summary>
    bool m_clickEnable;

    /// <summary>
    /// Subscribes here and unsubscribes in OnDisable, so a disabled or destroyed controller gets no
    /// ad callbacks.
    /// </summary>
    void OnEnable()
    {
        PluginManager.Instance.OnAdsShowHandler += OnAdsShow;
        PluginManager.Instance.OnAdsRemoveHandler += OnAdsRemove;
    }
    void OnDisable()
    {
        PluginManager.Instance.OnAdsShowHandler -= OnAdsShow;
        PluginManager.Instance.OnAdsRemoveHandler -= OnAdsRemove;
    }
    void OnAdsShow(AdType adType)
    {
        if (adType == AdType.UnityPlugin)
        {
            // Stops scaled time, freezing tweens and coroutines that use scaled time, while a
            // UnityPlugin ad shows; OnAdsRemove restores it.
            Time.timeScale = 0;
        }
    }
    void OnAdsRemove(AdType adType)
    {
        if (adType == AdType.UnityPlugin)
        {
            Time.timeScale = 1;
        }
    }

    // Use this for initialization
    void Start()
    {
        // Freezes the title's Spine animation so it stays still until preloading ends and the
        // intro sets its time scale back to 1.
        title.timeScale = 0;
        // The callback runs once preloading finishes; only then is the shade removed and the intro
        // started.
        PreLoadResourcesManager.Instance.StartPreLoad(() =>
        {
            shade.DOFade(0, 0.2f).OnComplete(() =>
            {
                shade.gameObject.SetActive(false);
            });
            title.gameObject.SetActive(false);
            Init();
        });
    }

    void Init()
    {
        initBtns();

        // Hidden during the intro; showPlayBtn makes it visible and scales it up from zero.
        btnPlay.SetActive(false);

        // The handler must be attached before girl1Appear.show() below, or the end of the slide-in
        // would be missed.
        girl1Appear.OnShowEnd += () =>
        {
            girl1.state.ClearTracks();
            // After the one-shot turning_angry clip completes, the character loops angry_standby
            // and the title plays get_in on track 1, then loops standby, and only then does the
            // play button appear.
            girl1.state.SetAnimation(0, "turning_angry", false).Complete += (trackEntry) =>
            {
                girl1.state.ClearTracks();
                girl1.state.SetAnimation(0, "angry_standby", true);

                title.gameObject.SetActive(true);
                title.timeScale = 1;
                title.state.SetAnimation(1, "get_in", false).Complete += (_trackEntry) =>
                {
                    title.state.ClearTracks();
                    title.state.SetAnimation(1, "standby", true);

                    showPlayBtn();
                };
            };
        };
        StartCoroutine(DoPlaySoundEffect());
        girl1Appear.show();
        otherAppear.show();
    }
    /// <summary>
    /// The waits add up, so the four sounds start at about 2.5, 6.2, 6.7 and 8.2 seconds after
    /// Init.
    /// </summary>
    IEnumerator DoPlaySoundEffect()
    {
        yield return new WaitForSeconds(2.5f);
        AudioManager.Instance.PlaySoundEffect("LvHome/heartbroken");
        yield return new WaitForSeconds(3.7f);
        AudioManager.Instance.PlaySoundEffect("UI/RopeSwing");
        yield return new WaitForSeconds(0.5f);
        AudioManager.Instance.PlaySoundEffect("LvHome/logo0246");
        yield return new WaitForSeconds(1.5f);
        AudioManager.Instance.PlaySoundEffect("LvHome/logohit");
    }

    /// <summary>
    /// All five buttons share OnClickButton and react on pointer down, not on release.
    /// </summary>
    void initBtns()
    {
        EventTriggerListener.Get(btnShop).OnDown += OnClickButton;
        EventTriggerListener.Get(btnRateUs).OnDown += OnClickButton;
        EventTriggerListener.Get(btnPrivacy).OnDown += OnClickButton;
        EventTriggerListener.Get(btnReset).OnDown += OnClickButton;
        EventTriggerListener.Get(btnPlay).OnDown += OnClickButton;
    }

    void showPlayBtn()
    {
        m_clickEnable = true;
        btnPlay.SetActive(true);
        btnPlay.transform.localScale = Vector3.zero;
        btnPlay.transform.DOScale(1, 0.5f);
    }

    void OnClickButton(GameObject go, PointerEventData eventData)
    {
        if (!m_clickEnable)
        {
            return;
        }

        // Dispatch goes by GameObject name, so renaming a button in the scene stops it from
        // working; an unknown name does nothing.
        switch (go.name)
        {
            case "btn_shop":
                clickShop();
                break;
            case "btn_rateus":
                clickRateUs();
                break;
            case "btn_privacy":
                clickPrivacy();
                break;
            case "btn_reset":
                clickReset();
                break;
            case "btn_play":
                clickPlay(go, eventData);
                break;
        }
    }

    void clickPlay(GameObject go, PointerEventData eventData)
    {
        // Clearing the flag and disabling this button's listener keep a second press from starting
        // the scene change twice.
        m_clickEnable = false;
        EventTriggerListener.Get(go).enabled = false;

        AudioManager.Instance.PlaySoundEffect("LvHome/femaleplaybutton", 1f, 0.1f);
        // Spawns the click effect under Level/CanvasUI at the button's world position; both the
        // resource and that path must exist in the scene.
        GameObject clickLevel = GameObject.Instantiate(Resources.Load<GameObject>("5clickLevel"));
        clickLevel.transform.SetParent(GameObject.Find("Level/CanvasUI").transform, false);
        clickLevel.transform.position = go.transform.position;

        MySceneManager.Instance.replaceSceneNoAds("StoryPage", true, 1.6f);
    }

    void clickShop()
    {
        ShopController.ShowShop(GameObject.Find("TopCanvas").transform);
    }

    void clickRateUs()
    {
        RateUS.ShowRateUS (GameObject.Find ("TopCanvas").transform, RateUS.RateUSType.ByAuto, null);
    }

    void clickPrivacy()
    {
        Application.OpenURL("http://www.privacy-site.example/privacy-policy/");
    }

    /// <summary>
    /// On confirmation, calls completeLevel with 0 for ids 1 through 5 and sets the max available
    /// id back to 1; cancelling changes nothing.
    /// </summary>
    void clickReset()
    {
        ConfirmPopUpController confirmPopup = ConfirmPopUpController.CreateAlert();
        confirmPopup.Show("Are you sure you want to reset the game?", delegate(bool reset)
        {
            if (reset)
            {
                for(int i=1;i<6;i++)
                    GameData.Instance.completeLevel(i, 0);

                GameData.Instance.setMaxAvailableId(1);
            }
        });
    }
}
