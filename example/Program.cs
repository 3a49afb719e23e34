// The start: plays Unity's part. It registers the build's scenes, builds the launch scene with the objects the
// scripts need (their serialized fields set as Unity's scene loader would), then turns each standard-input line
// into input: a KeyCode name presses that key; "click OBJECT METHOD [ARGUMENT]" clicks a button that calls METHOD
// on OBJECT. After each line it runs frames and prints the active scene and the texts as they change. When
// standard input closes it saves PlayerPrefs, as Unity does on quit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

static class Example
{
    /// <summary>
    /// Every object Make created, by name; a later Make with the same name replaces the entry. Find
    /// falls back on it, and Run watches the Text of each.
    /// </summary>
    static readonly Dictionary<string, GameObject> s_Made = new Dictionary<string, GameObject>();
    /// <summary>
    /// The last text seen for each object name, so Run prints a label only when it changes.
    /// </summary>
    static readonly Dictionary<string, string> s_Shown = new Dictionary<string, string>();
    /// <summary>
    /// No scene name is empty, so the first frame always prints the launch scene.
    /// </summary>
    static string s_Scene = "";

    static void Main()
    {
        // Set before any scene loads, so scripts that read these paths in Awake already see the
        // temp folder.
        Application.persistentDataPath = Application.dataPath = Path.Combine(Path.GetTempPath(), "fps-example");
        Host.RegisterScene("Launch", BuildLaunch);
        // These names get builders that make nothing, so loading one of them creates no objects
        // here.
        foreach (var name in new[] { "Menu", "LevelSelect", "Level0", "Level1", "Level2", "Level3", "Level4", "Level5", "Level6", "UIPointSystem" })
        {
            Host.RegisterScene(name, () => { });
        }
        // Run gives the launch objects frames to wake and the Menu load they start to take effect
        // before any input is read.
        SceneManager.LoadScene(0);
        Run();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Runs of spaces leave no empty words; a blank line yields none and is skipped with no
            // echo and no frames.
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            KeyCode key;
            if (words.Length == 0) continue;
            Console.WriteLine("> " + line);
            // A "click" with fewer than three words falls through to the KeyCode parse.
            // Enum.TryParse also accepts a number, so "32" presses the KeyCode with that value.
            if (words[0] == "click" && words.Length >= 3) Click(words);
            else if (Enum.TryParse(words[0], out key)) Host.PressKey(key);
            else Console.WriteLine("? a KeyCode name or: click OBJECT METHOD [ARGUMENT]");
            // Frames run after every non-blank line, even one that was not understood.
            Run();
        }
        // as Unity does on quit
        PlayerPrefs.Save();
    }

    // one second of frames, printing what changed after each
    static void Run()
    {
        for (int i = 0; i < 50; i++)
        {
            Host.Step();
            // Checked every frame, so a load that lands during any of the fifty frames is printed
            // once.
            if (SceneManager.GetActiveScene().name != s_Scene)
            {
                s_Scene = SceneManager.GetActiveScene().name;
                Console.WriteLine("scene: " + s_Scene);
            }
            // Only objects built by Make are watched; destroyed ones test false and are skipped,
            // as are those without a Text.
            foreach (var made in s_Made.Values.Where(g => g && g.GetComponent<Text>()))
            {
                string text = made.GetComponent<Text>().text, shown;
                if (s_Shown.TryGetValue(made.name, out shown) && shown == text) continue;
                s_Shown[made.name] = text;
                // An empty text is recorded but not printed, so clearing a label shows nothing,
                // and its next non-empty text prints again.
                if (text != "") Console.WriteLine(made.name + ": " + text);
            }
        }
    }

    static GameObject Find(string name)
    {
        GameObject made;
        // GameObject.Find sees only active objects, so inactive ones such as GamePlayCanvas are
        // reached through s_Made; a destroyed one there gives null.
        return GameObject.Find(name) ?? (s_Made.TryGetValue(name, out made) && made ? made : null);
    }

    static void Click(string[] words)
    {
        var target = Find(words[1]);
        // Components are searched in GetComponents order, and the first method with that name wins
        // if it takes one parameter when an argument was given, or none otherwise. An unknown
        // object searches no components, so the default tuple, with a null method, comes back.
        var method = (target ? target.GetComponents<MonoBehaviour>() : new MonoBehaviour[0])
            .SelectMany(c => c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(m => m.Name == words[2] && m.GetParameters().Length == (words.Length > 3 ? 1 : 0))
                .Select(m => (c, m)))
            .FirstOrDefault();
        if (method.m == null)
        {
            Console.WriteLine("no " + words[2] + " on " + words[1]);
            return;
        }
        object[] args = null;
        if (words.Length > 3)
        {
            // A Component parameter gets that type's component on the object the argument names,
            // or null. A string passes as it stands; other types go through Convert.ChangeType, so
            // "click Launch DifficultySelected 2" passes the int 2.
            var type = method.m.GetParameters()[0].ParameterType;
            args = new[] { typeof(Component).IsAssignableFrom(type) ? Find(words[3])?.GetComponent(type)
                : type == typeof(string) ? words[3] : Convert.ChangeType(words[3], type) };
        }
        // An exception inside the called method arrives wrapped in TargetInvocationException;
        // printing its inner message keeps the input loop running.
        try { method.m.Invoke(method.c, args); }
        catch (TargetInvocationException e) { Console.WriteLine("Error: " + e.InnerException.Message); }
    }

    static GameObject Make(string name, GameObject parent, bool active = true)
    {
        var made = new GameObject(name);
        if (parent) made.transform.SetParent(parent.transform);
        // Components added later to an object made inactive here get no Awake until it is
        // activated.
        made.SetActive(active);
        return s_Made[name] = made;
    }

    static T Add<T>(string name, GameObject parent) where T : Component
    {
        return Make(name, parent).AddComponent<T>();
    }

    static T Set<T>(T target, params object[] fields)
    {
        // Fields come in name/value pairs: Set(x, "a", 1, "b", 2) makes two Host.Set calls.
        for (int i = 0; i < fields.Length; i += 2) Host.Set(target, (string)fields[i], fields[i + 1]);
        return target;
    }

    static Slider Slider(string name, GameObject parent, float max)
    {
        var slider = Add<Slider>(name, parent);
        slider.maxValue = max;
        return slider;
    }

    static void BuildLaunch()
    {
        // the UI root, kept across scenes by UIManager
        var root = Make("UIRoot", null);
        var ui = root.AddComponent<UIManager>();

        // Only the menu canvas starts active; the gameplay, power-up, level select, loading and
        // pop-up canvases start inactive.
        var gamePlayCanvas = Make("GamePlayCanvas", root, false);
        var joystick = Make("Joystick", gamePlayCanvas);
        joystick.AddComponent<Image>();
        var gameplay = Set(Add<UIGamePlay>("GamePlay", gamePlayCanvas),
            "cubePanel", Make("CubePanel", gamePlayCanvas), "pauseButtonGameObject", Make("PauseButton", gamePlayCanvas),
            "firePanel", Make("FirePanel", gamePlayCanvas), "crosshairs", Add<Image>("Crosshairs", gamePlayCanvas),
            "fireButtonImage", Add<Image>("FireButton", gamePlayCanvas), "tapIcon", Add<Image>("TapIcon", gamePlayCanvas),
            "tapLabel", Add<Text>("TapLabel", gamePlayCanvas), "joystick", joystick.AddComponent<Joystick>());

        var menuCanvas = Make("MenuCanvas", root);
        var powerUpCanvas = Make("PowerUpCanvas", root, false);
        Make("PowerUpPanel", powerUpCanvas);

        // the level select with its information panel and six level buttons
        var levelSelectCanvas = Make("LevelSelectCanvas", root, false);
        var levelSelect = levelSelectCanvas.AddComponent<LevelSelectManager>();
        var panel = Make("InformationPanel", levelSelectCanvas, false);
        var reward = Make("RewardImage", panel);
        reward.AddComponent<Image>();
        var difficulty = new Dictionary<string, UIDifficultyButton>();
        foreach (var name in new[] { "Easy", "Medium", "Hard" })
        {
            var button = Make(name, panel);
            button.AddComponent<Image>();
            difficulty[name] = button.AddComponent<UIDifficultyButton>();
        }
        var buttons = new LevelSelectButton[6];
        for (int i = 0; i < 6; i++)
        {
            // For i = 0 this makes LevelButton1 with index 1, scene "Level1" and children Lock1
            // and Stars1, so every name stays unique.
            var button = Make("LevelButton" + (i + 1), levelSelectCanvas);
            buttons[i] = Set(button.AddComponent<LevelSelectButton>(), "index", i + 1, "levelSceneName", "Level" + (i + 1),
                "image", button.AddComponent<Image>(), "lockGameObject", Make("Lock" + (i + 1), button),
                "starsRootPanel", Make("Stars" + (i + 1), button));
        }
        // The three difficulty Images and UIDifficultyButtons share the objects made in the loop
        // above. The sprite arrays hold six nulls.
        Set(levelSelect, "m_InformationPanel", panel, "m_PlayButton", Make("PlayButton", panel),
            "m_LevelText", Add<Text>("LevelText", panel), "m_MissionText", Add<Text>("MissionText", panel),
            "m_RewardText", Add<Text>("RewardText", panel), "m_CompletedLevel", Make("CompletedLevel", panel),
            "m_EasyButton", difficulty["Easy"].GetComponent<Image>(), "m_MediumButton", difficulty["Medium"].GetComponent<Image>(),
            "m_HardButton", difficulty["Hard"].GetComponent<Image>(), "difficultyButtons.easy", difficulty["Easy"],
            "difficultyButtons.medium", difficulty["Medium"], "difficultyButtons.hard", difficulty["Hard"],
            "m_RewardImage", Set(reward.AddComponent<WeaponImageSwap>(), "m_Colour", new Sprite[6], "m_Grey", new Sprite[6]),
            "m_NormalLook", new GameObject[0], "levelSelectElements", new GameObject[0], "showComic", false);

        // the loading screen
        var loading = Make("Loading", root, false);
        var loader = Set(loading.AddComponent<UILoading>(), "loadingLabel", Add<Text>("LoadingText", loading),
            "loadingBar", Slider("LoadingBar", loading, 100f),
            "element", new[] { Make("Tip1", loading, false), Make("Tip2", loading, false) });

        // The health, ammo and stamina bars run to 1; the movement and camera sliders run to 20
        // and sit on the menu canvas.
        Set(ui, "m_GamePlayCanvas", gamePlayCanvas, "m_MenuCanvas", menuCanvas, "m_LevelSelectCanvas", levelSelectCanvas,
            "m_PowerUpCanvas", powerUpCanvas, "m_RateUsCanvas", Make("RateUsCanvas", root, false),
            "m_LevelCompleteCanvas", Make("LevelCompleteCanvas", root, false),
            "m_HealthBar", Slider("HealthBar", gamePlayCanvas, 1f), "m_AmmoBar", Slider("AmmoBar", gamePlayCanvas, 1f),
            "m_StaminaBar", Slider("StaminaBar", gamePlayCanvas, 1f), "m_MovementSlider", Slider("MovementSlider", menuCanvas, 20f),
            "m_CameraSlider", Slider("CameraSlider", menuCanvas, 20f), "m_LevelsToLoad", buttons,
            "gameplay", gameplay, "loader", loader, "levelSelect", levelSelect);

        // the launch object: kept across scenes by LaunchController, which loads Menu
        var launch = Make("Launch", null);
        launch.AddComponent<DynamicDifficultyManager>();
        // Added disabled, so its Update and OnGUI don't run.
        launch.AddComponent<FPSDisplay>().enabled = false;
        launch.AddComponent<AnalyticsManager>();
        // Each array has six entries, one per level button; index 0 holds 2, 30 and 10.
        Set(launch.AddComponent<TimeManager>(), "m_MinutesToBeat", new[] { 2, 3, 3, 4, 4, 5 },
            "m_SecondsToBeat", new[] { 30, 5, 45, 0, 50, 30 }, "m_EnemiesInLevel", new[] { 10, 15, 20, 25, 30, 40 });
        Set(launch.AddComponent<InternetPing>(), "m_Address", "http://127.0.0.1:1/");
        // Added last: this object is active, so each component ran Awake as it was added, and
        // LaunchController's Awake, which loads Menu, comes after the others.
        launch.AddComponent<LaunchController>();
    }
}
