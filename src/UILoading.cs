using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// User defined class that is able to asynchronously load a given scene upon request.
/// </summary>
public class UILoading : MonoBehaviour
{
    [SerializeField] private Text loadingLabel;
    [SerializeField] private Slider loadingBar;
    [SerializeField] private GameObject[] element;

    private int elementIndex;
    private UIManager managerUI;
    private Coroutine loadingCoroutine;
    private AsyncOperation asyncOperation;

    private void Awake()
    {
        Locator.Provide<UILoading>(this);
    }

    private void Start()
    {
        managerUI = Locator.Get<UIManager>();
        if (!managerUI) { return; }

        managerUI.m_TipSlider = loadingBar;
        managerUI.m_LoadingText = loadingLabel;
    }

    private void OnEnable()
    {
        if (element == null || element.Length == 0) { return; }

        elementIndex = UnityEngine.Random.Range(0, element.Length);
        element[elementIndex].SetActive(true);
    }

    private void OnDisable()
    {
        if (element == null || element.Length == 0) { return; }

        element[elementIndex].SetActive(false);
    }

    /// <summary>
    /// Request to load a scene asynchronously
    /// <para>This method requires a string that contains the name of the scene to load</para>
    /// </summary>
    public void LoadAsync(string sceneName)
    {
        gameObject.SetActive(true);

        asyncOperation = SceneManagement.LoadAsync(sceneName);
        if (loadingCoroutine != null)
        {
            StopCoroutine(loadingCoroutine);
        }

        loadingBar.value = 0.0f;
        loadingCoroutine = StartCoroutine(IE_LoadAsync());
    }

    /// <summary>
    /// Private IEnumator that is responsible for loading the scene into background until we manually trigger it from our class
    /// </summary>
    private IEnumerator IE_LoadAsync()
    {
        var loadingProgress = 0.0f;
        var time = 0.0f;

        while (loadingBar.value < 100.0f && gameObject.activeSelf)
        {
            time += Time.deltaTime / 0.5f;
            loadingProgress = asyncOperation.progress * 100;
            SetLoadingBar(0.0f, loadingProgress, time);
            loadingLabel.text = string.Format("Loading {0}%", Mathf.RoundToInt(loadingProgress));
            yield return null;
        }

        gameObject.SetActive(false);
    }

    private void SetLoadingBar(float from, float to, float time)
    {
        loadingBar.value = Mathf.Lerp(from, to, time);
    }
}
