/*
 * Builds the fourth level's aisle scene and two pop-up prefabs in code. Build lays out world-space
 * sprites and trigger zones, then a canvas with a tool plate whose tools are each linked to the
 * zones they act on. It then hands every reference to an AisleController on the Level object, the
 * component that holds the level together. Tool<T> gives every drag tool on the plate the same
 * setup: a UGUIDrag, the tool name, the default image and the target colliders. TableTimeView
 * builds a five-piece puzzle where each piece is paired with a slot collider, and StickerTools
 * builds a column of five clickable stickers.
 */
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public static class Level4Scene
{
    public static void Register()
    {
        EngineHost.RegisterScene("Level4", Build);
        EngineHost.RegisterPrefab("PopView/TableTimeView", TableTimeView);
        EngineHost.RegisterPrefab("SecondTool/StickerTools", StickerTools);
    }

    static void Build()
    {
        Kit.Camera();
        var aisle = Kit.Make("Aisle").transform;
        Kit.Sprite("Background", aisle, 0, 0, "Lv4/aisle_bg");
        // The dirt patches are drag targets for the broom and also visible sprites. The two
        // patches sit side by side at the same height.
        var dirt1 = Dirt("Dirt1", aisle, -1.5f, -3.6f);
        var dirt2 = Dirt("Dirt2", aisle, 2.5f, -3.6f);
        var timeTable = Kit.Sprite("TimeTable", aisle, -0.5f, 3f, "Lv4/timetable");
        // Each zone is separate from the sprite it overlaps: the timetable sprite and
        // TimeTableZone share a position, but the tools are given the zone, not the sprite.
        var timeTableZone = Kit.Zone("TimeTableZone", aisle, -0.5f, 3f, 2, 1.6f);
        var sticker = Kit.Sprite("Sticker", aisle, 3.5f, 3f, "Lv4/sticker");
        var stickerZone = Kit.Zone("StickerZone", aisle, 3.5f, 3f, 1.4f, 1.4f);
        var bagZone = Kit.Zone("BagZone", aisle, 5f, -1.6f, 2, 2);
        var bagMain = Kit.Sprite("Bag", aisle, 5f, -1.6f, "Lv4/bag_ori");
        // The tie is a child of the bag sprite, 0.7 above its centre, so it moves with the bag.
        var bagTie = Kit.Sprite("BagTie", bagMain.transform, 0, 0.7f, "Lv4/bag_tie");

        // The book is the only world-space draggable: SpriteDrag moves it, and its
        // SpriteCollisionTriggerTool has bagZone as its only target.
        var book = Kit.Sprite("Book", aisle, 5f, 1.2f, "Lv4/book").gameObject;
        // This collider is added without a size, so Unity fits it to the book sprite's bounds.
        book.AddComponent<BoxCollider2D>();
        var bookTool = book.AddComponent<SpriteCollisionTriggerTool>();
        bookTool.drag = book.AddComponent<SpriteDrag>();
        bookTool.colliders = new Collider2D[] { bagZone };

        var haley = Kit.Sprite("Haley", aisle, -2.5f, -0.5f, "Lv4/haley").gameObject;
        var girl1 = haley.AddComponent<Animator>();
        var evelyn = Kit.Make("Evelyn", aisle, 2f, -0.5f);
        var girl2 = evelyn.AddComponent<SkeletonAnimation>();

        var level = Kit.Make("Level");
        var canvas = Kit.Canvas("CanvasUI", level.transform);
        Kit.Canvas("TopCanvas");

        var plate = Kit.Image("ToolsPlate", canvas, -440, -20, "Lv4/tools_plate").gameObject.AddComponent<ToolsPlate>();
        plate.hideOffsetX = -300;
        // The tools are stacked down the plate at y 200, 100, 0 and -100, with the avatar at -200.
        // The broom is the only tool with two targets, dirt1 and dirt2, passed through the params
        // array.
        var broom = Tool<BroomTool>("Broom", plate.transform, 200, "broom", dirt1, dirt2);
        broom.rubCount = 3;
        broom.sweepAniFrames = new[] { Resources.Load<Sprite>("Lv4/tool_broom_0"), Resources.Load<Sprite>("Lv4/tool_broom_1"), Resources.Load<Sprite>("Lv4/tool_broom_2") };
        // The idle broom image is frame 0 of sweepAniFrames.
        broom.tool_default_Image.sprite = broom.sweepAniFrames[0];
        broom.sweepAudio = Kit.Clip("Lv4/sweep");
        // This key matches the Effect/ToolParticles prefab registered in Prefabs.
        broom.sweepParticle = Resources.Load<GameObject>("Effect/ToolParticles");
        var timeTableTool = Tool<CollisionEnterTool>("TimeTableTool", plate.transform, 100, "timetable", timeTableZone);
        var stickerTool = Tool<CollisionEnterTool>("StickerTool", plate.transform, 0, "sticker", stickerZone);
        var bagTool = Tool<CollisionEnterTool>("BagTool", plate.transform, -100, "bag", bagZone);
        var avatar = Kit.Image("Avatar", plate.transform, 0, -200, "Lv4/tool_avatar");
        // The avatar is a click tool rather than a drag tool, so it skips Tool<T> and gets no
        // UGUIDrag or target colliders.
        var avatarTool = avatar.gameObject.AddComponent<CollisionClickTool>();
        avatarTool.toolName = "avatar";
        avatarTool.tool_default_Image = avatar;

        var btnList = Kit.Make("PublicBtnList", canvas, 0, 330).AddComponent<PublicBtnListController>();
        btnList.btnQuit = Kit.Image("btn_quit", btnList.transform, -450, 0).gameObject;
        btnList.btnQuit.AddComponent<UIButton>();
        btnList.checkList = Kit.Make("CheckList", btnList.transform, 150).transform;
        // These names match the toolName values given above, giving one check icon per tool. The
        // icons sit 70 apart, from x 0 to 280, and each carries a hidden Done mark.
        var names = new[] { "broom", "timetable", "sticker", "bag", "avatar" };
        for (int i = 0; i < names.Length; i++)
        {
            var item = Kit.Image(names[i], btnList.checkList, i * 70, 0, "Lv4/check_" + names[i]);
            Kit.Image("Done", item.transform).gameObject.SetActive(false);
        }

        // SecondTools sits under a LeftBar at x -420; only the SecondTools component is kept.
        var secondTools = Kit.Make("SecondTools", Kit.Make("LeftBar", canvas, -420).transform).AddComponent<SecondTools>();

        var aisleController = level.AddComponent<AisleController>();
        aisleController.uiCanvas = canvas;
        aisleController.toolsPlate = plate;
        aisleController.publicBtnListController = btnList;
        aisleController.secondTools = secondTools;
        aisleController.broomTool = broom;
        aisleController.timeTableTool = timeTableTool;
        aisleController.stickerTool = stickerTool;
        aisleController.bagTool = bagTool;
        aisleController.avatarTool = avatarTool;
        aisleController.sticker = sticker;
        aisleController.timeTable = timeTable;
        aisleController.bag_Main = bagMain;
        aisleController.bag_Tie = bagTie;
        // Index 0 is the sprite the bag was created with, so the bag's starting look and
        // bagStates[0] agree.
        aisleController.bagStates = new[] { Resources.Load<Sprite>("Lv4/bag_ori"), Resources.Load<Sprite>("Lv4/bag_open"), Resources.Load<Sprite>("Lv4/bag_book") };
        aisleController.bookTool = bookTool;
        aisleController.girl1 = girl1;
        aisleController.girl2 = girl2;
        // The two girls get opposite appear directions and the same offset of 8.
        aisleController.girl1Controller = Appear(haley, UIEffect.AppearDirection.Left);
        aisleController.girl2Controller = Appear(evelyn, UIEffect.AppearDirection.Right);
        aisleController.haleyName = Resources.Load<Sprite>("Lv4/name_haley");
        aisleController.evelynName = Resources.Load<Sprite>("Lv4/name_evelyn");
    }

    /// <summary>
    /// Makes a visible zone: Kit.Zone supplies a 3 by 1.6 collider, and a SpriteRenderer shows the
    /// shared dirt sprite.
    /// </summary>
    static BoxCollider2D Dirt(string name, Transform parent, float x, float y)
    {
        var dirt = Kit.Zone(name, parent, x, y, 3, 1.6f);
        dirt.gameObject.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Lv4/dirt");
        return dirt;
    }

    /// <summary>
    /// Shared setup for drag tools. The params array lets callers pass one target or several, and
    /// the array is stored as it is in colliders. The sprite path is built from toolName, so
    /// toolName must match an Lv4/tool_ asset.
    /// </summary>
    static T Tool<T>(string name, Transform plate, float y, string toolName, params Collider2D[] zones) where T : BaseTool
    {
        var image = Kit.Image(name, plate, 0, y, "Lv4/tool_" + toolName);
        image.gameObject.AddComponent<UGUIDrag>();
        var tool = image.gameObject.AddComponent<T>();
        tool.toolName = toolName;
        tool.tool_default_Image = image;
        tool.colliders = zones;
        return tool;
    }

    static UIEffect Appear(GameObject girl, UIEffect.AppearDirection direction)
    {
        var effect = girl.AddComponent<UIEffect>();
        effect.appearDirection = direction;
        effect.appearOffset = 8;
        return effect;
    }

    /// <summary>
    /// Builds the timetable pop-up with five slots and five pieces. Slot i is at x -240 + 120i
    /// (-240, -120, 0, 120, 240) and y 80, with a 110 by 150 trigger collider, and each piece gets
    /// its own slot as fixTarget. The points lie on y -200 in the order given by pointX, so point 0
    /// is at x 150 while slot 0 is at -240. The counter text starts at 0 / 5, matching the five
    /// pieces.
    /// </summary>
    static GameObject TableTimeView()
    {
        var root = Kit.Make("TableTimeView");
        var content = Kit.Make("content", root.transform).transform;
        Kit.Image("board", content, 0, 80, "Lv4/timetable_board");
        var view = root.AddComponent<FixView>();
        view.content = content;
        view.btnClose = Kit.Image("btn_close", content, 360, 260).gameObject;
        view.compress = Kit.Text("compress", content, 0, 260, "0 / 5");
        view.particle = Kit.Make("particle", content).AddComponent<ParticleSystem>();
        view.piecePoints = new List<RectTransform>();
        view.pieces = new List<FixPiece>();
        view.pieceShadows = new List<Image>();
        var pointX = new[] { 150f, -300f, 300f, 0f, -150f };
        for (int i = 0; i < 5; i++)
        {
            var shadow = Kit.Image("TableSlot" + (i + 1), content, -240 + i * 120, 80, "Lv4/timetable_slot" + i);
            var target = shadow.gameObject.AddComponent<BoxCollider2D>();
            target.isTrigger = true;
            target.size = new Vector2(110, 150);
            view.pieceShadows.Add(shadow);
            view.piecePoints.Add(Kit.Make("TablePoint" + (i + 1), content, pointX[i], -200).AddComponent<RectTransform>());
            // Pieces are created at the content origin, not at their points. The loop fills
            // piecePoints, pieces and pieceShadows together, so index i refers to the same piece
            // in all three lists.
            var piece = Kit.Image("TablePiece" + (i + 1), content, 0, 0, "Lv4/timetable_piece" + i);
            piece.gameObject.AddComponent<UGUIDrag>();
            var fixPiece = piece.gameObject.AddComponent<FixPiece>();
            fixPiece.tool_default_Image = piece;
            fixPiece.collidersContainer = shadow.transform;
            fixPiece.fixTarget = target;
            view.pieces.Add(fixPiece);
        }
        return root;
    }

    /// <summary>
    /// Builds a column of five stickers from y 240 down in steps of 110 (240, 130, 20, -90, -200).
    /// Items 0 to 2 get an empty toolName, and items 3 and 4 get lv4_sticker_3 and lv4_sticker_4.
    /// </summary>
    static GameObject StickerTools()
    {
        var root = Kit.Make("StickerTools");
        var loader = root.AddComponent<ToolsImageLoader>();
        for (int i = 0; i < 5; i++)
        {
            var item = Kit.Image("StickerItem" + i, root.transform, 0, 240 - i * 110, "Lv4/Sticker/sticker_" + i);
            var tool = item.gameObject.AddComponent<CollisionClickTool>();
            tool.tool_default_Image = item;
            tool.toolName = i < 3 ? "" : "lv4_sticker_" + i;
        }
        loader.selectBtn = Kit.Image("btn_select", root.transform, 0, -320).gameObject;
        return root;
    }
}
