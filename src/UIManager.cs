/*
 * Persistent UI hub. The first instance registers itself and its UIGamePlay with Locator, survives
 * scene loads and sets up the joystick axes, while a later copy destroys its own GameObject. On
 * each scene load it switches canvases by scene name: a numbered level, the level select or the
 * menu. It also stores movement and camera sensitivity in PlayerPrefs through two sliders, turns
 * health, ammo and stamina into bar fractions, and picks the next level button from the current
 * scene name.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Class serves as the main contact point for interaction with the UI class.
/// <para>We provide a bunch of references to this class for fast referncing and manipulation of UI elements. </para>
/// </summary>
public class UIManager : MonoBehaviour
{
    private static UIManager instance;
    private LaunchController launchController;

    // UI Canvasses references
    public GameObject m_GamePlayCanvas, m_MenuCanvas, m_LevelSelectCanvas, m_PowerUpCanvas, m_RateUsCanvas, m_LevelCompleteCanvas;
    public UISaveMe saveMe;
    public SaveLifeScript m_SaveLifeButton;
    public EarnAmmoScript m_EarnAmmoButton;

    // UI bars references
    public Slider m_HealthBar, m_AmmoBar, m_StaminaBar;

    // references to in-game buttons
    public GameObject m_GamePlayButtons;
    public UIMovementTouch m_CameraMovement;

    private bool m_ShowRateUs;

    // references to settings sliders
    public Slider m_MovementSlider, m_CameraSlider;

    // references to loading sliders
    public Slider m_TipSlider;
    public Text m_LoadingText;

    // references to level loading buttons
    public LevelSelectButton[] m_LevelsToLoad;

    // refrence to UI cube manager
    public CubePickupUI m_CubeUIManager;

    public UIGamePlay GamePlay
    {
        get { return gameplay; }
    }
    public UILoading Loader
    {
        get { return loader; }
    }
    public LevelSelectManager LevelSelect
    {
        get { return levelSelect; }
    }

    [SerializeField] private UIGamePlay gameplay;
    [SerializeField] private UILoading loader;
    [SerializeField] private LevelSelectManager levelSelect;

    private void Awake()
    {
        //check for singleton
        if (instance)
            DestroyImmediate(gameObject);

        else
        {
            //setup singleton
            Locator.Provide<UIGamePlay>(gameplay);
            Locator.Provide<UIManager>(this);

            instance = this;

            DontDestroyOnLoad(this);

            if (gameplay && gameplay.joystick)
            {
                gameplay.joystick.CreateVirtualAxes();
            }
        }

        // On the first run this seeds both sensitivities with 10 and stores the marker, so later
        // launches skip the block. InitSensitivity then reads the stored values back into the
        // sliders.
        if (PlayerPrefs.GetInt("FirstTime") != 1)
        {
            PlayerPrefs.SetInt("FirstTime", 1);
            PlayerPrefs.SetInt("Movement", 10);
            PlayerPrefs.SetInt("Camera", 10);
            m_CameraSlider.value = 10;
            m_MovementSlider.value = 10;
        }

        InitSensitivity();
        // The listeners are added after the sliders are loaded, so loading does not write the
        // values back. From here on, every slider change is saved as an integer.
        m_CameraSlider.onValueChanged.AddListener(delegate { CameraChange(); });
        m_MovementSlider.onValueChanged.AddListener(delegate { MovementChange(); });
    }

    public void RestoreDefaults()
    {
        m_CameraSlider.value = 10;
        m_MovementSlider.value = 10;
    }

    void InitSensitivity()
    {
        m_MovementSlider.value = PlayerPrefs.GetInt("Movement");
        m_CameraSlider.value = PlayerPrefs.GetInt("Camera");
    }

    private void OnLevelWasLoaded(int level)
    {
        if (!launchController)
        {
            launchController = Locator.Get<LaunchController>();
        }

        // Matches scene names Level1 up to Level{levelCount}; with levelCount 3, only Level1,
        // Level2 and Level3 switch to the gameplay canvas. Nothing matches while launchController
        // is missing.
        for (int i = 0; launchController && i < launchController.levelCount; i++)
        {
            if (SceneManagement.Name == "Level" + (i + 1).ToString())
            {
                m_LevelSelectCanvas.SetActive(false);
                m_PowerUpCanvas.SetActive(false);

                m_GamePlayCanvas.SetActive(true);
                gameplay.joystick.enabled = true;

                // If the tap prompt is still showing, the crosshairs replace it.
                if (gameplay.tapIcon.gameObject.activeSelf)
                {
                    gameplay.tapLabel.gameObject.SetActive(false);
                    gameplay.tapIcon.gameObject.SetActive(false);
                    gameplay.crosshairs.gameObject.SetActive(true);
                }
            }
        }

        if (SceneManagement.Name == "LevelSelect")
        {
            m_MenuCanvas.SetActive(false);
            m_GamePlayCanvas.SetActive(false);

            m_LevelSelectCanvas.SetActive(true);
            m_PowerUpCanvas.SetActive(true);
            m_PowerUpCanvas.transform.GetChild(0).gameObject.SetActive(true);

            // The rate-us canvas appears only after RevealRateUsCanvas has set the flag, and
            // nothing here resets it.
            if (m_ShowRateUs)
            {
                m_RateUsCanvas.SetActive(true);
            }

        }

        if (SceneManagement.Name == "Menu")
        {
            m_MenuCanvas.SetActive(true);
            m_GamePlayCanvas.SetActive(false);
            m_PowerUpCanvas.SetActive(false);
            m_LevelSelectCanvas.SetActive(false);
        }
    }

    // when user changes value, set playerprefs to slider vaues
    void CameraChange()
    {
        PlayerPrefs.SetInt("Camera", (int)m_CameraSlider.value);
    }
    void MovementChange()
    {
        PlayerPrefs.SetInt("Movement", (int)m_MovementSlider.value);
    }

    // set current stamina UI display
    public void SetStamina(float current, float max)
    {
        // Bars take a fraction from 0 to 1, so 30 of 120 stamina gives 0.25.
        m_StaminaBar.value = current / max;
    }
    // set current ammo UI display
    public void SetAmmo(float current, float clipMax)
    {
        m_AmmoBar.value = current / clipMax;
    }
    // set current health UI display
    public void SetHealth(float current, float healthMax)
    {
        // Health above its maximum gives a full bar: 150 of 100 shows 1 instead of 1.5.
        if(current > healthMax)
        {
            m_HealthBar.value = 1;
        }
        else
        {
            m_HealthBar.value = current / healthMax;
        }
    }

    // return current movement speed
    public float GetMovementSensitivity()
    {
        // The slider value is divided by ten, so the default of 10 gives a multiplier of 1.0.
        return m_MovementSlider.value * 0.1f;
    }

    // return camera rotation speed
    public float GetCameraSensitivity()
    {
        return m_CameraSlider.value * 0.1f;
    }

    public LevelSelectButton GetNextLevelToLoad()
    {
        // Reads the sixth character of the scene name as a single digit, so Level3 gives 3 and
        // returns m_LevelsToLoad[3]. Level6 is special-cased to index 5 instead of 6.
        int currentLevel = int.Parse(SceneManagement.Name[5].ToString());
        if(currentLevel == 6)
        {
            return m_LevelsToLoad[5];
        }
        else
        {
            return m_LevelsToLoad[currentLevel];
        }   
    }

    public void RevealRateUsCanvas()
    {
        m_ShowRateUs = true;
    }
}
