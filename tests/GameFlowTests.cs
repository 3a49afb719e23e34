/*
 * Drives the game's flow end to end through the simulated host: each test builds the launch scene
 * with GameScene.Start, moves between scenes, presses buttons, and checks canvases, texts,
 * PlayerPrefs and the active scene name. Private serialized fields are read and written by name
 * through Host.Get and Host.Set. The Pause and Level helpers add a player, pause canvas, point
 * system, leaderboard and result screen inside Host.Build, and store them in the shared fields
 * below for the test to drive. Most tests end with NoErrors from TestBase.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Start, level select, loading, pause, scoring and the result screen.</summary>
public class GameFlowTests : TestBase
{
    /// <summary>
    /// Set by GameScene.Start and by the Pause and Level helpers, then read by the test that called
    /// them; xUnit makes a fresh instance of this class for each test.
    /// </summary>
    GameScene s;
    FPSPlayer player;
    PointSystemManager points;
    UIPoitSystemController ui;
    ResultScreenController screen;
    LeaderboardManager board;
    ScoreCounterTrigger counter;

    /// <summary>
    /// One Host.Step after the load runs a frame, so objects that follow scene changes, such as
    /// UIManager's canvases, have reacted before the test asserts.
    /// </summary>
    static void Load(string scene) { SceneManagement.Load(scene); Host.Step(); }

    /// <summary>
    /// Stars and reward images are told apart only by sprite name, so "gold" and "grey" here match
    /// the sprites that GameScene creates.
    /// </summary>
    static string Name(Image i) { return i.sprite.name; }

    /// <summary>
    /// A level button counts as locked while its private lock object is active.
    /// </summary>
    static bool Locked(LevelSelectButton b) { return Host.Get<GameObject>(b, "lockGameObject").activeSelf; }

    [Fact]
    public void StartLoadsMenuAndUIManagerFollowsEachScene()
    {
        // With no "FirstTime" preference set, the sliders start at their default of 10.
        s = GameScene.Start();
        var m = s.UI;
        Assert.IsType<PlayGamesPlatform>(Social.Active);
        Assert.Equal("Menu", SceneManagement.Name);
        Assert.True(m.m_MenuCanvas.activeSelf && !m.m_GamePlayCanvas.activeSelf && !m.m_LevelSelectCanvas.activeSelf);
        Assert.Equal(10, PlayerPrefs.GetInt("Movement"));
        // A camera value of 10 reads back as a sensitivity of 1.
        Assert.Equal(1f, m.GetCameraSensitivity(), 3);
        // Setting a slider's value is enough to write the preference, with no other call.
        m.m_CameraSlider.value = 15;
        m.m_MovementSlider.value = 4;
        Assert.Equal((15, 4), (PlayerPrefs.GetInt("Camera"), PlayerPrefs.GetInt("Movement")));
        m.RestoreDefaults();
        Assert.Equal((10, 10), (PlayerPrefs.GetInt("Camera"), PlayerPrefs.GetInt("Movement")));
        // Each bar holds current divided by maximum: 50/100 = 0.5, 3/12 = 0.25 and 1/4 = 0.25.
        m.SetHealth(50, 100);
        m.SetAmmo(3, 12);
        m.SetStamina(1, 4);
        Assert.Equal((0.5f, 0.25f, 0.25f), (m.m_HealthBar.value, m.m_AmmoBar.value, m.m_StaminaBar.value));

        // The rate-us canvas is requested while Menu is active but is only checked after
        // LevelSelect loads, so the request carries over the scene change.
        m.RevealRateUsCanvas();
        Load("LevelSelect");
        Assert.True(m.m_LevelSelectCanvas.activeSelf && m.m_PowerUpCanvas.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(m.m_RateUsCanvas.activeSelf && !m.m_MenuCanvas.activeSelf);
        Load("Level3");
        Assert.True(m.m_GamePlayCanvas.activeSelf && !m.m_LevelSelectCanvas.activeSelf && !m.m_PowerUpCanvas.activeSelf);
        Assert.False(s.GamePlay.tapIcon.gameObject.activeSelf);
        // Buttons holds Level1 to Level6 at indexes 0 to 5, so Buttons[3] is the Level4 button,
        // the level after Level3.
        Assert.Same(s.Buttons[3], m.GetNextLevelToLoad());
        Assert.True(m && s.Launch);
        NoErrors();
    }

    [Fact]
    public void TheStartSelectsThroughTheLevelSelectCanvasAndSavesOnQuit()
    {
        // The file is deleted first so the "Movement=5" line can only come from this run.
        var prefs = Path.Combine(Path.GetTempPath(), "fps-example", "PlayerPrefs.txt");
        if (File.Exists(prefs)) File.Delete(prefs);
        var output = new StringWriter();
        Console.SetOut(output);
        // Each input line is one scripted click, read in order: open LevelSelect through the
        // loader, select the first level button, then set the movement slider to 5.
        Console.SetIn(new StringReader("click Loading LoadAsync LevelSelect\nclick LevelSelectCanvas SelectThisObject LevelButton1\nclick MovementSlider set_value 5\n"));
        // Main is non-public and static, so it is found by reflection and invoked with no target
        // and no arguments.
        Assembly.Load("example").GetType("Example").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        Assert.Contains("LevelText: Level 1", output.ToString());
        Assert.Contains("Movement=5", File.ReadAllLines(prefs));
    }

    [Fact]
    public void SavedSensitivitiesAreReadBackAndEdgeCasesHold()
    {
        // Setting "FirstTime" makes the scene read the saved 7 and 3 back into the sliders instead
        // of resetting them to 10.
        PlayerPrefs.SetInt("FirstTime", 1);
        PlayerPrefs.SetInt("Movement", 7);
        PlayerPrefs.SetInt("Camera", 3);
        s = GameScene.Start();
        Assert.Equal((7f, 3f), (s.UI.m_MovementSlider.value, s.UI.m_CameraSlider.value));
        // 150 of 100 is clamped to a full bar of 1.
        s.UI.SetHealth(150, 100);
        Assert.Equal(1f, s.UI.m_HealthBar.value);
        Load("LevelSelect");
        // Unlike the first test, RevealRateUsCanvas is never called here, so the canvas stays
        // hidden on LevelSelect.
        Assert.False(s.UI.m_RateUsCanvas.activeSelf);
        // Level6 is the last level, so the level to load next stays at its own button, Buttons[5].
        Load("Level6");
        Assert.Same(s.Buttons[5], s.UI.GetNextLevelToLoad());
    }

    [Fact]
    public void LevelSelectShowsLocksAndLoadsTheChosenLevel()
    {
        s = GameScene.Start();
        // These keys use the 1-based level number, so they unlock Buttons[1] (Level2) and give it
        // two stars.
        PlayerPrefs.SetInt("levelUnlocked2", 1);
        PlayerPrefs.SetInt("levelStars2", 2);
        Load("LevelSelect");
        var ls = s.LevelSelect;
        Assert.False(Locked(s.Buttons[1]));
        // Two stars saved means the first two images show the gold sprite and the third keeps
        // grey.
        Assert.Equal(new[] { "gold", "gold", "grey" }, Host.Get<Image[]>(s.Buttons[1], "stars").Select(Name));
        Assert.True(Locked(s.Buttons[2]));

        ls.SelectThisObject(s.Buttons[1]);
        Assert.Equal("Level 2", ls.m_LevelText.text);
        // 12 and 2:30 come from the TimeManager arrays at index 1: m_EnemiesInLevel[1] = 12,
        // m_MinutesToBeat[1] = 2, m_SecondsToBeat[1] = 30.
        Assert.Equal("Mission: Defeat 12 enemies", ls.m_MissionText.text);
        Assert.Equal("Finish mission within 2:30 and get this permanent weapon", ls.m_RewardText.text);
        // With no "WeaponWon1" saved, the reward shows the grey sprite for that level's index.
        Assert.Equal("weaponGrey1", Name(ls.m_RewardImage.GetComponent<Image>()));
        Assert.True(ls.m_PlayButton.activeSelf && ls.m_EasyButton.color == Color.white);
        // Hard mode maps to difficulty highlight 2; the button colours show only the chosen one as
        // white.
        ls.HardMode();
        Assert.Equal(2, DynamicDifficultyManager.Instance.GetDifficultyHighlight());
        Assert.True(ls.m_HardButton.color == Color.white && ls.m_EasyButton.color != Color.white);
        ls.RateUsOverTake();
        Assert.False(ls.m_NormalLook[2].activeSelf);
        ls.RateUsEnded();
        Assert.True(ls.m_NormalLook[7].activeSelf);
        ls.CloseInformationPanel();
        Assert.False(ls.m_InformationPanel.activeSelf);
        Assert.True(Host.Get<GameObject[]>(ls, "levelSelectElements")[0].activeSelf);

        // The level is selected again because CloseInformationPanel hid the panel that
        // LoadSelectedLevel works from.
        ls.SelectThisObject(s.Buttons[1]);
        ls.LoadSelectedLevel();
        Assert.False(ls.m_InformationPanel.activeSelf);
        s.RunLoader();
        Assert.Equal("Level2", SceneManagement.Name);
        NoErrors();
    }

    [Fact]
    public void LockedLevelWonWeaponComicAndEscape()
    {
        // Three stars saved for Level1 turn every star image on its button gold.
        PlayerPrefs.SetInt("levelStars1", 3);
        // WeaponWon0 marks Level1's weapon as won, which switches its reward text and shows the
        // coloured "weapon0" sprite.
        PlayerPrefs.SetInt("WeaponWon0", 1);
        s = GameScene.Start();
        Load("LevelSelect");
        var ls = s.LevelSelect;
        // Level1 shows as unlocked although no "levelUnlocked1" key is set here.
        Assert.False(Locked(s.Buttons[0]));
        Assert.All(Host.Get<Image[]>(s.Buttons[0], "stars"), i => Assert.Equal("gold", Name(i)));

        ls.SelectThisObject(s.Buttons[2]);
        // Level3 is locked, so its title gets a suffix; its 3:00 comes from m_MinutesToBeat[2] = 3
        // and m_SecondsToBeat[2] = 0.
        Assert.Equal("Level 3 - Locked", ls.m_LevelText.text);
        Assert.Equal("Finish mission within 3:00 and get this permanent weapon", ls.m_RewardText.text);
        Assert.False(ls.m_PlayButton.activeSelf || ls.m_HardButton.gameObject.activeSelf);
        // Loading a locked level neither shows the loader nor changes the scene, even after 0.2 s
        // of frames.
        ls.LoadSelectedLevel();
        Host.Run(0.2f);
        Assert.False(s.Loader.gameObject.activeSelf);
        Assert.Equal("LevelSelect", SceneManagement.Name);

        ls.SelectThisObject(s.Buttons[0]);
        Assert.Equal("You have already unlocked the permanent weapon", ls.m_RewardText.text);
        Assert.Equal("weapon0", Name(ls.m_RewardImage.GetComponent<Image>()));
        // Loading Level1 opens the comic panel instead of the loading screen.
        ls.LoadSelectedLevel();
        Assert.True(Host.Get<GameObject>(ls, "comicPanel").activeSelf);
        Assert.False(s.Loader.gameObject.activeSelf);

        // Escape is handled over the next two frames before the scene becomes Menu.
        Host.PressKey(KeyCode.Escape);
        Host.Step();
        Host.Step();
        Assert.Equal("Menu", SceneManagement.Name);
    }

    [Fact]
    public void LoadingScreenShowsATipAndRisingProgressThenHides()
    {
        s = GameScene.Start();
        // The loader's tips, bar and label are private fields, read by name.
        var tips = Host.Get<GameObject[]>(s.Loader, "element");
        var bar = Host.Get<Slider>(s.Loader, "loadingBar");
        var label = Host.Get<Text>(s.Loader, "loadingLabel");
        s.UI.Loader.LoadAsync("Level2");
        Assert.Single(tips, t => t.activeSelf);
        float last = -1f;
        var labels = new System.Collections.Generic.List<string>();
        // The loop stops once the loader hides, or after 200 frames so a loader that never hides
        // cannot hang the test.
        for (int i = 0; i < 200 && s.Loader.gameObject.activeSelf; i++)
        {
            Assert.True(bar.value >= last);
            last = bar.value;
            labels.Add(label.text);
            Host.Step();
        }
        // Distinct keeps the labels in first-seen order, so this also proves the percentage only
        // rises in steps of 30 and then jumps to 100.
        Assert.Equal(new[] { "Loading 0%", "Loading 30%", "Loading 60%", "Loading 90%", "Loading 100%" }, labels.Distinct());
        Assert.Equal(100f, bar.value);
        Assert.False(s.Loader.gameObject.activeSelf || tips.Any(t => t.activeSelf));
        Assert.Equal("Level2", SceneManagement.Name);
        NoErrors();
    }

    /// <summary>
    /// Opens Level2 through level select and the loader, then builds a player with four weapons and
    /// an inactive pause canvas; the canvas is activated last, with time scale at 0, so its setup
    /// reads the finished state.
    /// </summary>
    PauseManager Pause(out PlayerWeapons weapons)
    {
        s = GameScene.Start();
        Load("LevelSelect");
        s.LevelSelect.SelectThisObject(s.Buttons[1]);
        s.LoadThroughLoader("Level2");
        // These texts are what the pause screen is expected to copy.
        s.Info.m_TimerText.text = "1:10";
        s.Info.m_EnemyText.text = "4/12";
        PauseManager p = null;
        PlayerWeapons w = null;
        Host.Build(() =>
        {
            var go = GameScene.Add<FPSPlayer>("Player");
            w = go.PlayerWeaponsComponent = go.gameObject.AddComponent<PlayerWeapons>();
            w.weaponOrder = new GameObject[4];
            string[] names = { "Knife", "Pistol", "Rifle", "Shotgun" };
            // Knife, Pistol, Rifle and Shotgun sit at indexes 0 to 3; only the Pistol object
            // starts active.
            for (int i = 0; i < 4; i++)
            {
                var b = GameScene.Add<WeaponBehavior>(names[i], go.transform, i == 1);
                // The Rifle is not owned, so the pause screen's weapon strip skips it.
                b.haveWeapon = i != 2;
                b.weaponNumber = i;
                // Bullets and ammo are i*5 and i*10, giving 0/0, 5/10, 10/20 and 15/30.
                b.bulletsLeft = i * 5;
                b.ammo = i * 10;
                b.mySprite = new Sprite { name = names[i] };
                b.type = i == 0 ? WeaponBehavior.WeaponType.KNIFE : WeaponBehavior.WeaponType.GUN;
                w.weaponOrder[i] = b.gameObject;
            }
            w.currentWeapon = 1;
            // Created inactive so PauseManager does not set itself up before its fields are
            // filled.
            p = GameScene.Add<PauseManager>("PauseCanvas", null, false);
            var t = p.transform;
            foreach (var f in new[] { "m_TimeText", "m_EnemyText", "m_MissionText", "m_WeaponName", "m_OtherGameNameField" })
                Host.Set(p, f, GameScene.Add<Text>(f, t));
            p.m_MissionRewardImage = GameScene.Add<Image>("Reward", t);
            p.m_OtherGameSpriteField = GameScene.Add<Image>("OtherGame", t);
            p.m_MyLevelSelectManager = s.LevelSelect;
            p.m_LevelSelectObjs = new[] { GameScene.Obj("Restart", null, false) };
            p.m_OtherGames = new[] { new OtherGamesButtonObj { GameName = "Other", GameLink = "http://127.0.0.1/other" } };
            foreach (var f in new[] { "LeftWeapon", "MidWeapon", "RightWeapon" })
                Host.Set(p, f, new WeaponSelectionObj { WeaponImg = GameScene.Add<Image>(f, t), WeaponAmmo = GameScene.Add<Text>(f + "Ammo", t) });
        });
        weapons = w;
        // Level2's seconds are overwritten to 7, so with m_MinutesToBeat[1] = 2 the mission reads
        // 2:07.
        TimeManager.Instance.m_SecondsToBeat[1] = 7;
        Time.timeScale = 0f;
        p.gameObject.SetActive(true);
        return p;
    }

    [Fact]
    public void PauseScreenCopiesTheLevelListsWeaponsAndSwitchesOnClose()
    {
        var p = Pause(out var weapons);
        Assert.Equal(("1:10", "4/12"), (p.m_TimeText.text, p.m_EnemyText.text));
        Assert.Equal("Finish mission within 2:07 to win:", p.m_MissionText.text);
        Assert.Equal("weaponGrey1", Name(p.m_MissionRewardImage));
        Assert.Equal("Other", p.m_OtherGameNameField.text);
        // With the Pistol current and the Rifle skipped, the left slot holds the Knife (0/0) and
        // the right the Shotgun (15/30).
        Assert.Equal(("0/0", "5/10", "15/30"), (p.LeftWeapon.WeaponAmmo.text, p.MidWeapon.WeaponAmmo.text, p.RightWeapon.WeaponAmmo.text));
        Assert.Equal(("Pistol", "Pistol"), (p.m_WeaponName.text, Name(p.MidWeapon.WeaponImg)));

        // Moving right from the Pistol selects the Shotgun; its neighbours are the Pistol on the
        // left and the Knife on the right, wrapping past the end.
        p.RightWeaponButton();
        Assert.Equal(("Shotgun", "0/0", "5/10"), (p.m_WeaponName.text, p.RightWeapon.WeaponAmmo.text, p.LeftWeapon.WeaponAmmo.text));
        p.ClosePauseCanvas();
        Assert.Equal(1f, Time.timeScale);
        // The chosen weapon is only switched on the player when the pause canvas closes: index 3
        // becomes current and active, and the Pistol is switched off.
        Assert.Equal(3, weapons.currentWeapon);
        Assert.True(weapons.weaponOrder[3].activeSelf && !weapons.weaponOrder[1].activeSelf);
        NoErrors();
    }

    [Fact]
    public void PauseLeftWrapsLinkRestartAndReturnToMenu()
    {
        var p = Pause(out var weapons);
        // Two steps left from the Pistol go Knife, then wrap to the Shotgun, leaving the Pistol
        // (5/10) on the left.
        p.LeftWeaponButton();
        p.LeftWeaponButton();
        Assert.Equal(("Shotgun", "5/10"), (p.m_WeaponName.text, p.LeftWeapon.WeaponAmmo.text));
        p.OpenOtherGameLink();
        Assert.Contains("OpenURL http://127.0.0.1/other", Host.Log);
        // Restart leaves currentWeapon at 1 although the selection was moved to the Shotgun.
        p.RestartLevel();
        Assert.True(p.m_LevelSelectObjs[0].activeSelf && !p.gameObject.activeSelf);
        Assert.Equal(1, weapons.currentWeapon);

        p.gameObject.SetActive(true);
        // Returning to the menu also restores time scale 1; the scene changes one frame later.
        p.ReturnToMenu();
        Assert.Equal((1f, 1), (Time.timeScale, weapons.currentWeapon));
        Host.Step();
        Assert.Equal("Menu", SceneManagement.Name);
    }

    /// <summary>A level with its player, point system, result screen and leaderboard, as the level holds them.</summary>
    void Level(string scene, int minutes, int seconds, int difficulty)
    {
        // Level sets up the level, chooses the difficulty, then builds the level's objects inside
        // Host.Build, and runs one frame at the end so they start.
        s = GameScene.Start();
        Load(scene);
        DynamicDifficultyManager.Instance.DifficultySelected(difficulty);
        Host.Build(() =>
        {
            player = GameScene.Add<FPSPlayer>("Player");
            player.CountingDownMinutes = minutes;
            player.CountingDownSeconds = seconds;
            points = GameScene.Add<PointSystemManager>("PointSystem");
            ui = GameScene.Add<UIPoitSystemController>("UIPointSystem");

            // The leaderboard gets four rows of rank, name and score texts and two button colours.
            board = GameScene.Add<LeaderboardManager>("Leaderboard");
            var b = board.transform;
            board.messageLog = GameScene.Add<Text>("Log", b);
            board.leaderboardRanks = Enumerable.Range(0, 4).Select(i => GameScene.Add<Text>("Rank", b)).ToArray();
            board.leaderboardNames = Enumerable.Range(0, 4).Select(i => GameScene.Add<Text>("Name", b)).ToArray();
            board.leaderboardScores = Enumerable.Range(0, 4).Select(i => GameScene.Add<Text>("Score", b)).ToArray();
            board.buttonStatesColors = new[] { Color.white, Color.grey };
            foreach (var f in new[] { "allTimeButtonImage", "weekButtonImage", "todayButtonImage" }) Host.Set(board, f, GameScene.Add<Image>(f, b));

            screen = GameScene.Add<ResultScreenController>("ResultScreen");
            screen.gameObject.AddComponent<Animator>();
            var t = screen.transform;
            // Every private [SerializeField] field of ResultScreenController is filled by its
            // type, so new fields of these types are filled without changes here.
            foreach (var f in typeof(ResultScreenController).GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Where(f => f.IsDefined(typeof(SerializeField))))
            {
                var type = f.FieldType;
                // GameObjects start active except GoldObject, so the test can see it switched on;
                // GameObject arrays get three inactive objects; Sprite arrays get gold then grey;
                // other types stay null and are skipped below.
                object v = f.Name == "leaderboard" ? board
                    : type == typeof(GameObject) ? GameScene.Obj(f.Name, t, f.Name != "GoldObject")
                    : type == typeof(Transform) ? GameScene.Obj(f.Name, t).transform
                    : type == typeof(Text) || type == typeof(Animator) ? GameScene.Obj(f.Name, t).AddComponent(type)
                    : type == typeof(GameObject[]) ? Enumerable.Range(0, 3).Select(i => GameScene.Obj(f.Name + i, t, false)).ToArray()
                    : type == typeof(Sprite[]) ? new[] { s.Gold, s.Grey } : null;
                if (v != null) Host.Set(screen, f.Name, v);
            }
            // Each star starts with the gold sprite, so a grey star seen later was set by the
            // result screen.
            foreach (var star in Host.Get<GameObject[]>(screen, "stars")) star.AddComponent<Image>().sprite = s.Gold;
            Host.Get<GameObject>(screen, "overAllScoreObj").AddComponent<Animator>();
            Host.Get<GameObject>(screen, "totalCubesUI").AddComponent<Animator>();
            // The high-score animator starts hidden so the test can see it shown and hidden again.
            Host.Get<Animator>(screen, "HighscoreAnim").gameObject.SetActive(false);
            counter = GameScene.Add<ScoreCounterTrigger>("Counters", t);
        });
        Host.Step();
    }

    Animator Anim(string field) { return Host.Get<Animator>(screen, field); }

    string Label(string field) { return Host.Get<Text>(screen, field).text; }

    GameObject Part(string field) { return Host.Get<GameObject>(screen, field); }

    /// <summary>
    /// Runs an animator state behaviour's enter and exit with no animator, a default state info and
    /// layer 0, then 0.3 s of frames for what they start.
    /// </summary>
    static void State(StateMachineBehaviour b)
    {
        b.OnStateEnter(null, default, 0);
        b.OnStateExit(null, default, 0);
        Host.Run(0.3f);
    }

    string[] Stars() { return Host.Get<GameObject[]>(screen, "stars").Select(g => Name(g.GetComponent<Image>())).ToArray(); }

    [Fact]
    public void ScoringAddsEachBonusKeepsTheHighScoreAndOpensTheResultScreen()
    {
        PlayerPrefs.SetInt("OverallScore", 500);
        Level("Level3", 1, 30, 1);
        for (int i = 0; i < 4; i++) points.SetEnemyBlockPoints();
        points.SetTimeBonusPoints();
        player.CountingDownMinutes = 9;
        points.SetTimeBonusPoints();
        // The four scores add up to the total: 40 + 1700 + 1566 + 826 = 4132.
        Assert.Equal(new[] { 40, 1700, 1566, 826, 4132 }, ui.Scores);
        // "OverallScore" is still the saved 500 here; it only grows when the result screen adds
        // this run's score.
        Assert.Equal((41, 4, 3, 1, 500, true), (ui.gold, ui.cubesCollected, ui.level, ui.dificulty, ui.overAllScore, ui.highscoreFlag));
        Assert.Equal(4132, PlayerPrefs.GetInt("HighScore"));
        Assert.True(Part("parentCanvas").activeSelf);
        NoErrors();
    }

    [Fact]
    public void DifficultyBonusIsNoneQuarterOrAllAndTheHighScoreMovesOnlyWhenBeaten()
    {
        // The saved high score of 500 is the bar that later totals must beat.
        PlayerPrefs.SetInt("HighScore", 500);
        Level("Level1", 0, 0, 0);
        points.SetEnemyBlockPoints();
        points.SetEnemyBlockPoints();
        points.SetTimeBonusPoints();
        // At difficulty 0 with no time bonus, two enemy blocks give a total of 320 and no
        // difficulty bonus; 320 does not beat 500.
        Assert.Equal((0, 0, 320, 3, false), (points.TimeCompletionBonus, points.DifficultyBonus, points.TotalPoints, points.Gold, points.isHighScore));
        Assert.Equal(500, PlayerPrefs.GetInt("HighScore"));
        DynamicDifficultyManager.Instance.DifficultySelected(1);
        points.SetDifficultyBonus();
        // At difficulty 1 the bonus is a quarter of 320, 80, so the total is 400, still below 500.
        Assert.Equal((80, 400, false), (points.DifficultyBonus, points.TotalPoints, points.isHighScore));
        DynamicDifficultyManager.Instance.DifficultySelected(2);
        points.SetDifficultyBonus();
        // At difficulty 2 the bonus equals the whole 320, so the total is 640, which beats 500 and
        // is saved.
        Assert.Equal((320, 640, 6, true), (points.DifficultyBonus, points.TotalPoints, points.Gold, points.isHighScore));
        Assert.Equal(640, PlayerPrefs.GetInt("HighScore"));
    }

    [Fact]
    public void ResultScreenPostsCountsUpSavesAndAddsTheGold()
    {
        // Saved values that the result screen adds to: 500 overall score and 100 cubes.
        PlayerPrefs.SetInt("OverallScore", 500);
        PlayerPrefs.SetInt("Cubes", 100);
        Level("Level3", 1, 30, 1);
        for (int i = 0; i < 4; i++) points.SetEnemyBlockPoints();
        points.SetTimeBonusPoints();
        Host.Run(0.2f);
        // 0.2 s of frames lets the result screen open and fill its labels from the point system.
        Assert.Equal(("Level 3 Cleared!", "Finish Level 3", "40", "1566", "826", "41", "500"),
            (Label("level"), Label("FinishedLevelLabel"), Label("pointsCollected"), Label("timeBonusScore"), Label("dificultyScore"), Label("goldText"), Label("OverAllScore")));
        LeaderboardScoreData posted = null;
        // The score posted for Level3 is read back from the platform's leaderboard.
        PlayGamesPlatform.Instance.LoadScores("LEADERBOARD_ID_LEVEL_3", LeaderboardStart.TopScores, 10, LeaderboardCollection.Public, LeaderboardTimeSpan.AllTime, d => posted = d);
        Assert.Equal(4132, posted.PlayerScore.value);

        // The final score counts up in stages, one per counter trigger or animator state.
        screen.StartCounters();
        Assert.Contains("CollectingEnemyBlocks", Anim("anim").Triggers);
        counter.triggerCounter0();
        Host.Step();
        screen.CloseResultsScreen(); // mid-count: the next open counts again
        screen.gameObject.SetActive(true);
        counter.triggerCounter0();
        Host.Run(0.3f);
        // After the first counter, finalScore shows the enemy block points, 40.
        Assert.Equal("40", Label("finalScore"));
        counter.triggerCounter1();
        Host.Run(0.3f);
        // 40 + 1700 = 1740.
        Assert.Equal("1740", Label("finalScore"));
        State(new LevelFinishBonusScore());
        // 1740 + 1566 = 3306.
        Assert.Equal("3306", Label("finalScore"));
        State(new TimeCompletionBonusScore());
        counter.triggerCounter4();
        // 3306 + 826 = 4132, the total that also appears in the flying score.
        Assert.Equal(("4132", "4132"), (Label("finalScore"), Label("finalScoreFly")));
        // The total beat the saved high score, so the high-score animation shows, then hides
        // within the next 2.1 s as the gold appears.
        Assert.True(Anim("HighscoreAnim").gameObject.activeSelf);
        Host.Run(2.1f);
        // After 2.1 s the gold object has been switched on and the high-score animation hidden.
        Assert.True(Part("GoldObject").activeSelf && !Anim("HighscoreAnim").gameObject.activeSelf);
        Host.Run(3.5f);
        Assert.Contains("leaderboard", screen.GetComponent<Animator>().Triggers);
        Assert.Equal(new[] { "gold", "gold", "grey" }, Stars());
        Assert.All(Host.Get<GameObject[]>(screen, "stars"), g => Assert.True(g.activeSelf));

        screen.SetLeaderboardValues();
        Assert.Equal(("1°", "Player", "4132"), (board.leaderboardRanks[3].text, board.leaderboardNames[3].text, board.leaderboardScores[0].text));
        screen.SetOverAllScore();
        Host.Run(1.1f);
        // Adding the run's 4132 to the saved 500 gives 4632, shown and saved after 1.1 s.
        Assert.Equal(("4632", 4632), (Label("OverAllScore"), PlayerPrefs.GetInt("OverallScore")));
        screen.AddGoldCubes();
        Host.Run(1.1f);
        // 100 saved cubes plus 41 gold gives 141.
        Assert.Equal(("x 141", 141), (Label("CubesScore"), BlockCurrency.Balance));

        screen.GoHome();
        Host.PressKey(KeyCode.Escape);
        Host.Step();
        Assert.False(screen.gameObject.activeSelf);
        // After going home all three stars show the gold sprite again.
        Assert.Equal(new[] { "gold", "gold", "gold" }, Stars());
        s.RunLoader();
        Assert.Equal("Menu", SceneManagement.Name);
        NoErrors();
    }

    [Fact]
    public void CancelJumpsToTheEndThenPauseNextLevelAndRetry()
    {
        // Unlocking Level3 lets NextLevel select it on level select.
        PlayerPrefs.SetInt("levelUnlocked3", 1);
        // A 0:00 countdown at difficulty 0 with no enemy blocks gives a total of 700.
        Level("Level2", 0, 0, 0);
        points.SetTimeBonusPoints();
        Host.Run(0.2f);
        screen.CancelAnimation();
        Assert.Equal(("700", "700"), (Label("finalScore"), Label("finalScoreFly")));
        Assert.Contains("CancelAnimation", Anim("anim").Triggers);
        Assert.Contains("open", Anim("leaderboardAnim").Triggers);
        Assert.Equal(new[] { "gold", "grey", "grey" }, Stars());
        // A second cancel must not fire the trigger again.
        screen.CancelAnimation();
        Assert.Single(Anim("anim").Triggers, "CancelAnimation");

        // Pausing sets time scale to 0; NextLevel must restore 1.
        screen.PauseGame();
        Assert.Equal(0f, Time.timeScale);
        screen.NextLevel();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Part("parentCanvas").activeSelf);
        // NextLevel closes the result screen and opens level select with Level 3 already selected
        // and the rate-us canvas shown.
        Assert.Equal("Level 3", s.LevelSelect.m_LevelText.text);
        Assert.True(s.UI.m_LevelSelectCanvas.activeSelf && s.UI.m_RateUsCanvas.activeSelf);

        // Retry reloads Level2 through the loader; the result screen object is destroyed, so it
        // compares false.
        screen.Retry();
        s.RunLoader();
        Assert.Equal("Level2", SceneManagement.Name);
        Assert.False(screen);
        NoErrors();
    }

    [Fact]
    public void NextLevelOnTheLastLevelGoesToLevelSelectWithRateUs()
    {
        // Level6 is the last level, so NextLevel loads LevelSelect instead of a further level.
        Level("Level6", 0, 0, 2);
        points.SetTimeBonusPoints();
        Host.Run(0.2f);
        screen.NextLevel();
        s.RunLoader();
        Assert.Equal("LevelSelect", SceneManagement.Name);
        Assert.True(s.UI.m_RateUsCanvas.activeSelf);
    }
}
