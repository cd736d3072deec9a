/*
 * Builds the scenes' contents in code. Register gives Engine one builder per scene index, and each
 * builder creates objects in the order they should wake and wires the game's scripts by hand
 * through Make, Add, Label and Blank, with helpers for popups, camera modes, the claw, drifters,
 * item kinds and sprite buttons. FillAll then visits every script and gives each still-empty
 * serialized field a new object named after the field, recursing into arrays and serializable
 * classes. Last, Watched is refilled with the popups and markers that Program's show command
 * reports.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using EZCameraShake;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's two scenes as Unity's scene files would: scene 0 loads, scene 1 holds every
/// script of the game. A generic pass then gives each empty serialized field a blank object named
/// after the field, as the scene's own UI objects would be.
/// </summary>
public static class Scenes
{
    /// <summary>Objects that `show` names while they are active: popups, arrows and the like.</summary>
    public static readonly List<GameObject> Watched = new List<GameObject>();

    public static void Register()
    {
        // Index 0 is the loading scene and index 1 the game; each builder runs when its index is
        // loaded.
        Engine.Scenes[0] = BuildLoading;
        Engine.Scenes[1] = BuildGame;
    }

    static void BuildLoading()
    {
        // Watched is static and outlives a scene, so each builder empties it before adding its own
        // objects.
        Watched.Clear();
        // The MainCamera tag is what makes this camera Camera.main.
        Add<Camera>("Main Camera").tag = "MainCamera";
        Add<ScreenFader>("ScreenFader");
        var mover = Add<MoveToGameScene>("MoveToGameScene");
        // The popup and its text are wired before FillAll, so the pass leaves them as set and show
        // prints the real question.
        mover.PermissionPopUp = Make("PermissionPopUp", mover.transform);
        Label("PermissionText", mover.PermissionPopUp.transform, "May we tell you when an egg is ready?");
        // Runs after all hand wiring, since it fills only fields that are still null or empty.
        FillAll();
        Watched.Add(mover.PermissionPopUp);
    }

    static void BuildGame()
    {
        Watched.Clear();

        // The camera rig is what GameModeHandler eases; the shaker moves the camera inside it.
        var rig = Make("CameraRig", null, new Vector3(-19, 8, -14));
        // The camera is a child of the rig at its origin; BuildModes later finds the rig as the
        // CameraShaker's parent.
        var camera = Add<Camera>("Main Camera", rig.transform);
        camera.tag = "MainCamera";
        // BuildModes looks up this CameraShaker, so it must exist before BuildModes runs.
        camera.gameObject.AddComponent<CameraShaker>();
        camera.gameObject.AddComponent<ShakeOnKeyPress>();

        Add<FirebaseHandler>("FirebaseHandler");
        var ads = Make("Ads");
        ads.AddComponent<AdsHandler>();
        ads.AddComponent<VideoAdHandler>();
        Add<CG_IAP_Controller>("IAP").gameObject.AddComponent<CG_IAP_Shop>();
        Add<GameManager>("GameManager");

        // RandomEvents wakes before SoundManager, whose Awake reads it.
        var events = Add<RandomEvents>("RandomEvents");
        // Starts inactive, and its ItemTap marks taps on it as the egg stealer.
        events.EggStealer = Make("EggStealer", null, new Vector3(-19, 6, 0), false);
        events.EggStealer.AddComponent<ItemTap>().ThisItem = ItemTap.ThisItems.EggStealer;
        // The six leaves and the flying egg are built inactive with CanSpawn off; only the plain
        // cloud is built active with CanSpawn on.
        events.Wind_Leafs = new BackgroundClouds[6];
        for (int i = 0; i < events.Wind_Leafs.Length; i++)
            events.Wind_Leafs[i] = Drifter("Leaf" + i, new Vector3(4, 1, 0), false);
        events.WalkingEgg = Drifter("FlyingEgg", new Vector3(3, 0, 0), false);
        events.WalkingEgg.gameObject.AddComponent<ItemTap>().ThisItem = ItemTap.ThisItems.FlyingEgg;
        Drifter("Cloud", new Vector3(1, 0, 0), true);

        // Its object also carries the AudioSource, added right after the SoundManager.
        Add<SoundManager>("SoundManager").gameObject.AddComponent<AudioSource>();
        Add<TutorialHandler>("TutorialHandler");
        // The popups are built before the handlers below, which place library entries, puzzle
        // pieces and skin prices under them.
        var popups = BuildPopups();

        var items = Add<ItemsHandler>("ItemsHandler");
        // Each kind takes type, display name, seconds to unlock, maximum gold reward and rareness;
        // e.g. the Chief Egg takes 3600 seconds, gives up to 200 gold and has rareness 3.
        items.Items = new[]
        {
            Kind(ItemsHandler.ItemTypes.Gold, "Gold", 60, 40, 1),
            Kind(ItemsHandler.ItemTypes.Egg, "Surprise Egg", 60, 40, 1),
            Kind(ItemsHandler.ItemTypes.PiggyBank, "Piggy Bank", 60, 60, 1),
            Kind(ItemsHandler.ItemTypes.RareEgg, "Rare Egg", 600, 80, 2),
            Kind(ItemsHandler.ItemTypes.SpecialEgg, "Special Egg", 1800, 120, 2),
            Kind(ItemsHandler.ItemTypes.Diamond, "Diamond", 60, 0, 1),
            Kind(ItemsHandler.ItemTypes.ChiefEgg, "Chief Egg", 3600, 200, 3),
            Kind(ItemsHandler.ItemTypes.WalkingEgg, "Walking Egg", 60, 40, 1),
            Kind(ItemsHandler.ItemTypes.PuzzleEgg, "Puzzle Egg", 60, 40, 1),
            Kind(ItemsHandler.ItemTypes.WalkingEgg3D, "Running Egg", 60, 40, 1),
            Kind(ItemsHandler.ItemTypes.LootCrate, "Loot Crate", 300, 100, 1),
        };
        // Five columns by four rows under the claw, close enough that a straight grab touches one.
        items.ItemSpawns = new Transform[items.MaxItemsInMachine];
        // Spawn i sits at column i % 5 and row i / 5, 0.5 apart: spawn 7 lands at x = -20 + 2 *
        // 0.5 = -19 and z = -0.75 + 1 * 0.5 = -0.25. The count follows MaxItemsInMachine.
        for (int i = 0; i < items.ItemSpawns.Length; i++)
            items.ItemSpawns[i] = Make("ItemSpawn" + i, null, new Vector3(-20 + i % 5 * 0.5f, 1, -0.75f + i / 5 * 0.5f)).transform;
        items.Btn_ResetMachine = Add<UIScaler>("Btn_ResetMachine");

        var slots = Add<ItemSlotsHandler>("ItemSlotsHandler");
        // Slots 0 to 2 are free and later ones cost (i - 2) * 10, so slots 3, 4 and 5 cost 10, 20
        // and 30.
        slots.ItemSlots = new ItemSlot[6];
        for (int i = 0; i < slots.ItemSlots.Length; i++)
        {
            var slot = Make("Slot" + i, slots.transform).transform;
            slots.ItemSlots[i] = new ItemSlot
            {
                SlotPrice = i < 3 ? 0 : (i - 2) * 10,
                ItemSlotImage = Add<Image>("Slot" + i + "_Image", slot),
                ItemSlotClock = Make("Slot" + i + "_Clock", slot),
                DiamondImage = Make("Slot" + i + "_Diamond", slot),
                TxtTapMe = Label("Slot" + i + "_TapMe", slot),
                Txt_Countdown = Label("Slot" + i + "_Countdown", slot),
                Txt_SlotPrice = Label("Slot" + i + "_Price", slot),
            };
            slots.ItemSlots[i].ItemSlotImage.gameObject.AddComponent<Animation>();
        }

        var presents = Add<PresentHandler>("PresentHandler");
        // One present for each PresentIds member, in enum order.
        var ids = (PresentHandler.PresentIds[])Enum.GetValues(typeof(PresentHandler.PresentIds));
        presents.Presents = new PresentClass[ids.Length];
        for (int i = 0; i < ids.Length; i++)
        {
            // Each model is handed to Engine.Prefab and given a child MeshRenderer. Rareness goes
            // by enum value: ids at or after C get 3, ids at or after Acorn get 2, and earlier
            // ones get 1.
            var model = Engine.Prefab(new GameObject(ids[i].ToString()));
            Add<MeshRenderer>("Model", model.transform);
            presents.Presents[i] = new PresentClass
            {
                PresentName = ids[i].ToString(),
                PresentImage = Blank<Sprite>(ids[i] + "_Image"),
                PresentGo = model,
                PresentId = ids[i],
                PresentDescriptions = new[] { "A " + ids[i] + " to keep." },
                Rareness = ids[i] >= PresentHandler.PresentIds.C ? 3 : ids[i] >= PresentHandler.PresentIds.Acorn ? 2 : 1,
            };
        }

        var library = Add<LibraryHandler>("LibraryHandler");
        // The nine entries are placed under LibraryPopup, which BuildPopups has already made.
        library.Presents = new LibraryPresentClass[9];
        for (int i = 0; i < library.Presents.Length; i++)
            library.Presents[i] = new LibraryPresentClass
            {
                PresentRawImage = Add<RawImage>("Library" + i, popups.LibraryPopup.transform),
                ShadowImage = Add<Image>("Library" + i + "_Shadow", popups.LibraryPopup.transform),
            };

        var puzzle = Add<PuzzleHandler>("PuzzleHandler");
        // Nine pieces, each carrying a UIScaler, under the puzzle popup, together with the claim
        // button and the share transform.
        puzzle.Puzzle_1_Pieces = new GameObject[9];
        for (int i = 0; i < puzzle.Puzzle_1_Pieces.Length; i++)
            puzzle.Puzzle_1_Pieces[i] = Add<UIScaler>("PuzzlePiece" + i, popups.PuzzlePop.transform).gameObject;
        puzzle.Btn_ClaimReward = Make("Btn_ClaimReward", popups.PuzzlePop.transform);
        Label("ClaimRewardText", puzzle.Btn_ClaimReward.transform, "CLAIM 500 GOLD");
        puzzle.Btn_Share = Make("Btn_SharePuzzle", popups.PuzzlePop.transform).transform;

        var particles = Add<ParticleHandler>("ParticleHandler");
        // A pool of 30 particles, built inactive, each with an Image set into its img field.
        particles.Particles = new Particle[30];
        for (int i = 0; i < particles.Particles.Length; i++)
        {
            var particle = Add<Particle>("Particle" + i, particles.transform, default(Vector3), false);
            particle.img = particle.gameObject.AddComponent<Image>();
            particles.Particles[i] = particle;
        }

        Add<PowerupHandler>("PowerupHandler");

        var skins = Add<SkinsHandler>("SkinsHandler");
        // Gold prices by index are 0, 100, 250 and 500; each price label sits in the skin menu
        // popup and not under the skin's own object.
        skins.Skins = new Skin[4];
        for (int i = 0; i < skins.Skins.Length; i++)
            skins.Skins[i] = new Skin
            {
                Go = new[] { Make("Skin" + i, skins.transform) },
                Txt_Price = Label("Skin" + i + "_Price", popups.SkinMenuPop.transform),
                GoldPrice = new[] { 0, 100, 250, 500 }[i],
            };

        Add<NotificationsHandler>("NotificationsHandler");
        // BuildModes must run before BuildClaw, which places the claw holder at the machine claw
        // spawn that BuildModes makes.
        var modes = BuildModes();
        var claw = BuildClaw(modes);
        Add<ShareHandler>("ShareHandler");

        // Decoration: a camera that renders once, shakes by distance and in a trigger zone, and an
        // image that swaps its sprite.
        Add<Camera>("RenderOnceCamera").gameObject.AddComponent<RenderOnce>();
        // Stands at x = -40, where the running camera point and claw spawn also sit, with the claw
        // base as its Player and a distance of 5.
        var near = Add<ShakeByDistance>("ShakeByDistance", null, new Vector3(-40, 2, 0));
        near.Player = claw.ClawBase.gameObject;
        near.Distance = 5;
        // A 2 by 2 by 2 trigger box at x = 0, the x of the conveyor claw spawn.
        var zone = Add<ShakeOnTrigger>("ShakeZone", null, new Vector3(0, 3.5f, 0));
        zone.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        zone.GetComponent<BoxCollider>().size = new Vector3(2, 2, 2);

        Add<Image>("SwapDecoration").gameObject.AddComponent<SpriteSwap>().sprites = new[] { Blank<Sprite>("Decoration0"), Blank<Sprite>("Decoration1") };
        Add<ScreenFader>("ScreenFader");
        // Runs after every hand-wired field, so the pass only adds blanks where nothing was set.
        FillAll();

        // Runs after FillAll, so blanks made by the pass are included. Every public GameObject
        // field of these scripts is watched, except that PopupHandler only contributes fields
        // whose names contain Pop, such as BuySlotPop, and SelectGameMode. The ShopHandler found
        // here is the one added in BuildPopups.
        foreach (Component c in new Component[] { popups, FindFirst<TutorialHandler>(), FindFirst<GameManager>(), claw,
            events, items, puzzle, FindFirst<ShopHandler>() })
            foreach (FieldInfo f in c.GetType().GetFields())
                if (f.FieldType == typeof(GameObject) && (c != popups || f.Name.Contains("Pop") || f.Name == "SelectGameMode"))
                    Watched.Add((GameObject)f.GetValue(c));
    }

    static PopupHandler BuildPopups()
    {
        // PopupHandler's object is the root under which every popup and its texts and images are
        // made.
        var popups = Add<PopupHandler>("PopupHandler");
        Transform root = popups.transform;

        popups.ItemPopup = Make("ItemPopup", root);
        popups.ItemPopup_Image = Add<Image>("ItemPopup_Image", popups.ItemPopup.transform);
        popups.ItemPopup_Title = Label("ItemPopup_Title", popups.ItemPopup.transform);
        popups.ItemPopup_Description = Label("ItemPopup_Description", popups.ItemPopup.transform);
        popups.ItemPopup_ClaimPrice = Label("ItemPopup_ClaimPrice", popups.ItemPopup.transform);
        popups.PresentPopup = Make("PresentPopup", root);
        popups.PresentPopup_Image = Add<Image>("PresentPopup_Image", popups.PresentPopup.transform);
        popups.PresentPopup_Title = Label("PresentPopup_Title", popups.PresentPopup.transform);
        popups.PresentPopup_Description = Label("PresentPopup_Description", popups.PresentPopup.transform);
        popups.BuySlotPop = Make("BuySlotPop", root);
        popups.SlotPopup_Price = Label("SlotPopup_Price", popups.BuySlotPop.transform);
        popups.LibraryPopup = Make("LibraryPopup", root);
        popups.PuzzlePop = Make("PuzzlePop", root);
        popups.SkinMenuPop = Make("SkinMenuPop", root);

        popups.OpenEggGo = Make("OpenEggGo", root);
        popups.OpenEggGo.AddComponent<Animator>();
        Add<MeshRenderer>("EggShell", popups.OpenEggGo.transform);
        popups.OpenLootCrate = Make("OpenLootCrate", root);
        popups.OpenLootCrate.AddComponent<ChestController>();
        popups.PresentSpawnTransform = Add<ObjectRotater>("PresentSpawnTransform", root).transform;
        // The spawn transform carries an ObjectRotater with DeactivateOnStart turned off.
        popups.PresentSpawnTransform.GetComponent<ObjectRotater>().DeactivateOnStart = false;

        // The shop: its handler and one button per store product, named after the product.
        popups.IapMenuPopup = Make("IapMenuPopup", root);
        popups.IapMenuPopup.AddComponent<ShopHandler>();
        // One button per IAP_Items member, the same list CG_IAP_Controller registers with the
        // store, each with a price label and a BOUGHT text.
        foreach (CG_IAP_Shop.IAP_Items product in Enum.GetValues(typeof(CG_IAP_Shop.IAP_Items)))
        {
            var button = Add<CG_IAP_ShopButton>(product.ToString(), popups.IapMenuPopup.transform);
            button.Item = product;
            button.PurchaseOptionsIapPrice = Label(product + "_Price", button.transform);
            button.PurchasedText = Label(product + "_Bought", button.transform, "BOUGHT").gameObject;
        }

        // The settings menu's four buttons hold an off and an on sprite; SettingsMenu picks the
        // one shown.
        popups.SettingsMenuPop = Make("SettingsMenuPop", root);
        var settings = popups.SettingsMenuPop.AddComponent<SettingsMenu>();
        settings.Btn_AudioON = SwapButton("Btn_AudioON", settings.transform);
        settings.Btn_AudioOFF = SwapButton("Btn_AudioOFF", settings.transform);
        settings.Btn_NotificationsYes = SwapButton("Btn_NotificationsYes", settings.transform);
        settings.Btn_NotificationsNo = SwapButton("Btn_NotificationsNo", settings.transform);
        return popups;
    }

    static GameModeHandler BuildModes()
    {
        var modes = Add<GameModeHandler>("GameModeHandler");
        // Relies on BuildGame having made the rig camera with its CameraShaker first.
        modes.CameraTr = FindFirst<CameraShaker>().transform.parent;
        modes.CameraPosition_Machine = Make("CameraPosition_Machine", null, new Vector3(-19, 6, -8)).transform;
        modes.CameraPosition_Conveyor = Make("CameraPosition_Conveyor", null, new Vector3(0, 6, -8)).transform;
        modes.CameraPosition_Menu = Make("CameraPosition_Menu", null, new Vector3(-19, 8, -14)).transform;
        modes.CameraPosition_Running = Make("CameraPosition_Running", null, new Vector3(-40, 6, -8)).transform;
        // Only the machine camera point is tilted, by 20 degrees about x.
        modes.CameraPosition_Machine.eulerAngles = new Vector3(20, 0, 0);
        modes.ClawSpawn_Machine = Make("ClawSpawn_Machine", null, new Vector3(-19, 5, 0)).transform;
        modes.ClawSpawn_Conveyor = Make("ClawSpawn_Conveyor", null, new Vector3(0, 5, 0)).transform;
        modes.ClawSpawn_Running = Make("ClawSpawn_Running", null, new Vector3(-40, 5, 0)).transform;

        // The conveyor: a belt carrying eggs toward +x and a DestroyEgg zone at its end.
        var conveyor = Add<ConveyorHandler>("ConveyorHandler");
        conveyor.CS = Add<ConveyorScript>("Belt");
        // A yaw of 90 degrees turns the belt's forward direction to +x, so ConveyorScript pushes
        // bodies on it toward the DestroyEgg zone at x = 6.5, at 3 units per second.
        conveyor.CS.Speed = 3;
        conveyor.CS.transform.eulerAngles = new Vector3(0, 90, 0);
        var belt = conveyor.CS.gameObject.AddComponent<BoxCollider>();
        belt.isTrigger = true;
        belt.size = new Vector3(12, 1, 3);
        // Two spawns at x = -5, one on each side of the middle at z = -0.5 and 0.5.
        conveyor.EggSpawns = new[] { Make("ConveyorSpawn0", null, new Vector3(-5, 0.5f, -0.5f)).transform, Make("ConveyorSpawn1", null, new Vector3(-5, 0.5f, 0.5f)).transform };
        var end = Make("DestroyEgg", null, new Vector3(6.5f, 0.5f, 0));
        // Tagged DestroyEgg, a 1 by 2 by 4 trigger past the spawns at the +x end.
        end.tag = "DestroyEgg";
        var endZone = end.AddComponent<BoxCollider>();
        endZone.isTrigger = true;
        endZone.size = new Vector3(1, 2, 4);

        // Running mode: egg spawns and the points the walking eggs head for.
        var running = Add<RunningHandler>("RunningHandler");
        // Three spawns, all named RunningSpawn, at x = -42, -40 and -38.
        running.EggSpawns = Array.ConvertAll(new[] { -42f, -40f, -38f }, x => Make("RunningSpawn", null, new Vector3(x, 0.5f, 0)).transform);
        // The walking points are only tagged and are not stored in any field.
        foreach (var point in new[] { new Vector3(-44, 0.5f, -2), new Vector3(-36, 0.5f, 2), new Vector3(-40, 0.5f, 3) })
            Make("WalkingPoint", null, point).tag = "WalkingPoint";
        return modes;
    }

    /// <summary>The claw: a steered top, a bottom that goes down and up, and a base that catches.</summary>
    static ClawHandler BuildClaw(GameModeHandler modes)
    {
        // Top and bottom are both children of the holder, the base hangs under the bottom and the
        // fingers under the base, so moving the bottom carries base and fingers with it.
        modes.ClawHolder = Make("ClawHolder", null, modes.ClawSpawn_Machine.position).transform;
        var claw = Add<ClawHandler>("ClawTop", modes.ClawHolder);
        claw.gameObject.AddComponent<Rigidbody>().drag = 4;
        claw.ClawMoveSpeed = 10;
        claw.ClawVerticalSpeed = 10;
        claw.ClawBottom = Add<Rigidbody>("ClawBottom", modes.ClawHolder, new Vector3(0, -1, 0)).transform;
        claw.ClawBase = Add<Rigidbody>("ClawBase", claw.ClawBottom, new Vector3(0, -0.5f, 0)).transform;
        // The base is tagged Player and carries the trigger box and both trigger scripts;
        // ShakeByDistance also takes it as its Player.
        claw.ClawBase.tag = "Player";
        var trigger = claw.ClawBase.gameObject.AddComponent<BoxCollider>();
        trigger.isTrigger = true;
        trigger.size = new Vector3(1, 0.6f, 1);
        claw.ClawTrigger = trigger;
        claw.ClawBase.gameObject.AddComponent<ClawItemTrigger>();
        claw.ClawBase.gameObject.AddComponent<ClawFloorTrigger>();
        claw.Claws = new HingeJoint[3];
        for (int i = 0; i < claw.Claws.Length; i++)
            claw.Claws[i] = Add<HingeJoint>("Finger" + i, claw.ClawBase);
        claw.Txt_TapMe = Make("Txt_TapMe", null, default(Vector3), false);
        Label("TapMeText", claw.Txt_TapMe.transform, "TAP ME!");
        var stick = Make("Joystick");
        // The joystick states are ordered left, idle, right.
        claw.JoystickStates = new[] { Make("JoystickLeft", stick.transform), Make("JoystickIdle", stick.transform), Make("JoystickRight", stick.transform) };

        // One floor under the machine, the belt and the running ground.
        var floor = Make("Floor", null, new Vector3(-20, -0.2f, 0));
        floor.tag = "Floor";
        floor.AddComponent<BoxCollider>().size = new Vector3(70, 0.2f, 8);
        return claw;
    }

    static BackgroundClouds Drifter(string name, Vector3 move, bool canSpawn)
    {
        // Every drifter starts at (-19, 7, 0) with the same bounds around the machine: x limits of
        // -31 and -7, spawn x of -30 and -8, and y from 6 to 8.
        var drifter = Add<BackgroundClouds>(name, null, new Vector3(-19, 7, 0));
        drifter.move = move;
        drifter.CanSpawn = canSpawn;
        drifter.BothDirections = true;
        drifter.MaxXLeft = -31;
        drifter.MaxXRight = -7;
        drifter.SpawnXLeft = -30;
        drifter.SpawnXRight = -8;
        drifter.MinY = 6;
        drifter.MaxY = 8;
        return drifter;
    }

    static itemClass Kind(ItemsHandler.ItemTypes type, string name, int seconds, int gold, int rareness)
    {
        // Each kind builds its own prefab and hands it to Engine.Prefab; the itemClass points at
        // the prefab's Item component, and every image and material is a blank named after the
        // type.
        var prefab = new GameObject(type.ToString()) { tag = "Item" };
        // The running egg is an egg that walks: it is spawned as WalkingEgg3D and collected as an Egg.
        prefab.AddComponent<Item>().ItemType = type == ItemsHandler.ItemTypes.WalkingEgg3D ? ItemsHandler.ItemTypes.Egg : type;
        var capsule = prefab.AddComponent<CapsuleCollider>();
        capsule.radius = 0.4f;
        capsule.height = 1;
        prefab.AddComponent<Rigidbody>().drag = 2;
        Add<MeshRenderer>("Mesh", prefab.transform);
        // Only the running egg gets EggWalking.
        if (type == ItemsHandler.ItemTypes.WalkingEgg3D) prefab.AddComponent<EggWalking>();
        Engine.Prefab(prefab);
        return new itemClass
        {
            ItemName = name,
            ItemType = type,
            ItemPrefab = prefab.GetComponent<Item>(),
            ItemImage = Blank<Sprite>(type + "_Image"),
            ItemImages = new[] { Blank<Sprite>(type + "_Image0"), Blank<Sprite>(type + "_Image1") },
            ItemMaterials = new[] { Blank<Material>(type + "_Material0"), Blank<Material>(type + "_Material1") },
            MaxGoldReward = gold,
            ItemDescriptions = new[] { "A " + name + "." },
            SecondsToUnlock = seconds,
            Rareness = rareness,
        };
    }

    static Image SwapButton(string name, Transform parent)
    {
        var image = Add<Image>(name, parent);
        var swap = image.gameObject.AddComponent<SpriteSwap>();
        // Sprite 0 is the off sprite and sprite 1 the on sprite; EndlessSwamp is turned off, and
        // the button also gets a UIScaler.
        swap.sprites = new[] { Blank<Sprite>(name + "_Off"), Blank<Sprite>(name + "_On") };
        swap.EndlessSwamp = false;
        image.gameObject.AddComponent<UIScaler>();
        return image;
    }

    /// <summary>
    /// The parent is set before the local position, so the position is relative to the parent, or
    /// in world space when there is none; the active flag is applied last.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, Vector3 localPosition = default(Vector3), bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent;
        go.transform.localPosition = localPosition;
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, Transform parent = null, Vector3 localPosition = default(Vector3), bool active = true) where T : Component
    {
        return Make(name, parent, localPosition, active).AddComponent<T>();
    }

    /// <summary>
    /// Texts default to empty, which Show leaves out.
    /// </summary>
    static Text Label(string name, Transform parent, string text = "")
    {
        var label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    static T Blank<T>(string name) where T : UnityEngine.Object, new()
    {
        return new T { name = name };
    }

    /// <summary>
    /// Inactive objects are included, and the first result is returned.
    /// </summary>
    static T FindFirst<T>() where T : Component
    {
        return (T)UnityEngine.Object.FindObjectsOfType(typeof(T), true)[0];
    }

    /// <summary>The generic pass over every script of the scene being built.</summary>
    static void FillAll()
    {
        // Inactive scripts are included, so scripts on objects built inactive are filled too.
        foreach (MonoBehaviour script in UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour), true))
            FillFields(script, script.transform);
    }

    static void FillFields(object target, Transform parent)
    {
        // Takes public fields and private fields marked SerializeField, skipping readonly and
        // NonSerialized ones; each value is passed through Fill and written back.
        foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null))
                f.SetValue(target, Fill(f.GetValue(target), f.FieldType, f.Name, parent));
    }

    static object Fill(object value, Type type, string name, Transform parent)
    {
        // Null strings become empty, so no text reads as null.
        if (type == typeof(string)) return value ?? "";
        if (type.IsArray)
        {
            Type element = type.GetElementType();
            var array = (Array)value;
            // A null or empty array of a fillable element gets one element, which is then filled;
            // e.g. an empty Sprite[] field named Icons gets one Sprite named Icons. Arrays of
            // other element types stay as they are, null included.
            if ((array == null || array.Length == 0) && Fillable(element)) array = Array.CreateInstance(element, 1);
            if (array == null) return null;
            // Existing elements are filled too; those already set are kept, and every new element
            // takes the field's name.
            for (int i = 0; i < array.Length; i++) array.SetValue(Fill(array.GetValue(i), element, name, parent), i);
            return array;
        }
        // A value that is already set is kept, and if it is a serializable class its own fields
        // are filled in place.
        if (value != null)
        {
            if (Serializable(type)) FillFields(value, parent);
            return value;
        }
        // Game scripts and other types that cannot be filled stay null.
        if (!Fillable(type)) return null;
        if (type == typeof(GameObject)) return Make(name, parent);
        // Every GameObject already has a Transform, so a new child object's own transform is
        // returned; other engine components are added to a new child named after the field.
        if (typeof(Component).IsAssignableFrom(type)) return type == typeof(Transform) || type == typeof(RectTransform) ? Make(name, parent).transform : Make(name, parent).AddComponent(type);
        if (Serializable(type))
        {
            // Created with its parameterless constructor and filled recursively under the same
            // parent.
            object blank = Activator.CreateInstance(type);
            FillFields(blank, parent);
            return blank;
        }
        // Only Sprite, AudioClip and Material can reach this point; each is created and named
        // after the field.
        var asset = (UnityEngine.Object)Activator.CreateInstance(type);
        asset.name = name;
        return asset;
    }

    /// <summary>Engine objects and serializable classes; the game's own scripts are wired above.</summary>
    static bool Fillable(Type type)
    {
        if (type == typeof(string) || type == typeof(GameObject) || type == typeof(Sprite) || type == typeof(AudioClip) || type == typeof(Material)) return true;
        // Components count only when they are concrete, come from the same assembly as GameObject,
        // and are not MonoBehaviours, so a script such as ClawHandler is never filled.
        if (typeof(Component).IsAssignableFrom(type)) return type.Assembly == typeof(GameObject).Assembly && !type.IsAbstract && !typeof(MonoBehaviour).IsAssignableFrom(type);
        return Serializable(type);
    }

    static bool Serializable(Type type)
    {
        // Plain serializable classes outside the core library, excluding value types and engine
        // objects.
        return type.IsClass && type.IsSerializable && type.Assembly != typeof(object).Assembly && !typeof(UnityEngine.Object).IsAssignableFrom(type);
    }
}
