using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UISaveMe : MonoBehaviour
{
    // the time before UI auto closes and skips the ability to save.
    private int closeSeconds;

    // number of times death save me UI is portrayed.
    private int deaths;

    // reference to UI manager
    private UIManager UI;

    // reference to objects in scene
    private TouchController touchController;

    // save button references
    [SerializeField] private GameObject saveButtonGameObject, noInternetGameObject;

    // countdown label reference
    [SerializeField] private Text selfDestructLabel;

    private void Start()
    {
        UI = Locator.Get<UIManager>();
    }

    private void OnEnable()
    {
        InternetAvailable();
        Open();
        Time.timeScale = 0f;
    }

    private void OnDisable()
    {
        if (touchController)
        {
            touchController.gameObject.SetActive(true);
        }
    }

    public void InternetAvailable()
    {
        var internetAvailable = InternetPing.Instance.m_InternetAvailable;

        if (internetAvailable)
        {
            saveButtonGameObject.SetActive(true);
            noInternetGameObject.SetActive(false);
        }
        else
        {
            saveButtonGameObject.SetActive(false);
            noInternetGameObject.SetActive(true);
        }
    }

    // show death save me
    public void Open()
    {
        touchController = FindObjectOfType<TouchController>();
        if (touchController)
        {
            touchController.gameObject.SetActive(false);
        }

        deaths = PlayerPrefs.GetInt("Deaths");
        deaths = deaths + 1;

        DynamicDifficultyManager.Instance.IncrementDeath();

        PlayerPrefs.SetInt("Deaths", deaths);
        PlayerPrefs.Save();

        StartCoroutine(Close());
    }

    // createa a delay until save me menu auto closes
    public IEnumerator Close()
    {
        closeSeconds = -1;

        int closeTime = 0;

        var launchController = Locator.Get<LaunchController>();
        if (launchController)
        {
            closeTime = launchController.autoWatchTime;
        }
        else
        {
            closeTime = 15;
        }

        while (closeSeconds < closeTime)
        {
            closeSeconds = closeSeconds + 1;

            selfDestructLabel.text = "This message will self-destruct in " + (closeTime - closeSeconds) + " Seconds";

            yield return new WaitForRealSeconds(1);
        }

        if (UI)
        {
            UI.m_SaveLifeButton.DontSave();
        }
    }
}
