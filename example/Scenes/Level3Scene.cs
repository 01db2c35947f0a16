/*
 * Builds the third level's scene and its jump-ball prefabs in code, and registers the scene
 * builder and four prefab factories with EngineHost under string keys. Build creates a camera and
 * a CheerLeadUI on the Level object. GameLayer then fills in the world-space objects and CanvasUI
 * the screen-space UI, both by assigning into fields of that same CheerLeadUI, which is the shared
 * state tying the pieces together. The ball manager fetches its two prefabs through Resources.Load
 * using the same keys that Register gives the JumpBall and JumpStar factories. Several UI parts
 * are created inactive or transparent.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public static class Level3Scene
{
    public static void Register()
    {
        EngineHost.RegisterScene("Level3", Build);
        // Both ball factories share Ball<T>; only the component type and jump force differ, 1200
        // for the plain ball and 1500 for the star.
        EngineHost.RegisterPrefab("JumpBall", () => Ball<JumpBall>("JumpBall", 1200));
        EngineHost.RegisterPrefab("JumpStar", () => Ball<JumpStar>("JumpStar", 1500));
        // The two hit effects are bare ParticleSystem objects with default settings.
        EngineHost.RegisterPrefab("13hit", () => Kit.Make("13hit").AddComponent<ParticleSystem>().gameObject);
        EngineHost.RegisterPrefab("14hit", () => Kit.Make("14hit").AddComponent<ParticleSystem>().gameObject);
    }

    /// <summary>
    /// Generic so the star can reuse the same setup; the constraint means T is JumpBall or a
    /// subclass, which is why jumpForce can be set through T. The collider is a trigger, so balls
    /// report overlaps instead of physically blocking the jumper, and its 2.4 by 2.4 size matches
    /// the jumper's own collider.
    /// </summary>
    static GameObject Ball<T>(string name, float jumpForce) where T : JumpBall
    {
        var ball = Kit.Sprite(name, null, 0, 0, "Lv3/" + name).gameObject;
        var zone = ball.AddComponent<BoxCollider2D>();
        zone.isTrigger = true;
        zone.size = new Vector2(2.4f, 2.4f);
        var jumpBall = ball.AddComponent<T>();
        jumpBall.jumpForce = jumpForce;
        return ball;
    }

    /// <summary>
    /// Scene entry point registered as Level3. The CheerLeadUI on the Level object is passed to
    /// both builders, which fill in its references.
    /// </summary>
    static void Build()
    {
        Kit.Camera();
        var ui = Kit.Make("Level").AddComponent<CheerLeadUI>();
        GameLayer(ui);
        CanvasUI(ui);
        Kit.Canvas("TopCanvas");
    }

    static void GameLayer(CheerLeadUI ui)
    {
        var layer = Kit.Make("GameLayer").transform;
        var backGround = Kit.Make("BackGround", layer).AddComponent<BackGroundManager>();
        backGround.backGround1 = Kit.Sprite("bg1", backGround.transform, 0, 0, "Lv3/bg").transform;
        // The second background copy sits 10 units above the first, so BackGroundManager has two
        // stacked tiles.
        backGround.backGround2 = Kit.Sprite("bg2", backGround.transform, 0, 10, "Lv3/bg").transform;
        ui.colorBar = Kit.Sprite("ColorBar", layer, 0, 3.8f, "Lv3/colorbar");
        // Multiplying the sprite by 0.5 grey at full opacity makes the bar start out dimmed
        // relative to its own colours.
        ui.colorBar.color = new Color(0.5f, 0.5f, 0.5f, 1);

        var floor = Kit.Sprite("Floor", layer, 0, -4.2f, "Lv3/floor");
        // This collider is solid, not a trigger like the balls' colliders, so the jumper's
        // Rigidbody2D can land on it.
        floor.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(13.4f, 1.6f);

        // The jumper is a child of the floor, placed 6.8 above it, so it starts in the air and
        // falls onto the floor collider once physics runs.
        var jumper = Kit.Make("HighJumper", floor.transform, 0, 6.8f);
        ui.highJumper = jumper.AddComponent<HighJumper>();
        ui.highJumper.jumperAnimation = jumper.AddComponent<SkeletonAnimation>();
        jumper.AddComponent<Rigidbody2D>();
        jumper.AddComponent<BoxCollider2D>().size = new Vector2(2.4f, 2.4f);
        // This camera is a child of the jumper, so it moves with the jumper. Depth -2 makes it
        // draw before any camera with a greater depth.
        ui.highJumper.jumperCamera = Kit.Make("JumperCamera", jumper.transform).AddComponent<Camera>();
        ui.highJumper.jumperCamera.depth = -2;
        ui.highJumper.backGroundManager = backGround;

        var teammate = Kit.Make("Teammate", layer, 0, -2.2f);
        ui.teammate = teammate.AddComponent<Teammate>();
        ui.teammate.teammateAnimation = teammate.AddComponent<SkeletonAnimation>();

        ui.ballManager = Kit.Make("BallManager", layer).AddComponent<BallManager>();
        // These keys match the prefab names given in Register.
        ui.ballManager.ballPrefab = Resources.Load<GameObject>("JumpBall").transform;
        ui.ballManager.starPrefab = Resources.Load<GameObject>("JumpStar").transform;

        var record = Kit.Make("BreakRecord", layer);
        // This SkeletonAnimation is not stored in any field; it only shares its object with
        // BreakRecord.
        record.AddComponent<SkeletonAnimation>();
        ui.breakRecord = record.AddComponent<BreakRecord>();

        ui.resultAni = Kit.Make("ResultAni", layer).AddComponent<SkeletonAnimation>();
        ui.storyAni = Kit.Make("StoryAni", layer).AddComponent<SkeletonAnimation>();
        ui.storyBgm = Kit.Clip("Lv3/storybgm");
        ui.haleyName = Resources.Load<Sprite>("Lv3/name_haley");
        ui.jasonName = Resources.Load<Sprite>("Lv3/name_jason");
        ui.evelynName = Resources.Load<Sprite>("Lv3/name_evelyn");
    }

    static void CanvasUI(CheerLeadUI ui)
    {
        var canvas = Kit.Canvas("CanvasUI", ui.transform);
        ui.uiCanvas = canvas;

        // The top bar at y 330 holds the quit button on the left at x -460 and a check list
        // container. The more-games button mirrors the quit button at x 460.
        var buttons = Kit.Make("PublicBtnList", canvas, 0, 330);
        ui.publicBtnListController = buttons.AddComponent<PublicBtnListController>();
        ui.publicBtnListController.btnQuit = Kit.Image("btn_quit", buttons.transform, -460, 0).gameObject;
        ui.publicBtnListController.checkList = Kit.Make("CheckList", buttons.transform).transform;
        ui.moreGames = Kit.Image("btn_moregames", canvas, 460, 330).gameObject;

        // The score texts are created twice: a small column near the top left and a second set on
        // the score board. Each set is stored in its own CheerLeadUI fields, and the rows in each
        // set are 40 apart.
        var score = Kit.Make("Score", canvas, -330, 260).transform;
        ui.currentScoreTxt = Kit.Text("txt_current", score, 0, 0);
        ui.needScoreTxt = Kit.Text("txt_target", score, 0, -40);
        ui.maxScoreTxt = Kit.Text("txt_best", score, 0, -80);
        var board = Kit.Image("ScoreBoard", canvas, 300, 220, "Lv3/scoreboard").transform;
        ui.currentScoreTxtMain = Kit.Text("txt_current", board, 0, 40);
        ui.needScoreTxtMain = Kit.Text("txt_target", board, 0, 0);
        ui.maxScoreTxtMain = Kit.Text("txt_best", board, 0, -40);

        // Each overlay is built twice, a normal one and a _Pause variant, as independent objects
        // that share no state.
        ui.tapBegin = Tap("TapBegin", canvas);
        ui.tapBegin_Pause = Tap("TapBegin_Pause", canvas);
        ui.go321 = Countdown("Go321", canvas);
        ui.go321_Pause = Countdown("Go321_Pause", canvas);

        var replay = Kit.Make("Replay", canvas);
        ui.replayController = replay.AddComponent<ReplayController>();
        ui.replayController.replayBtn = Kit.Image("btn_replay", replay.transform, 0, -60).transform;
        // The replay panel starts hidden.
        replay.SetActive(false);

        var fade = Kit.Make("FadeLayer", canvas);
        ui.fadeLayer = fade.AddComponent<FadeLayer>();
        ui.fadeLayer.layer = Kit.Image("Layer", fade.transform);
        // The fade image is solid black.
        ui.fadeLayer.layer.color = Color.black;
    }

    /// <summary>
    /// Builds a full-layer image at alpha 0.3 that forwards pointer-down to TapBegin.OnClick, so it
    /// reacts on press rather than on release. The overlay starts inactive, so nothing shows until
    /// another component enables it.
    /// </summary>
    static TapBegin Tap(string name, Transform canvas)
    {
        var layer = Kit.Image(name, canvas, 0, 0, "Lv3/tap_layer");
        layer.color = new Color(0, 0, 0, 0.3f);
        var tap = layer.gameObject.AddComponent<TapBegin>();
        tap.content = Kit.Image("Tap", layer.transform, 0, -120, "Lv3/tap_to_begin").transform;
        var listener = EventTriggerListener.Get(layer.gameObject);
        listener.showEffect = false;
        listener.OnDown += (go, eventData) => tap.OnClick();
        layer.gameObject.SetActive(false);
        return tap;
    }

    /// <summary>
    /// Creates the countdown with its mask hidden and its number image fully transparent with no
    /// sprite, so nothing is visible at first. The sprite array is in countdown order: 3, 2, 1, go.
    /// </summary>
    static Go321 Countdown(string name, Transform canvas)
    {
        var go321 = Kit.Make(name, canvas).AddComponent<Go321>();
        var mask = Kit.Image("Mask", go321.transform, 0, 0, "Lv3/mask");
        mask.color = new Color(0, 0, 0, 0.5f);
        mask.gameObject.SetActive(false);
        go321.mask = mask.transform;
        go321.numImage = Kit.Image("Num", go321.transform);
        go321.numImage.sprite = null;
        go321.numImage.color = new Color(1, 1, 1, 0);
        go321.sprites = new[] { Resources.Load<Sprite>("Lv3/count_3"), Resources.Load<Sprite>("Lv3/count_2"), Resources.Load<Sprite>("Lv3/count_1"), Resources.Load<Sprite>("Lv3/count_go") };
        return go321;
    }
}
