/*
 * Builds the level map and the NextApp screen in code and registers both as scenes. MapPage makes
 * a scrollable map image that holds five level buttons, a character icon and two scroll buttons,
 * then wires them into a MapUIController along with the story and quit buttons. A cloud and an
 * animated mascot are added outside the canvas. NextApp builds a background, a message text and
 * six voice clips on a NextAppControll.
 */
using Spine.Unity;
using UnityEngine;

public static class MapScenes
{
    public static void Register()
    {
        EngineHost.RegisterScene("MapPage", MapPage);
        EngineHost.RegisterScene("NextApp", NextApp);
    }

    static void MapPage()
    {
        Kit.Camera();
        Kit.Make("MapManager").AddComponent<MapManager>();

        var level = Kit.Make("Level");
        var canvasUI = Kit.Canvas("CanvasUI", level.transform);
        var scrollMap = Kit.Make("ScrollMap", canvasUI).AddComponent<ScrollMap>();
        scrollMap.mapContent = Kit.Image("MapContent", scrollMap.transform, 0, 0, "LvMap/map").GetComponent<RectTransform>();
        var levelBtns = Kit.Make("LevelBtns", scrollMap.mapContent);
        // One x, y row per level, read as row id - 1: level 1 is at (-380, -200) and level 3 at
        // (0, -220).
        float[,] spots = { { -380, -200 }, { -190, -40 }, { 0, -220 }, { 190, -40 }, { 380, -200 } };
        for (int id = 1; id <= 5; id++)
        {
            // Every button starts on its locked sprite, and LevelInfo holds both the lock and
            // unlock sprites.
            var levelInfo = Kit.Image("level" + id, levelBtns.transform, spots[id - 1, 0], spots[id - 1, 1], "LvMap/level" + id + "_lock")
                .gameObject.AddComponent<LevelInfo>();
            levelInfo.levelId = id;
            levelInfo.lockSprite = Resources.Load<Sprite>("LvMap/level" + id + "_lock");
            levelInfo.unlockSprite = Resources.Load<Sprite>("LvMap/level" + id);
        }
        // The icon starts at x -380, above the level 1 button, and is a child of the map, so it
        // scrolls with it.
        Kit.Image("CharacterIcon", scrollMap.mapContent, -380, -110, "LvMap/character").gameObject.AddComponent<CharacterIcon>();
        // The left and right buttons get opposite x speeds, +3 and -3, and both drive the same map
        // content.
        ScrollButton("btn_scroll_left", canvasUI, -470, 3, scrollMap.mapContent);
        ScrollButton("btn_scroll_right", canvasUI, 470, -3, scrollMap.mapContent);

        var map = level.AddComponent<MapUIController>();
        map.uiCanvas = canvasUI;
        map.levelBtns = levelBtns.transform;
        map.storyBtn = Kit.Image("btn_story", canvasUI, 440, 310, "LvMap/btn_story").gameObject;
        map.storyBtn.AddComponent<UIButton>();
        map.publicBtnListController = Kit.Make("PublicBtnList", canvasUI, 0, 310).AddComponent<PublicBtnListController>();
        map.publicBtnListController.btnQuit = Kit.Image("btn_quit", map.publicBtnListController.transform, -440, 0, "UI/btn_quit").gameObject;
        map.publicBtnListController.btnQuit.AddComponent<UIButton>();
        map.publicBtnListController.checkList = Kit.Make("CheckList", map.publicBtnListController.transform).transform;

        // The cloud and mascot are world objects with no parent; the mascot's collider is 1.5 by
        // 2.
        Kit.Sprite("MapCloud", null, 8, 3, "LvMap/cloud").gameObject.AddComponent<MapCloud>();
        var mascot = Kit.Make("MapAnimation", null, 4.5f, 1.5f);
        mascot.AddComponent<SkeletonAnimation>();
        mascot.AddComponent<BoxCollider2D>().size = new Vector2(1.5f, 2f);
        mascot.AddComponent<MapAnimation>();
        Kit.Canvas("TopCanvas");
    }

    static void ScrollButton(string name, Transform parent, float x, float speedX, Transform scrollView)
    {
        var button = Kit.Image(name, parent, x, 0, "LvMap/" + name).gameObject.AddComponent<ScrollBtn>();
        button._speed = new Vector2(speedX, 0);
        button.SetScrollView(scrollView);
    }

    static void NextApp()
    {
        Kit.Camera();
        var level = Kit.Make("Level");
        var canvasUI = Kit.Canvas("CanvasUI", level.transform);
        Kit.Image("Background", canvasUI, 0, 0, "LvNext/bg");
        var next = level.AddComponent<NextAppControll>();
        next.uiCanvas = canvasUI;
        next.msg = Kit.Text("msg", canvasUI, 0, -250);
        next.bgMusic = Kit.Clip("Music/next_bg");
        // The array length alone sets how many clips load: LvNext/next1 through LvNext/next6.
        next.voices = new AudioClip[6];
        for (int i = 0; i < next.voices.Length; i++)
        {
            next.voices[i] = Kit.Clip("LvNext/next" + (i + 1));
        }
        Kit.Canvas("TopCanvas");
    }
}
