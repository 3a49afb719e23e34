using UnityEngine;

/// <summary>
/// The save me screen's button. DontSave ends the screen: time runs again and the level starts again.
/// </summary>
public class SaveLifeScript : MonoBehaviour
{
    private UIManager UI;

    public void DontSave()
    {
        if (!UI)
        {
            UI = Locator.Get<UIManager>();
        }

        UI.saveMe.gameObject.SetActive(false);
        Time.timeScale = 1f;
        UI.Loader.LoadAsync(SceneManagement.Name);
    }
}
