/*
 * Copies an EnemyWeapon's whole properties struct out and back in one assignment; every member is
 * a value type, so the proxy shares nothing with either component.
 */
using UnityEngine;

public class EnemyWeaponProxy : ComponentProxy
{
    public EnemyWeapon.WeaponProperties properties;

    public override void ReadFrom(Component component)
    {
	properties = ((EnemyWeapon)component).properties;
    }

    public override void ApplyTo(Component component)
    {
	((EnemyWeapon)component).properties = properties;
    }
}
