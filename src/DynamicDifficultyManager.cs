using UnityEngine;

/// <summary>
/// Keeps the difficulty the player chose (0 easy, 1 medium, 2 hard) and counts the player's deaths.
/// </summary>
public class DynamicDifficultyManager : MonoBehaviour
{
    private static DynamicDifficultyManager instance;
    public static DynamicDifficultyManager Instance { get { return instance; } }

    private int m_Difficulty;
    private int m_Deaths;

    private void Awake()
    {
        instance = this;
        Locator.Provide<DynamicDifficultyManager>(this);
    }

    public void DifficultySelected(int difficulty)
    {
        m_Difficulty = difficulty;
    }

    public int GetDifficultyHighlight()
    {
        return m_Difficulty;
    }

    public void IncrementDeath()
    {
        m_Deaths++;
    }
}
