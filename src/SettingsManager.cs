/*
 * Drives a settings panel. Enabling it clears the rate-us flag and hides the camera touch area.
 * Disabling it in the menu scene resets a zero time scale to 1, unless rate-us was pressed, and
 * shows the touch area again. The nested ToggleButton swaps two images between on and off sprites,
 * and ToggleFPS flips it and copies its state onto the FPSDisplay of the LaunchController taken
 * from Locator.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsManager : MonoBehaviour
{
    [System.Serializable]
    public struct ToggleButton
    {
        [SerializeField] private bool on;
        [SerializeField] private Image left;
        [SerializeField] private Image right;
        [SerializeField] private Sprite onSprite;
        [SerializeField] private Sprite offSprite;
        public bool On { get { return on; } }

        public void Initialize()
        {
            TurnOn(false);
        }

        public void Press()
        {
            TurnOn(!on);
        }

        /// <summary>
        /// While on, left shows onSprite and right shows offSprite, and the pair swaps when off, so
        /// one side always carries onSprite.
        /// </summary>
        public void TurnOn(bool value)
        {
            on = value;
            left.sprite = on ? onSprite : offSprite;
            right.sprite = on ? offSprite : onSprite;
        }
    }

    public bool m_RateUsClicked;

    public GameObject m_CameraMoveTouch;

    public GameObject MyPauseCanvas;

    public Text m_SettingsText;

    public Text m_FpsText;

    [SerializeField] private ToggleButton toggleButton;

    private void Start()
    {
        toggleButton.Initialize();
    }

    private void OnEnable()
    {
        m_RateUsClicked = false;

        m_CameraMoveTouch.SetActive(false);
    }

    private void OnDisable()
    {
        // Continues only when the current scene index equals the menu index; in other scenes the
        // time scale and touch area are left as they are.
        if (SceneManagement.MenuIndex != SceneManagement.Index) { return; }

        if (Time.timeScale == 0 && !m_RateUsClicked)
        {
            Time.timeScale = 1;
        }

        m_CameraMoveTouch.SetActive(true);
    }

    public void RateUsClicked()
    {
        m_RateUsClicked = true;
    }

    public void CloseButtonClicked()
    {
        if (SceneManagement.MenuIndex != SceneManagement.Index)
        {
            MyPauseCanvas.SetActive(true);
        }

        gameObject.SetActive(false);
    }

    public void ToggleFPS()
    {
        var launchController = Locator.Get<LaunchController>();
        if (!launchController) { return; }

        var fpsRenderer = launchController.GetComponent<FPSDisplay>();
        if (!fpsRenderer) { return; }

        // The toggle flips only after both lookups succeed, so a missing LaunchController or
        // FPSDisplay leaves the button image unchanged.
        toggleButton.Press();
        fpsRenderer.enabled = toggleButton.On;
    }
}
