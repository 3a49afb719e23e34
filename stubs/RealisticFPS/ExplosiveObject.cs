// Stands in for the Realistic FPS Prefab's ExplosiveObject: the component alone (the exporter only
// names it and moves it whole).
using UnityEngine;

public class ExplosiveObject : MonoBehaviour
{
}
