/*
 * Builds the fifth level's bedroom scene and three pop-up prefabs in code, and registers them with
 * EngineHost. Build places the character sprite with trigger spots for her eyes, two dirt patches
 * and her mouth, plus two room spots. It then builds a tool plate whose drag tools each target
 * some of those spots, and stores everything on a BedRoomController_Lv5. A PreLoadResourcesManager
 * is given the three pop-up keys registered here. Each pop-up builder follows one pattern: a root
 * with a view component, a content child held by the view, a close button where there is one, and
 * the view's interactive parts.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public static class Level5Scene
{
    public static void Register()
    {
        EngineHost.RegisterScene("Level5", Build);
        EngineHost.RegisterPrefab("PopView/PhotoView", PhotoViewPrefab);
        EngineHost.RegisterPrefab("PopView/ChocolateView", ChocolateViewPrefab);
        EngineHost.RegisterPrefab("PopView/PhoneView_Lv5", PhoneViewPrefab);
        EngineHost.RegisterPrefab("Level5/EyeWashDrop", () => Kit.Image("EyeWashDrop", null).gameObject);
    }

    static void Build()
    {
        Kit.Camera();
        // These paths match the three PopView keys registered in Register.
        Kit.Make("PreLoad").AddComponent<PreLoadResourcesManager>().resourcePaths =
            new[] { "PopView/PhotoView", "PopView/ChocolateView", "PopView/PhoneView_Lv5" };

        var level = Kit.Make("Level");
        var controller = level.AddComponent<BedRoomController_Lv5>();

        var room = Kit.Sprite("Room", level.transform, 0, 0, "Level5/bedroom").transform;
        var haley = Kit.Sprite("Haley", room, 2.5f, 0, "Level5/haley");
        controller.npc = haley.gameObject.AddComponent<Animator>();
        // The spots are children of the character, so they move with her. The eye spots are a
        // mirrored pair at x ±0.6 and the dirt spots a pair at ±0.8.
        var leftEye = Spot("left_eye", haley.transform, -0.6f, 1.9f, 0.8f, 0.5f);
        var rightEye = Spot("right_eye", haley.transform, 0.6f, 1.9f, 0.8f, 0.5f);
        controller.leftEyeDrop = Kit.Sprite("LeftEyeDrop", haley.transform, -0.6f, 1.6f, "Level5/eye_drop");
        controller.rightEyeDrop = Kit.Sprite("RightEyeDrop", haley.transform, 0.6f, 1.6f, "Level5/eye_drop");
        // Both eye-drop sprites start fully transparent.
        controller.leftEyeDrop.color = new Color(1, 1, 1, 0);
        controller.rightEyeDrop.color = new Color(1, 1, 1, 0);
        var dirtLeft = Spot("dirt_left", haley.transform, -0.8f, 0.9f, 1f, 0.8f);
        var dirtRight = Spot("dirt_right", haley.transform, 0.8f, 0.9f, 1f, 0.8f);
        // The mouth is a plain zone with no sprite, unlike the other spots, and it also parents
        // the crumb particle system.
        var mouth = Kit.Zone("Mouth", haley.transform, 0, -0.1f, 0.8f, 0.5f);
        controller.npcMouth = mouth.transform;
        controller.peautParticle = Kit.Make("PeanutCrumbs", mouth.transform).AddComponent<ParticleSystem>().transform;
        var desk = Spot("Desk", room, -1.5f, -3f, 2.4f, 1.4f);
        var pot = Spot("ChocolatePot", room, -1f, 3f, 1.6f, 1.2f);
        // This key matches the Level5/EyeWashDrop prefab registered in Register.
        controller.eyeWashDrop = Resources.Load<GameObject>("Level5/EyeWashDrop");

        var canvas = Kit.Canvas("CanvasUI", level.transform);
        controller.uiCanvas = canvas;

        var plate = Kit.Make("ToolsPlate", canvas, -430, 0).AddComponent<ToolsPlate>();
        plate.hideOffsetX = -300;
        controller.toolsPlate = plate;
        // The tools stack down the plate in steps of 120, from y 240 to -240. Each tool lists the
        // spots it acts on; for example, the towel takes both dirt patches and the eye drops take
        // both eyes.
        controller.photoBoxTool = Tool<CollisionEnterTool>("PhotoBox", plate.transform, 0, 240, "photos", desk);
        var towel = Tool<BathRoomCleanFace>("Towel", plate.transform, 0, 120, "face", dirtLeft, dirtRight);
        towel.rubCount = 3;
        controller.paperTool = towel;
        controller.eyeWashTool = Tool<BathRoomEyeWash>("EyeDrops", plate.transform, 0, 0, "eyewash", leftEye, rightEye);
        controller.peanutBarTool = Tool<CollisionEnterTool>("PeanutBar", plate.transform, 0, -120, "peanut", pot);
        // The chocolate bar shares the peanut bar's slot at y -120, has an empty tool name and
        // starts inactive. It has no entry in the check list below.
        controller.chocolateBarTool = Tool<CollisionEnterTool>("ChocolateBar", plate.transform, 0, -120, "", mouth);
        controller.chocolateBarTool.gameObject.SetActive(false);
        // The phone is a click tool with no UGUIDrag or targets; its name is set on the next line
        // because ClickTool sets none.
        controller.phoneTool = ClickTool(Kit.Image("Phone", plate.transform, 0, -240));
        controller.phoneTool.toolName = "phone";

        var buttons = Kit.Make("PublicBtnList", canvas, 0, 330).AddComponent<PublicBtnListController>();
        buttons.btnQuit = Kit.Image("btn_quit", buttons.transform, -450, 0).gameObject;
        buttons.btnQuit.AddComponent<UIButton>();
        buttons.checkList = Kit.Make("CheckList", buttons.transform, 150, 0).transform;
        // These names match the toolName of the five checked tools. The icons are centred: x = (i
        // - 2) * 80 gives -160, -80, 0, 80 and 160.
        var names = new[] { "photos", "face", "eyewash", "peanut", "phone" };
        for (int i = 0; i < names.Length; i++)
        {
            var item = Kit.Image(names[i], buttons.checkList, (i - 2) * 80, 0, "Level5/UI/check_" + names[i]);
            Kit.Image("Done", item.transform).gameObject.SetActive(false);
        }
        controller.publicBtnListController = buttons;

        var storyScene = Kit.Make("StoryScene");
        var story = Kit.Sprite("Story", storyScene.transform, 0, 0, "Level5/Story/bg");
        // The story background starts hidden. The UIEffect sits on the parent StoryScene but is
        // pointed at the story sprite through effectTarget, with an upward appear direction and an
        // offset of 10.
        story.gameObject.SetActive(false);
        controller.storyAni = Kit.Make("StoryAni", story.transform).AddComponent<SkeletonAnimation>();
        controller.storyScene = storyScene.AddComponent<UIEffect>();
        controller.storyScene.effectTarget = story.transform;
        controller.storyScene.appearDirection = UIEffect.AppearDirection.Up;
        controller.storyScene.appearOffset = 10;
        controller.haleyName = Resources.Load<Sprite>("Level5/Story/haley_name");
        controller.jasonName = Resources.Load<Sprite>("Level5/Story/jason_name");

        Kit.Canvas("TopCanvas");
    }

    /// <summary>
    /// Wraps Kit.Zone and adds a SpriteRenderer whose sprite path is built from the spot name, so
    /// each name must have a matching Level5 asset.
    /// </summary>
    static BoxCollider2D Spot(string name, Transform parent, float x, float y, float width, float height)
    {
        var zone = Kit.Zone(name, parent, x, y, width, height);
        zone.gameObject.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Level5/" + name);
        return zone;
    }

    /// <summary>
    /// Drag-tool setup: adds UGUIDrag and the BaseTool subtype, then sets the name, default image
    /// and targets. The image is created without a sprite path.
    /// </summary>
    static T Tool<T>(string name, Transform parent, float x, float y, string toolName, params Collider2D[] zones) where T : BaseTool
    {
        var image = Kit.Image(name, parent, x, y);
        image.gameObject.AddComponent<UGUIDrag>();
        var tool = image.gameObject.AddComponent<T>();
        tool.toolName = toolName;
        tool.tool_default_Image = image;
        tool.colliders = zones;
        return tool;
    }

    /// <summary>
    /// Adds a CollisionClickTool with the image as its default; toolName is left to the caller.
    /// </summary>
    static CollisionClickTool ClickTool(Image image)
    {
        var tool = image.gameObject.AddComponent<CollisionClickTool>();
        tool.tool_default_Image = image;
        return tool;
    }

    /// <summary>
    /// Builds the photo pop-up. The whole photo image doubles as the crush click tool, and the two
    /// crush pieces sit 60 to either side of it under the same Animator object.
    /// </summary>
    static GameObject PhotoViewPrefab()
    {
        var root = Kit.Make("PhotoView");
        var content = Kit.Make("content", root.transform).transform;
        var view = root.AddComponent<PhotoView>();
        view.content = content;
        Kit.Image("PhotoDesk", content, 0, 0, "Level5/UI/PhotoView/bg");
        view.btnClose = Kit.Image("btn_close", content, 400, 300).gameObject;
        view.btnPhoto = ClickTool(Kit.Image("PhotoStack", content, -300, -60, "Level5/UI/PhotoView/small_photo"));
        view.crushPhoto = Kit.Make("CrushPhoto", content, 40, 40).AddComponent<Animator>();
        view.integrityPhoto = Kit.Image("IntegrityPhoto", view.crushPhoto.transform);
        view.btnCrush = ClickTool(view.integrityPhoto);
        view.crushPhotoPiece = Kit.Image("CrushPiece0", view.crushPhoto.transform, -60, 0);
        view.crushPhotoPiece1 = Kit.Image("CrushPiece1", view.crushPhoto.transform, 60, 0);
        view.canContainer = Kit.Image("TrashCan", content, 330, -200, "Level5/UI/PhotoView/trash_can").transform;
        view.particle = Kit.Make("Particle", content).AddComponent<ParticleSystem>();
        return root;
    }

    /// <summary>
    /// Builds the chocolate pop-up. The mold is a 220 by 160 zone rotated -15 degrees about z, with
    /// an Image added for its sprite. Both bars have the mold as their only target and have empty
    /// tool names.
    /// </summary>
    static GameObject ChocolateViewPrefab()
    {
        var root = Kit.Make("ChocolateView");
        var content = Kit.Make("content", root.transform).transform;
        var view = root.AddComponent<ChocolateView>();
        view.content = content;
        Kit.Image("Kitchen", content, 0, 0, "Level5/UI/ChocolateView/bg");
        view.btnClose = Kit.Image("btn_close", content, 400, 300).gameObject;
        var mold = Kit.Zone("Mold", content, 150, 0, 220, 160);
        mold.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -15));
        mold.gameObject.AddComponent<Image>().sprite = Resources.Load<Sprite>("Level5/UI/ChocolateView/mold");
        view.target = mold.transform;
        view.bars = new[]
        {
            Tool<CollisionEnterTool>("Bar0", content, -300, 120, "", mold),
            Tool<CollisionEnterTool>("Bar1", content, -300, -120, "", mold)
        };
        view.barAni = Kit.Image("CaramelPour", content, 150, 120).gameObject.AddComponent<Animator>();
        view.chocolateBar = Resources.Load<Sprite>("Level5/UI/ChocolateView/chocolate_bar");
        return root;
    }

    /// <summary>
    /// Builds the phone pop-up. msg_close and msg_open share one position at y 100. The voice box
    /// is made with Kit.Sprite rather than Kit.Image and also serves as the message click tool.
    /// </summary>
    static GameObject PhoneViewPrefab()
    {
        var root = Kit.Make("PhoneView_Lv5");
        var content = Kit.Make("content", root.transform).transform;
        var view = root.AddComponent<PhoneView_Lv5>();
        view.content = content;
        Kit.Image("PhoneScreen", content, 0, 0, "Level5/UI/Phone/screen");
        view.msg_Name = Kit.Image("msg_name", content, 0, 170);
        view.msg_Close = Kit.Image("msg_close", content, 0, 100);
        view.msg_Open = Kit.Image("msg_open", content, 0, 100);
        view.showMsg = Kit.Image("show_msg", content, 0, 0);
        view.voiceBox = Kit.Sprite("VoiceBox", content, 0, -120, "Level5/UI/Phone/voice_box");
        view.btnMsg = view.voiceBox.gameObject.AddComponent<CollisionClickTool>();
        view.playVoice = Kit.Make("PlayVoice", view.voiceBox.transform).AddComponent<Animator>();
        view.fingerCanvas = Kit.Make("FingerCanvas", content).transform;
        view.avatar = Resources.Load<Sprite>("Level5/UI/Phone/jason_avatar");
        view.name = Resources.Load<Sprite>("Level5/UI/Phone/jason_name");
        return root;
    }
}
