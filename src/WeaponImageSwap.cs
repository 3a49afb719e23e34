using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows weapon m_Index's sprite, in colour when the weapon is unlocked and grey when not.
/// </summary>
public class WeaponImageSwap : MonoBehaviour
{
    public int    m_Index;
    public bool   m_WeaponUnlocked;
    public Sprite[] m_Colour;
    public Sprite[] m_Grey;

    public void SetWeapon()
    {
        if (m_WeaponUnlocked)
        {
            GetComponent<Image>().sprite = m_Colour[m_Index];
        }
        else
        {
            GetComponent<Image>().sprite = m_Grey[m_Index];
        }
    }
}
