using UnityEngine;

/// <summary>
/// Health of a C16 enemy or barrel.
/// </summary>
public class Stats : MonoBehaviour
{
    [SerializeField]
    private float maxHealth;
    [SerializeField]
    private float health;

    public float MaxHealth
    {
	get { return maxHealth; }
	set { maxHealth = value; }
    }

    public float Health
    {
	get { return health; }
	set { health = value; }
    }
}
