/*
 * Drives the level-select screen: on enable it gathers every LevelSelectButton in the scene, dims
 * them, and applies saved unlock and star progress from PlayerPrefs. Selecting a button fills the
 * information panel with mission, reward and time-limit text from TimeManager. For unlocked levels
 * it also shows the play and difficulty buttons, with the current difficulty highlighted.
 * LoadSelectedLevel then either opens the comic panel or loads the chosen scene asynchronously
 * through UIManager's loader. Difficulty choices are forwarded to DynamicDifficultyManager and
 * mirrored on the three difficulty buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectManager : MonoBehaviour
{
	private UIManager manager;
	private LaunchController launchController;
    private DynamicDifficultyManager dificultyManager;

	private LevelSelectButton m_LevelSelected;
	public GameObject m_InformationPanel;
	public GameObject m_PlayButton;
	[SerializeField]
	private GameObject comicPanel;

	public Text m_LevelText;
	public Text m_MissionText;
	public Text m_RewardText;
	public Text m_EasyText;
	public Text m_MediumText;
	public Text m_HardText;

	public Image m_EasyButton;
	public Image m_MediumButton;
	public Image m_HardButton;
	public Sprite m_GreyStar;
	public Sprite m_GoldStar;
	public WeaponImageSwap m_RewardImage;
	public GameObject m_CompletedLevel;
	public LevelSelectButton[] levelButton;
	public GameObject[] m_NormalLook;
    [SerializeField]
    private DifficultyButtons difficultyButtons;

    [SerializeField]
    GameObject[] levelSelectElements;

    [SerializeField]
    bool showComic = true;

	void OnEnable()
	{
		if (!launchController)
		{
			launchController = Locator.Get<LaunchController>();
		}

		if (!manager)
		{
			manager = Locator.Get<UIManager>();
		}

        if(launchController && !dificultyManager)        
        {
            dificultyManager = launchController.GetComponent<DynamicDifficultyManager>();
        }

        // The Inspector-set array is replaced on each enable with all active LevelSelectButton
        // objects, so UnSelectAll and LevelUnlock must run after this line.
        levelButton = FindObjectsOfType<LevelSelectButton>();

		UnSelectAll ();
        LevelUnlock();

        // Elements of m_NormalLook are shown only when the current scene is LevelSelect; OnDisable
        // turns them all back on.
        if (SceneManagement.Name != "LevelSelect")
        {
            for(int i = 0; i < m_NormalLook.Length; i++)
            {
                m_NormalLook[i].SetActive(false);
            }
        }
        else
        {
            for(int i = 0; i < m_NormalLook.Length; i++)
            {
                m_NormalLook[i].SetActive(true);
            }
        }
	}

	void Update()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			SceneManagement.Load ("Menu");
			return;
		}
	}

    void OnDisable()
    {
        for (int i = 0; i < m_NormalLook.Length; i++)
        {
            m_NormalLook[i].SetActive(true);
        }
    }

	private void UnSelectAll()
	{
		foreach(LevelSelectButton levelButton in this.levelButton)
			levelButton.GetComponent<Image>().color = new Color(0.6f, 0.6f, 0.6f);
	}

	public void LoadSelectedLevel()
	{
		if (m_LevelSelected)
		{
			if (m_LevelSelected.Unlock)
			{
				if (!manager)
				{
					manager = Locator.Get<UIManager>();
				}

				if (manager)
				{
					// Level1 chosen from the LevelSelect scene opens the comic panel instead of
					// loading; any other unlocked level is loaded asynchronously by its scene
					// name.
					if (showComic && "LevelSelect" == SceneManagement.Name && "Level1" == m_LevelSelected.LevelSceneName)
					{
						comicPanel.SetActive(true);
					}
					else
					{
						manager.Loader.LoadAsync(m_LevelSelected.LevelSceneName);
					}
				}
			}
		}
		// This runs even when nothing is selected or the level is locked, so the panel always
		// closes.
		m_InformationPanel.SetActive (false);
	}

	//
	// Information Panel
	//
	public void SelectThisObject(LevelSelectButton levelButton)
	{
		// Only the previously selected button is dimmed back to 0.6 grey; the new one is set to
		// full white.
		if (m_LevelSelected)
		{
			m_LevelSelected.GetComponent<Image>().color = new Color(0.6f, 0.6f, 0.6f);
		}

		m_LevelSelected = levelButton;
		m_LevelSelected.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f);
		m_InformationPanel.SetActive (true);
		// Scene names are read as "Level" followed by one digit. "Level3" is shown as "Level 3",
		// and its character at index 5, '3', minus one gives level index 2, which is shared by
		// TimeManager and the reward image.
		m_LevelText.text = m_LevelSelected.LevelSceneName.Insert (5, " ");
		if(!m_LevelSelected.Unlock)
		{
			m_LevelText.text += " - Locked";
		}
		TimeManager.Instance.m_LevelIndex = m_RewardImage.m_Index = int.Parse(m_LevelSelected.LevelSceneName[5].ToString()) - 1;
		m_MissionText.text = "Mission: Defeat " + TimeManager.Instance.m_EnemiesInLevel[TimeManager.Instance.m_LevelIndex] + " enemies";
		// A saved WeaponWon value of 1 for this index marks the reward weapon as already won; a
		// missing key reads as 0.
		m_RewardImage.m_WeaponUnlocked = PlayerPrefs.GetInt ("WeaponWon" + m_RewardImage.m_Index) == 1;
		m_RewardImage.SetWeapon ();
		if (m_RewardImage.m_WeaponUnlocked) 
		{
			m_RewardText.text = "You have already unlocked the permanent weapon";
		} 
		else 
		{
			// Seconds below ten get a leading zero: 2 minutes 5 seconds shows as 2:05, while 2
			// minutes 30 seconds shows as 2:30.
			if (TimeManager.Instance.m_SecondsToBeat[m_RewardImage.m_Index] > 9) 
			{
				m_RewardText.text = "Finish mission within " + TimeManager.Instance.m_MinutesToBeat [m_RewardImage.m_Index] + ":" + TimeManager.Instance.m_SecondsToBeat [m_RewardImage.m_Index] + " and get this permanent weapon";
			} 
			else 
			{
				m_RewardText.text = "Finish mission within " + TimeManager.Instance.m_MinutesToBeat [m_RewardImage.m_Index] + ":0" + TimeManager.Instance.m_SecondsToBeat [m_RewardImage.m_Index] + " and get this permanent weapon";
			}
		}

		if (m_LevelSelected.Unlock) 
		{
			m_PlayButton.SetActive (true);
			m_EasyButton.gameObject.SetActive (true);
			m_MediumButton.gameObject.SetActive (true);
			m_HardButton.gameObject.SetActive (true);

			// Highlight values 0, 1 and 2 map to easy, medium and hard; any other value leaves the
			// difficulty buttons as they were.
			switch(DynamicDifficultyManager.Instance.GetDifficultyHighlight())
			{
			    case 0:
			    {
					EasyMode ();
			    }
			    break;
            
			    case 1:
			    {
					MediumMode ();
			    }
			    break;
            
			    case 2:
			    {
					HardMode ();
			    }
			    break;
			}
		} 
		else 
		{
			m_PlayButton.SetActive (false);
			m_EasyButton.gameObject.SetActive (false);
			m_MediumButton.gameObject.SetActive (false);
			m_HardButton.gameObject.SetActive (false);
		}
	}

	public void CloseInformationPanel()
	{
		m_InformationPanel.SetActive (false);
		m_PlayButton.gameObject.SetActive (false);
		
        // Outside the LevelSelect scene, the completed-level object is shown again when the panel
        // closes.
        if(SceneManagement.Name != "LevelSelect")
        {
            m_CompletedLevel.SetActive(true);
        }

        for (int i = 0; i < levelSelectElements.Length; i++)
        {
            levelSelectElements[i].SetActive(true);
        }
		
	}

    //
	// RateUs Script
	//
	public void RateUsOverTake()
	{
        // Hides entries 2 through 7 of m_NormalLook, and RateUsEnded restores them, so that array
        // needs at least eight elements.
        for (int i = 2; i < 8; i++)
        {
            m_NormalLook[i].SetActive(false);
        }
	}

	public void RateUsEnded()
	{
        for (int i = 2; i < 8; i++)
        {
            m_NormalLook[i].SetActive(true);
        }
	}

	//
	// Level Unlock/Lock
	//
	public void LevelUnlock()
	{
		int index = -1;
		string levelUnlocked = string.Empty;
		string levelStars = string.Empty;
        // Null entries and buttons whose index is -1 are skipped.
        foreach(LevelSelectButton levelButton in this.levelButton)
        {
            if (!levelButton)
                continue;

            index = levelButton.Index;
            if (index == -1)
                continue;

            levelUnlocked = string.Format("levelUnlocked{0}", index);
            // Level 1 is always unlocked; other levels need a saved levelUnlocked value of 1. For
            // unlocked levels, the saved levelStars value sets how many stars show gold.
            if (PlayerPrefs.GetInt(levelUnlocked) == 1 || index == 1)
            {
                levelButton.SetUnlockMode();
                levelStars = string.Format("levelStars{0}", index);
                levelButton.ActiveStars(PlayerPrefs.GetInt(levelStars), m_GoldStar, m_GreyStar);      
            }
            else
            {
                levelButton.SetLockMode();
            }
        }
	}


    /// <summary>
    /// Each mode method looks up the difficulty manager if OnEnable found none. It then reports its
    /// level (0 easy, 1 medium, 2 hard) and marks only its own button as selected.
    /// </summary>
    public void EasyMode()
    {
        if (!dificultyManager)
        {
             dificultyManager = Locator.Get<DynamicDifficultyManager>();
        }

        dificultyManager.DifficultySelected(0);

        difficultyButtons.medium.SetUnselected();
        difficultyButtons.hard.SetUnselected();
        difficultyButtons.easy.SetSelected();

    }
    public void MediumMode()
    {
        if (!dificultyManager)
        {
            dificultyManager = Locator.Get<DynamicDifficultyManager>();
        }

        dificultyManager.DifficultySelected(1);

        difficultyButtons.easy.SetUnselected();
        difficultyButtons.hard.SetUnselected();
        difficultyButtons.medium.SetSelected();
    }

    public void HardMode()
    {
        if (!dificultyManager)
        {
            dificultyManager = Locator.Get<DynamicDifficultyManager>();
        }

        dificultyManager.DifficultySelected(2);

        difficultyButtons.easy.SetUnselected();
        difficultyButtons.medium.SetUnselected();
        difficultyButtons.hard.SetSelected();

    }

    /// <summary>
    /// Groups the three difficulty buttons so they can be assigned in the Inspector as one
    /// serialized field.
    /// </summary>
    [System.Serializable]
    public struct DifficultyButtons
    {
        public UIDifficultyButton easy;
        public UIDifficultyButton medium;
        public UIDifficultyButton hard;
    }

}
