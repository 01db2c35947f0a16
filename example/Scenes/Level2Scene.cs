/*
 * Builds the "Level2" bedroom scene in code and registers five prefabs: three popups and two
 * six-item toolbars. Npc must run before any tool is made, because Zone finds each target collider
 * by its path under the NPC. Tools sit on two plates at the same place. The uniform tool has a
 * plate of its own, and the comb, eye, lip, blusher and bow-tie tools share the second plate. The
 * popup builders mix canvas-unit images with world-unit boards, and each one fills the fields of
 * its view component.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public static class Level2Scene
{
    public static void Register()
    {
        EngineHost.RegisterScene("Level2", Build);
        EngineHost.RegisterPrefab("PopView/EyeView", EyeView);
        EngineHost.RegisterPrefab("PopView/BowTieView", BowTieView);
        EngineHost.RegisterPrefab("PopView/LipGlossView", LipGlossView);
        EngineHost.RegisterPrefab("SecondTool/LipGlossTools", () => ItemBar("LipGlossTools", "lipgloss_"));
        EngineHost.RegisterPrefab("SecondTool/BlusherTools", () => ItemBar("BlusherTools", "blusher_"));
    }

    static void Build()
    {
        Kit.Camera();
        Kit.Sprite("BedRoom", null);
        Kit.Sprite("Bed", null, -2.5f, -3f);
        // Each listed path is handed to PreLoadResourcesManager.
        Kit.Make("PreLoadResourcesManager").AddComponent<PreLoadResourcesManager>().resourcePaths = new[]
        {
            "PopView/EyeView", "PopView/BowTieView", "SecondTool/LipGlossTools", "SecondTool/BlusherTools"
        };

        var level = Kit.Make("Level");
        var npc = Npc(level.transform);
        var canvas = Kit.Canvas("CanvasUI", level.transform);
        var controller = level.AddComponent<BedRoomController>();
        controller.uiCanvas = canvas;
        controller.npc = npc;
        controller.npcController = npc.wholeBodyController;
        controller.npcController1 = npc.halfBodyController;
        controller.combParticle = Kit.Make("CombParticle", level.transform, 1.5f, 2.9f).AddComponent<ParticleSystem>();

        controller.firstToolsPlate = Plate("FirstToolsPlate", canvas);
        // The zone path is looked up under the NPC, so it must match the names given in Npc.
        controller.uniformTool = Tool<CollisionEnterTool>("Uniform", controller.firstToolsPlate, 0, "uniform", Zone(npc, "WholeBody/BodyZone"));

        controller.toolsPlate = Plate("ToolsPlate", canvas);
        controller.combTool = Tool<HairRubTool>("Comb", controller.toolsPlate, 260, "comb", Zone(npc, "HalfBody/HairZone"));
        controller.combTool.rubCount = 4;
        // The comb needs four rubs and has an event interval of 2.
        controller.combTool.rubEventTriggerInterval = 2;
        controller.eyeStyleTool = Tool<CollisionEnterTool>("EyePen", controller.toolsPlate, 130, "eyeshadow", Zone(npc, "HalfBody/EyeZone"));
        controller.lipglossTool = Tool<CollisionEnterTool>("LipGlossTool", controller.toolsPlate, 0, "lipgloss", Zone(npc, "HalfBody/MouthZone"));
        controller.blusherTool = Tool<CollisionEnterTool>("BlusherTool", controller.toolsPlate, -130, "blusher", Zone(npc, "HalfBody/CheekZone"));
        controller.bowtieTool = Tool<CollisionEnterTool>("BowTieTool", controller.toolsPlate, -260, "bowtie", Zone(npc, "HalfBody/NeckZone"));

        // SecondTools sits under a LeftBar placed at -430 canvas units.
        controller.secondTools = Kit.Make("SecondTools", Kit.Make("LeftBar", canvas, -430, 0).transform).AddComponent<SecondTools>();

        var buttons = Kit.Make("PublicBtnList", canvas, 0, 330).AddComponent<PublicBtnListController>();
        buttons.btnQuit = Kit.Image("btn_quit", buttons.transform, -460, 0).gameObject;
        buttons.btnQuit.AddComponent<UIButton>();
        buttons.checkList = Kit.Make("CheckList", buttons.transform).transform;
        // The check list follows this fixed order; x = -200 + 80i places six icons from -200 to
        // 200, and each icon loads the sprite named after its tool.
        string[] toolNames = { "uniform", "comb", "eyeshadow", "lipgloss", "blusher", "bowtie" };
        for (int i = 0; i < toolNames.Length; i++)
        {
            var item = Kit.Image(toolNames[i], buttons.checkList, -200 + i * 80, 0);
            Kit.Image("Done", item.transform).gameObject.SetActive(false);
        }
        controller.publicBtnListController = buttons;

        Kit.Canvas("TopCanvas");
    }

    static BedRoomNpc Npc(Transform level)
    {
        var npc = Kit.Make("Npc", level).AddComponent<BedRoomNpc>();
        // The whole-body and half-body figures each get a UIEffect that appears from the right,
        // with offsets 8 and 9.
        var whole = Kit.Make("WholeBody", npc.transform, 2, -0.5f);
        npc.wholeBody = whole.AddComponent<SkeletonAnimation>();
        npc.wholeBodyController = Appear(whole, 8);
        Kit.Zone("BodyZone", whole.transform, 0, 0, 2.4f, 6);

        var half = Kit.Sprite("HalfBody", npc.transform, 1.5f, 0).transform;
        npc.halfBody = half.gameObject.AddComponent<Animator>();
        npc.halfBodyController = Appear(half.gameObject, 9);
        // The zone names here are the last part of the paths used by Zone in Build.
        Kit.Zone("HairZone", half, 0, 2.9f, 3, 1.4f);
        Kit.Zone("EyeZone", half, 0, 1.2f, 2.6f, 0.8f);
        Kit.Zone("CheekZone", half, 1.4f, -0.1f, 1, 0.8f);
        Kit.Zone("MouthZone", half, 0, -0.6f, 1.2f, 0.6f);
        Kit.Zone("NeckZone", half, 0, -2.6f, 1.6f, 0.8f);

        // The eye container is at the same height as EyeZone, with the left and right eyes at
        // ±0.6.
        npc.eyeContainer = Kit.Make("Eyes", half, 0, 1.2f).transform;
        npc.leftEyeShadowContainer = Kit.Make("LeftEye", npc.eyeContainer, -0.6f, 0).transform;
        npc.leftEyeShadowPaint = Painter("LeftEyeShadow", npc.leftEyeShadowContainer, 1.2f, 0.6f);
        npc.leftEyeShadowLight = Kit.Sprite("LeftEyeLight", npc.leftEyeShadowContainer);
        npc.leftEyeShadowSticker = Slot("LeftEyeSticker", npc.leftEyeShadowContainer, 0, 0.1f);
        npc.rightEyeShadowContainer = Kit.Make("RightEye", npc.eyeContainer, 0.6f, 0).transform;
        npc.rightEyeShadowPaint = Painter("RightEyeShadow", npc.rightEyeShadowContainer, 1.2f, 0.6f);
        npc.rightEyeShadowLight = Kit.Sprite("RightEyeLight", npc.rightEyeShadowContainer);
        npc.rightEyeShadowSticker = Slot("RightEyeSticker", npc.rightEyeShadowContainer, 0, 0.1f);
        npc.eyeLash = Slot("EyeLash", npc.eyeContainer, 0, 0.25f);
        npc.eyeLashSlot1 = Kit.Sprite("EyeLashSlot1", npc.eyeContainer, -0.6f, 0.25f).gameObject;
        npc.eyeLashSlot2 = Kit.Sprite("EyeLashSlot2", npc.eyeContainer, 0.6f, 0.25f).gameObject;

        npc.blusherContainer = Slot("Blusher", half, 0, -0.1f);
        npc.lipGloss = Slot("LipGloss", half, 0, -0.6f);
        npc.bowTie = Kit.Sprite("BowTie", half, 0, -2.6f);
        return npc;
    }

    static UIEffect Appear(GameObject body, float offset)
    {
        var effect = body.AddComponent<UIEffect>();
        effect.appearDirection = UIEffect.AppearDirection.Right;
        effect.appearOffset = offset;
        return effect;
    }

    /// <summary>
    /// Clears the sprite that Kit.Sprite loaded by name, so the slot starts empty.
    /// </summary>
    static SpriteRenderer Slot(string name, Transform parent, float x, float y)
    {
        var slot = Kit.Sprite(name, parent, x, y);
        slot.sprite = null;
        return slot;
    }

    /// <summary>
    /// A sprite object named after the painter with a RenderTexturePainter of the given world size
    /// on it.
    /// </summary>
    static RenderTexturePainter Painter(string name, Transform parent, float width, float height)
    {
        var painter = Kit.Sprite(name, parent).gameObject.AddComponent<RenderTexturePainter>();
        painter.canvasSize = new Vector2(width, height);
        return painter;
    }

    /// <summary>
    /// Both plates use the same position and hide offset, so they occupy one spot.
    /// </summary>
    static ToolsPlate Plate(string name, Transform canvas)
    {
        var plate = Kit.Make(name, canvas, -430, 0).AddComponent<ToolsPlate>();
        plate.hideOffsetX = -300;
        return plate;
    }

    /// <summary>
    /// Like Level1's Tool, but also gives the tool the select-tool clip from SoundConfig as its
    /// drag-start sound.
    /// </summary>
    static T Tool<T>(string name, ToolsPlate plate, float y, string toolName, Collider2D zone) where T : BaseTool
    {
        var image = Kit.Image(name, plate.transform, 0, y);
        image.gameObject.AddComponent<UGUIDrag>();
        var tool = image.gameObject.AddComponent<T>();
        tool.toolName = toolName;
        tool.tool_default_Image = image;
        tool.startDragSound = Kit.Clip(SoundConfig.Sound_SelectTool);
        tool.colliders = new[] { zone };
        return tool;
    }

    /// <summary>
    /// Transform.Find takes a path relative to the NPC; a wrong path returns null and the
    /// GetComponent call throws.
    /// </summary>
    static Collider2D Zone(BedRoomNpc npc, string path)
    {
        return npc.transform.Find(path).GetComponent<Collider2D>();
    }

    static GameObject ItemBar(string name, string item)
    {
        var bar = Kit.Make(name);
        // Six icons spaced 90 apart from y = 225 down to -225; only items 4 and 5 get a toolName,
        // for example "lipgloss_4".
        for (int i = 0; i < 6; i++)
        {
            var icon = Kit.Image(item + i, bar.transform, 0, 225 - i * 90);
            var tool = icon.gameObject.AddComponent<CollisionClickTool>();
            tool.tool_default_Image = icon;
            if (i >= 4)
            {
                tool.toolName = item + i;
            }
        }
        // The select button sits below the last icon, at -320.
        bar.AddComponent<ToolsImageLoader>().selectBtn = Kit.Image("btn_select", bar.transform, 0, -320).gameObject;
        return bar;
    }

    static RectTransform Rect(string name, Transform parent, float x, float y, float width, float height)
    {
        var rect = Kit.Make(name, parent, x, y).AddComponent<RectTransform>();
        rect.sizeDelta = new Vector2(width, height);
        return rect;
    }

    /// <summary>
    /// Lays out count icons centred on x = 0: x = (i - first) × 90 - (count - 1) × 45. For count 8
    /// this gives -315 to 315, in a bar 720 wide. When first is -1, the first icon is called
    /// "rainbow" instead of "-1". Each tool keeps its index i, and only the last icon gets a
    /// toolName. When sprite is given, the sprite path is sprite plus the index, such as
    /// "eye_gem_0"; otherwise the icon's own name is used.
    /// </summary>
    static RectTransform Icons(string name, Transform parent, string item, int first, int count, bool toggles, string sprite = null)
    {
        var bar = Rect(name, parent, 0, 0, count * 90, 90);
        if (toggles)
        {
            bar.gameObject.AddComponent<ToggleGroup>();
        }
        for (int i = first; i < first + count; i++)
        {
            var index = i < 0 ? "rainbow" : i.ToString();
            var icon = Kit.Image(item + index, bar, (i - first) * 90 - (count - 1) * 45, 0, sprite == null ? null : sprite + index);
            var tool = icon.gameObject.AddComponent<CollisionClickTool>();
            tool.tool_default_Image = icon;
            tool.toolIndex = i;
            if (i == first + count - 1)
            {
                tool.toolName = item + index;
            }
            if (toggles)
            {
                icon.gameObject.AddComponent<Toggle>();
            }
        }
        return bar;
    }

    /// <summary>
    /// Scaling by 1 / CanvasScale (76.8) cancels a parent scaled by CanvasScale, such as TopCanvas
    /// once the view is opened. Sprites, painters and zones inside can then use world-sized values
    /// like 4 × 1.6.
    /// </summary>
    static Transform Board(Transform content, string name, float y)
    {
        var board = Kit.Make(name, content, 0, y).transform;
        board.localScale = Vector3.one * (1 / Kit.CanvasScale);
        return board;
    }

    static GameObject EyeView()
    {
        var root = Kit.Make("EyeView");
        var view = root.AddComponent<EyeStyleView>();
        view.content = Kit.Make("content", root.transform).transform;
        Kit.Image("EyeBoard", view.content);
        view.btnClose = Kit.Image("btn_eye_close", view.content, 440, 320).gameObject;
        view.btnPaintTool = Kit.Image("btn_eye_paint", view.content, 440, 180).gameObject;
        view.btnLashTool = Kit.Image("btn_eye_lash", view.content, 440, 80).gameObject;
        view.btnStickerTool = Kit.Image("btn_eye_sticker", view.content, 440, -20).gameObject;
        view.btnDiamondTool = Kit.Image("btn_eye_diamond", view.content, 440, -120).gameObject;
        view.btnReset = Kit.Image("btn_eye_reset", view.content, 440, -220).gameObject;
        view.scrollBar = Rect("ScrollBar", view.content, 0, -300, 800, 100).gameObject.AddComponent<ScrollRect>();
        view.iconsContent = Rect("Content", view.scrollBar.transform, 0, 0, 800, 100);
        // The icon bars are children of the root, not of content.
        view.colorIcons = Icons("ColorIcons", root.transform, "eye_color_", -1, 8, true);
        view.lashIncons = Icons("LashIcons", root.transform, "eye_lash_", 0, 6, true);
        view.stickerIcons = Icons("StickerIcons", root.transform, "eye_sticker_", 0, 6, true);
        view.diamondIcons = Icons("DiamondIcons", root.transform, "eye_diamond_", 0, 5, false, "eye_gem_");

        view.eyeShadowContainer = Board(view.content, "EyeShadowContainer", 60);
        view.eyeShadowPaint = Painter("EyeShadowPaint", view.eyeShadowContainer, 4, 1.6f);
        view.eyeShadowLight = Kit.Sprite("EyeShadowLight", view.eyeShadowContainer);
        view.sticker = Slot("Sticker", view.eyeShadowContainer, 0, 0.2f);
        Kit.Make("Diamonds", view.eyeShadowContainer);
        view.colliderContainer = Kit.Zone("EyeArea", view.eyeShadowContainer, 0, 0, 4, 1.6f).transform;
        // Layer 5 is Unity's built-in UI layer.
        view.colliderContainer.gameObject.layer = 5;
        view.eyeLash = Kit.Image("EyeLashDetail", view.content, 0, 100);
        return root;
    }

    static GameObject LipGlossView()
    {
        var root = Kit.Make("LipGlossView");
        var view = root.AddComponent<LipGlossView>();
        view.content = Kit.Make("content", root.transform).transform;
        Kit.Image("MouthBoard", view.content);
        view.btnClose = Kit.Image("btn_lip_close", view.content, 440, 320).gameObject;
        view.btnPaintTool = Kit.Image("btn_lip_paint", view.content, 440, 180).gameObject;
        view.btnStickerTool = Kit.Image("btn_lip_sticker", view.content, 440, 60).gameObject;
        view.btnDiamondTool = Kit.Image("btn_lip_diamond", view.content, 440, -60).gameObject;
        view.btnReset = Kit.Image("btn_lip_reset", view.content, 440, -180).gameObject;
        view.scrollBar = Rect("ScrollBar", view.content, 0, -300, 800, 100).gameObject.AddComponent<ScrollRect>();
        view.iconsContent = Rect("Content", view.scrollBar.transform, 0, 0, 800, 100);
        view.colorIcons = Icons("ColorIcons", root.transform, "lip_color_", -1, 8, true);
        view.stickerIcons = Icons("StickerIcons", root.transform, "lip_sticker_", 0, 6, true);
        view.diamondIcons = Icons("DiamondIcons", root.transform, "lip_diamond_", 0, 5, false, "lip_gem_");

        view.mouthContainer = Board(view.content, "MouthContainer", 40);
        view.lisptickPaint = Painter("LipstickPaint", view.mouthContainer, 3, 1.4f);
        view.mouthLight = Kit.Sprite("MouthLight", view.mouthContainer);
        view.sticker = Slot("Sticker", view.mouthContainer, 0, 0.2f);
        Kit.Make("Diamonds", view.mouthContainer);
        view.colliderContainer = Kit.Zone("MouthArea", view.mouthContainer, 0, 0, 3, 1.4f).transform;
        view.colliderContainer.gameObject.layer = 5;
        return root;
    }

    static GameObject BowTieView()
    {
        var root = Kit.Make("BowTieView");
        var view = root.AddComponent<BowTieView>();
        view.content = Kit.Make("content", root.transform).transform;
        Kit.Image("TieBoard", view.content);
        view.bowTie = Kit.Image("Tie", view.content, 0, 40);
        view.bowTie1 = Kit.Image("TieNext", view.content, 0, 40);
        // The second tie starts fully transparent and ignores raycasts, so it does not block the
        // visible tie.
        view.bowTie1.color = new Color(1, 1, 1, 0);
        view.bowTie1.raycastTarget = false;
        view.bead = Kit.Image("Bead", view.content, 0, 40);
        view.btnClose = Kit.Image("btn_tie_close", view.content, 440, 320).gameObject;
        view.tipPar = Kit.Make("TipParticles", view.content, 0, 40).AddComponent<ParticleSystem>();
        var centre = Kit.Make("SwipeCentre", view.content, 0, 40).transform;
        // Three swipe hints: centre to left, centre to right, and top to bottom.
        view.arrTip = new[]
        {
            Tip(centre, Kit.Make("SwipeLeft", view.content, -220, 40).transform),
            Tip(centre, Kit.Make("SwipeRight", view.content, 220, 40).transform),
            Tip(Kit.Make("SwipeTop", view.content, 0, 160).transform, Kit.Make("SwipeDown", view.content, 0, -80).transform)
        };
        return root;
    }

    /// <summary>
    /// Pairs a start and end transform into a BowTieView.TipPos.
    /// </summary>
    static BowTieView.TipPos Tip(Transform start, Transform end)
    {
        return new BowTieView.TipPos { start = start, end = end };
    }
}
