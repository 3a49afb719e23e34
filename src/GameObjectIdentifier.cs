/*
 * Classifies an object by the exact list of component type names it carries. The first
 * construction fills a static table that maps RecognizedType values to expected component lists.
 * Identify compares a name list against each entry in enum declaration order and returns the first
 * match, or Unrecognized. GameObjects and proxies are first reduced to names through their
 * GetComponentNames.
 */
using UnityEngine;
using System.Linq;

public class GameObjectIdentifier
{
    /// <summary>
    /// Indexed by the integer value of RecognizedType and sized by the number of enum values, so
    /// the cast in Identify relies on the values running from zero without gaps.
    /// </summary>
    private static string[][] RecognizedTypes;

    public GameObjectIdentifier()
    {
	// Static and shared by all instances; only the first constructor call builds it, and later
	// instances reuse it.
	if (null == RecognizedTypes)
	{
	    RecognizedTypes = new string[System.Enum.GetValues(typeof(RecognizedType)).Length][];
	    RecognizedTypes[(int)RecognizedType.Unrecognized] = new string[] { };
	    RecognizedTypes[(int)RecognizedType.MainCharacter] = new[] {"Transform", "CharacterController", "AI", "CharacterDamage", "NPCAttack", "AudioSource"};
	    RecognizedTypes[(int)RecognizedType.Enemy] = new[] {"Transform", "NavMeshAgent", "BoxCollider", "Enemy", "EnemyStateMachine", "EnemyWeapon", "Stats", "AudioSource", "Rigidbody"};
	    RecognizedTypes[(int)RecognizedType.WeaponUzi] = new[] {"Transform", "BoxCollider", "WeaponPickup", "Rigidbody"};
	    RecognizedTypes[(int)RecognizedType.AmmoUzi] = new[] {"Transform", "BoxCollider", "AmmoPickup", "Rigidbody", "MeshFilter", "MeshRenderer"};
	    RecognizedTypes[(int)RecognizedType.HealthLittle] = new[] {"Transform", "MeshFilter", "MeshRenderer", "HealthPickup", "Rigidbody", "BoxCollider"};
	    // Differs from AmmoUzi only by lacking MeshFilter and MeshRenderer, which is enough to
	    // tell them apart because matching needs the whole list.
	    RecognizedTypes[(int)RecognizedType.AmmoUziInBox] = new[] {"Transform", "BoxCollider", "AmmoPickup", "Rigidbody"};
	    RecognizedTypes[(int)RecognizedType.ExplosiveBarrel] = new[] {"Transform", "MeshFilter", "MeshRenderer", "MeshCollider", "Rigidbody", "AudioSource", "ExplosiveObject"};
	    RecognizedTypes[(int)RecognizedType.ExplosiveBarrelFalling] = new[] {"Transform", "MeshFilter", "MeshRenderer", "MeshCollider", "Rigidbody", "AudioSource", "ExplosiveObject", "Stats"};
	    RecognizedTypes[(int)RecognizedType.ZombieProSpawned] = new[] {"Transform", "NavMeshAgent", "BoxCollider", "ExplosiveObject", "Enemy", "EnemyStateMachine", "Stats", "AudioSource", "Rigidbody"};
	    // Same list as ZombieProSpawned without Rigidbody.
	    RecognizedTypes[(int)RecognizedType.ZombieProSpawnedAlt] = new[] {"Transform", "NavMeshAgent", "BoxCollider", "ExplosiveObject", "Enemy", "EnemyStateMachine", "Stats", "AudioSource"};
	    RecognizedTypes[(int)RecognizedType.Barry] = new[] {"Transform", "AudioSource", "ExplosiveObject", "CharacterController", "AI"};
	    RecognizedTypes[(int)RecognizedType.FPS0] = new[] {"Transform", "RemoveBody"};
	    RecognizedTypes[(int)RecognizedType.FPS0] = new[] {"Transform", "RemoveBody"};
	    RecognizedTypes[(int)RecognizedType.WeaponPickupZBarrel] = new[] {"Transform", "BoxCollider", "WeaponPickup", "Rigidbody"};
	}
    }

    public RecognizedType Identify(string[] componentNames)
    {
	foreach (var v in System.Enum.GetValues(typeof(RecognizedType)))
	{
	    var type = (RecognizedType)v;
	    // SequenceEqual demands the same names in the same order and count, so a reordered or
	    // extra component gives no match. An empty list matches the empty Unrecognized entry.
	    if (RecognizedTypes[(int)type].SequenceEqual(componentNames))
	    {
		return type;
	    }
	}
	return RecognizedType.Unrecognized;
    }

    public RecognizedType Identify(GameObject go)
    {
	return this.Identify(go.GetComponentNames());
    }

    public RecognizedType Identify(GameObjectProxy gop)
    {
	return this.Identify(gop.GetComponentNames());
    }
}
