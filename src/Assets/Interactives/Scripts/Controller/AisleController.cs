/*
 * Runs one level in which the player finishes several props and then watches a scripted dialogue
 * scene. InitLevel wires each tool's zone and finish events. The timetable opens a repair popup,
 * the sticker opens a sticker picker, and the bag needs the book dragged into it. Each finish
 * handler calls UnlockAvatarTool, so the avatar click becomes usable only near the end. onToolDone
 * counts finished tools from toolsList, and when the count reaches toolsTotalCount it starts
 * PlayStoryAni. That coroutine queues the talk lines and switches both character animations on a
 * fixed timer.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;
using Spine;
using Spine.Unity;

public class AisleController : UIController
{
    public SecondTools secondTools;
    
    [Header("Tool")]
    public BroomTool broomTool;
    public CollisionEnterTool timeTableTool;
    public CollisionEnterTool stickerTool;
    public CollisionEnterTool bagTool;
    public CollisionClickTool avatarTool;

    [Header("Prop")]
    public SpriteRenderer sticker;
    public SpriteRenderer timeTable;
    public SpriteRenderer bag_Main;
    public SpriteRenderer bag_Tie;
    public Sprite[] bagStates;

    /// <summary>
    /// Values other than None index bagStates directly: Ori is 0, Open is 1 and PushedBook is 2, so
    /// bagStates needs at least three sprites. None (-1) is never used as an index.
    /// </summary>
    public enum BagState
    {
        None = -1,
        Ori,
        Open,
        PushedBook
    }
    
    public SpriteCollisionTriggerTool bookTool;
    
    [Header("Story")]
    public Animator girl1;
    public SkeletonAnimation girl2;
    public UIEffect girl1Controller;
    public UIEffect girl2Controller;
    public Sprite haleyName;
    public Sprite evelynName;

    /// <summary>
    /// Counts sticker applications since the picker last opened; ChangeStiker uses it to play a
    /// praise sound on every third one.
    /// </summary>
    int m_SoundTrigger;
    /// <summary>
    /// Drag hint from the book to the bag; it is created on bag entry and destroyed when the book
    /// drag starts.
    /// </summary>
    FingerTips finger;

    /// <summary>
    /// Kept so the story-end and skip callbacks can stop the timed animation script before it
    /// reaches its remaining steps.
    /// </summary>
    Coroutine storyCoroutine;

    protected override void Start()
    {
        // Zero alpha hides the timetable and sticker until their tools are used; the gray tint is
        // replaced by DOColor or by white later.
        timeTable.color = new Color(0.5f, 0.5f, 0.5f, 0);
        sticker.color = new Color(0.5f, 0.5f, 0.5f, 0);
        ChangeBagState(BagState.None);
        
        PreLoadResourcesManager.Instance.StartPreLoad(() => {
            showBook(GameData.Instance.CurrentLevelId, "Lv4/lv4story", 7, 1);
        });
    }
    
    protected override void InitLevel()
    {
        // Every finish handler below ends with UnlockAvatarTool, so the avatar is re-checked after
        // each tool.
        broomTool.OnFinished += (tool) =>
        {
            UnlockAvatarTool();
        };

        timeTableTool.OnEnterZone += OnTimeTableEnterZone;
        timeTableTool.OnFinished += (tool) =>
        {
            showToolParticles(timeTable.transform.position);
            UnlockAvatarTool();
        };
        
        stickerTool.OnEnterZone += OnStickerEnterZone;
        stickerTool.OnFinished += (tool) =>
        {
            // The sticker tool object is shown again and snapped back to its slot, because it was
            // hidden when it entered its zone.
            stickerTool.gameObject.SetActive(true);
            stickerTool.drag.BackImmediate();
            showToolParticles(sticker.transform.position);
            UnlockAvatarTool();
        };
        
        bagTool.OnEnterZone += OnBagEnterZone;
        bagTool.OnFinished += (tool) =>
        {
            tool.drag.enabled = false;
            showToolParticles(bag_Main.transform.position);
            UnlockAvatarTool();
        };

        // The book stays undraggable until the bag tool enters its zone (OnBagEnterZone turns
        // dragging on).
        bookTool.drag.enabled = false;
        bookTool.onBeginDrag.AddListener(OnBookDragStart);
        bookTool.onEndDrag.AddListener(OnBookDragEnd);
        bookTool.onHover.AddListener(OnBookEnterZone);
        
        avatarTool.canUse = false;
        avatarTool.OnPastered += OnAvatarClick;
        avatarTool.OnFinished += (tool) =>
        {
            
        };
        
        base.InitLevel();
    }

    /// <summary>
    /// Finishes the tool after a delay; the null check skips a tool destroyed during the wait.
    /// </summary>
    IEnumerator delayFinish(BaseTool tool, float delay)
    {
        yield return new WaitForSeconds(delay);
        if (tool != null)
        {
            tool.finishTool();
        }
    }

    public override void StartGame()
    {
        base.StartGame();
           
        girl1Controller.show();                        
    }

    protected override void onToolDone(BaseTool tool)
    {
        bool isCurTool = false;
        // Ignores tools that are not in toolsList. The break leaves only the inner loop, which
        // does not change the result.
        foreach (var toolsPool in toolsList)
        {
            for (int i = 0; i < toolsPool.Length; i++)
            {
                if (toolsPool[i] == tool)
                {
                    isCurTool = true;
                    break;
                }
            }
        }

        if (!isCurTool)
        {
            return;
        }
           
        string name = tool.toolName;
        // isToolFinished guards against a tool reporting twice, which would otherwise push the
        // count past toolsTotalCount and the story would never start.
        if (!isToolFinished(name))
        {
            Debug.Log("toolDone-------------------->" + name);
            toolsFinishedDic[name] = true;
            toolsFinishedCount++;
            Debug.Log(toolsFinishedCount + " / " + toolsTotalCount);
            publicBtnListController.UpdateCheckList(name, true);
            if (toolsFinishedCount == toolsTotalCount)
            {
                storyCoroutine = StartCoroutine(PlayStoryAni());
            }
        }
    }

    IEnumerator PlayStoryAni()
    {
        yield return new WaitForSeconds(0.5f);
        toolsPlate.HideTools();
        yield return new WaitForSeconds(1);
        
        // The dialogue is queued here, and the animation switches below run on their own timer
        // beside it.
        storyTalk.Add(new StoryAnimationTalk(StoryAnimationTalk.Side.Right, "Hey, Haley!", "Lv4/evelyn3", null, evelynName, 0.5f, 3f));
        storyTalk.Add(new StoryAnimationTalk(StoryAnimationTalk.Side.Left, "Hi!!!", "Lv4/haley5", null, haleyName, 1.5f, 2f));
        storyTalk.Add(new StoryAnimationTalk(StoryAnimationTalk.Side.Right, "I saw you in the audience, you must be very upset that I won the competition. I took your place, right?", "Lv4/evelyn4", null, evelynName, 1.5f, 9f));
        storyTalk.Add(new StoryAnimationTalk(StoryAnimationTalk.Side.Left, "No, I am not. Congrats. I, I...I wanna ask you about you and Jason. Did you go to the moives together?", "Lv4/haley6", null, haleyName, 2f, 9f));
        storyTalk.Add(new StoryAnimationTalk(StoryAnimationTalk.Side.Right, "Yes. He is with me now. We are more than a movie.", "Lv4/evelyn5", null, evelynName, 1f, 7f));
        storyTalk.Add(new StoryAnimationTalk(StoryAnimationTalk.Side.Right, "I finally took your place, my “bestie”, my “role model” from childhood. Haley, you lost everything to me this time. Consider it as my revenge for all these years. Jason is waiting for me outside. We are going to celebrate together. Bye!", "Lv4/evelyn6", null, evelynName, 5f, 20f));
        storyTalk.Add(new StoryAnimationTalk(StoryAnimationTalk.Side.Left, "......", "Lv4/haley7", null ,haleyName, 1f, 8.5f));
        
        // Both the normal end of the talk and the skip stop this coroutine, so later animation
        // triggers cannot fire after the level is done.
        PlayStoryTalk(true, () =>
        {
            if (storyCoroutine != null)
            {
                StopCoroutine(storyCoroutine);
            }
            delayLevelDone(0.5f);
        });
        
        ShowSkip(() =>
        {
            if (storyCoroutine != null)
            {
                StopCoroutine(storyCoroutine);
            }
            // On skip, both characters are frozen in place instead of playing out their remaining
            // clips.
            girl1.speed = 0;
            girl2.state.TimeScale = 0;
            delayLevelDone(.5f);
        });
        
        girl2Controller.show();
        
        yield return new WaitForSeconds(.5f);
        
        // Each girl2 step clears track 0 before setting a clip, so the old clip is dropped instead
        // of queued. Once talk is queued, the waits add up to 0.5+3.5+3.5+10.5+11+8+4+21 = 62 s
        // before the last trigger.
        girl2.state.ClearTracks();
        girl2.state.SetAnimation(0, "evelyn3", false);
        
        yield return new WaitForSeconds(3.5f);
        
        girl2.state.ClearTracks();
        girl2.state.SetAnimation(0, "standby", true);
        girl1.SetTrigger("Haley5");
        
        yield return new WaitForSeconds(3.5f);
        
        girl1.SetTrigger("StandBy");
        
        girl2.state.ClearTracks();
        girl2.state.SetAnimation(0, "evelyn4", false);
        
        yield return new WaitForSeconds(10.5f);
        
        girl2.state.ClearTracks();
        girl2.state.SetAnimation(0, "standby", true);
        girl1.SetTrigger("Haley6");

        yield return new WaitForSeconds(11f);
        
        girl1.SetTrigger("StandBy");
        
        girl2.state.ClearTracks();
        girl2.state.SetAnimation(0, "evelyn5", false);
        
        yield return new WaitForSeconds(8f);
        
        girl2.state.ClearTracks();
        girl2.state.SetAnimation(0, "standby", true);
        girl1.SetTrigger("Haley6_2");
        
        yield return new WaitForSeconds(4f);
        
        girl1.SetTrigger("StandBy");
        
        girl2.state.ClearTracks();
        girl2.state.SetAnimation(0, "evelyn6&get_out", false);
        
        yield return new WaitForSeconds(21f);
        
        girl1.SetTrigger("Haley7");
    }

    void OnTimeTableEnterZone(CollisionEnterTool tool, Collider2D col)
    {
        Indicators.Instance.removeIndicators();
        StartCoroutine(DoShowTimeTable(tool, col));
    }

    IEnumerator DoShowTimeTable(CollisionEnterTool tool, Collider2D col)
    {
        // The tool is disabled and hidden while the popup is open; OnCloseEnd brings it back.
        tool.drag.enabled = false;
        tool.gameObject.SetActive(false);
        yield return timeTable.DOColor(Color.gray, 0.3f).WaitForCompletion();
        yield return new WaitForSeconds(0.3f);
        
        string path = "PopView/TableTimeView";
        GameObject popView = GameObject.Instantiate(Resources.Load<GameObject>(path));
        // worldPositionStays false keeps the prefab's own layout under uiCanvas.
        popView.transform.SetParent(uiCanvas, false);
        
        FixView view = popView.transform.GetComponent<FixView>();
        // FixView adds OnSuccess to OnCloseEnd only when the repair completes, after the
        // OnCloseEnd handler below. So on success that handler re-enables the drag first, and this
        // one disables it again and finishes the tool.
        view.OnSuccess += () =>
        {
            timeTable.color = Color.white;
            tool.drag.enabled = false;
            
            tool.finishTool();
        };
        view.OnClose += () =>
        {
        };
        view.OnCloseEnd += () =>
        {
            //先显示道具，再放回去避免拖尾脏掉
            tool.gameObject.SetActive(true);
            tool.drag.enabled = true;
            tool.drag.BackImmediate();
            Destroy(view.gameObject);
        };
        view.show(col.bounds.center);
    }
    
    void OnStickerEnterZone(CollisionEnterTool tool, Collider2D col)
    {
        Indicators.Instance.removeIndicators();
        StartCoroutine(DoShowStickerBar(tool, col));
    }
    
    IEnumerator DoShowStickerBar(CollisionEnterTool tool, Collider2D col)
    {
        tool.drag.enabled = false;
        tool.gameObject.SetActive(false);
        yield return sticker.DOColor(Color.gray, 0.3f).WaitForCompletion();
        // The main tool plate is hidden while the sticker bar is up; OnSelectStickerPaster brings
        // it back.
        toolsPlate.HideTools();
        yield return new WaitForSeconds(0.3f);
        
        string path = "SecondTool/StickerTools";
        Transform pop = secondTools.loadSecondTools(path);
        
        ToolsImageLoader toolsImageLoader = pop.GetComponent<ToolsImageLoader>();
        toolsImageLoader.OnSelectItem += OnSelectStickerPaster;
        
        CollisionClickTool[] tools = pop.GetComponentsInChildren<CollisionClickTool>();
        // Each picker item gets its position as toolIndex and applies its sprite to the sticker
        // when pastered.
        for (int i = 0; i < tools.Length; i++)
        {
            CollisionClickTool toolItem = tools[i];
            toolItem.toolIndex = i;
            toolItem.OnPastered += ChangeStiker;
            toolItem.lockTool(MiniShopController.ShopType.Tools);
        }        
        m_SoundTrigger = 0;
        secondTools.popTools();
    }

    void ChangeStiker(CollisionClickTool tool)
    {            
        AudioManager.Instance.PlaySoundEffect("UI/shiny");
        
        var pic = secondTools.GetComponentInChildren<ToolsImageLoader>();
        if (pic != null)
        {
            pic.showSelectBtn();
        }
        
        sticker.sprite = tool.tool_default_Image.sprite;
        sticker.color = Color.white;
        
        // With m_SoundTrigger starting at 0, praise plays on the 1st, 4th and 7th application, and
        // so on.
        if (m_SoundTrigger % 3 == 0)
        {
            string[] sounds = {"UI/amazing", "UI/perfect", "UI/stunning"};
            string soundName = sounds[UnityEngine.Random.Range(0, sounds.Length)];
            AudioManager.Instance.PlaySoundEffect(soundName);
        }
        m_SoundTrigger++;
    }
    
    void OnSelectStickerPaster()
    {
        toolsPlate.PopTools();
        secondTools.hideTools(0);
        // The sticker tool finishes a second after the picker closes; its OnFinished handler then
        // shows the tool and snaps it back.
        StartCoroutine(delayFinish(stickerTool, 1));
    }

    void ChangeBagState(BagState state)
    {
        if (state == BagState.None)
        {
            bag_Main.color = new Color(1, 1, 1, 0);
            bag_Tie.color = new Color(1, 1, 1, 0);
        }
        else
        {
            bag_Main.color = Color.white;
            bag_Tie.color = Color.white;
            bag_Main.sprite = bagStates[(int)state];
        }
    }
    
    void OnBagEnterZone(CollisionEnterTool tool, Collider2D col)
    {
        // The bag tool hides and the closed bag appears. The player must now drag the book into
        // it, and bagTool only finishes in DoBookEnterZone.
        tool.gameObject.SetActive(false);
        ChangeBagState(BagState.Ori);
        if (finger == null)
        {
            finger = FingerTips.Create();
        }
        // The hint is created only once even if the bag tool enters again.
        finger.showTips(bookTool.transform.position, col.bounds.center, 1, -1);
        bookTool.drag.enabled = true;
    }

    void OnBookDragStart()
    {
        if (finger != null)
        {
            GameObject.Destroy(finger.gameObject);
            finger = null;
        }

        ChangeBagState(BagState.Open);
    }
    
    /// <summary>
    /// Closes the bag again when the book is dropped outside its target.
    /// </summary>
    void OnBookDragEnd()
    {
        ChangeBagState(BagState.Ori);
    }
    
    void OnBookEnterZone()
    {
        bookTool.gameObject.SetActive(false);
        StartCoroutine(DoBookEnterZone());
    }

    IEnumerator DoBookEnterZone()
    {
        // The pushed-book sprite shows for 1.5 s, then the bag closes. The bag tool is restored
        // and snapped back before finishTool is called.
        ChangeBagState(BagState.PushedBook);
        yield return new WaitForSeconds(1.5f);
        ChangeBagState(BagState.Ori);
        
        bagTool.gameObject.SetActive(true);
        bagTool.drag.BackImmediate();
        
        bagTool.finishTool();
    }

    void UnlockAvatarTool()
    {
        // The avatar becomes usable once the finished count is at least one below the total. With
        // 5 tools, that is when 4 are done, so the avatar is the last one left.
        if (toolsFinishedCount >= toolsTotalCount - 1)
        {
            avatarTool.canUse = true;
        }
    }

    void OnAvatarClick(CollisionClickTool tool)
    {
        // Disabling the click tool stops further clicks from reaching finishTool.
        tool.enabled = false;
        tool.finishTool();
    }
}
