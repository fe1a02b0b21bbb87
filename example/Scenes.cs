/*
 * Builds each scene in code as a tree of objects. Host registers Menu and Game in Engine.Scenes,
 * and Engine.Load calls one after clearing the previous scene. Awake and OnEnable run only after
 * the builder returns, because Load holds them back while building, so every field set here is in
 * place before any script wakes. Template objects are prefabs, kept out of the live scene until a
 * script copies them, while New objects are live at once. Button puts a script and a Button on one
 * object and wires the click to the method that the lambda picks from that script.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds in code what the engine would load for each scene; templates and art are blank objects.
/// </summary>
public static class Scenes
{
    public static void Menu()
    {
        MainCamera();
        New("GemManager").AddComponent<GemManager>();
        New("AdManager").AddComponent<AdManager>();
        New("BackGround").AddComponent<BackGroundCreater>().BackGround = Template("Tile");
        var crate = Template("Crate");
        // The Rigidbody2D lets every copied crate fall under the engine's gravity.
        crate.AddComponent<Rigidbody2D>();
        New("RandomLauncher", null, 0, -6).AddComponent<RandomLauncher>().LaunchObj = new[] { crate };

        var menu = New("Menu").transform;
        var levels = Template("LevelsPanel");
        // This Play button sits under the LevelsPanel template, so it is live only in a copy of
        // the panel. While the panel is not live, click Play reaches the menu's own Play button
        // below.
        Button<LaunchGame>("Play", levels.transform, s => s.LaunchLevel).SceneName = "Game";
        var subMenu = menu.gameObject.AddComponent<OpenSubMenu>();
        subMenu.SubMenu = new[] { levels };
        var gems = New("Gems", menu);
        gems.AddComponent<Text>();
        gems.AddComponent<GemCount>();
        Button<LaunchGame>("Play", menu, s => s.LaunchLevel).SceneName = "Game";
        Button<PlayAd>("Ad", menu, s => s.ShowAd);
        Button<FBPost>("Share", menu, s => s.ShareOnFB);
        Button<ExitGame>("Exit", menu, s => s.ExitScene);
        // Wired by hand rather than through Button, because its click goes to the OpenSubMenu on
        // the Menu object, not to a script of its own.
        New("Levels", menu).AddComponent<Button>().onClick.AddListener(() => subMenu.ChangeFrame(1));
        var help = Template("HelpPanel");
        // GO points at the template here. Engine.Copy remaps fields that point into the copied
        // tree, so the Close button in each copied panel refers to that copy.
        Button<DestroyGO>("Close", help.transform, s => s.DestroyGameObject).GO = help;
        // The Help button lies outside the help tree, so its GO stays the template itself.
        Button<Instance>("Help", menu, s => s.Instantiate).GO = help;
        var tips = New("TipPanel", menu);
        Button<Instantiate>("Tip", tips.transform, s => s.Instantiatee).ObjectToInstantiate = Template("TipContent");
    }

    public static void Game()
    {
        var camera = MainCamera();
        // The camera scripts go on the object tagged MainCamera, which Camera.main returns while
        // it is the only camera.
        camera.AddComponent<CamShake>();
        camera.AddComponent<MoveCam>();
        camera.AddComponent<PinchZoom>();
        New("BackGround").AddComponent<BackGroundCreater>().BackGround = Template("Tile");

        var canvas = New("Canvas");
        canvas.AddComponent<RectTransform>();
        canvas.AddComponent<Canvas>();
        canvas.AddComponent<FitScreen>();
        var life = New("Life", canvas.transform);
        var slider = life.AddComponent<Slider>();
        // Set before the listener below is added, so no color update runs for this first value.
        // The Slider here has no range and keeps 10 as given.
        slider.value = 10;
        var colors = life.AddComponent<ColorManager>();
        colors.HealthBar = New("Bar", life.transform);
        colors.HealthBar.AddComponent<Image>().color = Color.green;
        // The new value is dropped; SetColor is called with no arguments.
        slider.onValueChanged.AddListener(value => colors.SetColor());
        var fps = New("FPS", canvas.transform);
        fps.AddComponent<Text>();
        fps.AddComponent<FPS>();
        var gems = New("Gems", canvas.transform);
        gems.AddComponent<Text>();
        gems.AddComponent<GemCount>();
        var pauseMenu = Template("PauseMenu");
        pauseMenu.AddComponent<RectTransform>();
        pauseMenu.AddComponent<GameOver_Menu_Enter>();
        // The Menu and Quit buttons sit under the PauseMenu template, so they become clickable
        // only in a copy of it.
        Button<LaunchGame>("Menu", pauseMenu.transform, s => s.LaunchLevel).SceneName = "Menu";
        Button<ExitGame>("Quit", pauseMenu.transform, s => s.ExitScene);
        var pause = Button<PauseGame>("Pause", canvas.transform, s => s.PauseTheGame);
        // ExitMenu holds the template, not a live object.
        pause.ExitMenu = pauseMenu;

        New("ScoreManager").AddComponent<ScoreManager>();
        var launcher = New("Launcher", null, -7, -2);
        // A turn of -45 degrees about z makes transform.up (0.71, 0.71, 0), pointing up and to the
        // right.
        launcher.transform.rotation = Quaternion.Euler(0, 0, -45);
        var launch = launcher.AddComponent<LauchPrefabs>();
        launch.Materials = new[] { Box(), Bomb() };
        launch.ExaustSpark = Template("Spark");
        launch.FirstLaunch = 1;
        launch.RepeatLaunch = 2;
        launch.LauncherLeft = 1;
        launch.LauchSpeed = 9;
        var drag = New("Drag");
        // The LineRenderer, Hand and Aim renderers start disabled.
        drag.AddComponent<LineRenderer>().enabled = false;
        var draggable = drag.AddComponent<Draggablev2>();
        draggable.Hand = New("Hand");
        draggable.Hand.AddComponent<SpriteRenderer>().enabled = false;
        draggable.Aim = New("Aim");
        draggable.Aim.AddComponent<SpriteRenderer>().enabled = false;
        // Static ground: a 14 by 1 box at (-1, -4.5) with no Rigidbody2D, so it spans x -8 to 6
        // and its top is at y -4. The engine's physics lifts a body that sinks into it onto that
        // top.
        New("Ground", null, -1, -4.5f).AddComponent<BoxCollider2D>().size = new Vector2(14, 1);
        var zone = New("Zone", null, 0, -10);
        var zoneCollider = zone.AddComponent<BoxCollider2D>();
        // 60 by 4 around y -10, so it covers y -12 to -8, below the ground. A body that misses the
        // ground falls into this trigger.
        zoneCollider.size = new Vector2(60, 4);
        zoneCollider.isTrigger = true;
        zone.AddComponent<DestroyTriggered>().LifeBox = slider;

        var toast = Template("Toast");
        New("Text", toast.transform).AddComponent<Text>();
        var over = New("GameOver").AddComponent<GameOverSetting>();
        over.ExitMenu = GameOverMenu();
        over.ToastBox = toast;
        // B is the Pause button's Button component, so it refers to the live button.
        over.B = pause.GetComponent<Button>();
        over.ID = "LEADERBOARD_ID";
        var calamity = New("Calamity");
        calamity.AddComponent<AddCalamity>();
        var fog = calamity.AddComponent<Fogg>();
        // Disabled, so Fogg gets no Start or Update calls until it is enabled.
        fog.enabled = false;
        fog.PSObj = Template("Fog");
        New("Achievements").AddComponent<IncAchievement>().Ids = new[] { "ACHIEVEMENT_ID_PLAY" };
    }

    static GameObject Box()
    {
        var box = Template("Box");
        // Copies keep this tag, because Engine.Copy clones the whole object.
        box.tag = "PhysicsObjects";
        box.AddComponent<Rigidbody2D>();
        box.AddComponent<BoxCollider2D>();
        // The joint is disabled here, and the physics step applies only an enabled joint.
        box.AddComponent<SpringJoint2D>().enabled = false;
        box.AddComponent<AudioSource>();
        box.AddComponent<CollisionAudio>();
        var animator = box.AddComponent<Animator>();
        animator.Triggers["GameOver"] = "GameOver";
        // With this end scale, the GameOver trigger makes the engine's Animator shrink the box
        // toward zero by deltaTime each frame.
        animator.EndScales["GameOver"] = Vector3.zero;
        box.AddComponent<InstantiatePopps>().Popps = Template("Pop");
        return box;
    }

    static GameObject Bomb()
    {
        var bomb = Template("Bomb");
        bomb.AddComponent<Rigidbody2D>();
        bomb.AddComponent<CircleCollider2D>();
        // A second, disabled trigger circle of radius 2. GetComponent<CircleCollider2D> returns
        // the solid one added first, so this one is reached only through GetComponents.
        var blast = bomb.AddComponent<CircleCollider2D>();
        blast.isTrigger = true;
        blast.radius = 2;
        blast.enabled = false;
        bomb.AddComponent<SpringJoint2D>().enabled = false;
        // Exploding has no end scale, so entering it leaves the bomb's scale unchanged.
        bomb.AddComponent<Animator>().Triggers["Explode"] = "Exploding";
        bomb.AddComponent<Explode>().SmokePuff = Template("Smoke");
        return bomb;
    }

    static GameObject GameOverMenu()
    {
        var menu = Template("GameOverMenu");
        menu.AddComponent<RectTransform>();
        menu.AddComponent<GameOver_Menu_Enter>();
        var score = menu.AddComponent<PutScore>();
        // The Result and Best children live under the template, so the fields point at the copies
        // once the menu is copied.
        score.TextToDisplay = New("Result", menu.transform).AddComponent<Text>();
        score.HSBoard = New("Best", menu.transform).AddComponent<Image>();
        Button<PlayOn>("PlayOn", menu.transform, s => s.ShowRewAd);
        Button<LaunchGame>("Restart", menu.transform, s => s.LaunchLevel).SceneName = "Game";
        Button<LaunchGame>("Menu", menu.transform, s => s.LaunchLevel).SceneName = "Menu";
        New("Hint", menu.transform).AddComponent<FirstTimeInst>();
        return menu;
    }

    static GameObject MainCamera()
    {
        var camera = New("Main Camera");
        camera.tag = "MainCamera";
        // At z -10 the camera sits in front of the z 0 plane where New places every object.
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        return camera;
    }

    static GameObject New(string name, Transform parent = null, float x = 0, float y = 0)
    {
        var g = new GameObject(name);
        g.transform.position = new Vector3(x, y, 0);
        // The position is set before parenting, and SetParent keeps the world position, so x and y
        // are world coordinates even under a parent.
        g.transform.SetParent(parent);
        return g;
    }

    /// <summary>
    /// Engine.Live checks the root's isPrefab flag, so the template and every child under it stay
    /// out of Find, the message loop and physics.
    /// </summary>
    static GameObject Template(string name) => new GameObject(name) { isPrefab = true };

    /// <summary>
    /// A button with the script that its click calls.
    /// </summary>
    static T Button<T>(string name, Transform parent, Func<T, Action> onClick) where T : Component, new()
    {
        var g = New(name, parent);
        var script = g.AddComponent<T>();
        // onClick(script) is evaluated now, so the delegate is bound to this script. When the
        // button lies inside a template, Engine.Copy rebinds the delegate to the copy's script.
        g.AddComponent<Button>().onClick.AddListener(onClick(script));
        return script;
    }
}
