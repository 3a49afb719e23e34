using UnityEngine.UI;

/// <summary>
/// A weapon slot of the pause screen.
/// </summary>
[System.Serializable]
public class WeaponSelectionObj
{
    public Image WeaponImg;
    public Text WeaponAmmo;
}
