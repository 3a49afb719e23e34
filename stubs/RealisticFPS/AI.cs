// Stands in for the Realistic FPS Prefab's AI: the fields the exporter's AIProxy reads.
using UnityEngine;

public class AI : MonoBehaviour
{
    public Material skinMaterial;
    public float runSpeed;
    public float walkSpeed;
    public float rotationSpeed;
    public bool targetPlayer;
    public float dontComeCloserRange;
    public float shootRange;
    public float attackRange;
    public float listenRange;
    public bool Mine;
}
