/*
 * Computes end-of-level points: enemy-block points, a finish bonus picked by level number, a time
 * bonus from the countdown left and a difficulty bonus, then total, gold and a PlayerPrefs high
 * score. It registers with Locator in Awake and looks up its dependencies in Start.
 * SetTimeBonusPoints starts a chain through SetDifficultyBonus and SetTotalPoints that opens the
 * result screen, and doItOnce lets that chain run once.
 */
using UnityEngine;

public class PointSystemManager : MonoBehaviour
{
    FPSPlayer player;

    LaunchController launchController;

    DynamicDifficultyManager dynamicDifficulty;

    [SerializeField]
    int PointsForEnemyBlock = 10;
    public int EnemyBlocksCollected;
    public int CollectingEnemyBlocks;

    [SerializeField]
    int[] PointsForLevel = { 100, 300, 700, 1700, 3700, 7900 };
    public int LevelFinishBonus;

    public int TimeCompletionBonus;

    public int DifficultyBonus;

    public int TotalPoints;
    public int Gold;
    public int highScore;
    public int overallScore;
    public bool isHighScore;

    public int currentLevel;

    public int dificultyLevel;

    public bool levelcomplete = true;

    public bool doItOnce = true;

    void Awake()
    {
        Locator.Provide<PointSystemManager>(this, true);
    }

    void Start ()
    {
        player = Locator.Get<FPSPlayer>();

        launchController = Locator.Get<LaunchController>();

        StartSystem();
	}

    /// <summary>
    /// Each early return leaves saved scores and the finish bonus unset; a later call retries only
    /// the lookups still missing.
    /// </summary>
    public void StartSystem()
    {
        if (null == player)
        {
            player = Locator.Get<FPSPlayer>();
        }

        if (null == player)
        {
            return;
        }

        if (null == launchController)
        {
            launchController = Locator.Get<LaunchController>();
        }

        if (null == launchController)
        {
            return;
        }

        if (null == dynamicDifficulty)
        {
            dynamicDifficulty = launchController.GetComponent<DynamicDifficultyManager>();
        }

        if (null == dynamicDifficulty)
        {
            return;
        }


        GetSavedScores();

        GetCurrentLevel();

        SetLevelFinishBonus(); 
        

    }

    void GetSavedScores()
    {
        highScore = GetHighScore();
        overallScore = GetOverallScore();
    }

    public void SetEnemyBlockPoints()
    {
        
        CollectingEnemyBlocks += PointsForEnemyBlock;

        EnemyBlocksCollected++;

    }

    public void SetLevelFinishBonus()
    {        

        // Out-of-range levels are clamped: level 9 becomes index 5 and gets 7900.
        currentLevel = Mathf.Clamp(currentLevel, 0, PointsForLevel.Length-1);

        LevelFinishBonus = PointsForLevel[currentLevel];
    }

    public void SetTimeBonusPoints()
    {
        if (doItOnce)
        {
            doItOnce = false;

            GetCurrentLevel();

            int minutes = player.CountingDownMinutes;
            int seconds = player.CountingDownSeconds;

            // Example: 2:30 left gives 150 seconds and a factor of 1.5; with 50 block points and a
            // 300 bonus, 350 × 1.5 = 525.
            int totalSeconds = (minutes * 60) + seconds;

            // Uses the finish bonus set in StartSystem; GetCurrentLevel above does not recompute
            // it.
            int BeforTimeBonus = CollectingEnemyBlocks + LevelFinishBonus;

            float onePercentconstant = (float)totalSeconds / 100;

            float BonusOnePercent = BeforTimeBonus * onePercentconstant;

            TimeCompletionBonus = Mathf.RoundToInt(BonusOnePercent);

            SetDifficultyBonus();
        }        
    }

    public void GetCurrentLevel()
    {
        string level = SceneManagement.Name;

        // Takes the scene name after its first five characters, so "Level3" gives 3; int.Parse
        // throws if that part is not a whole number.
        currentLevel = int.Parse(level.Substring(5));
    }



    public void SetDifficultyBonus()
    {

        // Needs dynamicDifficulty from StartSystem; values other than 0, 1 and 2 leave
        // DifficultyBonus as it was.
        dificultyLevel = dynamicDifficulty.GetDifficultyHighlight();

        switch (dificultyLevel)
        {
            case 0:
                DifficultyBonus = 0;
                break;
            case 1:
                int botBonus = CollectingEnemyBlocks + LevelFinishBonus + TimeCompletionBonus;

                float twentyFivePercentConstant = botBonus * 0.25f;

                // Example: 875 points before this bonus give 218.75, truncated to 218.
                DifficultyBonus = (int)twentyFivePercentConstant;
                break;
            case 2:
                int Bonus = CollectingEnemyBlocks + LevelFinishBonus + TimeCompletionBonus;

                // Level 2 adds the whole subtotal, doubling it.
                DifficultyBonus = Bonus;
                break;
        }

        SetTotalPoints();
    }

    public void SetTotalPoints()
    {
        TotalPoints = CollectingEnemyBlocks + LevelFinishBonus + TimeCompletionBonus + DifficultyBonus;

        // One gold per hundred points, rounded: 1093 points give 11.
        Gold = Mathf.RoundToInt(TotalPoints * 0.01f);

        if (TotalPoints > highScore)
        {
            highScore = TotalPoints;
            isHighScore = true;
            SetHighScore(highScore);
        }

        OpenResultScreen();

    }


    void OpenResultScreen()
    {
        Debug.Log("openResultScreen");

        ResultScreenController resultScreen = Locator.Get<ResultScreenController>();

        if (null == resultScreen)
        {
            return;
        }

        resultScreen.Open();
    }

    void LoadUIScoreCanvas()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("UIPointSystem", UnityEngine.SceneManagement.LoadSceneMode.Additive);
    }

    public void ActiveResultScreen()
    {

        // The method is invoked by name after five seconds, so renaming LevelIsComplete stops the
        // call.
        Invoke("LevelIsComplete", 5f);

    }

    void LevelIsComplete()
    {      
        levelcomplete = true;
    }

    int GetHighScore()
    {
        // A missing key reads as 0, so any positive first total becomes the high score.
        if (PlayerPrefs.HasKey("HighScore"))
        {
            return PlayerPrefs.GetInt("HighScore");
        }

        return 0;
    }

    public void SetHighScore(int Highscore)
    {
        PlayerPrefs.SetInt("HighScore", Highscore);
    }

    int GetOverallScore()
    {
        if (PlayerPrefs.HasKey("OverallScore"))
        {
            return PlayerPrefs.GetInt("OverallScore");
        }

        return 0;
    }

    public void SetOverallScore(int Overallscore)
    {
        PlayerPrefs.SetInt("OverallScore", Overallscore);
    }

}
