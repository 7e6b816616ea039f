/*
 * Makes each level's objects in code: Build picks a builder by level number, with 0, 1 and 2 each
 * getting their own and every other number getting a match. Make creates a named object at a
 * position, Add puts one component on a new object, and Label adds a label that can start
 * disabled. The host and scripts find these objects by the names given here or through the fields
 * set here, so any renamed object or field must change on both sides. Only level 5 gets the
 * ModeChange day and night textures.
 */
using UnityEngine;

/// <summary>
/// The host's part of each level: the scenes are not written, so each level's objects are made here,
/// named, placed (x, y, z) and wired as the scripts look them up.
/// </summary>
static class Levels
{
    /// <summary>
    /// Engine calls this as the level builder after the previous level's objects, apart from kept
    /// ones, have been removed.
    /// </summary>
    public static void Build(int level)
    {
        switch (level)
        {
            case 0:
                Boot();
                break;
            case 1:
                Check();
                break;
            case 2:
                Menu();
                break;
            default:
                Match(level);
                // Return, not break: Match makes its own Main Camera with a follow script, so the
                // plain one below must not be added as a second.
                return;
        }
        // The stub's Camera.main is the Camera on the object with this name.
        Add<Camera>("Main Camera");
    }

    static GameObject Make(string name, float x = 0f, float y = 0f, float z = 0f)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.position = new Vector3(x, y, z);
        return gameObject;
    }

    /// <summary>
    /// Each call makes a new object named name that holds just one T.
    /// </summary>
    static T Add<T>(string name, float x = 0f, float y = 0f, float z = 0f) where T : Component, new() => Make(name, x, y, z).AddComponent<T>();

    static UILabel Label(string name, bool enabled = true)
    {
        var label = Add<UILabel>(name);
        // Show prints a disabled label as hidden.
        label.enabled = enabled;
        return label;
    }

    static void Boot()
    {
        Add<determine_player>("determine_player");
        Add<MyRevMobManager>("MyRevMobManager").useRevMob = true;
        Add<UpdateDeviceOrientation>("UpdateDeviceOrientation");
    }

    static void Check()
    {
        // The alert object is made at y 10 and handed to determine_player, not found by name.
        Add<determine_player>("determine_player").Go_GenuineAlert = Make("GenuineAlert", 0f, 10f);
        var prefs = Add<InitialPlayerPrefs>("InitialPlayerPrefs");
        prefs.useiAD = prefs.useAdmobIphone = true;
        prefs.ios_iAd_prefab = Make("iAdBanner").transform;
        prefs.ios_Admob_prefab = Make("AdmobBanner").transform;
    }

    static void Menu()
    {
        var menu = Add<MainMenuManager>("MainMenuManager");
        menu.panelMain = Make("Panel_Main");
        // Only Panel_Main starts at the origin; every other menu panel starts 10 along x.
        menu.panelOptions = Make("Panel_Options", 10f);
        menu.panelInstructions_mobile = Make("Panel_Instructions_Mobile", 10f);
        menu.panelInstructions_Standalone = Make("Panel_Instructions_Standalone", 10f);
        menu.panelSkaterSelection = Make("Panel_SkaterSelection", 10f);
        menu.panelTheme = Make("Panel_Theme", 10f);
        menu.panelSkillLevel = Make("Panel_SkillLevel", 10f);
        menu.panelTheme_lbl_loading = Label("lbl_loading_Theme", false);
        menu.paneSkillLevel_lbl_loading = Label("lbl_loading_SkillLevel", false);
        menu.panelOptions_MotionSlider = Add<UISlider>("Slider_Motion");
        menu.panelOptions_AllSoundsCheckbox = Add<UICheckbox>("Checkbox_AllSounds");
        menu.panelOptions_MotionControlsCheckbox = Add<UICheckbox>("Checkbox_Motion");
        menu.panelOptions_DpadControlsCheckbox = Add<UICheckbox>("Checkbox_Dpad");
        menu.panelOptions_JoystickControlsCheckbox = Add<UICheckbox>("Checkbox_Joystick");
        // The three controls checkboxes make one radio group.
        menu.panelOptions_MotionControlsCheckbox.radioButtonRoot = menu.panelOptions.transform;
        menu.panelOptions_DpadControlsCheckbox.radioButtonRoot = menu.panelOptions.transform;
        menu.panelOptions_JoystickControlsCheckbox.radioButtonRoot = menu.panelOptions.transform;
        // An empty object that carries no components and exists only under this name.
        Make("_MobileControls");
    }

    static void Match(int level)
    {
        var skater = Make("Skater");
        // SkaterControllerComplete's Awake fetches this controller with GetComponent, so both must
        // sit on the same object.
        skater.AddComponent<CharacterController>();
        var controller = skater.AddComponent<SkaterControllerComplete>();
        controller.board = Make("Skateboard").transform;

        var game = Add<GameManager>("GameManager");
        game.obj_SkateController = controller;
        game.Go_Skater = skater;
        game.panelGameControls = Make("Panel_GameControls");
        game.panelPauseMenu = Make("Panel_PauseMenu", 0f, 4f);
        game.panelGameStats = Make("Panel_GameStats", 0f, 4f);
        game.PanelGameAlert = Make("Panel_GameAlert", 4f);
        game.txt_val_Score = Label("lbl_Score");
        game.txt_val_Cap_Collected = Label("lbl_Caps");
        game.txt_val_Coins_Collected = Label("lbl_Coins");
        game.txt_val_Shoes_Collected = Label("lbl_Shoes");
        game.txt_val_Tshirts_Collected = Label("lbl_Tshirts");
        game.txt_val_Googles_Collected = Label("lbl_Googles");
        game.txt_val_Skateboard_Collected = Label("lbl_Skateboards");
        game.txt_val_TotalItems_Collected = Label("lbl_TotalItems");
        game.lbl_songTitle = Label("lbl_SongTitle");
        game.panelPauseMenu_iPodCheckbox = Add<UICheckbox>("Checkbox_UseiPod");

        // The locker moves before the camera that follows it.
        var locker = Add<CameraLocker>("Cameralocker");
        // The locker follows the skater's position and heading every LateUpdate.
        locker.target = skater.transform;
        var main = Add<Camera>("Main Camera");
        // The main camera follows the locker, not the skater.
        main.gameObject.AddComponent<SmoothFollow>().target = locker.transform;
        var top = Add<Camera>("Camera_Top", 0f, 20f);
        // ChangeCamera starts from index 0, so the first change turns to (0 + 1) % 2 = 1, this
        // camera, and the next change turns back to main.
        top.enabled = false;
        // Order matters: index 0 must be the camera enabled at the start.
        locker.cameras = new[] { main, top };
        Add<Camera>("CameraHUD");

        Label("Timer").gameObject.AddComponent<ReverseTimer>();
        var joystick = Add<EasyJoystick>("RotationJoystick");
        // Screen offset of the joystick, read by nothing shown here.
        joystick.JoystickPositionOffset = new Vector2(60f, 60f);
        // The listener writes joystick steering into the same controller that GameManager holds.
        joystick.gameObject.AddComponent<MyJoystickEventListener>().obj_SkateController = controller;
        for (int set = 1; set <= 3; set++)
        {
            // Three control-set objects, all at y -10, named _Controls_Set1 to _Controls_Set3.
            Make("_Controls_Set" + set, 0f, -10f);
        }
        Make("_iPodStuff");

        // The items stand straight ahead of the skater, 4 apart.
        string[] names = { "Coins1", "Cap1", "Shoes1", "Tshirt1", "Googles1", "Skateboard1" };
        Collectible.Item[] items = { Collectible.Item.Coins, Collectible.Item.Cap, Collectible.Item.Shoes, Collectible.Item.Tshirts, Collectible.Item.Googles, Collectible.Item.Skateboard };
        // Points per item, in the same order as names and items.
        int[] points = { 10, 25, 25, 25, 25, 50 };
        for (int i = 0; i < names.Length; i++)
        {
            // z = 6 + 4 * i puts Coins1 at z 6 and Skateboard1 at z 26, on the path of a skater
            // that starts at the origin facing +z.
            var collectible = Add<Collectible>(names[i], 0f, 0f, 6f + 4f * i);
            collectible.item = items[i];
            collectible.points = points[i];
            collectible.gameObject.AddComponent<Torque>();
            var trigger = collectible.gameObject.AddComponent<SphereCollider>();
            trigger.isTrigger = true;
            // The stub's CharacterController.Move sends OnTriggerEnter once the skater comes
            // within this radius.
            trigger.radius = 1f;
        }

        if (level == 5)
        {
            var mode = Add<ModeChange>("ModeChange");
            mode.DayTextures = new[] { new Texture2D { name = "Buildings_Day" }, new Texture2D { name = "Streets_Day" } };
            mode.NightTextures = new[] { new Texture2D { name = "Buildings_Night" }, new Texture2D { name = "Streets_Night" } };
            // Both materials start on the day textures, and Show prints each material's current
            // texture name.
            mode.CityMaterials = new[]
            {
                new Material { name = "City_Buildings", mainTexture = mode.DayTextures[0] },
                new Material { name = "City_Streets", mainTexture = mode.DayTextures[1] },
            };
        }
    }
}
