/*
 * Copies an AmmoPickup's ammo amount and weapon number out of one component and onto another,
 * unchanged.
 */
using UnityEngine;

public class AmmoPickupProxy : ComponentProxy
{
    public int ammoToAdd;
    public int weaponNumber;

    public override void ReadFrom(Component component)
    {
	var a = (AmmoPickup)component;
	ammoToAdd = a.ammoToAdd;
	weaponNumber = a.weaponNumber;
    }

    public override void ApplyTo(Component component)
    {
	var a = (AmmoPickup)component;
	a.ammoToAdd = ammoToAdd;
	a.weaponNumber = weaponNumber;
    }
}
