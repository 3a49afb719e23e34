/*
 * Runs a daily power-up offer panel. On enable it finds its managers, loads the saved power-up
 * state, and titles the panel "last chance" if an offer was already declined today. Otherwise it
 * takes the title from a Leanplum variable. It shows the earn controls according to connectivity
 * and displays the power-up chosen by PowerUp, or hides itself when none is available. Earning the
 * power-up may show an ad, records an experiment goal, grants and saves the power-up, marks today
 * as used, and closes after ten seconds. Closing while on level index 0 starts loading Level1.
 */
using UnityEngine;
using UnityEngine.UI;
using LeanplumSDK;
using System.Collections;

public class PowerUpManager : MonoBehaviour
{
    private LaunchController launchController;
    private UIManager UI;
    /// <summary>
    /// Kept so OnDisable can unsubscribe the same delegate instance that OnEnable added.
    /// </summary>
    private VariablesChangedHandler titleChanged;

    [SerializeField]
	private PowerUp.Type powerupType;

	[SerializeField] 
	private Text title;

	[SerializeField]
	private Image image;

	[SerializeField]
	private Sprite spriteSprint;
    
	[SerializeField]
	private Sprite spriteSpecialBullet;
    
	[SerializeField]
	private Sprite spriteDoubleDamage;

    [SerializeField]
    private Sprite spriteBodyArmor;
         
	[SerializeField]
	private GameObject panelCongratulations;

    [SerializeField]
    private GameObject closeButton;

    [SerializeField]
    private PanelEarn panelEarn;

    [System.Serializable]
    private struct PanelEarn
    {
        [SerializeField]
        private GameObject main;

        /// <summary>
        /// View button if internet available.
        /// </summary>
        [SerializeField]
        private GameObject buttonGameObject;

        /// <summary>
        /// Shown if internet available.
        /// </summary>
        [SerializeField]
        private GameObject noThanksGameObject;

        /// <summary>
        /// Shown if no internet.
        /// </summary>
        [SerializeField]
        private GameObject noInternetGameObject;

        /// <summary>
        /// With value false only the main object is hidden. With true, the earn and decline buttons
        /// show when online and the no-internet message when offline; the close button is forced on
        /// only in the offline case.
        /// </summary>
        public void SetActive(bool value, bool internet, GameObject closeButton)
        {
            main.SetActive(value);

            if (!value) { return; }

            buttonGameObject.SetActive(internet);
            noThanksGameObject.SetActive(internet);
            noInternetGameObject.SetActive(!internet);

            if(!internet && closeButton)
                closeButton.SetActive(true);
        }

        public void SetActive(bool value)
        {
            main.SetActive(value);
        }
    }

    void OnEnable()
    {
        if (!UI)
        {
            UI = Locator.Get<UIManager>();
        }

        if (!launchController)
        {
            launchController = Locator.Get<LaunchController>();
        }

        PowerUp.Load();

        // Days are compared as day-of-year numbers. A missing key reads as 0, which never equals a
        // DayOfYear of 1 to 366, so the first opening gets the normal title.
        int day = PlayerPrefs.GetInt("LastPowerUpDay");
        System.DateTime now = System.DateTime.Now;

        if(day == now.DayOfYear)
        {
            title.text = "last chance";
        }
        else
        {
            // The default text applies until Leanplum raises VariablesChanged, and then the
            // handler copies the variable into the title.
            var _TitleText = Var.Define("PowerUpMessage", "daily reward");

            titleChanged = delegate
            {
                title.text = _TitleText.Value;
            };
            Leanplum.VariablesChanged += titleChanged;
        }

        panelEarn.SetActive(true, InternetPing.Instance.m_InternetAvailable, closeButton);

        panelCongratulations.SetActive(false);

        switch (PowerUp.ChoosePowerUp(false))
        {
            case PowerUp.Type.armor:
                image.sprite = spriteBodyArmor;
                powerupType = PowerUp.Type.armor;
                break;
            case PowerUp.Type.bullet:
                image.sprite = spriteSpecialBullet;
                powerupType = PowerUp.Type.bullet;
                break;
            case PowerUp.Type.bulletRIP:
                image.sprite = spriteDoubleDamage;
                powerupType = PowerUp.Type.bulletRIP;
                break;
            case PowerUp.Type.speed:
                image.sprite = spriteSprint;
                powerupType = PowerUp.Type.speed;
                break;
            // Deactivating here runs OnDisable straight away, so the level load can start without
            // the panel ever being seen.
            case PowerUp.Type.none:
                powerupType = PowerUp.Type.none;
                gameObject.SetActive(false);
                break;
        }
    }

    void OnDisable()
    {
        Leanplum.VariablesChanged -= titleChanged;
        // Loads Level1 only from level index 0, and only if the loader is not already active, so
        // it does not start a second load after CloseCongratulationPanel.
        if(SceneManagement.LevelIndex == 0 && UI && !UI.Loader.gameObject.activeSelf)
            UI.Loader.LoadAsync("Level1");
    }

    /// <summary>
    /// The first decline on a given day stores LastPowerUpDay, so the next opening shows "last
    /// chance". A second decline that day stores LastChanceDay, and any later declines write
    /// nothing.
    /// </summary>
    public void NoThanks()
    {
        if (PlayerPrefs.GetInt("LastPowerUpDay") != System.DateTime.Now.DayOfYear)
        {
            PlayerPrefs.SetInt("LastPowerUpDay", System.DateTime.Now.DayOfYear);
        }
        else if (PlayerPrefs.GetInt("LastChanceDay") != System.DateTime.Now.DayOfYear)
        {
            PlayerPrefs.SetInt("LastChanceDay", System.DateTime.Now.DayOfYear);
        }

        gameObject.SetActive(false);
    }

    public void EarnPowerUp()
    {
        if (launchController && !launchController.NoAds)
        {
            AdCentral.ShowAd("Ad1Launch");
        }

        // The experiment may be absent, in which case no goal is recorded.
        UnitySplitForce.SFVariation variation = UnitySplitForce.SFManager.Instance.getExperiment("PowerUpText");

        if (variation != null)
        {
            variation.trackGoal("Presses");
            variation.endVariation();
        }

        // A none type grants nothing and saves nothing.
        switch (powerupType)
        {
            case PowerUp.Type.armor:
                PowerUp.armor = 1;
                PowerUp.Save();
                break;
            case PowerUp.Type.bullet:
                PowerUp.bullet = 1;
                PowerUp.Save();
                break;
            case PowerUp.Type.bulletRIP:
                PowerUp.bulletRIP = 1;
                PowerUp.Save();
                break;
            case PowerUp.Type.speed:
                PowerUp.speed = 1;
                PowerUp.Save();
                break;
        }

        // Both days are written, so after earning, the same day counts as both offered and
        // last-chanced.
        PlayerPrefs.SetInt("LastPowerUpDay", System.DateTime.Now.DayOfYear);
        PlayerPrefs.SetInt("LastChanceDay", System.DateTime.Now.DayOfYear);

        panelEarn.SetActive(false);
        panelCongratulations.SetActive(true);

        closeButton.SetActive(true);

        // Unity stops this coroutine if the panel is deactivated first, for example through the
        // close button.
        StartCoroutine(CloseCongratulationPanel());
    }

    private IEnumerator CloseCongratulationPanel()
    {
        yield return new WaitForSeconds(10f);

        if (SceneManagement.LevelIndex == 0 && UI)
        {
            UI.Loader.LoadAsync("Level1");
        }

        gameObject.SetActive(false);
    }
}
