using UnityEngine;

//This class converts a C10 enemy into a C16 enemy.
public static class C10toC16Enemy
{
	//Fields that need to be kept the same:
	//All transform related fields (position, rotation, scale)
	//Walk, Run speeds
	//Dont Come closer range
	//MaxHealth, CurrentHealth
	//NPCAttack (EnemyAttack) parameters. Need to use ewFields for the EnemyWeapon

	//Fields that need to be changed:
	//AIProxy needs to be changed to EnemyProxy
	//CharacterController parameters need to convert to NavMeshAgent fields
	//Target player needs to stay the same
	//All Spatial Parameters need to be the same



	public static GameObjectProxy ConvertC10ToC16Enemy(GameObjectProxy c10, GameObjectProxy c16)
	{
		//Fields to be converted and copied from C10 Prefab to C16 Prefab.
		TransformProxy t10 = c10.components [0].proxy as TransformProxy;
		CharacterControllerProxy ch10 = c10.components [1].proxy as CharacterControllerProxy;
		AIProxy ai10 = c10.components [2].proxy as AIProxy;
		CharacterDamageProxy cd10 = c10.components[3].proxy as CharacterDamageProxy;
		NPCAttackProxy npca10 = c10.components[4].proxy as NPCAttackProxy;
		AudioSourceProxy as10 = c10.components[5].proxy as AudioSourceProxy;

		NavMeshAgentProxy nm16 = c16.components[1].proxy as NavMeshAgentProxy;
		EnemyProxy e16 = c16.components[3].proxy as EnemyProxy;
		EnemyWeaponProxy ew16 = c16.components[5].proxy as EnemyWeaponProxy;
		StatsProxy s16 = c16.components[6].proxy as StatsProxy;

		c16.prefabDetails = c10.prefabDetails;
		c16.name = c10.name;

		//Fields that don't need to be changed
		c16.components[0].proxy = t10;

		e16.skinMaterial = ai10.skinMaterial;

		nm16.radius = ch10.radius;
		nm16.height = ch10.height;

		e16._speed.run = ai10.runSpeed;
		e16._speed.walk = ai10.walkSpeed;
		e16._speed.rotation = 10;

		e16._behaviour.attack = ai10.targetPlayer;

		e16._distance.stop = ai10.dontComeCloserRange;
		e16._distance.attack = ai10.shootRange;
		e16._distance.follow = ai10.attackRange;
		e16._distance.listen = ai10.listenRange;

		e16._behaviour.explode = ai10.Mine;

		e16._properties.attackRange.value[0] = .3f;
		e16._properties.attackRange.value[1] = .5f;
		e16._properties.attackRange.value[2] = .8f;


		//Set the health
		s16.health = s16.maxHealth = cd10.hitPoints;


		//Set up the Weapon properties for the C16 Prefab
		ew16.properties.range = npca10.range;
		ew16.properties.inaccuracy = new FloatRange(-.9f, .9f);
		ew16.properties.fireRate = npca10.fireRate;
		ew16.properties.burstShots = npca10.burstShots;
		ew16.properties.force = npca10.force;
		ew16.properties.damage = npca10.damage;
		ew16.properties.maxBullets = npca10.bulletsPerClip;
		ew16.properties.flashTime = npca10.flashTime;
		ew16.properties.randomShots = npca10.randomShots;

		c16.components[7].proxy = as10;



		return c16;
	}
}
