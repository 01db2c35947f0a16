/*
 * Defines three scene builders in code, the launch, home and story pages, and hands each to
 * EngineHost under a string key. Each builder creates a camera and canvases through Kit, places
 * images, sprites and Spine skeletons at fixed coordinates, and adds the page's controller
 * component. The controller's public fields are then filled with the objects just created, so the
 * controller finds its parts without any lookup. Every layout ends by creating, or already
 * contains, the canvases the page's UI sits on.
 */
using DG.Tweening;
using Spine.Unity;
using UnityEngine;

public static class StartScenes
{
    public static void Register()
    {
        // The keys are stored exactly as written, so any call that loads a scene by name must use
        // the same spelling, including "LanchPage".
        EngineHost.RegisterScene("LanchPage", LanchPage);
        EngineHost.RegisterScene("HomePage", HomePage);
        EngineHost.RegisterScene("StoryPage", StoryPage);
    }

    static void LanchPage()
    {
        Kit.Camera();
        var canvas = Kit.Canvas("Canvas");
        Kit.Image("Background", canvas, 0, 0, "Lanch/bg");
        // The launch controller gets the home music clip and the logo's GameObject; the logo sits
        // 50 units above the canvas centre.
        var lanch = Kit.Make("LanchPageViewController").AddComponent<LanchPageViewController>();
        lanch.bgMusic = Kit.Clip("Music/home_bg");
        lanch.tweenObj = Kit.Image("Logo", canvas, 0, 50, "Lanch/logo").gameObject;
    }

    static void HomePage()
    {
        Kit.Camera();
        Kit.Make("HomePageManager").AddComponent<HomePageManager>().bgMusic = Kit.Clip("Music/home_bg");
        Kit.Sprite("Background", null, 0, 0, "LvHome/bg");

        // Each appear container starts at a fixed world position and gets a horizontal offset of 6
        // with an OutBack ease; the girl skeleton is a child, so it moves with its container.
        var girl1Appear = Kit.Make("Girl1Appear", null, -3.5f, -1f).AddComponent<UIEffect>();
        girl1Appear.appearDirection = UIEffect.AppearDirection.Left;
        girl1Appear.appearOffset = 6f;
        girl1Appear.easeShow = Ease.OutBack;
        var girl1 = Kit.Make("girl1", girl1Appear.transform).AddComponent<SkeletonAnimation>();

        // Mirrors the left group: it sits at (3.5, -1.5) and enters from the right.
        var otherAppear = Kit.Make("OtherAppear", null, 3.5f, -1.5f).AddComponent<UIEffect>();
        otherAppear.appearDirection = UIEffect.AppearDirection.Right;
        otherAppear.appearOffset = 6f;
        otherAppear.easeShow = Ease.OutBack;
        Kit.Sprite("girls", otherAppear.transform, 0, 0, "LvHome/girls");

        var title = Kit.Make("title", null, 1.5f, 3f).AddComponent<SkeletonAnimation>();

        var level = Kit.Make("Level");
        var canvasUI = Kit.Canvas("CanvasUI", level.transform);
        // The controller lives on the same "Level" object that parents the UI canvas, and every
        // field below is assigned before the builder returns.
        var home = level.AddComponent<HomeUIController>();
        home.girl1Appear = girl1Appear;
        home.otherAppear = otherAppear;
        home.girl1 = girl1;
        home.title = title;
        // Play sits at (250, -250); the other four buttons take the corners at (±440, ±310), with
        // shop top-left, rate-us bottom-left, privacy bottom-right and reset top-right.
        home.btnPlay = Button("btn_play", canvasUI, 250, -250);
        home.btnShop = Button("btn_shop", canvasUI, -440, 310);
        home.btnRateUs = Button("btn_rateus", canvasUI, -440, -310);
        home.btnPrivacy = Button("btn_privacy", canvasUI, 440, -310);
        home.btnReset = Button("btn_reset", canvasUI, 440, 310);
        home.shade = Kit.Image("shade", canvasUI);
        // The shade image is tinted black here; only its colour is set, and HomeUIController
        // receives the reference.
        home.shade.color = Color.black;
        // The name matters: FingerTips and Indicators look up a GameObject called "TopCanvas" to
        // parent their objects under.
        Kit.Canvas("TopCanvas");
    }

    /// <summary>
    /// The sprite path comes from the button name, so "btn_play" loads "LvHome/btn_play". Adding
    /// UITouchScale gives every button the same touch response.
    /// </summary>
    static GameObject Button(string name, Transform parent, float x, float y)
    {
        var button = Kit.Image(name, parent, x, y, "LvHome/" + name).gameObject;
        button.AddComponent<UITouchScale>();
        return button;
    }

    static void StoryPage()
    {
        Kit.Camera();
        var canvas = Kit.Canvas("Canvas");
        Kit.Image("Background", canvas, 0, 0, "LvStory/bg");
        // The storybook image carries BookButtonEvent, which handles this page's interaction.
        Kit.Image("StoryBook", canvas, 0, 0, "LvStory/storybook").gameObject.AddComponent<BookButtonEvent>();
        Kit.Canvas("TopCanvas");
    }
}
