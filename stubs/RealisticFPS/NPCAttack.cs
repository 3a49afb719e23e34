// Stands in for the Realistic FPS Prefab's NPCAttack: the fields the exporter's NPCAttackProxy reads.
using UnityEngine;

public class NPCAttack : MonoBehaviour
{
    public float range;
    public float fireRate;
    public int burstShots;
    public float force;
    public float damage;
    public int bulletsPerClip;
    public float flashTime;
    public int randomShots;
}
