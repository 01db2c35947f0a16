/*
 * Builds the "Level1" ward scene in code and registers three popup and toolbar prefabs under
 * Resources-style paths, so loading those paths gets an object built here. Build lays out the room
 * and a patient with trigger zones. It binds each draggable tool on the ToolsPlate to exactly one
 * zone, then fills the fields of WardRoomController and WardRoomNpc with these objects. TopCanvas
 * is created last, at the scene root, and Runner.Open parents opened prefabs under it by name.
 */
using System.Reflection;
using Spine.Unity;
using UnityEngine;

public static class Level1Scene
{
    /// <summary>
    /// The thermometer toolbar gets this many styles, and the first FreeMometerStyles of them get
    /// an empty toolName.
    /// </summary>
    const int MometerStyles = 5;
    const int FreeMometerStyles = 3;

    public static void Register()
    {
        EngineHost.RegisterScene("Level1", Build);
        EngineHost.RegisterPrefab("SecondTool/MemoterTools", MemoterTools);
        EngineHost.RegisterPrefab("PopView/BoneView", BoneView);
        EngineHost.RegisterPrefab("PopView/PhoneView", PhoneView);
    }

    static void Build()
    {
        Kit.Camera();
        Kit.Sprite("WardRoom", null);
        Kit.Sprite("Bed", null, 0, -0.5f);

        var npc = Kit.Make("Patient").AddComponent<WardRoomNpc>();
        var body = npc.transform;
        npc.girl = Kit.Sprite("Haley", body).gameObject.AddComponent<Animator>();
        // Zone coordinates are local to the patient; every tool below receives one of these
        // colliders as its only target.
        var eyes = Kit.Zone("Eyes", body, -3.3f, 0.7f, 1.2f, 0.5f);
        var mouth = Kit.Zone("Mouth", body, -3.3f, -0.1f, 0.8f, 0.5f);
        var armpit = Kit.Zone("Armpit", body, -1.8f, -0.9f);
        var arm = Kit.Zone("Arm", body, -0.6f, 1f);
        var hand = Kit.Zone("Hand", body, 0.8f, 1.1f);
        var leg = Kit.Zone("Leg", body, 3.2f, -0.3f, 1.6f, 1f);
        var spoonTarget = Kit.Make("SpoonTarget", body, -3f, -0.1f).transform;
        // PlasterTarget is a child of Leg at its origin, so it follows the leg zone.
        var plasterTarget = Kit.Make("PlasterTarget", leg.transform).transform;
        // The thermometer is placed at the armpit zone's local position under the same parent.
        npc.mometer = Mometer(body, armpit.transform.localPosition);
        npc.medicine = Kit.Sprite("MedicineCup", body, -2.8f, 0.4f).gameObject.AddComponent<Animator>();
        // The medicine cup starts hidden.
        npc.medicine.gameObject.SetActive(false);
        npc.paperBox = Kit.Sprite("PaperBox", null, 5f, 2.6f);

        var meter = Kit.Make("BloodPressureMeter", null, 2f, 2.8f).transform;
        var hematomanometer = Kit.Sprite("Sphygmomanometer", meter).gameObject.AddComponent<SkeletonAnimation>();
        var pump = Kit.Sprite("Pump", meter, 1.6f, -0.6f).gameObject.AddComponent<CollisionClickTool>();

        var plate = Kit.Sprite("Plate", null, 0, -3.8f).transform;
        var plaster = Kit.Sprite("Plaster", plate).gameObject;
        plaster.AddComponent<BoxCollider2D>();
        var plasterTool = plaster.AddComponent<SpriteCollisionTriggerTool>();
        plasterTool.drag = plaster.AddComponent<SpriteDrag>();
        // The plaster reacts only to the leg zone.
        plasterTool.colliders = new Collider2D[] { leg };

        var level = Kit.Make("Level");
        // The preload list names the same three paths registered in Register.
        level.AddComponent<PreLoadResourcesManager>().resourcePaths = new[] { "SecondTool/MemoterTools", "PopView/BoneView", "PopView/PhoneView" };
        var canvas = Kit.Canvas("CanvasUI", level.transform);
        var controller = level.AddComponent<WardRoomController>();
        controller.uiCanvas = canvas;

        // -440 is in canvas units; hideOffsetX is handed to ToolsPlate.
        var toolsPlate = Kit.Make("ToolsPlate", canvas, -440, 0).AddComponent<ToolsPlate>();
        toolsPlate.hideOffsetX = -300;
        controller.toolsPlate = toolsPlate;
        // Tools are stacked 120 canvas units apart, at y = 240, 120, 0, -120 and -240.
        controller.mometerTool = Tool<CollisionEnterTool>("Thermometer", "thermometer", toolsPlate.transform, 240, armpit);
        controller.hematomanometerTool = Tool<CollisionEnterTool>("BloodPressure", "blood_pressure", toolsPlate.transform, 120, arm);
        var xray = Tool<WardRoomXRayTool>("XRay", "xray", toolsPlate.transform, 0, leg);
        xray.xrayBack = Kit.Sprite("XRayBack", xray.transform);
        xray.xrayBack.color = Color.black;
        xray.mask = Kit.Sprite("XRayMask", xray.transform).gameObject.AddComponent<SpriteMask>();
        xray.maskUseRect = new Rect(-60, -60, 120, 120);
        xray.lockSound = Kit.Clip("Lv1/xray_lock");
        controller.xrayTool = xray;
        controller.medicineTool = Tool<CollisionEnterTool>("Medicine", "medicine", toolsPlate.transform, -120, mouth);
        controller.phoneTool = Tool<CollisionEnterTool>("Phone", "phone", toolsPlate.transform, -240, hand);

        // The tissue hangs off the canvas rather than the plate, is moved onto the paper box's
        // world position, has an empty toolName and is set to three rubs.
        var tissue = Tool<WardRoomPaperTool>("Tissue", "", canvas, 0, eyes);
        tissue.transform.position = npc.paperBox.transform.position;
        tissue.rubCount = 3;
        npc.paperTool = tissue;

        controller.secondTools = Kit.Make("SecondTools", canvas).AddComponent<SecondTools>();

        var buttons = Kit.Make("PublicBtnList", canvas, 0, 330).AddComponent<PublicBtnListController>();
        buttons.btnQuit = Kit.Image("btn_quit", buttons.transform, -450, 0).gameObject;
        buttons.btnQuit.AddComponent<UIButton>();
        buttons.checkList = Kit.Make("CheckList", buttons.transform).transform;
        // Only BaseTool components under the tool plate are found, so the tissue is left out. With
        // five tools, x = 80 × (i - 2) gives -160, -80, 0, 80 and 160, centred on the list.
        var tools = toolsPlate.GetComponentsInChildren<BaseTool>();
        for (int i = 0; i < tools.Length; i++)
        {
            // Each check icon loads the sprite "check_" plus the tool's name, and its "Done" mark
            // starts hidden.
            var item = Kit.Image(tools[i].toolName, buttons.checkList, 80 * (i - 2), 0, "check_" + tools[i].toolName);
            Kit.Image("Done", item.transform).gameObject.SetActive(false);
        }
        controller.publicBtnListController = buttons;

        controller.npc = npc;
        controller.hematomanometerContainer = meter;
        controller.hematomanometerBtn = pump;
        controller.hematomanometer = hematomanometer;
        controller.hurtLeg = leg.transform;
        controller.plate = plate;
        controller.plasterBandageTool = plasterTool;
        controller.plasterTarget = plasterTarget;
        controller.spoonTarget = spoonTarget;
        controller.StoryBgm = Kit.Clip("Lv1/story_bgm");
        controller.haleyName = Resources.Load<Sprite>("Lv1/name_haley");
        controller.smithName = Resources.Load<Sprite>("Lv1/name_smith");
        controller.phoneAvatar = Resources.Load<Sprite>("Lv1/avatar_smith");

        Kit.Canvas("TopCanvas");
    }

    /// <summary>
    /// Makes a draggable image tool: the image, a UGUIDrag, and a tool of type T whose name,
    /// default image and single target zone are set from the arguments.
    /// </summary>
    static T Tool<T>(string name, string toolName, Transform parent, float y, Collider2D zone) where T : BaseTool
    {
        var image = Kit.Image(name, parent, 0, y);
        image.gameObject.AddComponent<UGUIDrag>();
        var tool = image.gameObject.AddComponent<T>();
        tool.toolName = toolName;
        tool.tool_default_Image = image;
        tool.colliders = new[] { zone };
        return tool;
    }

    static TheMometer Mometer(Transform parent, Vector3 position)
    {
        var mometer = Kit.Make("Mometer", parent, position.x, position.y).AddComponent<TheMometer>();
        var bar = Kit.Sprite("MometerBar", mometer.transform, 0, 0.2f).transform;
        // A y scale of 0 starts the bar collapsed.
        bar.localScale = new Vector3(1, 0, 1);
        Set(mometer, "m_bar", bar);
        Set(mometer, "m_down", Kit.Sprite("MometerDown", mometer.transform, 0, -0.5f));
        Set(mometer, "m_up", Kit.Sprite("MometerUp", mometer.transform, 0, 0.5f));
        return mometer;
    }

    /// <summary>
    /// Sets a private instance field by reflection. The name must match the field exactly, because
    /// GetField returns null for an unknown name and the SetValue call then throws.
    /// </summary>
    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
    }

    static GameObject MemoterTools()
    {
        var root = Kit.Make("MemoterTools");
        var loader = root.AddComponent<ToolsImageLoader>();
        for (int i = 0; i < MometerStyles; i++)
        {
            // Icons are spaced 110 apart from the top: y = 250, 140, 30, -80 and -190.
            var item = Kit.Image("Style" + i, root.transform, -430, 250 - 110 * i, "Level1/Prop/Mometer/icon_" + i);
            var style = item.gameObject.AddComponent<CollisionClickTool>();
            style.tool_default_Image = item;
            // Styles 0 to 2 get an empty name; styles 3 and 4 become "thermometer_3" and
            // "thermometer_4".
            style.toolName = i < FreeMometerStyles ? "" : "thermometer_" + i;
        }
        loader.selectBtn = Kit.Image("btn_select", root.transform, -430, -320).gameObject;
        return root;
    }

    static GameObject BoneView()
    {
        var root = Kit.Make("BoneView");
        var view = root.AddComponent<BoneView>();
        view.content = Kit.Image("content", root.transform, 0, 0, "Level1/xray_leg").transform;
        var bone = Kit.Image("Bone", view.content, 90, -10);
        // The bone image is tilted -30 degrees about the z axis.
        bone.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -30));
        view.boneTool = bone.gameObject.AddComponent<CollisionClickTool>();
        view.boneTool.tool_default_Image = bone;
        view.btnClose = Kit.Image("btn_close", view.content, 300, 220).gameObject;
        return root;
    }

    static GameObject PhoneView()
    {
        var root = Kit.Make("PhoneView");
        var view = root.AddComponent<PhoneView>();
        view.content = Kit.Image("content", root.transform, 0, 0, "Level1/phone_call").transform;
        Kit.Image("Caller", view.content, 0, 120, "Lv1/avatar_smith");
        Kit.Text("CallerName", view.content, 0, 20, "Mrs. Smith");
        view.btnAnswer = Kit.Image("btn_answer", view.content, -100, -200).gameObject;
        view.btnHangUp = Kit.Image("btn_hangup", view.content, 100, -200).gameObject;
        return root;
    }
}
