using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A difficulty button of the level select: full colour when selected, grey when not.
/// </summary>
public class UIDifficultyButton : MonoBehaviour
{
    public void SetSelected()
    {
        GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f);
    }

    public void SetUnselected()
    {
        GetComponent<Image>().color = new Color(0.6f, 0.6f, 0.6f);
    }
}
