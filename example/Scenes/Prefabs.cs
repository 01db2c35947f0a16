/*
 * Registers shared prefab factories with EngineHost under path-style keys. Each factory builds a
 * fresh object tree when called. The pop-ups get a root with a controller component and a content
 * child holding their text and buttons, while the small helpers are a single image or particle
 * object. Shop and MiniShop share ShopView, which adds the effect and controller plus the restore
 * and close buttons that both shops have.
 */
using UnityEngine;
using UnityEngine.UI;

public static class Prefabs
{
    public static void Register()
    {
        EngineHost.RegisterPrefab("5clickLevel", () => Kit.Make("5clickLevel").AddComponent<ParticleSystem>().gameObject);
        EngineHost.RegisterPrefab("PopView/ConfirmPopUp", ConfirmPopUp);
        EngineHost.RegisterPrefab("PopView/RateUS", RateUs);
        EngineHost.RegisterPrefab("PopView/Shop", Shop);
        EngineHost.RegisterPrefab("PopView/MiniShop", MiniShop);
        EngineHost.RegisterPrefab("PopView/BlockLayer", BlockLayerView);
        EngineHost.RegisterPrefab("UI/StoryBook", StoryBook);
        EngineHost.RegisterPrefab("UI/TalkUI", TalkUI);
        // The skip button is a bare image at (430, 320) with no component added.
        EngineHost.RegisterPrefab("UI/SkipBtn", () => Kit.Image("SkipBtn", null, 430, 320).gameObject);
        EngineHost.RegisterPrefab("Effect/ToolParticles", () => Kit.Make("ToolParticles").AddComponent<ParticleSystem>().gameObject);
        EngineHost.RegisterPrefab("UI/Indicator", Indicator);
        EngineHost.RegisterPrefab("UI/FingerTips", FingerTip);
        EngineHost.RegisterPrefab("UI/Lock", () => Kit.Image("Lock", null).gameObject);
    }

    static GameObject ConfirmPopUp()
    {
        var root = Kit.Make("ConfirmPopUp");
        var content = Kit.Make("content", root.transform);
        var popup = root.AddComponent<ConfirmPopUpController>();
        popup.content = content.transform;
        popup.msg = Kit.Text("msg", content.transform, 0, 60);
        popup.btnYes = Kit.Image("btn_yes", content.transform, -120, -100).gameObject;
        popup.btnNo = Kit.Image("btn_no", content.transform, 120, -100).gameObject;
        return root;
    }

    static GameObject RateUs()
    {
        var root = Kit.Make("RateUS");
        var content = Kit.Make("content", root.transform);
        var popup = root.AddComponent<RateUS>();
        popup.content = content.transform;
        // The message text is fixed here and not kept on the controller.
        Kit.Text("msg", content.transform, 0, 60, "Do you like this game? Rate us!");
        popup.btnRate = Kit.Image("btn_rate", content.transform, 0, -100).gameObject;
        popup.btnClose = Kit.Image("btn_close", content.transform, 250, 180).gameObject;
        return root;
    }

    /// <summary>
    /// Requires content to already be a child of the pop-up root, because the root is taken as
    /// content.parent. The effect and controller are added to that root, not to content, and
    /// ViewEffect is pointed at content through effectTarget.
    /// </summary>
    static T ShopView<T>(string name, Transform content) where T : ShopController
    {
        var root = content.parent.gameObject;
        var effect = root.AddComponent<ViewEffect>();
        effect.effectTarget = content;
        var shop = root.AddComponent<T>();
        shop.btnRestore = Kit.Image("btn_restore", content, -150, -250).gameObject;
        shop.btnClose = Kit.Image("btn_close", content, 350, 250).gameObject;
        return shop;
    }

    static GameObject Shop()
    {
        // Creates the Shop root and its content child in one expression, which gives ShopView the
        // parent it needs.
        var content = Kit.Make("content", Kit.Make("Shop").transform);
        var shop = ShopView<ShopController>("Shop", content.transform);
        shop.btnFull = Kit.Image("btn_full", content.transform, -300, 0).gameObject;
        shop.btnTools = Kit.Image("btn_tools", content.transform, -100, 0).gameObject;
        shop.btnLevels = Kit.Image("btn_levels", content.transform, 100, 0).gameObject;
        shop.btnAds = Kit.Image("btn_ads", content.transform, 300, 0).gameObject;
        // The controller lives on the root, so this returns the Shop root, not content.
        return shop.gameObject;
    }

    static GameObject MiniShop()
    {
        var content = Kit.Make("content", Kit.Make("MiniShop").transform);
        var shop = ShopView<MiniShopController>("MiniShop", content.transform);
        // MiniShop adds only the unlock and full buttons on top of the shared restore and close
        // buttons.
        shop.btnUnlock = Kit.Image("btn_unlock", content.transform, -100, 0).gameObject;
        shop.btnFull = Kit.Image("btn_full", content.transform, 100, 0).gameObject;
        return shop.gameObject;
    }

    static GameObject BlockLayerView()
    {
        var root = Kit.Image("BlockLayer", null);
        // A half-transparent black image, with BlockLayer on the image object itself.
        root.color = new Color(0, 0, 0, 0.5f);
        root.gameObject.AddComponent<BlockLayer>();
        return root.gameObject;
    }

    static GameObject StoryBook()
    {
        var root = Kit.Make("StoryBook");
        Kit.Image("Page", root.transform);
        return root;
    }

    static GameObject TalkUI()
    {
        var root = Kit.Make("TalkUI");
        var talk = root.AddComponent<TalkUIController>();
        // The left and right panels mirror each other: the panels sit at x ±250, the avatars at
        // ±200 within them, and the names 80 below the avatars.
        talk.leftTalk = Kit.Image("Left", root.transform, -250, -270).transform;
        talk.leftText = Kit.Text("Text", talk.leftTalk);
        talk.leftAvatar = Kit.Image("Avatar", talk.leftTalk, -200, 0);
        talk.leftName = Kit.Image("Name", talk.leftTalk, -200, -80);
        talk.rightTalk = Kit.Image("Right", root.transform, 250, -270).transform;
        talk.rightText = Kit.Text("Text", talk.rightTalk);
        talk.rightAvatar = Kit.Image("Avatar", talk.rightTalk, 200, 0);
        talk.rightName = Kit.Image("Name", talk.rightTalk, 200, -80);
        return root;
    }

    static GameObject Indicator()
    {
        var root = Kit.Image("Indicator", null);
        root.gameObject.AddComponent<ToolTips>();
        return root.gameObject;
    }

    static GameObject FingerTip()
    {
        var root = Kit.Image("FingerTips", null);
        root.gameObject.AddComponent<FingerTips>();
        return root.gameObject;
    }
}
