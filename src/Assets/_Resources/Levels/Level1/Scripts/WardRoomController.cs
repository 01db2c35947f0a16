/*
 * Drives the ward level, where the thermometer, hematomanometer, X-ray, medicine spoon and phone
 * tools each run a small interaction before calling finishTool. onToolDone counts each listed tool
 * once. When every tool is counted, it starts the scripted phone-call story, and both the talk's
 * end and the skip button end the level. The thermometer, X-ray, hematomanometer and medicine
 * finish handlers call UnlockPhone, which lets the phone be used once at least four tools are
 * counted. InitLevel attaches every handler and then hands off to the base setup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Spine.Unity;

//病房
public class WardRoomController : UIController
{

    public SecondTools secondTools;

    //温度计
    [Header("Tool")]
    public CollisionEnterTool mometerTool;
    //血压计
    public CollisionEnterTool hematomanometerTool;
    //光片
    public WardRoomXRayTool xrayTool;
    //喂药开始
    public CollisionEnterTool medicineTool;
    //手机
    public CollisionEnterTool phoneTool;

    //病人
    [Header("Npc")]
    public WardRoomNpc npc;


    [Header("Other")]
    public Transform hematomanometerContainer;
    public CollisionClickTool hematomanometerBtn;
    public SkeletonAnimation hematomanometer;
    public Transform hurtLeg;
    public Transform plate;
    public SpriteCollisionTriggerTool plasterBandageTool;
    public Transform plasterTarget;
    public Transform spoonTarget;
    static System.Action<BaseTool> jp;
    [Header("Story")]
    public AudioClip StoryBgm;
    public Sprite haleyName;
    public Sprite smithName;
    public Sprite phoneAvatar;

    /// <summary>
    /// Counts style changes since the thermometer reached the patient. A praise sound plays
    /// whenever the count is 0, 3, 6 and so on, before it is incremented.
    /// </summary>
    private int m_SoundTrigger = 0;

    /// <summary>
    /// Only one hint finger exists at a time: every place that creates one destroys the previous
    /// one first.
    /// </summary>
    private FingerTips m_finger;

    /// <summary>
    /// The NPC's starting scale, used as the base for zooming in (times 1.3) and zooming back out.
    /// </summary>
    private Vector3 sceneScale;

    /// <summary>
    /// Kept so the talk-finished and skip callbacks can stop the tip changes still pending in
    /// PlayStoryAni.
    /// </summary>
    private Coroutine storyCoroutine;

    /// <summary>
    /// Counts pump presses since the cuff was placed; the values 0, 1 and 2 select the three
    /// inflation animations.
    /// </summary>
    private int pumpCount = 0;

    /// <summary>
    /// Set after BoneView reports success, and passed to later BoneView shows.
    /// </summary>
    private bool boneConnected = false;

    /// <summary>
    /// Handle returned by PlayMusic for the ringtone. It is cleared after stopping, so a second
    /// StopRing does nothing.
    /// </summary>
    private string guid;


    protected override void Start()
    {

        // Places the plate 3 units right of the screen's middle-right edge, off-screen, from where
        // ShowPlate slides it in.
        Vector2 mr = Native2dScreenUtil.GetScreenMiddleRight() + Vector2.right * 3;
        plate.transform.position = new Vector3(mr.x, plate.transform.position.y, plate.transform.position.z);


        // Level setup waits for preloading to finish. The pump container stays hidden until the
        // hematomanometer tool reaches its zone.
        PreLoadResourcesManager.Instance.StartPreLoad(delegate {

            hematomanometerContainer.gameObject.SetActive(false);

            showBook(GameData.Instance.CurrentLevelId, "Lv1/lv1story", 7.5f, 1);

        });

    }


    protected override void InitLevel()
    {

        mometerTool.onToolStart.AddListener(delegate()
        {
            npc.ChangeAniState(WardRoomNpc.NpcAniTrigger.TakeTemperature);
        });

        mometerTool.onToolEnd.AddListener(delegate()
        {
            npc.ChangeAniState(WardRoomNpc.NpcAniTrigger.TemperatureFinish);

        });

        mometerTool.OnEnterZone += OnMometerEnterZone;

        // The thermometer was hidden when it entered the zone, so it is shown again and snapped
        // back to its slot.
        mometerTool.OnFinished += delegate (BaseTool tool)
        {

            tool.gameObject.SetActive(true);
            tool.drag.BackImmediate();

            showToolParticles(npc.mometer.transform.position);


            npc.ChangeAniState(WardRoomNpc.NpcAniTrigger.TemperatureFinish);
            UnlockPhone();

        };


        xrayTool.OnSuccess += OnXRaySuccess;

        xrayTool.OnFinished += delegate (BaseTool tool)
        {

            showToolParticles(hurtLeg.position);
            UnlockPhone();

        };


        hematomanometerTool.OnEnterZone += OnHematomanometerEnterZone;

        hematomanometerTool.OnFinished += delegate (BaseTool tool)
        {

            // Drag is disabled so the finished tool cannot be dragged onto the patient again.
            hematomanometerTool.drag.enabled = false;
            UnlockPhone();

        };


        // The scale is captured before any zoom tween can change it.
        sceneScale = npc.transform.localScale;
        // Dragging the spoon zooms the NPC in, and releasing it zooms back out.
        medicineTool.OnDragStart += ZoomInScene;
        medicineTool.OnDragEnd += ZoomOutScene;

        medicineTool.OnEnterZone += OnSpoonEnterZone;

        medicineTool.OnFinished += delegate (BaseTool tool)
        {

            tool.drag.enabled = false;
            UnlockPhone();

        };


        // The phone starts locked; only UnlockPhone turns it on.
        phoneTool.canUse = false;
        phoneTool.OnEnterZone += OnPhoneEnterZone;

        phoneTool.OnFinished += delegate (BaseTool tool)
        {

            tool.drag.enabled = false;

        };


        base.InitLevel();

    }

    /// <summary>
    /// Waits the given seconds and then finishes the tool. It skips the finish if the tool was
    /// destroyed meanwhile, since Unity objects compare equal to null after destruction.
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

        npc.StartGame();

    }

    protected override void onToolDone(BaseTool tool)
    { 
        // A tool counts only if it appears in some toolsList row and its name is not already
        // marked finished. Repeated finishTool calls or tools outside the list therefore never
        // raise toolsFinishedCount.
        bool contains = false;
        foreach(BaseTool[] item in toolsList)
        {
            for(int i = 0; i < item.Length; ++i)
            {
                if(tool == item[i])
                {
                    contains = true;
                    break;
                }
            }
        }

        if(!contains)
        {
            return;
        }
        string toolName = tool.toolName;
        if (isToolFinished(toolName))
        {
            return;
        }

        Debug.Log("toolDone-------------------->" + toolName);
        toolsFinishedDic[toolName] = true;
        toolsFinishedCount++;

        Debug.Log(toolsFinishedCount + " / " + toolsTotalCount);

        publicBtnListController.UpdateCheckList(toolName);

        // Only the call that makes the count equal toolsTotalCount starts the story; the paper
        // tool is locked at the same time.
        if (toolsFinishedCount == toolsTotalCount)
        {
            storyCoroutine = StartCoroutine(PlayStoryAni());
            npc.paperTool.drag.enabled = false;
        }

    }


    IEnumerator PlayStoryAni()
    {

        // A scripted phone scene: it stops the paper animation, swaps in the story music, hides
        // the plate, queues six alternating lines (the caller on the right with the phone avatar,
        // the patient on the left) and starts playback.
        npc.StopPaperAni();
        yield return new WaitForSeconds(.5f);

        AudioManager.Instance.PlayBgMusic(StoryBgm);
        toolsPlate.HideTools(0);

        yield return new WaitForSeconds(1f);

        storyTalk.Add(new UIController.StoryAnimationTalk(UIController.StoryAnimationTalk.Side.Right, "Hi, Haley! This is Mrs. Smith. I heard you left the hospital already. Have you recovered?", "Lv1/smith1", phoneAvatar, smithName, 3f, 7f));

        storyTalk.Add(new UIController.StoryAnimationTalk(UIController.StoryAnimationTalk.Side.Left, "Hi, Mrs. Smith! Thanks for asking. My leg is healed, but the doctor said I can't go back to cheerleading for another month.", "Lv1/haley1", null, haleyName, 1f, 8.5f));

        storyTalk.Add(new UIController.StoryAnimationTalk(UIController.StoryAnimationTalk.Side.Right, "It's OK. Hey listen, we have to let Evelyn replace you to compete in the finals at National Cheerleading Championship. I hope you are OK with it.", "Lv1/smith2", phoneAvatar, smithName, 1f, 10f));

        storyTalk.Add(new UIController.StoryAnimationTalk(UIController.StoryAnimationTalk.Side.Left, "My leg was injured just before finals. I knew there was nothing you can do. I totally understand your choice, Mrs. Smith.", "Lv1/haley2", null, haleyName, 1f, 8.5f));

        storyTalk.Add(new UIController.StoryAnimationTalk(UIController.StoryAnimationTalk.Side.Right, "So, please come watch the competition this afternoon.", "Lv1/smith3", phoneAvatar, smithName, 1f, 4.5f));

        storyTalk.Add(new UIController.StoryAnimationTalk(UIController.StoryAnimationTalk.Side.Left, "I will think about it.", "Lv1/haley3", null, haleyName, 1f, 6f));

        // Both exits stop this coroutine before ending the level after 0.5 s; the skip path also
        // stops the NPC's animation.
        PlayStoryTalk(true, () => {
            if(storyCoroutine != null)
            {
                StopCoroutine(storyCoroutine);
            }
            delayLevelDone(.5f);
        });

        ShowSkip(() => {
            if (storyCoroutine != null)
            {
                StopCoroutine(storyCoroutine);
            }
            npc.StopNpcAni();
            delayLevelDone(.5f);
        });

        // The seven tip changes after the phone is picked up follow fixed waits (1, 9.5, 9.5, 11,
        // 9.5, 5.5 and 3 s). These waits do not read the talk entries, so editing the lines does
        // not retime them.
        npc.PickPhone();

        yield return new WaitForSeconds(1f);

        npc.ChangeTalkTip();
        yield return new WaitForSeconds(9.5f);

        npc.ChangeTalkTip();
        yield return new WaitForSeconds(9.5f);

        npc.ChangeTalkTip();
        yield return new WaitForSeconds(11f);

        npc.ChangeTalkTip();
        yield return new WaitForSeconds(9.5f);

        npc.ChangeTalkTip();
        yield return new WaitForSeconds(5.5f);

        npc.ChangeTalkTip();
        yield return new WaitForSeconds(3f);

        npc.ChangeTalkTip();


    }



    //温度计
    void OnMometerEnterZone(CollisionEnterTool tool, Collider2D col)
    {

        // Dropping the thermometer on the patient hides the dragged tool, gives the NPC style 0,
        // and swaps the main plate for the style plate.
        tool.gameObject.SetActive(false);


        npc.SetMometer(0);
        this.toolsPlate.HideTools(0);

        string toolContainerPath = "SecondTool/MemoterTools";
        Transform secondToolsPlate = secondTools.loadSecondTools(toolContainerPath);

        var imageLoader = secondToolsPlate.GetComponent<ToolsImageLoader>();
        // Confirming a style in the loader ends the thermometer step through OnSelectMometerStyle.
        imageLoader.OnSelectItem += OnSelectMometerStyle;

        CollisionClickTool[] styles = secondToolsPlate.GetComponentsInChildren<CollisionClickTool>();
        for (int j = 0; j < styles.Length; j++)
        {


            CollisionClickTool style = styles[j];
            // toolIndex is the child's order in the plate, and SetMometer later uses it as the
            // style number. Each style is also locked behind the tools shop.
            style.toolIndex = j;
            style.OnPastered += ChangeMometerStyle;
            style.lockTool(MiniShopController.ShopType.Tools, new Vector2(10, -30));


        }

        // The reset makes the first style change after each placement play a praise sound.
        m_SoundTrigger = 0;
        secondTools.popTools();
    }
    //更换温度计样式
    void ChangeMometerStyle(CollisionClickTool tool)
    {
        // Trying any style reveals the select button, and the NPC's thermometer takes that style.
        var imageLoader = secondTools.GetComponentInChildren<ToolsImageLoader>();
        if (null != imageLoader)
        {
            imageLoader.showSelectBtn();
        }

        npc.SetMometer(tool.toolIndex);

        //添加每3次切换播放一个随机语音
        if (m_SoundTrigger % 3 == 0)
        {
            // With the counter at 0, 3, 6 and so on, the 1st, 4th and 7th changes play one of
            // these four sounds.
            string[] audios = new string[]{
                    "UI/amazing",
                    "UI/Nice",
                    "UI/lovely",
                    "UI/stunning",
                };
            // The integer Random.Range excludes its maximum, so the index is 0 to 3.
            string sound = audios[Random.Range(0, audios.Length)];
            AudioManager.Instance.PlaySoundEffect(sound);
        }

        m_SoundTrigger++;
    }
    //选择温度计样式
    void OnSelectMometerStyle()
    {

        // Brings the main plate back and hides the style plate. The thermometer tool is finished
        // only when the NPC's thermometer animation reports done.
        toolsPlate.PopTools(.5f);
        secondTools.hideTools(0);
        npc.PlayMometerAni(delegate ()
        {

            mometerTool.finishTool();
        });
    }





    void OnHematomanometerEnterZone(CollisionEnterTool tool, Collider2D col)
    {

        // Swaps the dragged cuff for the on-screen pump. SetBlock(false) here is undone by
        // SetBlock(true) after the third inflation completes.
        toolsPlate.SetBlock(false);
        tool.gameObject.SetActive(false);
        hematomanometerContainer.gameObject.SetActive(true);

        hematomanometerBtn.enabled = true;
        // This handler is removed only when the third press's animation completes.
        hematomanometerBtn.OnPastered += OnHematomanometerBtnClick;

        pumpCount = 0;

        AudioManager.Instance.PlaySoundEffect("UI/Click");

        if (m_finger != null)
        {

            Destroy(m_finger.gameObject);
            m_finger = null;
        }

        m_finger = FingerTips.Create(hematomanometerContainer);
        m_finger.showScale(hematomanometerBtn.transform.position, Vector3.one, Vector3.one * .7f, .3f);


    }

    void OnHematomanometerBtnClick(CollisionClickTool tool)
    {

        if (m_finger != null)
        {

            Destroy(m_finger.gameObject);
            m_finger = null;

        }

        AudioManager.Instance.PlaySoundEffect("Lv1/inflate_air_pump_6");

        // Presses 0 and 1 play partial inflations and pause the button through
        // HematomanometerBtnControll. Press 2 plays the full inflation and disables the button.
        // When it completes, the pump is hidden and the cuff is re-shown, finished and sent back.
        // Any later press matches no case but still increments pumpCount.
        switch (pumpCount)
        {
            case 0:
                hematomanometer.state.SetAnimation(0, "animation1", false);
                StartCoroutine(HematomanometerBtnControll(tool));
                break;
            case 1:
                hematomanometer.state.SetAnimation(0, "animation1.5", false);
                StartCoroutine(HematomanometerBtnControll(tool));
                break;
            case 2:
                hematomanometer.state.SetAnimation(0, "animation2", false).Complete += delegate (Spine.TrackEntry trackEntry)
                {

                    hematomanometerBtn.OnPastered -= OnHematomanometerBtnClick;

                    showToolParticles(hematomanometerContainer.position);

                    hematomanometerContainer.gameObject.SetActive(false);

                    hematomanometerTool.gameObject.SetActive(true);
                    // Drag is turned off before finishing so the returned cuff stays put.
                    hematomanometerTool.drag.enabled = false;
                    hematomanometerTool.finishTool();
                    hematomanometerTool.drag.BackPosition();

                    toolsPlate.SetBlock(true);

                };
                tool.enabled = false;
                break;

        }

        pumpCount++;
    }

    IEnumerator HematomanometerBtnControll(CollisionClickTool tool)
    {

        // Keeps the button disabled for 2 s, then re-enables it and points a new finger hint at it
        // for the next press.
        tool.enabled = false;
        yield return new WaitForSeconds(2f);
        tool.enabled = true;

        if (m_finger != null)
        {

            Destroy(m_finger.gameObject);
            m_finger = null;
        }

        m_finger = FingerTips.Create(hematomanometerContainer);
        m_finger.showScale(hematomanometerBtn.transform.position, Vector3.one, Vector3.one * .7f, .3f);

    }

    //射线片
    void OnXRaySuccess()
    {

        // A successful X-ray opens the bone view straight away.
        AudioManager.Instance.PlaySoundEffect("UI/hd_fx_sys_popup");
        ShowPlasterView();

    }

    void OnPlasterBandageHover()
    {

        // Hides the bandage and slides the plate off-screen with an overshoot; the bone view opens
        // only after the slide ends.
        plasterBandageTool.gameObject.SetActive(false);

        AudioManager.Instance.PlaySoundEffect("UI/hd_fx_sys_popup");

        plate.transform.DOMoveX(Native2dScreenUtil.GetScreenMiddleRight().x + 3, 1f).SetEase(Ease.OutBack).OnComplete(delegate ()
        {

            ShowPlasterView();
        });

    }

    void ShowPlasterView()
    {

        string prefabPath = "PopView/BoneView";
        GameObject prefab = Resources.Load<GameObject>(prefabPath);

        GameObject container = GameObject.Instantiate(prefab);
        container.transform.SetParent(uiCanvas, false);

        BoneView view = container.transform.GetComponent<BoneView>();

        // The view removes itself once its close animation ends.
        view.OnCloseEnd += delegate ()
        {
            Destroy(view.gameObject);
        };

        // On success, the bone is marked connected and the plate slides in with the plaster
        // bandage.
        view.OnSuccess += delegate ()
        {
            showToolParticles(hurtLeg.position);
            boneConnected = true;
            ShowPlate();
        };


        // Passing boneConnected lets a reopened view know the bone is already set.
        view.show(hurtLeg.position, boneConnected);


    }

    void ShowPlate()
    {
        // The plate slides to x = 0. Then a drag hint between the leg and the plate appears, and
        // the bandage's hover and drag listeners are attached.
        plate.DOMoveX(0, .5f).SetEase(Ease.OutBack).OnComplete(delegate ()
        {

            if (m_finger != null)
            {
                Destroy(m_finger.gameObject);
                m_finger = null;
            }
            m_finger = FingerTips.Create();
            m_finger.showTips(hurtLeg.position, plate.position, 1);

            AudioManager.Instance.PlaySoundEffect("UI/pop_up_open");


            plasterBandageTool.onHover.AddListener(OnPlasterHover);
            plasterBandageTool.onBeginDrag.AddListener(OnPlasterDrag);

        });
    }

    void OnPlasterDrag()
    {
        // Starting to drag the bandage removes the hint.
        if (m_finger != null)
        {
            Destroy(m_finger.gameObject);
            m_finger = null;
        }

    }

    void OnPlasterHover()
    {


        if (m_finger != null)
        {
            Destroy(m_finger.gameObject);
            m_finger = null;
        }

        // The bandage locks onto the leg: its drag stops and the hover listener is removed, so
        // this runs once.
        plasterBandageTool.drag.enabled = false;

        plasterBandageTool.onHover.RemoveListener(OnPlasterHover);
        // Parenting with local position, rotation and scale reset places the bandage exactly on
        // plasterTarget, whatever its plate transform was.
        plasterBandageTool.transform.SetParent(plasterTarget);
        plasterBandageTool.transform.localPosition = Vector3.zero;
        plasterBandageTool.transform.localRotation = Quaternion.Euler(Vector3.zero);
        plasterBandageTool.transform.localScale = Vector3.one;
        plasterBandageTool.removeIndicators();

        AudioManager.Instance.PlaySoundEffect("UI/pop_up_close");

        // The plate leaves after 0.3 s, and the X-ray tool finishes only once the plate is
        // off-screen.
        plate.transform.DOMoveX(Native2dScreenUtil.GetScreenMiddleRight().x + 3, .5f).SetEase(Ease.InBack).SetDelay(.3f).OnComplete(delegate ()
        {
            xrayTool.finishTool();
        });




    }


    //喂药
    void ZoomInScene()
    {

        // While the spoon is dragged, the plate is blocked and indicators point right at each
        // enabled, active collider.
        toolsPlate.SetBlock(false);

        foreach (Collider2D co in medicineTool.colliders)
        {
            if (co != null && co.enabled && co.gameObject.activeSelf)
            {
                medicineTool.showIndicator(co, Vector3.right);
            }
        }

        // DOKill stops any unfinished zoom first, so the in and out tweens never run together on
        // the NPC.
        npc.transform.DOKill();
        npc.transform.DOMoveX(1f, .5f);
        npc.transform.DOScale(sceneScale * 1.3f, .5f);

    }

    void ZoomOutScene()
    {

        npc.transform.DOKill();
        npc.transform.DOMoveX(0f, .5f);
        npc.transform.DOScale(sceneScale, .5f);

        toolsPlate.SetBlock(true);

    }


    void OnSpoonEnterZone(CollisionEnterTool tool, Collider2D col)
    {

        // Locks the spoon and waits for the NPC's medicine event. The spoon glides to spoonTarget
        // in 0.3 s, then hides while the NPC takes the medicine.
        tool.drag.enabled = false;
        npc.OnMedicineComplete += OnTakeMedicineEnd;


        tool.transform.DOMove(spoonTarget.position, .3f).OnComplete(delegate ()
        {

            tool.gameObject.SetActive(false);
            npc.TakeMedicine();
        });
    }

    void OnTakeMedicineEnd()
    {

        // Unsubscribing first makes one feeding produce exactly one finish.
        npc.OnMedicineComplete -= OnTakeMedicineEnd;

        medicineTool.gameObject.SetActive(true);
        medicineTool.drag.BackPosition();

        ZoomOutScene();

        medicineTool.finishTool();
    }

    //电话开始

    void UnlockPhone()
    {
        // Four or more counted tools unlock the phone. For example, with 3 counted it stays
        // locked. Each later call replays the wobble, and DOKill keeps the tweens from stacking.
        if (toolsFinishedCount >= 4)
        {

            phoneTool.canUse = true;
            phoneTool.PlayRotateAnim();
            PlayRotationAnim(phoneTool);

        }
    }

    void PlayRotationAnim(BaseTool tool)
    {
        tool.tool_default_Image.rectTransform.DOKill();
        // The icon tilts to +15° in 0.125 s, then swings between +15° and -15° in 0.25 s legs
        // forever. The bottom image, if there is one, fades out over 0.5 s.
        tool.tool_default_Image.rectTransform.DOLocalRotate(new Vector3(0, 0, 15), 0.125f).OnComplete(delegate
            {
                tool.tool_default_Image.rectTransform.DOLocalRotate(new Vector3(0, 0, -15), 0.25f).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);
            });

        if (tool.tool_bottom_img)
        {
            tool.tool_bottom_img.DOKill();
            tool.tool_bottom_img.DOFade(0, .5f);
        }
    }

    void PlayRing()
    {
        guid = AudioManager.Instance.PlayMusic("Lv1/phonemsg", 1f);
    }

    void StopRing()
    {

        if (!string.IsNullOrEmpty(guid))
        {
            AudioManager.Instance.StopMusicByGUID(guid);
            guid = null;
        }

    }

    void OnPhoneEnterZone(CollisionEnterTool tool, Collider2D col)
    {
        // The phone snaps back to its slot, and PhoneView opens at the leg's position with the
        // ring starting once it is shown.
        tool.drag.enabled = false;
        tool.drag.BackImmediate();

        string prefabPath = "PopView/PhoneView";
        GameObject prefab = Resources.Load<GameObject>(prefabPath);

        GameObject container = GameObject.Instantiate(prefab);
        container.transform.SetParent(uiCanvas, false);

        PhoneView view = container.transform.GetComponent<PhoneView>();

        view.OnShowEnd += PlayRing;

        // The close handler re-enables drag so the phone can be tried again after hanging up.
        // Multicast delegates run in the order they were added, so on answering this handler runs
        // before OnAnswer.
        view.OnCloseEnd += delegate ()
        {
            tool.drag.enabled = true;
            Destroy(view.gameObject);
        };

        view.OnClose += StopRing;

        // Runs after the close handler above, so answering leaves drag disabled and finishes the
        // phone tool.
        view.OnAnswer += delegate ()
        {
            tool.drag.enabled = false;
            tool.finishTool();
        };

        view.show(hurtLeg.position);

    }




}
