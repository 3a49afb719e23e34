using UnityEngine;
using GooglePlayGames;

/// <summary>
/// The program's start. Lives on the launch scene's object, next to DynamicDifficultyManager,
/// FPSDisplay and AnalyticsManager, and is kept across scenes.
/// </summary>
public class LaunchController : MonoBehaviour
{
    // number of playable levels (Level1 to LevelN)
    public int levelCount = 6;

    // seconds the save me screen counts down
    public int autoWatchTime = 15;

    // ads show only while this is false
    [SerializeField] private bool noAds;

    public bool NoAds
    {
        get { return noAds; }
        set { noAds = value; }
    }

    private void Awake()
    {
        Locator.Provide<LaunchController>(this);

        DontDestroyOnLoad(gameObject);

        // makes Play Games the Social.Active platform
        PlayGamesPlatform.Activate();

        SceneManagement.Load("Menu");
    }
}
