using UnityEngine;

/// <summary>
/// An other game the pause screen offers: its name, image and store link.
/// </summary>
[System.Serializable]
public class OtherGamesButtonObj
{
    public string GameName;
    public Sprite GameImage;
    public string GameLink;
}
