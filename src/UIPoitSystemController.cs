/*
 * Copies the level results out of PointSystemManager into public fields that
 * ResultScreenController reads. It registers with Locator in Awake, finds PointSystemManager in
 * Start and refreshes once there. ResultScreenController calls GetScores again before it shows the
 * results.
 */
using UnityEngine;
/* This script is a temporal manager for pointSystem 
This creates a communication between pointSystem.cs and ResultScreenController.cs*/
public class UIPoitSystemController : MonoBehaviour
{

    #region PUBLIC_VARIABLES

    /// <summary>
    /// Slot order: 0 enemy blocks, 1 level-finish bonus, 2 time bonus, 3 difficulty bonus, 4 total.
    /// These starting values remain whenever no PointSystemManager was found.
    /// </summary>
    public int[] Scores = { 1000, 100, 350, 500, 1250 };
    public int cubesCollected;
    public int gold;
    public int level;
    public int dificulty;
    public int overAllScore; 
    public bool highscoreFlag;

    #endregion
    #region PRIVATE_VARIABLES
    private PointSystemManager pointSystem;

    #endregion

    #region UNITY_API
    private void Awake()
    {
        Locator.Provide(this, true);
    }
    void Start()
    {
        pointSystem = Locator.Get<PointSystemManager>();
        GetScores();
    }
    #endregion

    #region PUBLIC_METHODS
    public void GetScores()
    {
        // Without PointSystemManager, every field keeps its previous value.
        if (!pointSystem) return;

        level = pointSystem.currentLevel;
        dificulty = pointSystem.dificultyLevel;
        Scores[0] = pointSystem.CollectingEnemyBlocks;
        Scores[1] = pointSystem.LevelFinishBonus;
        Scores[2] = pointSystem.TimeCompletionBonus;
        Scores[3] = pointSystem.DifficultyBonus;
        Scores[4] = pointSystem.TotalPoints;
        //enemys killed
        cubesCollected = pointSystem.EnemyBlocksCollected;
        //gold counter
        gold = pointSystem.Gold;
        //highscore Flag
        highscoreFlag = pointSystem.isHighScore;
        //overAllscore
        overAllScore = pointSystem.overallScore;

        Debug.Log("Point System Manager Found");
    }
    #endregion

}
