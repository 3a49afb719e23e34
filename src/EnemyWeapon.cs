/*
 * Stores an enemy weapon's settings in one public struct field, and each read-only property reads
 * its value from the struct's current contents. Assigning a new struct, as EnemyWeaponProxy does,
 * changes every value at once.
 */
using UnityEngine;

/// <summary>
/// The C16 enemy's weapon: its properties, read one by one.
/// </summary>
public class EnemyWeapon : MonoBehaviour
{
    [System.Serializable]
    public struct WeaponProperties
    {
	public float range;
	/// <summary>
	/// FloatRange is a struct, so copying WeaponProperties also copies the inaccuracy bounds.
	/// </summary>
	public FloatRange inaccuracy;
	public float fireRate;
	public int burstShots;
	public float force;
	public float damage;
	public int maxBullets;
	public float flashTime;
	public int randomShots;
    }

    /// <summary>
    /// This is a field, so its members can be set in place: properties.range = 5 shows at once
    /// through range.
    /// </summary>
    public WeaponProperties properties;

    public float range { get { return properties.range; } }
    public FloatRange inaccuracy { get { return properties.inaccuracy; } }
    public float fireRate { get { return properties.fireRate; } }
    public int burstShots { get { return properties.burstShots; } }
    public float force { get { return properties.force; } }
    public float damage { get { return properties.damage; } }
    public int maxBullets { get { return properties.maxBullets; } }
    public float flashTime { get { return properties.flashTime; } }
    public int randomShots { get { return properties.randomShots; } }
}
