/*
 * Runs the bedroom level: once preloading ends it shows the story book, and InitLevel wires each
 * tool's zone and finish events. The photo box and peanut bar open pop-up views whose success
 * callbacks finish a tool or swap the peanut bar for the chocolate bar. The eye-wash tool finishes
 * after one drop per collider. Most finish handlers call UnlockPhone, which enables the phone tool
 * when at most one tool is left. onToolDone counts each distinct finished tool, and the last one
 * starts the closing story with talk lines, a skip button and Spine animations.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Spine.Unity;
using Spine;
using AnimationState = Spine.AnimationState;

public class BedRoomController_Lv5 : UIController {

    public SecondTools secondTools;

    [Header("Tool")]
    public CollisionEnterTool photoBoxTool;
    public BathRoomCleanFace paperTool;
    public BathRoomEyeWash eyeWashTool;
    public CollisionEnterTool peanutBarTool;
    public CollisionClickTool phoneTool;
    public CollisionEnterTool chocolateBarTool;

    [Header("Other")]
    public Animator npc;
    public GameObject eyeWashDrop;
    public SpriteRenderer leftEyeDrop;
    public SpriteRenderer rightEyeDrop;
    public Transform npcMouth;
    public Transform peautParticle;

    [Header("Story")]
    public UIEffect storyScene;
    public SkeletonAnimation storyAni;
    public Sprite haleyName;
    public Sprite jasonName;

    /// <summary>
    /// Finger hint for the face-cleaning drag; while it is non-null a hint is already showing, so
    /// OnFaceCleanDragStart creates no second one.
    /// </summary>
    FingerTips m_finger;
    Coroutine storyCoroutine;
    /// <summary>
    /// Drops given so far across the eye-wash tool's colliders, compared against
    /// tool.colliders.Length in EyeWashEnter.
    /// </summary>
    int eyeWashFinishNum;

    protected override void Start () {

        // The story book opens only from the preload callback, so its resources are loaded first.
        PreLoadResourcesManager.Instance.StartPreLoad(()=>{
            showBook(GameData.Instance.CurrentLevelId, "Lv5/lv5story", 11);
        });
    }

    /// <summary>
    /// Every handler is attached before base.InitLevel runs.
    /// </summary>
    protected override void InitLevel () {

        photoBoxTool.OnEnterZone += OnPhotoBoxEnterZone;
        photoBoxTool.OnFinished += (tool) => {
            showToolParticles(tool.transform.position);
            UnlockPhone();
        };

        paperTool.OnFinished += (tool) =>{
            UnlockPhone();
        };

        eyeWashTool.OnEnterZone += OnEyeWashColliderEnter;
        eyeWashTool.OnFinished += (tool) =>{
            UnlockPhone();
        };

        peanutBarTool.OnEnterZone += OnPeanutBarEnterZone;
        peanutBarTool.OnFinished += (tool) =>{
            showToolParticles(npcMouth.position);
            npc.SetTrigger("Calm");
            UnlockPhone();
        };

        chocolateBarTool.OnEnterZone += OnChocolateBarEnterZone;
        chocolateBarTool.OnFinished += (tool) =>{
            
        };

        // The phone starts locked and is only made usable by UnlockPhone.
        phoneTool.canUse = false;
        phoneTool.OnPastered += OnPhonePastered;
        phoneTool.OnFinished += (tool) =>{

        };

        base.InitLevel();
    }

    /// <summary>
    /// Ignores tools absent from every toolsList array, and names already marked finished, so each
    /// tool name adds to toolsFinishedCount once; with toolsTotalCount 5, the fifth distinct name
    /// starts the story.
    /// </summary>
    protected override void onToolDone (BaseTool tool) {
        bool contains = false;
        foreach (var item in toolsList) {
            for (int i = 0; i < item.Length; i++) {
                if (item[i] == tool) {
                    contains = true;
                    break;
                }
            }
        }
        if (!contains) {
            return;
        }
        string toolName = tool.toolName;

        if (isToolFinished(toolName)) {
            return;
        }
        Debug.Log("toolDone-------------------->" + toolName);

        toolsFinishedDic[toolName] = true;
        toolsFinishedCount++;
        Debug.Log(toolsFinishedCount.ToString() + " / " + toolsTotalCount);
        publicBtnListController.UpdateCheckList(toolName, true);

        if (toolsFinishedCount == toolsTotalCount) {
            // The handle is kept so the talk-end and skip callbacks can stop the coroutine.
            storyCoroutine = StartCoroutine(PlayStoryAni());
        }
    }

    /// <summary>
    /// Hides the tool plate, queues the talk lines, registers the talk-end and skip exits, shows
    /// the story scene, then plays Spine animation "1" followed by "2".
    /// </summary>
    IEnumerator PlayStoryAni () {
        yield return new WaitForSeconds(0.5f);
        toolsPlate.HideTools(0);
        yield return new WaitForSeconds(1f);

        storyTalk.Add(new StoryAnimationTalk(StoryAnimationTalk.Side.Left, "Hey, Haley, how are you?", "Lv5/jason3", null, jasonName, .5f, 2.5f));
        storyTalk.Add(new StoryAnimationTalk(StoryAnimationTalk.Side.Left, "You know everything now, right?", "Lv5/jason4", null, jasonName, .5f, 3.5f));
        storyTalk.Add(new StoryAnimationTalk(StoryAnimationTalk.Side.Left, "I am so sorry, Haley. I know you don't want to talk to me right now. Please, please don't hate me. I have loved you, you will always be one part of my heart. I did something terrible to you. I am so sorry, but I have to break up with you.", "Lv5/jason5", null, jasonName, .5f, 17.5f));
        storyTalk.Add(new StoryAnimationTalk(StoryAnimationTalk.Side.Right, "Get out of my face, now!", "Lv5/haley8", null, haleyName, .0f, 4f));
        storyTalk.Add(new StoryAnimationTalk(StoryAnimationTalk.Side.Right, "How am I? I AM FINE!", "Lv5/haley9", null, haleyName, 1f, 5.5f));
        // Either this callback or the skip callback ends the level, each after a 0.5 s delay.
        PlayStoryTalk(true, ()=>{
            if (storyCoroutine != null) {
                StopCoroutine(storyCoroutine);
            }
            delayLevelDone(.5f);
        });

        ShowSkip(()=>{
            if (storyCoroutine != null) {
                StopCoroutine(storyCoroutine);
            }
            // A time scale of 0 freezes the Spine animation where the skip happened.
            storyAni.state.TimeScale = 0;
            delayLevelDone(.5f);
        });

        storyScene.show();

        yield return new WaitForSeconds(1f);
        storyAni.state.ClearTracks();
        // Tracks are cleared before each SetAnimation so "2" replaces "1" instead of layering on
        // it; "2" is started from the Complete event of "1".
        storyAni.state.SetAnimation(0, "1", false).Complete += delegate (TrackEntry trackEntry) {
            storyAni.state.ClearTracks();
            storyAni.state.SetAnimation(0, "2", false);
        };

    }

    /// <summary>
    /// Hides the tool while PhotoView is open; success finishes the tool, and after the view closes
    /// it is destroyed and the tool reappears, snapped back to its start.
    /// </summary>
    void OnPhotoBoxEnterZone (CollisionEnterTool tool, Collider2D col) {
        tool.gameObject.SetActive(false);
        string path = "PopView/PhotoView";
        GameObject go = GameObject.Instantiate(Resources.Load<GameObject>(path));
        go.transform.SetParent(uiCanvas, false);
        PhotoView view = go.transform.GetComponent<PhotoView>();
        view.OnSuccess += ()=>{
            tool.finishTool();
        };
        view.OnClose += ()=>{

        };
        view.OnCloseEnd += ()=>{
            GameObject.Destroy(view.gameObject);
            tool.gameObject.SetActive(true);
            tool.drag.BackImmediate();
        };
        view.show(tool.transform.position);
    }

    void OnFaceCleanDragStart () {

        if (m_finger != null) {
            return;
        }

        Vector3[] lineList = new []{
            new Vector3(-35, 185, 0)
            , new Vector3(100, 185, 0)
            , new Vector3(10, 10, 0)
        };

        m_finger = FingerTips.Create();
        if (m_finger != null) {
            m_finger.showTips(lineList, 1, 3);
        }
    }

    void OnFaceCleanDragEnd () {

        if (m_finger != null) {
            Destroy(m_finger.gameObject);
            m_finger = null;
        }
    }

    void OnEyeWashColliderEnter (CollisionEnterTool tool, Collider2D col) {
        StartCoroutine(EyeWashEnter(tool, col));
    }

    /// <summary>
    /// Locks dragging, parks the dropper above the eye, fades the eye's sprite out, shows a drop
    /// child and the matching eye-drop sprite, then returns the tool.
    /// </summary>
    IEnumerator EyeWashEnter (CollisionEnterTool tool, Collider2D col) {

        tool.drag.canDrag = false;

        // The point is 0.8 world units up and 0.4 left of the eye collider's centre.
        Vector3 basePos = col.bounds.center + Vector3.up * 0.8f + Vector3.left * 0.4f;
        yield return tool.transform.DOMove(basePos, 0.2f).WaitForCompletion();

        SpriteRenderer sr = col.GetComponent<SpriteRenderer>();
        if (sr != null) {
            DOTween.To(()=> sr.color.a, (a)=>{ sr.color = new Color(1, 1, 1, a); }, 0, 1).SetEase(Ease.Linear);
        }

        GameObject go = CreateWashDrop(tool.transform, new Vector3(45, -35, 0));
        yield return new WaitForSeconds(1f);

        // A collider whose name contains "left" uses the left drop; any other name uses the right
        // one.
        SpriteRenderer sprite = col.gameObject.name.Contains("left") ? leftEyeDrop : rightEyeDrop;
        sprite.DOFade(0.8f, 0.3f).SetEase(Ease.Linear);
        sprite.transform.DOScale(Vector3.one * 3, 0.5f);

        AudioManager.Instance.PlaySoundEffect("Lv1/water_drop", 1f);
        yield return new WaitForSeconds(1f);

        // The scale is reset only after the fade so the next drop starts at scale 1.
        sprite.DOFade(0, 0.3f).OnComplete(()=>{
            sprite.transform.localScale = Vector3.one;
        });

        Destroy(go);
        tool.drag.BackPosition();

        // With two colliders, the first drop makes the count 1 (below 2) and the second makes it
        // 2, which finishes the tool.
        if (++eyeWashFinishNum >= tool.colliders.Length) {
            tool.finishTool();
        }
        else {
            tool.OnToolTweenOver += (obj) =>{
            };
        }

    }

    GameObject CreateWashDrop (Transform parent, Vector3 localOffset) {
        GameObject go = GameObject.Instantiate(eyeWashDrop);
        go.transform.SetParent(parent);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = localOffset;
        return go;
    }

    /// <summary>
    /// Disables and snaps back the peanut bar, then opens ChocolateView; its success hides the
    /// peanut bar and activates the chocolate bar, and dragging comes back once the view closes.
    /// </summary>
    void OnPeanutBarEnterZone (CollisionEnterTool tool, Collider2D col) {

        tool.drag.enabled = false;
        tool.drag.BackImmediate();
        string path = "PopView/ChocolateView";
        GameObject go = GameObject.Instantiate(Resources.Load<GameObject>(path));
        go.transform.SetParent(uiCanvas, false);
        ChocolateView view = go.transform.GetComponent<ChocolateView>();
        view.OnSuccess += ()=>{
            showToolParticles(tool.transform.position);
            tool.gameObject.SetActive(false);
            chocolateBarTool.gameObject.SetActive(true);

        };
        view.OnClose += ()=>{

        };
        view.OnCloseEnd += ()=>{
            tool.drag.enabled = true;
            GameObject.Destroy(view.gameObject);

        };
        view.show(tool.transform.position);
    }

    void OnChocolateBarEnterZone (CollisionEnterTool tool, Collider2D col) {
        tool.drag.enabled = false;

        StartCoroutine(DoChocolateBarEnterZone(tool, col));
    }
    /// <summary>
    /// Feeds the chocolate bar to the NPC, then finishes peanutBarTool, whose OnFinished handler
    /// shows particles at the mouth, triggers "Calm" and calls UnlockPhone. The chocolate bar
    /// itself is re-enabled, returned and made opaque again.
    /// </summary>
    IEnumerator DoChocolateBarEnterZone (CollisionEnterTool tool, Collider2D col) {
        yield return tool.transform.DOMove(col.bounds.center, .2f).WaitForCompletion();
        AudioManager.Instance.PlaySoundEffect("Lv5/BITE");
        npc.SetTrigger("Eat");
        if (peautParticle != null) {
            foreach (var item in peautParticle.GetComponentsInChildren<ParticleSystem>()) {
                item.Play();
            }
        }
        // The fade starts after a 0.5 s delay and lasts 1 s; the coroutine waits for both.
        yield return tool.tool_default_Image.DOFade(0, 1f).SetDelay(0.5f).WaitForCompletion();
        yield return new WaitForSeconds(0.5f);
        peanutBarTool.finishTool();
        tool.drag.enabled = true;
        tool.drag.BackImmediate();
        tool.tool_default_Image.color = Color.white;
    }

    /// <summary>
    /// With toolsTotalCount 5, the phone unlocks once toolsFinishedCount reaches 4, leaving the
    /// phone as the last tool.
    /// </summary>
    void UnlockPhone () {
        if (toolsFinishedCount >= toolsTotalCount - 1) {
            phoneTool.canUse = true;
        }
    }

    /// <summary>
    /// Disabling the tool component keeps a second tap from opening another view; the view's
    /// success finishes the phone tool.
    /// </summary>
    void OnPhonePastered (CollisionClickTool tool) {
        tool.enabled = false;
        string path = "PopView/PhoneView_Lv5";
        GameObject go = GameObject.Instantiate(Resources.Load<GameObject>(path));
        go.transform.SetParent(uiCanvas, false);
        PhoneView_Lv5 view = go.transform.GetComponent<PhoneView_Lv5>();
        view.OnCloseEnd += ()=>{
            GameObject.Destroy(view.gameObject);

        };
        view.OnSuccess += ()=>{
            tool.finishTool();

        };
        view.show(tool.transform.position);
    }

}
