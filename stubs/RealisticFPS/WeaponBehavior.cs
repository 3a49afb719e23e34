// Stands in for the Realistic FPS Prefab's WeaponBehavior: the weapon's state that the pause screen and
// the tutorial read.
using UnityEngine;

public class WeaponBehavior : MonoBehaviour
{
    public enum WeaponType
    {
        GUN,
        KNIFE
    }

    public bool haveWeapon;
    public Sprite mySprite;
    public int bulletsLeft;
    public int ammo;
    public int bulletsPerClip;
    public int weaponNumber;
    public WeaponType type;
}
