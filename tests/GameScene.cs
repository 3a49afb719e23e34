/*
 * Builds in code the launch scene the tests run against, with serialized fields set the way the
 * game's scene holds them. Start registers Build as the builder of "Launch" and an empty builder
 * for every other scene name, loads build index 0 and runs two frames, in which LaunchController
 * moves on to Menu. Public fields keep the built components so tests can reach them; private
 * fields are filled by name through Host.Set. Two sprites, gold and grey, are shared by level
 * select, its buttons and the result screen, and tests tell them apart only by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// The build's scenes, and the launch scene's objects with their serialized fields set as the game's scene holds
/// them. Start() loads the launch scene and runs the frames in which LaunchController loads Menu.
/// </summary>
public class GameScene
{
    /// <summary>
    /// Filled by Build during Start's first frame, so they are null until Start returns.
    /// </summary>
    public LaunchController Launch;
    public UIManager UI;
    public UIGamePlay GamePlay;
    public UILoading Loader;
    public LevelSelectManager LevelSelect;
    /// <summary>
    /// The same array is given to UIManager as m_LevelsToLoad; Buttons[i] is level i + 1.
    /// </summary>
    public LevelSelectButton[] Buttons = new LevelSelectButton[6];
    public UIInformationManager Info;
    public UISaveMe SaveMe;
    public InternetPing Ping;
    public Sprite Gold = new Sprite { name = "gold" }, Grey = new Sprite { name = "grey" };

    public static GameScene Start()
    {
        var s = new GameScene();
        // Build only runs when the host loads "Launch", not here.
        Host.RegisterScene("Launch", s.Build);
        // Scenes that need objects get them from the test after loading; these builders add
        // nothing.
        foreach (var name in new[] { "Menu", "LevelSelect", "Level0", "Level1", "Level2", "Level3", "Level4", "Level5", "Level6", "UIPointSystem" })
        {
            Host.RegisterScene(name, () => { });
        }
        // Index 0 resolves to "Launch", the first scene registered.
        SceneManager.LoadScene(0);
        Host.Step();
        Host.Step();
        return s;
    }

    /// <summary>Loads a scene through the game's loader and runs frames until the loading screen hides.</summary>
    public void LoadThroughLoader(string scene)
    {
        UI.Loader.LoadAsync(scene);
        RunLoader();
    }

    /// <summary>Runs frames until the loading screen hides.</summary>
    public void RunLoader() { for (int i = 0; i < 200 && Loader.gameObject.activeSelf; i++) Host.Step(); }

    /// <summary>
    /// A null parent leaves the object at the scene root; an object made inactive here only wakes
    /// when later activated.
    /// </summary>
    public static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The component is added after SetActive, so on an inactive object its Awake waits until the
    /// object is activated.
    /// </summary>
    public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    static Text Label(string name, Transform parent) { return Add<Text>(name, parent); }

    /// <summary>
    /// Health, ammo and stamina bars run 0 to 1, the sensitivity sliders 0 to 20 and the loading
    /// bar 0 to 100.
    /// </summary>
    static Slider Bar(string name, Transform parent, float max)
    {
        var slider = Add<Slider>(name, parent);
        slider.maxValue = max;
        return slider;
    }

    /// <summary>
    /// Objects that later code finds by component or field are created here before any test loads
    /// another scene.
    /// </summary>
    void Build()
    {
        var launch = Obj("LaunchController");
        Launch = launch.AddComponent<LaunchController>();
        launch.AddComponent<DynamicDifficultyManager>();
        launch.AddComponent<FPSDisplay>().enabled = false;
        launch.AddComponent<AnalyticsManager>();

        var times = launch.AddComponent<TimeManager>();
        // Indexed by level number minus one: Level1 is 2:05 with 10 enemies, Level6 is 5:00 with
        // 25.
        times.m_MinutesToBeat = new[] { 2, 2, 3, 3, 4, 5 };
        times.m_SecondsToBeat = new[] { 5, 30, 0, 45, 15, 0 };
        times.m_EnemiesInLevel = new[] { 10, 12, 15, 18, 20, 25 };

        Ping = launch.AddComponent<InternetPing>();
        Ping.m_Address = "http://127.0.0.1:1/";

        var root = Obj("UIRoot").transform;
        UI = root.gameObject.AddComponent<UIManager>();
        UI.m_GamePlayCanvas = Obj("GamePlayCanvas", root);
        UI.m_MenuCanvas = Obj("MenuCanvas", root);
        UI.m_LevelSelectCanvas = Obj("LevelSelectCanvas", root);
        // Power-up and rate-us canvases start hidden; level select shows the power-up panel child.
        UI.m_PowerUpCanvas = Obj("PowerUpCanvas", root, false);
        Obj("PowerUpPanel", UI.m_PowerUpCanvas.transform, false);
        UI.m_RateUsCanvas = Obj("RateUsCanvas", root, false);
        UI.m_LevelCompleteCanvas = Obj("LevelCompleteCanvas", root, false);
        UI.m_HealthBar = Bar("HealthBar", root, 1f);
        UI.m_AmmoBar = Bar("AmmoBar", root, 1f);
        UI.m_StaminaBar = Bar("StaminaBar", root, 1f);
        UI.m_MovementSlider = Bar("MovementSlider", root, 20f);
        UI.m_CameraSlider = Bar("CameraSlider", root, 20f);

        var play = UI.m_GamePlayCanvas.transform;
        GamePlay = play.gameObject.AddComponent<UIGamePlay>();
        GamePlay.cubePanel = Obj("CubePanel", play);
        GamePlay.pauseButtonGameObject = Obj("PauseButton", play);
        GamePlay.firePanel = Obj("FirePanel", play);
        GamePlay.crosshairs = Add<Image>("Crosshairs", play);
        GamePlay.fireButtonImage = Add<Image>("FireButton", play);
        GamePlay.tapIcon = Add<Image>("TapIcon", play);
        GamePlay.tapLabel = Label("TapLabel", play);
        GamePlay.joystick = Add<Joystick>("Joystick", play);
        GamePlay.joystick.gameObject.AddComponent<Image>();
        // UIManager's gameplay, loader and level select fields are private and set by name.
        Host.Set(UI, "gameplay", GamePlay);

        // The loading screen starts hidden; tests treat it being active as a load in progress.
        Loader = Add<UILoading>("Loading", root, false);
        Host.Set(Loader, "loadingLabel", Label("LoadingLabel", Loader.transform));
        Host.Set(Loader, "loadingBar", Bar("LoadingBar", Loader.transform, 100f));
        // Two inactive tips; a load shows one of them.
        Host.Set(Loader, "element", new[] { Obj("Tip0", Loader.transform, false), Obj("Tip1", Loader.transform, false) });
        Host.Set(UI, "loader", Loader);

        SaveMe = Add<UISaveMe>("SaveMe", root, false);
        Host.Set(SaveMe, "saveButtonGameObject", Obj("SaveButton", SaveMe.transform));
        Host.Set(SaveMe, "noInternetGameObject", Obj("NoInternet", SaveMe.transform));
        Host.Set(SaveMe, "selfDestructLabel", Label("SelfDestruct", SaveMe.transform));
        UI.saveMe = SaveMe;
        UI.m_SaveLifeButton = Add<SaveLifeScript>("SaveLifeButton", root);

        // Each text sits inside its own panel object, created here for each of the three.
        Info = Add<UIInformationManager>("Information", root);
        foreach (var f in new[] { "m_LevelText", "m_TimerText", "m_EnemyText" })
        {
            var holder = Obj(f + "Panel", Info.transform);
            Host.Set(Info, f, Label(f, holder.transform));
        }
        // The skip-tutorial button starts hidden.
        Info.SkipTutorialButton = Obj("SkipTutorial", Info.transform, false);

        BuildLevelSelect(UI.m_LevelSelectCanvas.transform);
    }

    /// <summary>
    /// Fills LevelSelectManager's fields and makes six level buttons, each with a lock, a stars
    /// panel and three star images.
    /// </summary>
    void BuildLevelSelect(Transform canvas)
    {
        var ls = LevelSelect = canvas.gameObject.AddComponent<LevelSelectManager>();
        Host.Set(UI, "levelSelect", ls);
        ls.m_InformationPanel = Obj("InformationPanel", canvas, false);
        ls.m_PlayButton = Obj("PlayButton", canvas, false);
        Host.Set(ls, "comicPanel", Obj("ComicPanel", canvas, false));
        ls.m_LevelText = Label("LevelText", canvas);
        ls.m_MissionText = Label("MissionText", canvas);
        ls.m_RewardText = Label("RewardText", canvas);
        ls.m_EasyButton = Add<Image>("Easy", canvas);
        ls.m_MediumButton = Add<Image>("Medium", canvas);
        ls.m_HardButton = Add<Image>("Hard", canvas);
        Host.Set(ls, "difficultyButtons.easy", ls.m_EasyButton.gameObject.AddComponent<UIDifficultyButton>());
        Host.Set(ls, "difficultyButtons.medium", ls.m_MediumButton.gameObject.AddComponent<UIDifficultyButton>());
        Host.Set(ls, "difficultyButtons.hard", ls.m_HardButton.gameObject.AddComponent<UIDifficultyButton>());
        ls.m_GoldStar = Gold;
        ls.m_GreyStar = Grey;
        ls.m_RewardImage = Add<WeaponImageSwap>("RewardImage", canvas);
        ls.m_RewardImage.gameObject.AddComponent<Image>();
        // Six reward sprites in colour and in grey, named by index, so tests can tell which
        // level's reward shows and whether it is won.
        ls.m_RewardImage.m_Colour = new Sprite[6];
        ls.m_RewardImage.m_Grey = new Sprite[6];
        for (int i = 0; i < 6; i++)
        {
            ls.m_RewardImage.m_Colour[i] = new Sprite { name = "weapon" + i };
            ls.m_RewardImage.m_Grey[i] = new Sprite { name = "weaponGrey" + i };
        }
        ls.m_CompletedLevel = Obj("CompletedLevel", canvas, false);
        // Eight objects stand for the normal look that the rate-us calls hide and show.
        ls.m_NormalLook = new GameObject[8];
        for (int i = 0; i < 8; i++) ls.m_NormalLook[i] = Obj("NormalLook" + i, canvas);
        // A single hidden level-select element, which closing the information panel shows.
        Host.Set(ls, "levelSelectElements", new[] { Obj("LevelSelectElement", canvas, false) });
        UI.m_LevelsToLoad = Buttons;

        for (int i = 0; i < 6; i++)
        {
            var b = Buttons[i] = Add<LevelSelectButton>("Level" + (i + 1), canvas);
            b.gameObject.AddComponent<Image>();
            // Index and scene name are 1-based, so Buttons[0] is level 1 with scene "Level1"; no
            // button refers to "Level0".
            Host.Set(b, "index", i + 1);
            Host.Set(b, "levelSceneName", "Level" + (i + 1));
            Host.Set(b, "greySprite", Grey);
            Host.Set(b, "colorSprite", Gold);
            Host.Set(b, "lockGameObject", Obj("Lock", b.transform));
            Host.Set(b, "starsRootPanel", Obj("Stars", b.transform));
            Host.Set(b, "image", b.GetComponent<Image>());
            var stars = new Image[3];
            // Three star images per button, read back through the private "stars" field.
            for (int j = 0; j < 3; j++) stars[j] = Add<Image>("Star" + j, b.transform);
            Host.Set(b, "stars", stars);
        }
    }
}
