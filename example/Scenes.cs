/*
 * Builds each scene out of plain GameObjects. Register gives PlayerLoop a builder for every build
 * index: 0 is the menu, 1 is level selection, 2 to 34 are the 33 levels, and splash, consent and
 * HUD follow. Each builder uses the Make helpers to create named objects under their parents, add
 * components and fill the fields the scripts read. Panels, StoreLabels and RatePanel are shared,
 * so every scene that uses them gets the same child names.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// The scenes the scripts load, by build index: each lays out just the objects the scripts find
/// or are wired to, with the components and fields they expect.
/// </summary>
public static class Scenes
{
    public const int LevelCount = 33;
    /// <summary>
    /// The levels fill indexes 2 to 34, so the extra scenes come after them at 35, 36 and 37;
    /// changing LevelCount moves all three.
    /// </summary>
    public const int SplashScreen = LevelCount + 2, GDPRConsent = LevelCount + 3, Hud = LevelCount + 4;

    public static void Register()
    {
        PlayerLoop.AddScene(0, "Menu", Menu);
        PlayerLoop.AddScene(1, "levelselection", LevelSelectionScene);
        // Level n loads at index n + 1 under the name "level" + n, so level 1 is index 2 and level
        // 33 is index 34.
        for (int level = 1; level <= LevelCount; level++)
            PlayerLoop.AddScene(level + 1, "level" + level, Level);
        PlayerLoop.AddScene(SplashScreen, "SplashScreen", () => Make<change>("Splash").delay = 3);
        PlayerLoop.AddScene(GDPRConsent, "GDPRConsent", () => Make<ConsentManager>("Consent"));
        PlayerLoop.AddScene(Hud, "Hud", HudScene);
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        // A null parent leaves the object at the root.
        go.transform.parent = parent?.transform;
        // Only objects asked for as inactive are switched off. Children of an inactive object stay
        // active themselves but are not active in the hierarchy.
        go.SetActive(active);
        return go;
    }

    static T Make<T>(string name, GameObject parent = null) where T : Component, new()
    {
        return Make(name, parent).AddComponent<T>();
    }

    static UISprite Sprite(string name, GameObject parent, string spriteName = "")
    {
        var sprite = Make<UISprite>(name, parent);
        sprite.spriteName = spriteName;
        return sprite;
    }

    static UIButton Button(string name, GameObject parent)
    {
        var button = Make<UIButton>(name, parent);
        button.gameObject.AddComponent<BoxCollider>();
        return button;
    }

    static void Menu()
    {
        Make<splashmanager>("Splash");
        var car = Make("MenuCar");
        var camera = Make("Camera");
        camera.transform.position = new Vector3(0, 3, -10);
        camera.AddComponent<AudioSource>();
        camera.AddComponent<CameraClass>().target = car;
        Make<AdManager>("ADS");
        var gui = Make("GUI");
        var store = gui.AddComponent<SoreMenuController>();
        var root = Make("UI Root (2D)", gui);
        var menu = root.AddComponent<GUIManager>();
        // The five buttons sit directly under the UI root, in this order.
        menu.Buttons = new[] { "Play", "Settings", "StoreButton", "Review", "Like" }.Select(name => Button(name, root)).ToArray();
        Panels(menu);
        // Panels must run first, because it creates menu.StoreObject, which the store labels are
        // placed under.
        store.ButtonsTitle = StoreLabels(menu.StoreObject);
        menu.RateObject = RatePanel(root);
        Make<afterRestore>("Restored");
        Make<ShareOption>("Share");
        var storeCamera = Make("StoreCamera");
        storeCamera.transform.position = new Vector3(10, 3, 0);
        storeCamera.AddComponent<AudioSource>();
        // The menu camera and the store camera both aim at the same car.
        storeCamera.AddComponent<CameraRotate>().target = car.transform;
    }

    /// <summary>A GUIManager's settings panel with its sprites, its store panel and its two reward pop-ups.</summary>
    static void Panels(GUIManager menu)
    {
        // Used by the menu and by level selection; everything goes under the GUIManager's own
        // object.
        var root = menu.gameObject;
        menu.SettingObject = Make("SettingsPanel", root);
        menu.SoundSprite = Sprite("Sound", menu.SettingObject);
        menu.ControlSprites = new[] { "SteeringSprite", "TiltSprite", "SteeringTick", "TiltTick" }.Select(name => Sprite(name, menu.SettingObject)).ToArray();
        menu.StoreObject = Make("Store", root);
        menu.PopUpADS = Make("PopUpADS", root);
        menu.PopUpADSYesNo = Make("PopUpADSYesNo", root);
    }

    /// <summary>The nine store labels: cars 1 to 5, the hearts and weather offers, and their states.</summary>
    static UILabel[] StoreLabels(GameObject parent)
    {
        var names = new[] { "Car1", "Car2", "Car3", "Car4", "Car5", "HeartsOffer", "WeatherOffer", "HeartsState", "WeatherState" };
        var labels = names.Select(name => Make<UILabel>(name, parent)).ToArray();
        foreach (var label in labels)
            label.text = "Watch ad";
        return labels;
    }

    /// <summary>A hidden rating panel with its stars named "1" to "5".</summary>
    static GameObject RatePanel(GameObject root)
    {
        // The panel is created inactive, so it and its stars start hidden.
        var panel = Make("Rate", root, false);
        var rate = panel.AddComponent<RateMe>();
        rate.RateButton = Make("RateButton", panel);
        rate.BTSprite = rate.RateButton.AddComponent<UISprite>();
        rate.StarSprites = Enumerable.Range(1, 5).Select(star => Sprite(star.ToString(), panel, "star-base")).ToArray();
        return panel;
    }

    static void LevelSelectionScene()
    {
        var root = Make("UI Root (2D)");
        root.tag = "UI Root (2D)";
        var selection = root.AddComponent<LevelSelection>();
        root.AddComponent<AudioSource>();
        selection.ScreenSprites = Enumerable.Range(1, 4).Select(page => Sprite("Page" + page, root, "page")).ToArray();
        // The index matches the star count: stars[2] is Stars2 with sprite stars2, for 0 to 3
        // stars.
        selection.stars = Enumerable.Range(0, 4).Select(count => Sprite("Stars" + count, root, "stars" + count)).ToArray();
        selection.LockSprite = Sprite("Lock", root, "lock");
        selection.Grid = Make("UIGrid", root);
        // The template's holder is inactive, so the template is never active in the hierarchy
        // while its own flag stays on.
        selection.button = Make("LevelButton", Make("Prefabs", null, false));
        var button = Make("Button", selection.button);
        button.AddComponent<BoxCollider>().size = new Vector3(0.6f, 0.4f, 0.1f);
        Sprite("Background", button);
        Make<UILabel>("Label", button);
        Make<AdManager>("ADS1");
        // A second GUIManager with an empty button array rather than null, there only to carry the
        // settings, store and pop-up panels that Panels adds.
        var popUps = Make<GUIManager>("UI Root (2D)", Make("GUI"));
        popUps.Buttons = new UIButton[0];
        Panels(popUps);
    }

    static void Level()
    {
        Make("Weather");
        // The box is 1 high and centred at -0.5, so its top lies at y 0, and it spans 250 either
        // way in x and z.
        var ground = Make<BoxCollider>("Ground");
        ground.transform.position = new Vector3(0, -0.5f, 0);
        ground.size = new Vector3(500, 1, 500);
        var player = Make("Player");
        player.AddComponent<Rigidbody>();
        player.AddComponent<AudioSource>();
        player.AddComponent<HealthScript>();
        var car = player.AddComponent<CarControlScript>();
        car.vehilcleGearsRatio = new[] { 3f, 2f, 1.5f, 1f };
        // The front wheels are at z 1.3 and the rear at -1.3; the left wheels are at x -0.8 and
        // the right at 0.8.
        car.FrontLeftWheel = Wheel(player, "FrontLeft", -0.8f, 1.3f);
        car.FrontRightWheel = Wheel(player, "FrontRight", 0.8f, 1.3f);
        car.RearLeftWheel = Wheel(player, "RearLeft", -0.8f, -1.3f);
        car.RearRightWheel = Wheel(player, "RearRight", 0.8f, -1.3f);
        var camera = Make("Camera");
        camera.AddComponent<AudioSource>();
        var follow = camera.AddComponent<FollowObject>();
        follow.target = player.transform;
        // The orbit view is the first one; InGame's Start, a frame later with the Hud, picks the view.
        follow.enabled = false;
        camera.AddComponent<TouchLogic>().target = player.transform;
        var finish = Make("Finish");
        // The finish sits 60 ahead of the player's start along z.
        finish.transform.position = new Vector3(0, 0, 60);
        finish.AddComponent<AudioSource>();
        var next = finish.AddComponent<LoadNextLevel>();
        next.score = Make<ScoreCounter>("Score");
        next.vehicle = player;
        // These two objects are marked only by their tags, with no components added.
        Make("Obstacle").tag = "Damage";
        Make("SnowPile").tag = "Snow";
        var fan = Make("Fan");
        fan.AddComponent<Animation>();
        fan.AddComponent<animatefan>();
    }

    /// <summary>A wheel collider above the ground, within its ray's reach, and the wheel that follows it.</summary>
    static WheelCollider Wheel(GameObject player, string name, float x, float z)
    {
        var wheel = Make<WheelCollider>(name + "Collider", player);
        // The wheel centre is 0.6 above the player. With radius 0.4 and suspension 0.3, its reach
        // ends at 0.6 - 0.4 - 0.3 = -0.1, below the ground's top at 0.
        wheel.transform.localPosition = new Vector3(x, 0.6f, z);
        wheel.radius = 0.4f;
        wheel.suspensionDistance = 0.3f;
        // The visible wheel is a sibling object, linked to its collider through CurrentCollider.
        Make<WheelAlignment>(name + "Wheel", player).CurrentCollider = wheel;
        return wheel;
    }

    static void HudScene()
    {
        var root = Make("UI Root (2D)");
        var hud = root.AddComponent<InGame>();
        root.AddComponent<ChangeTexture>();
        var pause = Make("Pause", root);
        pause.AddComponent<PauseManager>();
        var play = Make("PlayPanel", root);
        hud.Timer = Make<UILabel>("Timer", play);
        // Five life objects, Life1 to Life5, under the play panel.
        hud.lifes = Enumerable.Range(1, 5).Select(life => Make("Life" + life, play)).ToArray();
        hud.PauseButton = new[] { Button("PauseButton", play).gameObject };
        // Hidden from the start.
        hud.WeatherButton = Make("WeatherButton", play, false);
        var complete = Make("Complete", root);
        hud.Levelcomplete = complete.AddComponent<LevelCompleteManager>();
        hud.Levelcomplete.TimeLabel = Make<UILabel>("Time", complete);
        hud.Buttons = new[] { "Next", "Review", "Cancel" }.Select(name => Button(name, complete)).ToArray();
        // The screens go in this order: pause, level menu, play, complete, then the two ad
        // pop-ups, which start hidden. The level menu is a second PauseManager.
        hud.Screens = new[] { pause, Make<PauseManager>("LevelMenu", root).gameObject, play, complete, Make("PopUpADS", root, false), Make("PopUpADSYesNo", root, false) };
        hud.QuickRepairObject = Make("QuickRepair", root);
        hud.DeathTimer = Make<UILabel>("DeathTimer", hud.QuickRepairObject);
        hud.QuickRepairLabel = Make<UILabel>("RepairCount", hud.QuickRepairObject);
        // The same hidden rating panel as the menu's.
        hud.RateObject = RatePanel(root);
        Make<Tute>("Arrow", root).yCenter = 100;
        var controls = Make("Controls");
        hud.Accelarator = Sprite("Accelerator", Make("AcceleratorPedal", controls));
        hud.ReversePadel = Sprite("Reverse", Make("ReversePedal", controls));
        hud.brakePadal = Sprite("Brake", Make("BrakePedal", controls));
        Make<Steering>("Steering", controls);
        var wheel = Make<UIWidget>("SteeringWheel", controls);
        wheel.transform.position = new Vector3(800, 200, 0);
        // The steering wheel gets its camera from a separate UICamera object.
        wheel.gameObject.AddComponent<CarSteeringWheel>().camera = Make<Camera>("UICamera");
        var store = Make<SoreMenuController>("CameraHUD");
        // The HUD's store controller keeps its nine labels on its own object, unlike the menu's,
        // which puts them in the Store panel.
        store.ButtonsTitle = StoreLabels(store.gameObject);
        // The life particle template also sits under an inactive Prefabs holder.
        hud.LifeParticle = Make("LifeParticle", Make("Prefabs", null, false));
    }
}
