/*
 * Drives the game's leaderboard, power-up, settings, par-time, tutorial, save-me, star,
 * additive-loading and click components through the test host. The host steps frames, runs
 * simulated seconds, records a log and clicks GUI buttons by label. Most tests start the shared
 * scene with GameScene.Start, then create components with Make or Add. They then drive those
 * components with Host.Step and Host.Run and assert on active flags, texts, PlayerPrefs and log
 * lines. PowerUp keeps its state in statics, so the constructor clears them before each test.
 * Day-based rules are checked against the current day of year held in Today.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Leaderboards, power-ups, settings, par times, the tutorial, save me, and small parts that need the game's classes.</summary>
public class GameSystemsTests : TestBase
{
    /// <summary>
    /// Read once when the class loads. PowerUp keeps day numbers in the LastPowerUpDay and
    /// LastChanceDay keys, and the assertions compare those keys with this value.
    /// </summary>
    static readonly int Today = DateTime.Now.DayOfYear;

    /// <summary>
    /// Counts calls to its private LoadNextLevel, so the click test can tell whether SendMessage
    /// reached a receiver on the same object.
    /// </summary>
    class NextLevelReceiver : MonoBehaviour
    {
        public int calls;
        void LoadNextLevel() { calls++; }
    }

    /// <summary>
    /// xUnit creates a new instance of the test class for each test, so this reset runs before
    /// every test.
    /// </summary>
    public GameSystemsTests()
    {
        // PowerUp is static: forget what earlier tests left in it.
        PowerUp.bullet = PowerUp.bulletRIP = PowerUp.armor = PowerUp.speed = 0;
        PowerUp.buttonPressed = false;
        // Each named private static field gets a new instance of its own type; for a value type
        // that is its zero value. GetField returns null on a misspelt name, and SetValue then
        // throws.
        foreach (var f in new[] { "powerUpChosen", "m_WaitedForPlay", "congratsStartTime" })
        {
            var field = typeof(PowerUp).GetField(f, BindingFlags.NonPublic | BindingFlags.Static);
            field.SetValue(null, Activator.CreateInstance(field.FieldType));
        }
    }

    static GameObject Obj(string name, Transform parent = null, bool active = true) { return GameScene.Obj(name, parent, active); }
    static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component { return GameScene.Add<T>(name, parent, active); }
    /// <summary>
    /// Reads activeSelf, not activeInHierarchy, so an object under an inactive parent still counts
    /// as active here.
    /// </summary>
    static bool[] Active(params GameObject[] gos) { return gos.Select(g => g.activeSelf).ToArray(); }

    static string[] Texts(Text[] t) { return t.Select(x => x.text).ToArray(); }

    [Fact]
    public void LeaderboardLogsInPostsAndFillsTheRows()
    {
        GameScene.Start();
        // A fresh GUID per run keeps scores posted by other tests off this board.
        string id = "Board" + Guid.NewGuid();
        // rows[0], rows[1] and rows[2] are the rank, name and score columns, four Text cells each.
        // Cell 3 is where the assertions expect the local player's own entry.
        var rows = new[] { "Rank", "Name", "Score" }.Select(n => Enumerable.Range(0, 4).Select(i => Add<Text>(n + i)).ToArray()).ToArray();
        var buttons = new[] { Add<Image>("AllTime"), Add<Image>("Week"), Add<Image>("Today") };
        // Make takes the object name, then pairs of field name and value. Colour 0 marks the
        // selected tab and colour 1 the others: after ShowWeekResults, All-time reads grey and
        // Week red.
        var lb = Make<LeaderboardManager>("Leaderboard", "leaderboardRanks", rows[0], "leaderboardNames", rows[1],
            "leaderboardScores", rows[2], "leaderboardID", id, "buttonStatesColors", new[] { Color.red, Color.grey },
            "allTimeButtonImage", buttons[0], "weekButtonImage", buttons[1], "todayButtonImage", buttons[2]);
        Host.Step(); // Start logs in
        lb.SendMessage("Logout");
        Assert.False(Social.localUser.authenticated);
        lb.AddScore(700, id); // signed out: not posted
        lb.LogIn();
        Assert.True(Social.localUser.authenticated);
        // The 1234 in Scores[4] is the total the assertions expect in the player's score cell
        // while the board has no entry for them.
        Make<UIPoitSystemController>("Points").Scores[4] = 1234;
        lb.ShowTodayResults(); // no score yet: an unranked row with the level's total
        // Only row 0 says No data; row 3 carries the local user's name with an empty rank and the
        // 1234 total.
        Assert.Equal(new[] { "No data", "", "", "Player" }, Texts(rows[1]));
        Assert.Equal(new[] { "", "1234" }, new[] { rows[0][3].text, rows[2][3].text });
        lb.AddScore(500, id);
        // The host's local user is a mutable LocalUser, so swapping id and name posts 900 as a
        // second player before the local identity is put back.
        var me = (UnityEngine.SocialPlatforms.LocalUser)Social.localUser;
        (me.id, me.userName) = ("rival", "Rival");
        lb.AddScore(900, id);
        (me.id, me.userName) = ("local", "Player");

        lb.ShowWeekResults();
        Assert.Equal(new[] { Color.grey, Color.red }, buttons.Take(2).Select(b => b.color));
        // With 900 by Rival and 500 by Player, ranks read 1° and 2°. Row 2 is blank and row 3
        // repeats the local entry with its rank. The 700 posted while signed out is absent.
        Assert.Equal(new[] { "1°", "2°", "", "2°", "Rival", "Player", "", "Player", "900", "500", "", "500" }, rows.SelectMany(Texts));

        // Clearing blanks all twelve cells; the board UI is then requested with this test's ID.
        lb.ClearLeaderboard();
        Assert.All(rows.SelectMany(Texts), t => Assert.Equal("", t));
        lb.OnShowLeaderBoard();
        Assert.Contains("PlayGamesPlatform: leaderboard UI " + id, Host.Log);
    }

    static void AssertOwned(PowerUp.Type t)
    {
        // Both arrays are indexed by the enum's integer value, so Type's first four members must
        // map to bullet, bulletRIP, armor and speed in that order. The in-memory counter and the
        // saved key must both be 1.
        Assert.Equal(1, new[] { PowerUp.bullet, PowerUp.bulletRIP, PowerUp.armor, PowerUp.speed }[(int)t]);
        Assert.Equal(1, PlayerPrefs.GetInt(new[] { "bulletBonus", "bulletRIPBonus", "armorBonus", "speedBonus" }[(int)t]));
    }

    [Fact]
    public void PowerUpSavesResetsAndOffersOnceADayAtStart()
    {
        GameScene.Start();
        // Save then Load brings armor 1 back after it was zeroed in memory, and GetNoPowerUp is
        // false. After Reset and Load, armor is 0 and GetNoPowerUp is true, so Reset also clears
        // the saved values.
        PowerUp.armor = 1;
        PowerUp.Save();
        PowerUp.armor = 0;
        PowerUp.Load();
        PowerUp.NoPowerUp();
        Assert.True(PowerUp.armor == 1 && !PowerUp.GetNoPowerUp());
        PowerUp.Reset();
        PowerUp.Load();
        PowerUp.NoPowerUp();
        Assert.True(PowerUp.armor == 0 && PowerUp.GetNoPowerUp());

        Assert.True(PowerUp.OfferStartPowerUp()); // not before WaitedForPlay
        // From here, OfferStartPowerUp reads false while an offer is open. It reads true again
        // once No Thanks records today in LastPowerUpDay, and stays true for the rest of that day.
        PowerUp.WaitedForPlay();
        Assert.False(PowerUp.OfferStartPowerUp());
        Host.ClickGUI("No Thanks");
        Assert.True(PowerUp.OfferStartPowerUp());
        Assert.Equal(Today, PlayerPrefs.GetInt("LastPowerUpDay"));
        Assert.True(PowerUp.OfferStartPowerUp()); // today's offer is used
        PlayerPrefs.SetInt("LastPowerUpDay", 0); // the next day
        // On the simulated next day the other button starts an ad and logs one PowerUpVideos
        // watch. The offer stays open until the ad wait ends.
        Host.ClickGUI("JUST TO COMPILE");
        Assert.False(PowerUp.OfferStartPowerUp());
        Assert.Contains("AdCentral.ShowAd Ad1Launch", Host.Log);
        Assert.Contains("Analytics PowerUpVideos {watches=1}", Host.Log);
        Host.Step();
        Assert.False(PowerUp.OfferStartPowerUp());
        // Host.Step plus 9.9 s stays under the 10 s wait; the extra 0.2 s carries it past. The
        // offered type is then owned and today is recorded.
        Host.Run(9.9f);
        Assert.False(PowerUp.OfferStartPowerUp());
        Host.Run(0.2f);
        Assert.True(PowerUp.OfferStartPowerUp());
        AssertOwned(PowerUp.powerUpOffered);
        Assert.Equal(Today, PlayerPrefs.GetInt("LastPowerUpDay"));
        // A second simulated day starts another ad and another 10 s wait.
        PlayerPrefs.SetInt("LastPowerUpDay", 0);
        Host.ClickGUI("JUST TO COMPILE");
        Assert.False(PowerUp.OfferStartPowerUp());
        Assert.False(PowerUp.OfferStartPowerUp()); // the second offer waits its 10 s too
        // NoStartPowerUp set to 1 makes OfferStartPowerUp true at once, even while that wait is
        // still running.
        PlayerPrefs.SetInt("NoStartPowerUp", 1);
        Assert.True(PowerUp.OfferStartPowerUp());
    }

    [Fact]
    public void ChoosePowerUpSkipsOwnedOnesAndBothUsedDays()
    {
        var none = PowerUp.Type.none;
        // With three of four types owned, 300 draws with true may yield only bulletRIP or none,
        // and both must appear. With all four owned, only none is left.
        PowerUp.bullet = PowerUp.armor = PowerUp.speed = 1;
        var draws = Enumerable.Range(0, 300).Select(_ => PowerUp.ChoosePowerUp(true)).ToList();
        Assert.All(draws, t => Assert.Contains(t, new[] { PowerUp.Type.bulletRIP, none }));
        Assert.Contains(PowerUp.Type.bulletRIP, draws);
        Assert.Contains(none, draws);
        PowerUp.bulletRIP = 1;
        Assert.Equal(none, PowerUp.ChoosePowerUp(true));

        PowerUp.bullet = PowerUp.bulletRIP = PowerUp.armor = PowerUp.speed = 0;
        // With nothing owned and LastPowerUpDay at today, five draws with false must give at least
        // one real type. Once LastChanceDay is today as well, the draw is none.
        PlayerPrefs.SetInt("LastPowerUpDay", Today);
        Assert.Contains(Enumerable.Range(0, 5).Select(_ => PowerUp.ChoosePowerUp(false)), t => t != none);
        PlayerPrefs.SetInt("LastChanceDay", Today);
        Assert.Equal(none, PowerUp.ChoosePowerUp(false));
    }

    static PowerUpManager Manager(out GameObject[] parts)
    {
        // parts holds Earn, Watch, NoThanks, NoInternet, Congrats and an inactive Close, in the
        // order the Active assertions use.
        parts = new[] { "Earn", "Watch", "NoThanks", "NoInternet", "Congrats" }.Select(n => Obj(n)).Append(Obj("Close", null, false)).ToArray();
        // Each sprite is named after the Type it stands for: Sprint is speed, SpecialBullet is
        // bullet, DoubleDamage is bulletRIP and BodyArmor is armor. This lets the image's sprite
        // name be compared with offered.ToString().
        Func<string, Sprite> sprite = n => new Sprite { name = n };
        return Make<PowerUpManager>("PowerUpPanel", "title", Add<Text>("Title"), "image", Add<Image>("Image"),
            "spriteSprint", sprite("speed"), "spriteSpecialBullet", sprite("bullet"), "spriteDoubleDamage", sprite("bulletRIP"),
            "spriteBodyArmor", sprite("armor"), "panelEarn.main", parts[0], "panelEarn.buttonGameObject", parts[1],
            "panelEarn.noThanksGameObject", parts[2], "panelEarn.noInternetGameObject", parts[3],
            "panelCongratulations", parts[4], "closeButton", parts[5]);
    }

    /// <summary>
    /// Reads the private title Text through the host's reflection helper.
    /// </summary>
    static string Title(PowerUpManager pm) { return Host.Get<Text>(pm, "title").text; }

    [Fact]
    public void PowerUpPanelGrantsTheDailyRewardAndClosesAfterTenSeconds()
    {
        var s = GameScene.Start();
        // With internet marked available, Earn, Watch and NoThanks show, and NoInternet, Congrats
        // and Close stay hidden.
        s.Ping.m_InternetAvailable = true;
        var pm = Manager(out var parts);
        // The manager chooses its type when created; the test reads it back from the private
        // powerupType field.
        var offered = Host.Get<PowerUp.Type>(pm, "powerupType");
        Sprite colour = new Sprite(), grey = new Sprite();
        Assert.Equal("daily reward", Title(pm));
        Assert.Equal(offered.ToString(), Host.Get<Image>(pm, "image").sprite.name);
        Assert.Equal(new[] { true, true, true, false, false, false }, Active(parts));

        // Earning shows an ad, grants the type and records LastChanceDay. It then swaps Earn for
        // Congrats and Close.
        pm.EarnPowerUp();
        Assert.Contains("AdCentral.ShowAd Ad1Launch", Host.Log);
        AssertOwned(offered);
        Assert.Equal(Today, PlayerPrefs.GetInt("LastChanceDay"));
        Assert.Equal(new[] { false, true, true }, Active(parts[0], parts[4], parts[5]));
        var images = new Image[2];
        // Image 0 tracks the offered type, which is owned, so it shows the colour sprite. Image 1
        // tracks the next type modulo 4, which is not owned, so it shows grey.
        Host.Build(() =>
        {
            for (int i = 0; i < 2; i++)
            {
                images[i] = Add<Image>("Owned" + i);
                var swap = images[i].gameObject.AddComponent<PowerUpSwapScript>();
                swap.m_Type = (PowerUp.Type)(((int)offered + i) % 4);
                swap.m_Colour = colour; swap.m_Grey = grey;
            }
        });
        Assert.Equal(new[] { colour, grey }, images.Select(x => x.sprite));
        // The panel stays open just under 10 s and closes past it, and the game moves to Menu.
        Host.Run(9.9f);
        Assert.True(pm.gameObject.activeSelf);
        Host.Run(0.2f);
        Assert.False(pm.gameObject.activeSelf);
        Assert.Equal("Menu", SceneManagement.Name);
        NoErrors();
    }

    [Fact]
    public void PowerUpPanelLastChanceNoInternetAndLevel1AfterLevel0()
    {
        var s = GameScene.Start();
        var pm = Manager(out var parts);
        // Without internet, Earn, NoInternet and Close show, while Watch and NoThanks are hidden.
        Assert.Equal(new[] { true, false, false, true, false, true }, Active(parts));
        // The first refusal spends the daily reward: LastPowerUpDay becomes today and
        // LastChanceDay stays 0.
        pm.NoThanks();
        Assert.False(pm.gameObject.activeSelf);
        Assert.Equal(new[] { Today, 0 }, new[] { PlayerPrefs.GetInt("LastPowerUpDay"), PlayerPrefs.GetInt("LastChanceDay") });

        pm.gameObject.SetActive(true);
        // Reopened on the same day, the panel offers the last chance, and refusing it records
        // LastChanceDay.
        Assert.Equal("last chance", Title(pm));
        pm.NoThanks();
        Assert.Equal(Today, PlayerPrefs.GetInt("LastChanceDay"));
        pm.gameObject.SetActive(true); // both days used: it hides at once
        Assert.False(pm.gameObject.activeSelf || s.Loader.gameObject.activeSelf);

        // When the panel opens right after Level0, it starts the loader, which lands on Level1.
        s.LoadThroughLoader("Level0");
        Manager(out parts);
        Assert.True(s.Loader.gameObject.activeSelf);
        s.RunLoader();
        Assert.Equal("Level1", SceneManagement.Name);
        NoErrors();
    }

    static SettingsManager Settings()
    {
        // The pause canvas starts inactive. The toggle sprites are named on and off so the FPS
        // state can be read from the left image.
        return Make<SettingsManager>("Settings", "m_CameraMoveTouch", Obj("CameraTouch"), "MyPauseCanvas", Obj("Pause", null, false),
            "toggleButton.left", Add<Image>("Left"), "toggleButton.right", Add<Image>("Right"),
            "toggleButton.onSprite", new Sprite { name = "on" }, "toggleButton.offSprite", new Sprite { name = "off" });
    }

    [Fact]
    public void SettingsToggleFpsAndResumeTimeInTheMenuOrReopenThePause()
    {
        var s = GameScene.Start();
        var settings = Settings();
        // Opening settings hides the camera touch area.
        Assert.False(settings.m_CameraMoveTouch.activeSelf);
        Host.Step();
        // Turning FPS on sets the left toggle to the on sprite and draws a label containing " ms
        // ("; turning it off removes the label.
        settings.ToggleFPS();
        Host.Step();
        Assert.Equal("on", Host.Get<Image>(settings, "toggleButton.left").sprite.name);
        Assert.Contains(Host.Labels, l => l.Contains(" ms ("));
        settings.ToggleFPS();
        Host.Step();
        Assert.DoesNotContain(Host.Labels, l => l.Contains(" ms ("));

        Time.timeScale = 0f;
        // In the menu, closing from the rate-us page restores camera touch but doesn't open the
        // pause canvas. A plain close afterwards sets timeScale back to 1.
        settings.RateUsClicked();
        settings.CloseButtonClicked();
        Assert.Equal(0f, Time.timeScale); // the rate-us page keeps time stopped
        Assert.Equal(new[] { true, false }, Active(settings.m_CameraMoveTouch, settings.MyPauseCanvas));
        settings.gameObject.SetActive(true);
        settings.CloseButtonClicked();
        Assert.Equal(1f, Time.timeScale);

        s.LoadThroughLoader("Level1"); // in a level closing goes back to the pause canvas
        settings = Settings();
        Time.timeScale = 0f;
        settings.CloseButtonClicked();
        // In a level, closing hides settings and shows the pause canvas, while camera touch stays
        // off and time stays stopped.
        Assert.Equal(new[] { false, true, false }, Active(settings.gameObject, settings.MyPauseCanvas, settings.m_CameraMoveTouch));
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void ParTimesCountStrictlyUnderParOutsideLevel0()
    {
        // Empty scenes, so loading one only changes the active scene name that CompletedInTime
        // sees.
        foreach (var n in new[] { "Level0", "Level1" }) Host.RegisterScene(n, () => { });
        // Stored weapon 2 is expected as index 2 of m_WeaponsWon.
        PlayerPrefs.SetInt("WeaponWon2", 1);
        var times = Make<TimeManager>("Times");
        // A second TimeManager doesn't replace the first as Instance.
        Make<TimeManager>("Times again");
        Assert.Same(times, TimeManager.Instance);
        Assert.Equal(new[] { 0, 0, 1, 0, 0, 0 }, times.m_WeaponsWon);

        // Par for level 1 is 2:30. Times of 2:29 and 1:59 pass, while exactly 2:30 and 3:00 fail,
        // so the test is strictly under par.
        times.SetMinutes(1, 2);
        times.SetSeconds(1, 30);
        times.m_LevelIndex = 1;
        Func<int, int, bool> inTime = (m, sec) => { times.m_MinutesToTest = m; times.m_SecondsToTest = sec; return times.CompletedInTime(); };
        SceneManager.LoadScene("Level1");
        Host.Step();
        Assert.Equal(new[] { true, true, false, false }, new[] { inTime(2, 29), inTime(1, 59), inTime(2, 30), inTime(3, 0) });
        // In Level0 even 0:00 fails.
        SceneManager.LoadScene("Level0");
        Host.Step();
        Assert.False(inTime(0, 0));
    }

    static TextOrImageFader Fader(string name)
    {
        // Starts inactive with one text, no images and FadeSpeed 2; the tutorial test expects the
        // text alpha at 0 after fading.
        var f = Add<TextOrImageFader>(name, null, false);
        f.FadeSpeed = 2f;
        f.m_Texts = new[] { Add<Text>(name + "Text", f.transform) };
        f.m_Images = new Image[0];
        return f;
    }

    // Level0's tutorial: a player (hands, gun), a main camera, two enemies.
    static TutorialManager Tutorial()
    {
        TutorialManager tm = null;
        Host.Build(() =>
        {
            var player = Add<FPSPlayer>("Player");
            var weapons = player.PlayerWeaponsComponent = player.gameObject.AddComponent<PlayerWeapons>();
            weapons.weaponOrder = new[] { "Hands", "Gun" }.Select(n => Add<WeaponBehavior>(n, player.transform).gameObject).ToArray();
            // Only the gun gets a clip; the hands keep 0 bullets, which the tutorial test reads as
            // empty hands.
            weapons.weaponOrder[1].GetComponent<WeaponBehavior>().bulletsPerClip = 10;
            Add<Camera>("Camera", player.transform).tag = "MainCamera";
            tm = Add<TutorialManager>("Tutorial");
            tm.OriginalDeactivate = new[] { Obj("Original") };
            tm.enemies = new[] { Add<Stats>("Enemy"), Add<Stats>("Enemy") };
            // Both enemies start at 100; the shoot stage ends once both reach 0.
            foreach (var e in tm.enemies) e.Health = 100f;
            tm.TutorialCanvas = Obj("TutorialCanvas", null, false);
            tm.TutorialGun = Obj("TutorialGun");
            tm.LookTutorial = Fader("Look");
            tm.MovementTutorial = Fader("Move");
            tm.GrabWeaponTutorial = new[] { Obj("Grab", null, false) };
            tm.ShootTutorial = new[] { Obj("Shoot", null, false) };
            tm.EndTutorialObj = Add<Image>("End", null, false);
        });
        return tm;
    }

    [Fact]
    public void TutorialAdvancesOnTurnMovePickupAndKills()
    {
        var s = GameScene.Start();
        s.LoadThroughLoader("Level0");
        var tm = Tutorial();
        var g = s.GamePlay;
        var player = Locator.Get<FPSPlayer>();
        Host.Run(3.5f); // stages wait 3 s
        // After the first wait, the look stage, canvas and skip button show and the original
        // objects are hidden. The joystick, fire panel and pause button stay hidden.
        Assert.Equal(new[] { true, true, true, false }, Active(tm.LookTutorial.gameObject, tm.TutorialCanvas, s.Info.SkipTutorialButton, tm.OriginalDeactivate[0]));
        Assert.Equal(new[] { false, false, false }, Active(g.joystick.gameObject, g.firePanel, g.pauseButtonGameObject));
        Assert.Equal(0, player.WeaponBehaviorComponent.bulletsPerClip); // empty hands

        // A 30° turn completes looking: its text fades to alpha 0 and movement starts with a red
        // joystick.
        player.transform.Rotate(0f, 30f, 0f);
        Host.Run(4.5f); // the look fades; the player doesn't move
        Assert.Equal(new[] { false, true, false }, Active(tm.LookTutorial.gameObject, tm.MovementTutorial.gameObject, tm.GrabWeaponTutorial[0]));
        Assert.Equal(0f, tm.LookTutorial.m_Texts[0].color.a);
        Assert.Equal(Color.red, g.joystick.GetComponent<Image>().color);

        // Moving 5 units completes movement: grabbing shows and the joystick returns to white.
        player.transform.position = new Vector3(0f, 0f, 5f);
        Host.Run(7f); // nothing picked up
        Assert.Equal(new[] { true, false }, Active(tm.GrabWeaponTutorial[0], tm.ShootTutorial[0]));
        Assert.Equal(Color.white, g.joystick.GetComponent<Image>().color);

        // Selecting slot 1, the gun, completes grabbing and destroys TutorialGun. Shooting then
        // shows with the fire panel, crosshairs and a red fire button.
        player.PlayerWeaponsComponent.StartWeaponSelect(1);
        Host.Run(3.5f);
        Assert.False(tm.GrabWeaponTutorial[0].activeSelf || tm.TutorialGun);
        Assert.Equal(new[] { true, true, true, false }, Active(tm.ShootTutorial[0], g.firePanel, g.crosshairs.gameObject, tm.EndTutorialObj.gameObject));
        Assert.Equal(Color.red, g.fireButtonImage.color);

        // Killing both enemies shows the end image. About 3 s later FinishedTutorial is 1 and the
        // skip button hides.
        foreach (var e in tm.enemies) e.Health = 0f;
        Host.Run(3.5f);
        Assert.Equal(new[] { false, true }, Active(tm.ShootTutorial[0], tm.EndTutorialObj.gameObject));
        Assert.Equal(Color.white, g.fireButtonImage.color);
        Host.Run(3.1f);
        Assert.Equal(1, PlayerPrefs.GetInt("FinishedTutorial"));
        Assert.False(s.Info.SkipTutorialButton.activeSelf);
        NoErrors();
    }

    [Fact]
    public void SkipGoesToPowerUpsFirstThenToTheMenu()
    {
        var s = GameScene.Start();
        s.LoadThroughLoader("Level0");
        var tm = Tutorial();
        Host.Run(1f);
        // Skipping part-way opens the power-up canvas, hides the tutorial text and brings back the
        // joystick and pause button. The finished flag is saved by the next step.
        s.Info.SkipTutorial();
        Assert.Equal(new[] { true, false, true, true }, Active(s.UI.m_PowerUpCanvas, tm.LookTutorial.gameObject,
            s.GamePlay.joystick.gameObject, s.GamePlay.pauseButtonGameObject));
        Host.Step();
        Assert.Equal(1, PlayerPrefs.GetInt("FinishedTutorial"));

        s.LoadThroughLoader("Level0");
        Tutorial();
        Host.Step();
        // With the tutorial already finished, a second skip goes through the loader straight to
        // Menu.
        s.Info.SkipTutorial();
        s.RunLoader();
        Assert.Equal("Menu", SceneManagement.Name);
        NoErrors();
    }

    [Fact]
    public void TutorialButtonsArrowAndContainers()
    {
        var parts = new[] { "Play", "TutorialA", "TutorialB" }.Select(n => Obj(n)).ToArray();
        var buttons = Make<TutorialButtonController>("TutorialButtons", "playGameObject", parts[0],
            "tutorialGameObjectA", parts[1], "tutorialGameObjectB", parts[2]);
        // Before the tutorial is finished only container A shows. Toggling the object off and on
        // re-reads FinishedTutorial and shows Play and B instead.
        Assert.Equal(new[] { false, true, false }, Active(parts));
        PlayerPrefs.SetInt("FinishedTutorial", 1);
        buttons.gameObject.SetActive(false);
        buttons.gameObject.SetActive(true);
        Assert.Equal(new[] { true, false, true }, Active(parts));

        var ahead = Obj("Ahead");
        var right = Obj("Right");
        ahead.transform.position = new Vector3(0f, 0f, 10f);
        right.transform.position = new Vector3(10f, 0f, 0f);
        // The arrow faces the first target still alive: +z while Ahead exists, then +x, and it
        // hides once none is left.
        var arrow = Make<TutorialArrow>("Arrow", "ObjectsToPointAt", new[] { ahead.transform, right.transform });
        Host.Step();
        Assert.Equal(1f, arrow.transform.forward.z, 3);
        UnityEngine.Object.DestroyImmediate(ahead);
        Host.Step();
        Host.Step();
        Assert.Equal(1f, arrow.transform.forward.x, 3);
        UnityEngine.Object.DestroyImmediate(right);
        Host.Step();
        Assert.False(arrow.gameObject.activeSelf);

        // Two toggles starting from bEnable false leave the hint inactive.
        var hint = new TutorialObjContainer { Obj = Obj("Hint"), bEnable = false };
        hint.Toggle();
        hint.Toggle();
        Assert.False(hint.Obj.activeSelf);
    }

    [Fact]
    public void SaveMeCountsDownInRealSecondsAndRestartsTheLevel()
    {
        var s = GameScene.Start();
        s.LoadThroughLoader("Level1");
        var levelObject = Obj("LevelObject");
        var touch = Add<TouchController>("Touch");
        // A three-second countdown. The next test has no launch controller and shows 15 instead.
        s.Launch.autoWatchTime = 3;
        s.Ping.m_InternetAvailable = true;
        // Opening SaveMe stops time, hides the touch controller and adds one death in PlayerPrefs
        // and in the difficulty manager.
        s.SaveMe.gameObject.SetActive(true);
        var label = Host.Get<Text>(s.SaveMe, "selfDestructLabel");
        Assert.Equal((0f, false), (Time.timeScale, touch.gameObject.activeSelf));
        Assert.Equal(new[] { true, false }, Active(Host.Get<GameObject>(s.SaveMe, "saveButtonGameObject"),
            Host.Get<GameObject>(s.SaveMe, "noInternetGameObject")));
        Assert.Equal(1, PlayerPrefs.GetInt("Deaths"));
        Assert.Equal(1, Host.Get<int>(DynamicDifficultyManager.Instance, "m_Deaths"));
        Assert.EndsWith("self-destruct in 3 Seconds", label.text);
        // Time is stopped, so the countdown runs on real seconds. 1.5 s elapsed leaves 1.5, which
        // the label rounds up to 2; past 3 s it reads 0, and at 4.5 s the level restarts.
        Host.Run(1.5f);
        Assert.EndsWith(" 2 Seconds", label.text);
        Host.Run(2f);
        Assert.EndsWith(" 0 Seconds", label.text);

        Host.Run(1f);
        Assert.False(s.SaveMe.gameObject.activeSelf);
        Assert.Equal((1f, true), (Time.timeScale, touch.gameObject.activeSelf));
        s.RunLoader();
        // LevelObject belonged to the old scene, so its destruction shows Level1 was loaded again.
        Assert.False(levelObject); // the level was loaded again
        Assert.Equal("Level1", SceneManagement.Name);
        // On the reloaded level, opening SaveMe again hides a new touch controller too.
        touch = Add<TouchController>("Touch");
        s.SaveMe.gameObject.SetActive(true);
        Assert.False(touch.gameObject.activeSelf);
        NoErrors();
    }

    [Fact]
    public void SaveMeNoInternetSavedDeathsAndDefaultFifteenSeconds()
    {
        Make<DynamicDifficultyManager>("Difficulty");
        // The ping points at local port 1, so no internet is reported once the check runs.
        Make<InternetPing>("Ping", "m_Address", "http://127.0.0.1:1/");
        Host.Step();
        // A stored 4 becomes 5 when SaveMe opens. With no launch controller the countdown starts
        // at 15.
        PlayerPrefs.SetInt("Deaths", 4);
        var parts = new[] { Obj("Save"), Obj("NoInternet", null, false) };
        var label = Add<Text>("Label");
        Make<UISaveMe>("SaveMe", "saveButtonGameObject", parts[0], "noInternetGameObject", parts[1], "selfDestructLabel", label);
        Assert.Equal(new[] { false, true }, Active(parts));
        Assert.Equal(5, PlayerPrefs.GetInt("Deaths"));
        Assert.EndsWith(" 15 Seconds", label.text);
    }

    [Fact]
    public void StarsAreGoldUpToTheDifficulty()
    {
        // At difficulty 1, stars 0 and 1 turn gold and star 2 stays grey.
        Make<DynamicDifficultyManager>("Difficulty").DifficultySelected(1);
        Sprite gold = new Sprite(), grey = new Sprite();
        var stars = new Image[3];
        Host.Build(() =>
        {
            for (int i = 0; i < 3; i++)
            {
                stars[i] = Add<Image>("Star" + i);
                var star = stars[i].gameObject.AddComponent<StarHandleScript>();
                star.m_StarIndex = i; star.m_GoldStar = gold; star.m_GreyStar = grey;
            }
        });
        Assert.Equal(new[] { gold, gold, grey }, stars.Select(x => x.sprite));
    }

    [Fact]
    public void LoadLevelAdditiveAddsThePointSystem()
    {
        Host.RegisterScene("Level1", () => Add<LoadLevelAdditive>("Level"));
        Host.RegisterScene("UIPointSystem", () => Obj("PointSystem"));
        // One step loads Level1, which holds LoadLevelAdditive, and the next adds the point-system
        // scene. The active scene stays Level1.
        SceneManager.LoadScene("Level1");
        Host.Step();
        Host.Step();
        Assert.NotNull(GameObject.Find("Level"));
        Assert.NotNull(GameObject.Find("PointSystem"));
        Assert.Equal("Level1", SceneManagement.Name);
    }

    [Fact]
    public void LoadLevelOnClickSendsLoadNextLevelOrLogsAnError()
    {
        // No click gives no call. A left-button press sends LoadNextLevel to the receiver on the
        // same object; without one, the host logs SendMessage's error.
        var receiver = Make<LoadLevelOnClick>("Click").gameObject.AddComponent<NextLevelReceiver>();
        Host.Step();
        Assert.Equal(0, receiver.calls);
        Host.PressMouse(0);
        Host.Step();
        Assert.Equal(1, receiver.calls);
        NoErrors();
        Make<LoadLevelOnClick>("Lonely");
        Host.PressMouse(0);
        Host.Step();
        Assert.Contains("Error: SendMessage LoadNextLevel has no receiver!", Host.Log);
    }
}
