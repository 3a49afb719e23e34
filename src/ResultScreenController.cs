/*
 * Runs the end-of-level results screen. It fills the score texts from UIPoitSystemController,
 * posts the total to the leaderboard for the level and plays a step-by-step reveal. StartCounters
 * fires the first Animator trigger; after that, ScoreCounterTrigger forwards to each
 * Start...Animation method, and each of these adds one score part to a running count shown in the
 * final-score text. The final-score step shows the total and chains the gold, leaderboard and star
 * reveals through delayed Invoke calls made by method name. CancelAnimation jumps to the end
 * state, and disabling the object resets everything so that Open can replay. scoreNum, targetScore
 * and updatingScore are shared by every count-up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ResultScreenController : MonoBehaviour
{
    #region PUBLIC_VARIABLES
    [SerializeField]
    private GameObject parentCanvas;
    [SerializeField]
    private LeaderboardManager leaderboard;

    [SerializeField]
    private GameObject Congratulations;
    [SerializeField]
    private GameObject[] congratulationsText;
    [SerializeField]
    private GameObject GoldObject;
    [SerializeField]
    private GameObject finalScoreUI;
    [SerializeField]
    private Transform bonusesUI;
    [SerializeField]
    private Transform finalScoreLabelUI;
    [SerializeField]
    private GameObject[] stars;
    [SerializeField]
    private GameObject overAllScoreObj;
    [SerializeField]
    private GameObject totalCubesUI;
    [SerializeField]
    private Sprite[] starsSprites;
    #endregion

    #region PRIVATE_VARIABLES
    private UIPoitSystemController UIPointSystem;

    /// <summary>
    /// Copied from UIPoitSystemController in SetScores; decides whether the highscore banner is
    /// shown.
    /// </summary>
    [SerializeField]
    private bool Highscore;
    /// <summary>
    /// Delay between the later reveal steps. With 2, the gold step starts 2 s after the final score
    /// and the leaderboard step 2 s after that.
    /// </summary>
    [SerializeField]
    private float timeBetweenScores = 2.0f;

    private float time;
    private int currenAnim = 0;
    /// <summary>
    /// Running total shown in the final-score text. Each counter step starts from it and
    /// IE_UpdateScore writes it back, so the steps add up. It is reset to 0 on disable.
    /// </summary>
    private int scoreNum = 0;
    /// <summary>
    /// Value the running count moves toward; UpdateScore may change it while a count is in
    /// progress.
    /// </summary>
    private int targetScore = 0;
    /// <summary>
    /// True while IE_UpdateScore runs; it stops UpdateScore from starting a second count.
    /// </summary>
    private bool updatingScore = false;
    private Coroutine c_updateScore;
    private Coroutine c_starsAppearance;
    /// <summary>
    /// Stays true until the final-score step or a cancel; while it is false, the counter steps and
    /// CancelAnimation do nothing. ResetResultsScreen sets it back.
    /// </summary>
    [SerializeField]
    private bool doItOnce = true;
    [SerializeField]
    private float duration = 0.2f;
    /// <summary>
    /// Chooses whether the gold step runs between the highscore step and the leaderboard step.
    /// </summary>
    [SerializeField]
    private bool isGoldBonus = true;
    [SerializeField]
    private Text level;
    [SerializeField]
    private Text pointsCollected;
    [SerializeField]
    private Text FinishedLevelLabel;
    [SerializeField]
    private Text dificultyScore;
    [SerializeField]
    private Text timeBonusScore;
    [SerializeField]
    private Text levelBonusScore;
    [SerializeField]
    private Text cubesCollected;
    [SerializeField]
    private Text goldText;
    [SerializeField]
    private Text finalScore;
    [SerializeField]
    private Text finalScoreFly;
    [SerializeField]
    private Text OverAllScore;
    [SerializeField]
    private Text CubesScore;
    [SerializeField]
    private Animator resultScreenAnim;
    [SerializeField]
    private Animator anim;
    [SerializeField]
    private Animator leaderboardAnim;
    [SerializeField]
    private Animator HighscoreAnim;
    [SerializeField]
    private Animator GlowAnim;
    [SerializeField]
    private Animator goldAnim;
    #endregion

    #region UNITY_API
    /// <summary>
    /// Registers with Locator so that ScoreCounterTrigger can find this controller, and keeps the
    /// canvas hidden until Open.
    /// </summary>
    private void Awake()
    {
        Locator.Provide(this, true);
        if (parentCanvas)
            parentCanvas.SetActive(false);
    }
    private void Start()
    {
        UIPointSystem = Locator.Get<UIPoitSystemController>();
    }
    /// <summary>
    /// Deactivating the object, as CloseResultsScreen and Escape do, resets every animator and
    /// counter for the next Open.
    /// </summary>
    private void OnDisable()
    {
        ResetResultsScreen();
    }
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            CloseResultsScreen();
        }
    }
    #endregion

    #region PUBLIC_METHODS
    /// <summary>
    /// Does nothing without a parent canvas; otherwise it shows the canvas, refreshes the scores
    /// and logs in to the leaderboard.
    /// </summary>
    public void Open()
    {
        if (!parentCanvas) return;
        parentCanvas.SetActive(true);

        SetUIScores();
        leaderboard.LogIn();
    }

    // Set scores through the UIPointSystem
    public void SetUIScores()
    {
        if (UIPointSystem)
            UIPointSystem.GetScores();

        // Invoke finds the method by its name string, so renaming SetScores breaks this without a
        // compile error. The texts fill 0.1 s after the refresh.
        Invoke("SetScores", 0.1f);
    }

    private void SetScores()
    {
        Debug.Log("set scores in Result UI texts");

        if (UIPointSystem)
        {
            Debug.Log("UIP found");
            // Score slots: 0 enemy blocks, 1 level-finish bonus, 2 time bonus, 3 difficulty bonus,
            // 4 total. The final-score text starts at 0 for the count-up.
            pointsCollected.text = UIPointSystem.Scores[0].ToString();
            dificultyScore.text = UIPointSystem.Scores[3].ToString();
            timeBonusScore.text = UIPointSystem.Scores[2].ToString();
            levelBonusScore.text = UIPointSystem.Scores[1].ToString();
            finalScore.text = "0";
            cubesCollected.text = UIPointSystem.cubesCollected.ToString();
            goldText.text = UIPointSystem.gold.ToString();
            level.text = "Level " + UIPointSystem.level.ToString() + " Cleared!";
            FinishedLevelLabel.text = "Finish Level " + UIPointSystem.level.ToString();
            Highscore = UIPointSystem.highscoreFlag;
            OverAllScore.text = UIPointSystem.overAllScore.ToString();
            UpdateLeaderboard();
        }
    }

    /// <summary>
    /// Sets the leaderboard ID for levels 1 to 6 and posts the total from slot 4. For any other
    /// level, the ID that was set before is kept.
    /// </summary>
    private void UpdateLeaderboard()
    {
        if (!leaderboard)
            return;

        switch (UIPointSystem.level)
        {
            case 1:
                leaderboard.leaderboardID = "LEADERBOARD_ID_LEVEL_1";
                break;
            case 2:
                leaderboard.leaderboardID = "LEADERBOARD_ID_LEVEL_2";
                break;
            case 3:
                leaderboard.leaderboardID = "LEADERBOARD_ID_LEVEL_3";
                break;
            case 4:
                leaderboard.leaderboardID = "LEADERBOARD_ID_LEVEL_4";
                break;
            case 5:
                leaderboard.leaderboardID = "LEADERBOARD_ID_LEVEL_5";
                break;
            case 6:
                leaderboard.leaderboardID = "LEADERBOARD_ID_LEVEL_6";
                break;
        }
        leaderboard.LogIn();
        leaderboard.AddScore(UIPointSystem.Scores[4], leaderboard.leaderboardID);
        leaderboard.messageLog.text += "Leaderboard score update";
    }

    // Trigger the first animation set
    //(Each animation set triggers the next one from inside the animation)
    public void StartCounters()
    {
        anim.SetTrigger("CollectingEnemyBlocks");
    }

    // Animation set 1

    public void StartCollectingEnemyBlocksAnimation()
    {
        if (doItOnce)
        {
            Debug.Log("Animation0");
            GlowAnim.SetTrigger("glow");
            // Counts up from the running total by the enemy-blocks slot.
            UpdateScore(scoreNum + UIPointSystem.Scores[0], duration, null, scoreNum);
        }
    }

    // Animation set 2

    public void StartLevelFinishBonusAnimation()
    {
        if (doItOnce)
        {
            Debug.Log("Animation1");
            GlowAnim.SetTrigger("glow");
            // Example: with scoreNum at 1000 and a level bonus of 100, the text counts from 1000
            // to 1100 over duration seconds.
            UpdateScore(scoreNum + UIPointSystem.Scores[1], duration, null, scoreNum);
        }
    }

    // Animation set 3

    public void StartTimeCompletionBonusAnimation()
    {
        if (doItOnce)
        {
            Debug.Log("Animation2");
            GlowAnim.SetTrigger("glow");
            UpdateScore(scoreNum + UIPointSystem.Scores[2], duration, null, scoreNum);
        }
    }

    // Animation set 4

    public void StartDifficultyBonusAnimation()
    {
        if (doItOnce)
        {
            Debug.Log("Animation3");
            GlowAnim.SetTrigger("glow");
            UpdateScore(scoreNum + UIPointSystem.Scores[3], duration, null, scoreNum);

        }
    }

    // Animation set 5

    public void StartFinalScoreAnimation()
    {
        Debug.Log("Animation4");
        GlowAnim.SetTrigger("glow");

        // The total is shown in both texts at once rather than counted. HighScoreAnim then ends
        // the counter steps and schedules the rest.
        finalScore.text = UIPointSystem.Scores[4].ToString();
        finalScoreFly.text = UIPointSystem.Scores[4].ToString();
        HighScoreAnim();
    }
    private void StartHighScoreAnimation()
    {
        Debug.Log("Animation5");
        anim.SetTrigger("HighScore");
    }
    // Animation set 6

    private void HighScoreAnim()
    {
        Debug.Log("HighScore Event...");

        // From here on, the counter steps and CancelAnimation are ignored.
        doItOnce = false;

        // Both branches schedule the same next step; only the highscore branch shows the banner.
        if (Highscore)
        {
            HighscoreAnim.gameObject.SetActive(true);
            if (isGoldBonus)
                Invoke("StartGoldBonusPoints", timeBetweenScores);
            else
                Invoke("StartLeaderboardAnimation", timeBetweenScores);
            Debug.Log("HighScore Achieved");

        }
        else
        {
            if (isGoldBonus)
                Invoke("StartGoldBonusPoints", timeBetweenScores);
            else
                Invoke("StartLeaderboardAnimation", timeBetweenScores);
            Debug.Log("HighScore not achieved");
        }
    }

    private void StartGoldBonusPoints()
    {
        // Hides the highscore banner, shows gold and schedules the leaderboard step
        // timeBetweenScores later.
        HighscoreAnim.SetTrigger("reset");
        HighscoreAnim.gameObject.SetActive(false);
        Debug.Log("Animation6");
        GoldObject.SetActive(true);
        Invoke("StartLeaderboardAnimation", timeBetweenScores);

    }

    // Animation set 7
    private void StartLeaderboardAnimation()
    {
        Debug.Log("Animation7");
        HighscoreAnim.gameObject.SetActive(false);
        // This triggers the Animator on this object, not the one in the anim field.
        gameObject.GetComponent<Animator>().SetTrigger("leaderboard");
        StarsAnimation();
    }

    /// <summary>
    /// Counts the overall-score text from the stored overall value up by this level's total over 1
    /// s, then stores the sum and passes it to PointSystemManager. Example: an overall of 5000 and
    /// a total of 1250 count up to 6250. Only one count runs at a time, so if another is still
    /// running this call only changes its target.
    /// </summary>
    public void SetOverAllScore()
    {
        overAllScoreObj.GetComponent<Animator>().enabled = true;
        UpdateScore(UIPointSystem.overAllScore + UIPointSystem.Scores[4], 1, () =>
        {
            ItsDone();
        }, UIPointSystem.overAllScore, 2);
        UIPointSystem.overAllScore += UIPointSystem.Scores[4];
        PointSystemManager pointSystem = Locator.Get<PointSystemManager>();
        if (pointSystem)
        {
            pointSystem.SetOverallScore(UIPointSystem.overAllScore);
        }
    }

    /// <summary>
    /// Clears the leaderboard and reloads its all-time scores through the Google Play Games API;
    /// without a leaderboard it only logs.
    /// </summary>
    public void SetLeaderboardValues()
    {
        if (!leaderboard)
        {
            Debug.LogFormat("<color=blue> ResultScreen.leaderboard: NULL </color>");
            return;
        }

        leaderboard.ClearLeaderboard();
        leaderboard.LoadScores(GooglePlayGames.BasicApi.LeaderboardTimeSpan.AllTime);
    }
    // Animation set 8
    private void StarsAnimation()
    {
        Debug.Log("Stars Animation");

        // The handle goes into c_updateScore and replaces the earlier one. This coroutine keeps
        // rewriting the final text until it matches the total.
        c_updateScore = StartCoroutine(CheckFinalScore(() =>
        {
            ItsDone();
        }));


        // Difficulty 0 switches stars 1 and 2 to the second sprite, and difficulty 1 switches only
        // star 2. Any other value leaves the first sprite that ResetResultsScreen set.
        switch (UIPointSystem.dificulty)
        {
            case 0:

                stars[1].GetComponent<Image>().sprite = starsSprites[1];
                stars[2].GetComponent<Image>().sprite = starsSprites[1];
                break;
            case 1:
                stars[2].GetComponent<Image>().sprite = starsSprites[1];
                break;
        }
        c_starsAppearance = StartCoroutine(StarsAppearance(() =>
        {
            ItsDone();
        }));
    }
    public void ShowLeaderboard()
    {
        leaderboard.OnShowLeaderBoard();
    }
    private void ItsDone()
    {
        Debug.Log("It is Done");
    }
    #endregion

    #region ENUMERATORS
    /// <summary>
    /// Rewrites the final-score text with the total each frame until it parses to that total, then
    /// calls onComplete. int.Parse needs the text to hold a plain integer.
    /// </summary>
    IEnumerator CheckFinalScore(UnityAction onComplete)
    {
        Debug.Log("Checking Score text init");
        while (int.Parse(finalScore.text) != UIPointSystem.Scores[4])
        {
            Debug.Log("Checking Score text");
            finalScore.text = UIPointSystem.Scores[4].ToString();
            yield return null;
        }

        if (onComplete != null)
            onComplete();
    }

    IEnumerator StarsAppearance(UnityAction onComplete)
    {
        // Activates the stars one by one in array order, 0.5 s apart.
        for (var i = 0; i < stars.Length; i++)
        {
            Debug.Log("Star " + i + " active");
            stars[i].SetActive(true);
            yield return new WaitForSeconds(0.5f);
        }

        if (onComplete != null)
            onComplete();
    }
    #endregion

    #region PRIVATE_METHODS

    // Final Animations sets, you get to this event if the player pressed the cancel animation
    private void FinalPoints()
    {
        // Puts every animator into its end or reset state at once, and still runs the stars
        // reveal.
        finalScore.text = UIPointSystem.Scores[4].ToString();
        finalScoreFly.text = UIPointSystem.Scores[4].ToString();
        resultScreenAnim.SetTrigger("leaderboard");
        anim.SetTrigger("FinalScore");
        leaderboardAnim.SetTrigger("open");
        HighscoreAnim.SetTrigger("reset");
        goldAnim.SetTrigger("reset");
        StarsAnimation();
    }

    public void CancelAnimation()
    {
        // Only the first cancel before the final-score step has any effect.
        if (doItOnce)
        {
            doItOnce = false;
            // Stopping the coroutines ends IE_UpdateScore before it can clear updatingScore, so
            // the flag is cleared here by hand.
            StopAllCoroutines();
            updatingScore = false;
            anim.SetTrigger("CancelAnimation");
            Debug.Log("Animation canceled");
            FinalPoints();
        }
    }

    public void AddGoldCubes()
    {
        // Adds this level's gold to BlockCurrency, then counts the cubes text from the old balance
        // to the new one over 1 s; balance 40 and gold 15 count from x 40 to x 55. Without
        // UIPoitSystemController, 0 is added.
        int gold = UIPointSystem ? UIPointSystem.gold : 0;
        int prevCubes = BlockCurrency.Balance;
        BlockCurrency.Add(gold);
        UpdateScore(prevCubes + gold, 1, () =>
         {
             ItsDone();
         }, prevCubes, 1);
        totalCubesUI.GetComponent<Animator>().enabled = true;
    }


    /// <summary>
    /// Sets the shared target and starts a count only if none is running. A running count picks up
    /// the new target on its next frame; the new call's onComplete, UItarget and start value are
    /// not used.
    /// </summary>
    private void UpdateScore(int target, float duration, UnityAction onComplete, int scoreNumber, int UItarget = 0)
    {
        targetScore = target;

        if (!updatingScore)
        {
            c_updateScore = StartCoroutine(IE_UpdateScore(duration, onComplete, UItarget, scoreNumber));
        }
    }


    /// <summary>
    /// Lerps from scoreNumber to targetScore over duration seconds. Lerp clamps t to 1, so the
    /// value lands exactly on the target and the loop ends; if the two start out equal, onComplete
    /// runs at once. UItarget picks the text to update: 0 is the final score, which also stores
    /// scoreNum; 1 is cubes; any other value is the overall score.
    /// </summary>
    IEnumerator IE_UpdateScore(float duration, UnityAction onComplete, int UItarget, int scoreNumber)
    {
        updatingScore = true;
        float start = scoreNumber;
        float temp = scoreNumber;
        float t = 0;
        while (scoreNumber != targetScore)
        {
            t += Time.deltaTime / duration;
            temp = Mathf.Lerp(start, targetScore, t);
            scoreNumber = (int)temp;
            if (UItarget == 0)
            {
                scoreNum = scoreNumber;
                finalScore.text = scoreNumber.ToString();
            }
            else if (UItarget == 1)
            {
                CubesScore.text = "x " + scoreNumber.ToString();
            }
            else
                OverAllScore.text = scoreNumber.ToString();
            yield return null;
        }

        if (onComplete != null)
            onComplete();

        updatingScore = false;
    }

    // Buttons
    public void CloseResultsScreen()
    {
        Debug.Log("close result screen");
        gameObject.SetActive(false);
    }
    /// <summary>
    /// NextLevel sets timeScale back to 1.
    /// </summary>
    public void PauseGame()
    {
        Time.timeScale = 0f;
    }

    /// <summary>
    /// Falls back to SceneManagement when no UIManager or loader is found.
    /// </summary>
    public void GoHome()
    {
        UIManager managerUI = Locator.Get<UIManager>();
        if (!managerUI || !managerUI.Loader)
            SceneManagement.LoadAsync("Menu");
        else
            managerUI.Loader.LoadAsync("Menu");
    }

    public void Retry()
    {
        UIManager managerUI = Locator.Get<UIManager>();
        if (!managerUI || !managerUI.Loader)
            SceneManagement.LoadAsync(SceneManagement.Active.buildIndex);
        else
        {
            parentCanvas.SetActive(false);
            managerUI.Loader.LoadAsync(SceneManagement.Name);
        }
    }

    public void NextLevel()
    {
        Time.timeScale = 1f;
        UIManager managerUI = Locator.Get<UIManager>();
        LaunchController launchController = Locator.Get<LaunchController>();
        // Returns with nothing else done if UIManager or LaunchController is missing; timeScale
        // has already been restored by then.
        if (!managerUI || !launchController)
            return;

        // Example: levelCount 6 and LevelIndex 5 give 6, which opens level select on the next
        // level; LevelIndex 6 gives 7, which loads the LevelSelect scene.
        int nextLevel = SceneManagement.LevelIndex + 1;

        if (nextLevel < launchController.levelCount + 1)
        {
            parentCanvas.SetActive(false);
            managerUI.LevelSelect.gameObject.SetActive(true);
            managerUI.LevelSelect.SelectThisObject(managerUI.GetNextLevelToLoad());
            managerUI.m_RateUsCanvas.SetActive(true);
            managerUI.gameObject.SetActive(true);
        }
        else
        {
            managerUI.RevealRateUsCanvas();
            managerUI.Loader.LoadAsync("LevelSelect");
        }
    }
    #endregion

    /// <summary>
    /// Returns the screen to its state before opening. Counters are cleared and every animator is
    /// sent reset. The highscore, leaderboard, gold and final-score objects are hidden, and the
    /// layout positions are restored. Stars 1 and 2 go back to the first sprite, and doItOnce is
    /// set so the counter steps run again.
    /// </summary>
    private void ResetResultsScreen()
    {
        scoreNum = 0;
        updatingScore = false;
        gameObject.GetComponent<Animator>().SetTrigger("reset");
        anim.SetTrigger("reset");
        leaderboardAnim.SetTrigger("reset");
        leaderboardAnim.gameObject.SetActive(false);
        HighscoreAnim.SetTrigger("reset");
        HighscoreAnim.gameObject.SetActive(false);
        goldAnim.SetTrigger("reset");

        overAllScoreObj.GetComponent<Animator>().enabled = false;
        finalScoreUI.SetActive(false);
        bonusesUI.localPosition = Vector3.zero;
        finalScoreLabelUI.localPosition = new Vector3(0f, 14.47499f, 0f);
        goldAnim.gameObject.SetActive(false);
        doItOnce = true;
        stars[1].GetComponent<Image>().sprite = starsSprites[0];
        stars[2].GetComponent<Image>().sprite = starsSprites[0];
        GoldObject.SetActive(false);
        totalCubesUI.GetComponent<Animator>().enabled = false;
    }
}
