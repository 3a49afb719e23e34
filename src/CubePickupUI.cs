/*
 * Declares a MonoBehaviour with no fields or methods, so it keeps no state and does nothing.
 */
using UnityEngine;

public class CubePickupUI : MonoBehaviour
{
}
