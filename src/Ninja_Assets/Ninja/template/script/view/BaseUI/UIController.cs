/*
 * Runs a level scene: it registers the tools under toolsPlate, starts the level through the
 * preloader, and counts each tool name's first completion, ending the level one second after the
 * count reaches the total. Level end records the current level as completed and changes scene to
 * the map, or to NextApp at the last level; one flag stops levelDone from running twice and
 * another keeps scene changes to one request. It also shows a story book page, a timed sequence of
 * talk lines with an optional skip button, and particle effects, all as coroutines on this
 * component; a scene replacement event stops the talk and hides the skip button.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour
{

    /// <summary>
    /// One step of a talk sequence: playStoryTalk waits delay, plays sound if set, shows text on
    /// the given side if set, then waits duration. The sound-only constructor leaves text null, so
    /// that step shows nothing.
    /// </summary>
    public class StoryAnimationTalk
    {

        public enum Side
        {
            Left,
            Right
        }

        public Side side;
        public string text;
        public string sound;
        public Sprite avatar;
        public Sprite name;
        public float delay;
        public float duration;

        public StoryAnimationTalk(Side side, string text, string sound, Sprite avatar, Sprite name, float delay, float duration)
        {
            this.side = side;
            this.text = text;
            this.sound = sound;
            this.avatar = avatar;
            this.name = name;
            this.delay = delay;
            this.duration = duration;
        }

        public StoryAnimationTalk(string sound, float delay, float duration)
        {
            this.sound = sound;
            this.delay = delay;
            this.duration = duration;
        }
    }

    public Transform uiCanvas;
    public ToolsPlate toolsPlate;
    public PublicBtnListController publicBtnListController;
    public GameObject moreGames;

    [Header("Story")]
    public string storyBookPath = "UI/StoryBook";
    public string storyPagePath = "StoryBook/page";
    public string skipBtnPath = "UI/SkipBtn";

    [Header("Effect")]
    public string toolParticlesPath = "Effect/ToolParticles";
    public float toolParticlesTime = 2f;

    [Header("Scene")]
    public float sceneChangeDelay = 1.5f;

    /// <summary>
    /// Each registered array is kept so onToolDone can ignore completions from tools that were
    /// never registered here.
    /// </summary>
    public List<BaseTool[]> toolsList = new List<BaseTool[]>();
    /// <summary>
    /// Keyed by toolName, so tools sharing a name share one flag and complete once between them.
    /// </summary>
    public Dictionary<string, bool> toolsFinishedDic = new Dictionary<string, bool>();
    public int toolsFinishedCount;
    /// <summary>
    /// Raised only in Awake for the plate's tools; AddTools leaves it unchanged, so callers adding
    /// other tools must raise it for them to count toward level end.
    /// </summary>
    public int toolsTotalCount;

    public List<StoryAnimationTalk> storyTalk = new List<StoryAnimationTalk>();

    private TalkUIController m_talkUI;
    private Coroutine m_storyCoroutine;
    private GameObject m_skipBtn;
    private Action m_onSkip;
    /// <summary>
    /// Set by the first levelDone so any later call returns at once.
    /// </summary>
    private bool m_isLevelDone;
    /// <summary>
    /// Set by the first replaceScene so only one scene change is requested.
    /// </summary>
    private bool m_isLeaving;

    protected virtual void Awake()
    {
        //工具在子类InitLevel之前登记, 完成计数先于子类的OnFinished回调
        if (toolsPlate != null)
        {
            // GetComponentsInChildren skips inactive objects by default, so only active tools are
            // registered and counted.
            BaseTool[] tools = toolsPlate.GetComponentsInChildren<BaseTool>();
            AddTools(tools);
            toolsTotalCount += tools.Length;
        }
    }

    protected virtual void OnEnable()
    {
        // Subscribed only while enabled, so a disabled controller no longer reacts to scene
        // replacement.
        Messenger.AddListener("event_replace_scene", onChangeScene);
    }

    protected virtual void OnDisable()
    {
        Messenger.RemoveListener("event_replace_scene", onChangeScene);
    }

    private void onChangeScene()
    {
        stopStoryTalk();
        HideSkip();
    }

    protected virtual void Start()
    {
        // InitLevel is handed to the preloader as its callback instead of being called here.
        PreLoadResourcesManager.Instance.StartPreLoad(InitLevel);
    }

    public void showBook(int levelId, string storySound, float duration, float delay = 0)
    {
        StartCoroutine(playBook(levelId, storySound, duration, delay));
    }

    /// <summary>
    /// Waits delay, shows the page sprite loaded from storyPagePath plus the id (level 3 loads
    /// StoryBook/page3 with the default path), scales it in, keeps it for duration, waits for the
    /// scale-out tween before destroying it, then calls InitLevel.
    /// </summary>
    IEnumerator playBook(int levelId, string storySound, float duration, float delay)
    {
        yield return new WaitForSeconds(delay);

        GameObject book = Instantiate(Resources.Load<GameObject>(storyBookPath));
        book.transform.SetParent(uiCanvas, false);
        Image page = book.transform.Find("Page").GetComponent<Image>();
        page.sprite = Resources.Load<Sprite>(storyPagePath + levelId);

        book.transform.localScale = Vector3.zero;
        book.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
        AudioManager.Instance.PlaySoundEffect(SoundConfig.Sound_Book);
        AudioManager.Instance.PlaySoundEffect(storySound, 1, 0.5f);

        yield return new WaitForSeconds(duration);

        yield return book.transform.DOScale(Vector3.zero, 0.5f).SetEase(Ease.InBack).WaitForCompletion();
        Destroy(book);

        InitLevel();
    }

    protected virtual void InitLevel()
    {
        if (publicBtnListController != null)
        {
            publicBtnListController.OnQuit += quitPage;
        }

        StartGame();
    }

    public virtual void StartGame()
    {
        if (toolsPlate != null)
        {
            // onFirstPopTools unsubscribes itself, so the UI buttons are shown after the first pop
            // only.
            toolsPlate.OnPopTools += onFirstPopTools;
            toolsPlate.PopTools(0.5f);
        }
        else
        {
            ShowUIButtonEffect();
        }
    }

    private void onFirstPopTools()
    {
        toolsPlate.OnPopTools -= onFirstPopTools;
        ShowUIButtonEffect();
    }

    public void ShowUIButtonEffect()
    {
        UIButton.ShowUIButton();
    }

    public void AddTools(BaseTool[] tools)
    {
        toolsList.Add(tools);
        foreach (BaseTool tool in tools)
        {
            // The indexer, unlike Add, overwrites an existing name instead of throwing, resetting
            // it to unfinished.
            toolsFinishedDic[tool.toolName] = false;
            tool.OnFinished += onToolDone;
        }
    }

    public bool isToolFinished(string toolName)
    {
        bool finished;
        // Unknown names count as unfinished.
        return toolsFinishedDic.TryGetValue(toolName, out finished) && finished;
    }

    protected virtual void onToolDone(BaseTool tool)
    {
        bool contains = false;
        foreach (BaseTool[] tools in toolsList)
        {
            if (Array.IndexOf(tools, tool) >= 0)
            {
                contains = true;
                break;
            }
        }

        if (!contains)
        {
            return;
        }

        string toolName = tool.toolName;
        // A second completion of the same name returns here, so the count rises once per name
        // until replay clears the flags.
        if (isToolFinished(toolName))
        {
            return;
        }

        toolsFinishedDic[toolName] = true;
        toolsFinishedCount++;
        if (publicBtnListController != null)
        {
            publicBtnListController.UpdateCheckList(toolName, true);
        }

        // With three tools counted, the third distinct completion starts the one-second delay to
        // levelDone.
        if (toolsFinishedCount == toolsTotalCount)
        {
            delayLevelDone(1f);
        }
    }

    public void showToolParticles(Vector3 position)
    {
        AudioManager.Instance.PlaySoundEffect(SoundConfig.Sound_ToolFinish);
        StartCoroutine(playToolParticles(position));
    }

    IEnumerator playToolParticles(Vector3 position)
    {
        GameObject particles = Instantiate(Resources.Load<GameObject>(toolParticlesPath));
        particles.transform.SetParent(uiCanvas, false);
        particles.transform.position = position;
        foreach (ParticleSystem ps in particles.GetComponentsInChildren<ParticleSystem>())
        {
            ps.Play();
        }

        yield return new WaitForSeconds(toolParticlesTime);

        Destroy(particles);
    }

    public void PlayStoryTalk(bool hideOnComplete, Action onComplete)
    {
        stopStoryTalk();
        // Stopping first leaves one tracked coroutine; the list is copied so changes to storyTalk
        // during playback can't disturb the running loop.
        m_storyCoroutine = StartCoroutine(playStoryTalk(new List<StoryAnimationTalk>(storyTalk), hideOnComplete, onComplete));
    }

    IEnumerator playStoryTalk(List<StoryAnimationTalk> talks, bool hideOnComplete, Action onComplete)
    {
        foreach (StoryAnimationTalk talk in talks)
        {
            if (talk.delay > 0)
            {
                yield return new WaitForSeconds(talk.delay);
            }

            if (!string.IsNullOrEmpty(talk.sound))
            {
                AudioManager.Instance.PlaySoundEffect(talk.sound);
            }

            if (!string.IsNullOrEmpty(talk.text))
            {
                // Created on the first line with text and reused until hideTalk drops it.
                if (m_talkUI == null)
                {
                    m_talkUI = TalkUIController.Create();
                }

                if (talk.side == StoryAnimationTalk.Side.Left)
                {
                    m_talkUI.ShowLeft(talk.text, talk.sound, talk.avatar, talk.name);
                }
                else
                {
                    m_talkUI.ShowRight(talk.text, talk.sound, talk.avatar, talk.name);
                }
            }

            if (talk.duration > 0)
            {
                yield return new WaitForSeconds(talk.duration);
            }
        }

        // Cleared before the callbacks so stopStoryTalk called from onComplete finds nothing to
        // stop; the skip button is hidden even when hideOnComplete is false, which leaves the last
        // line showing.
        m_storyCoroutine = null;
        if (hideOnComplete)
        {
            hideTalk();
        }
        HideSkip();

        if (onComplete != null)
        {
            onComplete();
        }
    }

    private void stopStoryTalk()
    {
        if (m_storyCoroutine != null)
        {
            StopCoroutine(m_storyCoroutine);
            m_storyCoroutine = null;
        }
        // The talk UI is hidden even when no sequence is running.
        hideTalk();
    }

    private void hideTalk()
    {
        if (m_talkUI != null)
        {
            m_talkUI.Hide();
            m_talkUI = null;
        }
    }

    public void ShowSkip(Action onSkip)
    {
        // A newer callback replaces an earlier one; only the latest runs on click.
        m_onSkip = onSkip;

        if (m_skipBtn == null)
        {
            m_skipBtn = Instantiate(Resources.Load<GameObject>(skipBtnPath));
            m_skipBtn.transform.SetParent(uiCanvas, false);
            // The down handler is attached only when the button is created, so repeated ShowSkip
            // calls don't stack handlers.
            EventTriggerListener.Get(m_skipBtn).OnDown += onClickSkip;
        }

        m_skipBtn.SetActive(true);
        // Killing the previous tween lets the pop-in restart from zero scale.
        m_skipBtn.transform.DOKill();
        m_skipBtn.transform.localScale = Vector3.zero;
        m_skipBtn.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
    }

    public void HideSkip()
    {
        m_onSkip = null;

        if (m_skipBtn != null)
        {
            m_skipBtn.transform.DOKill();
            m_skipBtn.SetActive(false);
        }
    }

    private void onClickSkip(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Copied first because HideSkip clears m_onSkip before the callback runs; a click while no
        // callback is set finds null and does nothing.
        Action onSkip = m_onSkip;
        if (onSkip == null)
        {
            return;
        }

        AudioManager.Instance.PlaySoundEffect(SoundConfig.Sound_ClickBtn);
        stopStoryTalk();
        HideSkip();
        onSkip();
    }

    public void delayLevelDone(float delay)
    {
        StartCoroutine(doDelayLevelDone(delay));
    }

    IEnumerator doDelayLevelDone(float delay)
    {
        yield return new WaitForSeconds(delay);
        levelDone();
    }

    public virtual void levelDone()
    {
        if (m_isLevelDone)
        {
            return;
        }
        m_isLevelDone = true;

        AudioManager.Instance.PlaySoundEffect(SoundConfig.Sound_LevelFinish);

        int levelId = GameData.Instance.CurrentLevelId;
        // The finished level's id is stored before leaving the scene.
        GameData.Instance.ToCompleteId = levelId;

        // Reaching or passing MaxLevelNum leads to the NextApp scene instead of the map;
        // replaceScene passes showEffect and sceneChangeDelay on to the scene manager.
        if (levelId >= GameData.Instance.MaxLevelNum)
        {
            replaceScene("NextApp", true);
        }
        else
        {
            backToMap(true);
        }
    }

    public void backToMap(bool showEffect)
    {
        replaceScene("MapPage", showEffect);
    }

    private void replaceScene(string sceneName, bool showEffect)
    {
        if (m_isLeaving)
        {
            return;
        }
        m_isLeaving = true;

        MySceneManager.Instance.replaceSceneNoAds(sceneName, showEffect, sceneChangeDelay);
    }

    public virtual void replay()
    {
        stopStoryTalk();
        HideSkip();

        toolsFinishedCount = 0;
        // Keys are copied first because writing entries while enumerating the live key collection
        // can throw.
        foreach (string toolName in new List<string>(toolsFinishedDic.Keys))
        {
            toolsFinishedDic[toolName] = false;
            if (publicBtnListController != null)
            {
                publicBtnListController.UpdateCheckList(toolName, false);
            }
        }
    }

    protected virtual void quitPage()
    {
        ConfirmPopUpController confirmPopUpController = ConfirmPopUpController.CreateAlert();
        // Only a true answer returns to the map; false leaves the level as it is.
        confirmPopUpController.Show("Are you sure you want to return to the map?", (bool result) =>
        {
            if (result)
            {
                backToMap(true);
            }
        });
    }
}
