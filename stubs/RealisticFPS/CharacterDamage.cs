// Stands in for the Realistic FPS Prefab's CharacterDamage: the hit points the exporter reads.
using UnityEngine;

public class CharacterDamage : MonoBehaviour
{
    public float hitPoints;
}
