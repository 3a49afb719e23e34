/*
 * Holds data for six levels: target times, enemy counts, weapon names and weapon-won values loaded
 * from PlayerPrefs. Awake registers the first instance as Instance and rebuilds the name and won
 * arrays. CompletedInTime compares the test time against the target for m_LevelIndex.
 */
using UnityEngine;

public class TimeManager : MonoBehaviour
{
    
    private static TimeManager instance;

	public string[] m_WeaponWonName;

	public int[] m_MinutesToBeat = new int[6]; 
	public int[] m_SecondsToBeat = new int[6];
	public int[] m_EnemiesInLevel = new int[6];
    public static TimeManager Instance
	{
		get
		{
           return instance;
		}

		
	}
	public int[] m_WeaponsWon;
	public int m_MinutesToTest;
	public int m_SecondsToTest;
	public int m_LevelIndex;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }


		// These replace any values set in the inspector, so SetWeaponWonName calls only stick if
		// they come after Awake.
		m_WeaponWonName = new string[6];
		m_WeaponsWon = new int[6];
		SetWeaponsWon();
    }

	public void SetMinutes(int index, int value)
	{
		m_MinutesToBeat[index] = value;
	}
	
	public void SetSeconds(int index, int value)
	{
		m_SecondsToBeat[index] = value;
	}
	
	public void SetWeaponWonName(int index, string value)
	{
		m_WeaponWonName[index] = value;
	}
	
	public void SetEnemies(int index, int value)
	{
		m_EnemiesInLevel[index] = value;
	}
	
	public void SetWeaponsWon()
	{
		for(int i = 0; i < 6; ++i)
		{
			
			// Keys WeaponWon0 to WeaponWon5 that were never saved count as 0.
			if (PlayerPrefs.HasKey("WeaponWon"+i))
			{
				m_WeaponsWon[i] = PlayerPrefs.GetInt("WeaponWon"+i);
			}
			else{
				m_WeaponsWon[i] = 0;
			}
		}
		
	}
	

	public bool CompletedInTime()
	{
        if ("Level0" == SceneManagement.Name)
            return false;


		// Only a strictly faster time counts. With a target of 2:30, tests of 2:29 and 1:59 return
		// true, but exactly 2:30 returns false.
		if(m_MinutesToBeat[m_LevelIndex] > m_MinutesToTest || (m_MinutesToBeat[m_LevelIndex] == m_MinutesToTest && m_SecondsToBeat[m_LevelIndex] > m_SecondsToTest))
		{
			return true;
		}
		return false;
	}
}
