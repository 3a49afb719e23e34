/*
 * Keeps which of four power-ups the player holds and runs a once-per-day offer that draws one of
 * them at random. The holdings are stored in PlayerPrefs as counters, which this code sets to 1
 * when a power-up is granted and to 0 on Reset. OfferStartPowerUp draws GUI.Button, so it has to
 * be called from OnGUI each frame until it returns true. On those calls it loads the counters,
 * draws one offer through ChoosePowerUp, shows the watch and decline buttons, then waits ten
 * seconds before granting the drawn power-up, recording the day and saving. Static flags carry
 * that progress between frames, and no offer appears until WaitedForPlay has been called.
 */
using UnityEngine;
using System;

public static class PowerUp
{

    #region public variables
    /// <summary>
    /// Each counter is 1 while that power-up is held; the checks below test each one for != 1 and
    /// the four together for a sum of 4.
    /// </summary>
    public static int bullet;
    public static int bulletRIP;
    public static int armor;
    public static int speed;
    /// <summary>
    /// Set once the watch button was pressed or the draw gave none; from then on OfferStartPowerUp
    /// skips the buttons and runs the ten-second wait, which clears it.
    /// </summary>
    public static bool buttonPressed;
    #endregion


    #region public functions
    /// <summary>
    /// Overwrites the counters with the stored values; a key that was never saved reads as 0, so a
    /// fresh install holds nothing.
    /// </summary>
    public static void Load()
    {
        bullet = PlayerPrefs.GetInt("bulletBonus");
        bulletRIP = PlayerPrefs.GetInt("bulletRIPBonus");
        armor = PlayerPrefs.GetInt("armorBonus");
        speed = PlayerPrefs.GetInt("speedBonus");
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Writes the four counters under the same keys Load reads, then flushes PlayerPrefs.
    /// </summary>
    public static void Save()
    {
        PlayerPrefs.SetInt("bulletBonus", bullet);
        PlayerPrefs.SetInt("bulletRIPBonus", bulletRIP);
        PlayerPrefs.SetInt("armorBonus", armor);
        PlayerPrefs.SetInt("speedBonus", speed);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Weighted draw among the power-ups not yet held, using the Probability weights. With
    /// noneIsOption, a share for none is added in proportion to how much of the total weight is
    /// still available. Example: with only armor left the range is 20.01, plus 20.01 / 70.001 * 30
    /// ≈ 8.58 for none, so armor wins about 70% of draws.
    /// </summary>
    public static Type ChoosePowerUp(bool noneIsOption)
    {
        // Nothing is drawn when the counters sum to 4 or when both day keys equal today.
        // OfferStartPowerUp has already required LastPowerUpDay to differ from today, so on that
        // path only the sum can trigger this.
        if (bullet + bulletRIP + armor + speed == 4 || (PlayerPrefs.GetInt("LastPowerUpDay") == DateTime.Now.DayOfYear && PlayerPrefs.GetInt("LastChanceDay") == DateTime.Now.DayOfYear))
            return Type.none;

        // start with a tiny number so the range is never empty
        float range = 0.01f;

        // add the available power-ups together to make a range between 0 and x of the total probabilities
        if (bullet != 1)
            range += Probability.bullet;
        if (bulletRIP != 1)
            range += Probability.bulletRIP;
        if (armor != 1)
            range += Probability.armor;
        if (speed != 1)
            range += Probability.speed;


        // With all four available this adds 70.01 / 70.001 * 30 ≈ 30, so none takes about 30 of a
        // range of about 100.
        if (noneIsOption)
            range += range / (Probability.bullet + Probability.bulletRIP + Probability.armor + Probability.speed + 0.001f) * Probability.none;

        // create a random number and see which power-up it lands on
        float randomNumber = UnityEngine.Random.Range(0f, range);
        // Walks the available power-ups in the same order the range was built, so each one owns a
        // slice as wide as its weight; a number past all those slices falls into the none share or
        // the 0.01 slack.
        float cumulative = 0f;

        if (bullet != 1)
        {
            cumulative += Probability.bullet;
            if (randomNumber < cumulative)
                return Type.bullet;
        }
        if (bulletRIP != 1)
        {
            cumulative += Probability.bulletRIP;
            if (randomNumber < cumulative)
                return Type.bulletRIP;
        }
        if (armor != 1)
        {
            cumulative += Probability.armor;
            if (randomNumber < cumulative)
                return Type.armor;
        }
        if (speed != 1)
        {
            cumulative += Probability.speed;
            if (randomNumber < cumulative)
                return Type.speed;
        }

        // the power-up was the extra chance
        return Type.none;
    }

    /// <summary>
    /// Returns false while the offer is on screen or waiting, and true when the caller can move on:
    /// nothing to offer, already offered today, declined or granted. Load runs on every call and
    /// replaces any counter changes that were not saved.
    /// </summary>
    public static bool OfferStartPowerUp()
    {
        Load();
        if (bullet + armor + speed + bulletRIP < 4 && PlayerPrefs.GetInt("NoStartPowerUp") != 1)
        {
            // If an offer was already handled today, or WaitedForPlay has not been called, this
            // falls through and returns true at once.
            if (PlayerPrefs.GetInt("LastPowerUpDay") != DateTime.Now.DayOfYear && m_WaitedForPlay)
            {
                // powerUpChosen keeps later frames from drawing again until the wait completes.
                if (powerUpChosen == false)
                {
                    powerUpOffered = ChoosePowerUp(false);
                    powerUpChosen = true;
                }
                // A none draw skips the buttons but still runs the wait, which records the day at
                // its end.
                if (powerUpOffered == Type.none)
                    buttonPressed = true;
                else if (!buttonPressed)
                {
                    if (GUI.Button(new Rect(Screen.width * 0.14f + Screen.height * 0.45f, Screen.height * 0.55f,
                                           Screen.width * 0.72f - Screen.height * 0.45f, (Screen.width * 0.72f - Screen.height * 0.45f) / 4), "JUST TO COMPILE"))
                    {
                        LaunchController launchController = Locator.Get<LaunchController>();
                        AnalyticsManager.Instance.IncrementPowerUpWatches();
                        AnalyticsManager.Instance.SendOffPowerUpVideos();
                        // Set before the ad so that the next frames go to the wait instead of
                        // drawing the buttons again. The ad is skipped when no LaunchController is
                        // found or NoAds is set.
                        buttonPressed = true;
                        //This is where we show Video Powerup Ad
                        if (launchController && !launchController.NoAds)
                            AdCentral.ShowAd("Ad1Launch");
                        return false;
                    }
                    else if (GUI.Button(new Rect(Screen.width * 0.4f + Screen.height * 0.225f, Screen.height * 0.775f,
                                                Screen.width * 0.2f, Screen.height * 0.1f), "No Thanks"))
                    {
                        // Declining records the day, so no offer comes back until the day of year
                        // changes, and grants nothing.
                        PlayerPrefs.SetInt("LastPowerUpDay", DateTime.Now.DayOfYear);
                        return true;
                    }
                    return false;
                }

                // A value of 0 means the wait has not started; the first frame past the buttons
                // records the start time.
                if (congratsStartTime == 0f)
                    congratsStartTime = Time.timeSinceLevelLoad;

                // After ten seconds of level time the state is cleared for the next offer, the
                // drawn power-up's counter is set to 1, and the day and counters are saved.
                if (Time.timeSinceLevelLoad > congratsStartTime + 10f)
                {
                    powerUpChosen = false;
                    buttonPressed = false;
                    congratsStartTime = 0f;
                    if (powerUpOffered == Type.bullet)
                        bullet = 1;
                    if (powerUpOffered == Type.bulletRIP)
                        bulletRIP = 1;
                    if (powerUpOffered == Type.armor)
                        armor = 1;
                    if (powerUpOffered == Type.speed)
                        speed = 1;
                    PlayerPrefs.SetInt("LastPowerUpDay", DateTime.Now.DayOfYear);
                    Save();
                    return true;
                }

                return false;
            }
        }
        return true;
    }


    public static void Reset()
    {
        bullet = 0;
        bulletRIP = 0;
        armor = 0;
        speed = 0;
        Save();
    }


    /// <summary>
    /// Sets the flag that GetNoPowerUp returns: true when the counters sum to less than 1. It uses
    /// the counters as they stand and does not call Load.
    /// </summary>
    public static void NoPowerUp()
    {
        if (bullet + bulletRIP + armor + speed >= 1)
        {
            Debug.Log("FALSE POWER UPS");
            m_NoPowerUp = false;
        }
        else
        {
            Debug.Log("TRUE POWER UPS");
            m_NoPowerUp = true;
        }
    }

    public static void WaitedForPlay()
    {
        m_WaitedForPlay = true;
    }

    public static bool GetNoPowerUp()
    {
        return m_NoPowerUp;
    }

    public static void PlayerDied()
    {
        m_PlayerDied = true;
    }
    #endregion


    #region public enums
    public enum Type { bullet, bulletRIP, armor, speed, none }
    #endregion


    #region Probability class
    /// <summary>
    /// The weights sum to 100, so when every power-up is available and none is allowed, each value
    /// reads roughly as a percentage.
    /// </summary>
    public static class Probability
    {
        public static float bullet = 20;
        public static float bulletRIP = 10;
        public static float armor = 20;
        public static float speed = 20;
        public static float none = 30;
    }
    #endregion


    #region Private variables
    public static float speedIncreasePercentage = 0.25f;
    private static bool powerUpChosen = false;
    private static float congratsStartTime = 0f;
    private static bool m_PlayerDied = false;
    private static bool m_NoPowerUp = false;
    private static bool m_WaitedForPlay = false;
    #endregion


    #region public variables
    /// <summary>
    /// Result of the latest draw in OfferStartPowerUp, kept across frames until the wait grants it.
    /// </summary>
    public static Type powerUpOffered;
    #endregion
}
