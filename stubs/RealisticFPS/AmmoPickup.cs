// Stands in for the Realistic FPS Prefab's AmmoPickup: the fields the exporter's AmmoPickupProxy reads.
using UnityEngine;

public class AmmoPickup : MonoBehaviour
{
    public int ammoToAdd;
    public int weaponNumber;
}
