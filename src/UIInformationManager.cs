using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Class that manages all data recieved from the game to minimise communication to the UI Canvas.
/// </summary>
public class UIInformationManager : MonoBehaviour
{
    private static UIInformationManager instance;
    public static UIInformationManager Instance { get { return instance; } }

    // reference to UI texts
    public Text m_LevelText, m_TimerText, m_EnemyText, m_HealthText, m_AmmoText, m_LevelCompleteEnemyText, m_LevelCompleteTimerText, m_LevelCompletedInTimeText, m_LevelCompleteWeaponText;

    public GameObject SkipTutorialButton;
    public WeaponImageSwap m_CongratsWeaponImage;

    private void Awake()
    {
        if (!instance)
            instance = this;
    }

    private void OnLevelWasLoaded(int level)
    {
        SkipTutorialButton.SetActive(false);
    }

    public void SkipTutorial()
    {
        var tutorialManager = Locator.Get<TutorialManager>();
        if (!tutorialManager) { return; }

        tutorialManager.Skip();
    }
}
