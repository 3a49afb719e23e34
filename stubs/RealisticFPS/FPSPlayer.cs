// Stands in for the Realistic FPS Prefab's FPSPlayer: the countdown and the weapon components the game
// reads; Awake provides it to the Locator (what the project adds to it) so the scoring and the tutorial find it.
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
    public int CountingDownMinutes;
    public int CountingDownSeconds;
    public PlayerWeapons PlayerWeaponsComponent;
    public WeaponBehavior WeaponBehaviorComponent;

    void Awake()
    {
        // Each level has its own player, so the newest one replaces the last.
        Locator.Provide(this, true);
    }
}
