using UnityEngine;

//This class converts a C10 spider bot into a C16 spider bot.
public static class C10toC16SpiderBot
{
	//Fields that need to be kept the same:
	//All transform related fields (position, rotation, scale)
	//Walk, Run, Rotation speeds
	//Dont Come closer range
	//AIProxy converts to EnemyProxy


	//Fields that need to be changed:
	//CharacterController parameters need to convert to NavMeshAgent fields
	//Target player needs to stay the same
	//All Spatial Parameters need to be the same



	public static GameObjectProxy ConvertC10toC16SpiderBot(GameObjectProxy c10, GameObjectProxy c16)
	{
		//Fields to be converted and copied from C10 Prefab to C16 Prefab.
		TransformProxy t10 = c10.components [0].proxy as TransformProxy;
		AudioSourceProxy as10 = c10.components[1].proxy as AudioSourceProxy;
		ExplosiveObjectProxy eo10 = c10.components[2].proxy as ExplosiveObjectProxy;
		CharacterControllerProxy ch10 = c10.components [3].proxy as CharacterControllerProxy;
		AIProxy ai10 = c10.components [4].proxy as AIProxy;

		NavMeshAgentProxy nm16 = c16.components[1].proxy as NavMeshAgentProxy;
		ExplosiveObjectProxy eo16 = c16.components[3].proxy as ExplosiveObjectProxy;
		EnemyProxy e16 = c16.components[4].proxy as EnemyProxy;
		StatsProxy s16 = c16.components[6].proxy as StatsProxy;
		RigidbodyProxy rb16 = c16.components[8].proxy as RigidbodyProxy;

		c16.prefabDetails = c10.prefabDetails;
		c16.name = c10.name;

		//Fields that don't need to be changed
		c16.components[0].proxy = t10;
		e16.skinMaterial = ai10.skinMaterial;

		nm16.radius = ch10.radius;
		nm16.height = ch10.height;

		e16._speed.run = ai10.runSpeed;
		e16._speed.walk = ai10.walkSpeed;
		e16._speed.rotation = ai10.rotationSpeed;

		e16._behaviour.attack = ai10.targetPlayer;

		e16._distance.stop = ai10.dontComeCloserRange;
		e16._distance.attack = ai10.shootRange;
		e16._distance.follow = ai10.attackRange;
		e16._distance.listen = ai10.listenRange;

		e16._behaviour.explode = ai10.Mine;



		c16.components[7].proxy = as10;



		return c16;
	}
}
