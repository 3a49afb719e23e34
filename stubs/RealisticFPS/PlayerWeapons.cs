// Stands in for the Realistic FPS Prefab's PlayerWeapons: the weapon objects in order and the selected
// one; selecting activates that weapon's object alone and makes it the player's current weapon.
using UnityEngine;

public class PlayerWeapons : MonoBehaviour
{
    public GameObject[] weaponOrder;
    public int currentWeapon;

    public void StartWeaponSelect(int weapon)
    {
        for (int i = 0; i < weaponOrder.Length; i++)
        {
            weaponOrder[i].SetActive(i == weapon);
        }
        currentWeapon = weapon;

        FPSPlayer player = Locator.Get<FPSPlayer>();
        if (player && player.PlayerWeaponsComponent == this)
        {
            player.WeaponBehaviorComponent = weaponOrder[weapon].GetComponent<WeaponBehavior>();
        }
    }

    /// <summary>
    /// The player keeps only the first weapon (empty hands) and switches to it.
    /// </summary>
    public void DiscardAllWeapons()
    {
        for (int i = 1; i < weaponOrder.Length; i++)
        {
            weaponOrder[i].GetComponent<WeaponBehavior>().haveWeapon = false;
        }
        StartWeaponSelect(0);
    }
}
