/*
 * Mirrors eight of an NPCAttack's fields: range, fire rate, burst and random shots, force, damage,
 * clip size and flash time. ReadFrom and ApplyTo copy the same eight fields, so applying the
 * values to another NPCAttack reproduces them exactly.
 */
using UnityEngine;

/// <summary>
/// The C10 enemy's attack, which the converter turns into the C16 EnemyWeapon's properties.
/// </summary>
public class NPCAttackProxy : ComponentProxy
{
    public float range;
    public float fireRate;
    public int burstShots;
    public float force;
    public float damage;
    public int bulletsPerClip;
    public float flashTime;
    public int randomShots;

    public override void ReadFrom(Component component)
    {
	var a = (NPCAttack)component;
	range = a.range;
	fireRate = a.fireRate;
	burstShots = a.burstShots;
	force = a.force;
	damage = a.damage;
	bulletsPerClip = a.bulletsPerClip;
	flashTime = a.flashTime;
	randomShots = a.randomShots;
    }

    public override void ApplyTo(Component component)
    {
	var a = (NPCAttack)component;
	a.range = range;
	a.fireRate = fireRate;
	a.burstShots = burstShots;
	a.force = force;
	a.damage = damage;
	a.bulletsPerClip = bulletsPerClip;
	a.flashTime = flashTime;
	a.randomShots = randomShots;
    }
}
