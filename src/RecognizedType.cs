/// <summary>
/// The kinds GameObjectIdentifier tells apart, in the order of its table (values 0 to 13). The
/// version names (C10, C16, C16_3) name the same kinds with the same values.
/// </summary>
public enum RecognizedType
{
    Unrecognized = 0,
    MainCharacter = 1,
    Enemy = 2,
    WeaponUzi = 3,
    AmmoUzi = 4,
    HealthLittle = 5,
    AmmoUziInBox = 6,
    ExplosiveBarrel = 7,
    ExplosiveBarrelFalling = 8,
    ZombieProSpawned = 9,
    ZombieProSpawnedAlt = 10,
    Barry = 11,
    FPS0 = 12,
    WeaponPickupZBarrel = 13,

    C10Enemy = MainCharacter,
    C16Enemy = Enemy,
    C10SpiderBot = Barry,
    C16SpiderBot = ZombieProSpawned,
    C16_3SpiderBot = ZombieProSpawnedAlt,
    C10ExplosiveBarrel = ExplosiveBarrel,
    C16ExplosiveBarrelType2 = ExplosiveBarrelFalling
}
