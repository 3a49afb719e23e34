using UnityEngine;

//This class converts a C16_3 spider bot into a C16 spider bot.
public static class C16_3toC16SpiderBot
{
	//Fields that need to be kept the same:
	//All transform related fields (position, rotation, scale)
	//Walk, Run, Rotation speeds
	//Dont Come closer range
	//NavMeshAgent radius and height
	//Target player needs to stay the same
	//All Spatial Parameters need to be the same



	public static GameObjectProxy ConvertC16_3toC16SpiderBot(GameObjectProxy c16_3, GameObjectProxy c16)
	{
		//Fields to be converted and copied from C16_3 Prefab to C16 Prefab.
		TransformProxy t16_3 = c16_3.components [0].proxy as TransformProxy;
		NavMeshAgentProxy nm16_3 = c16_3.components [1].proxy as NavMeshAgentProxy;
		BoxColliderProxy bc16_3 = c16_3.components [2].proxy as BoxColliderProxy;
		ExplosiveObjectProxy eo16_3 = c16_3.components [3].proxy as ExplosiveObjectProxy;
		EnemyProxy e16_3 = c16_3.components [4].proxy as EnemyProxy;
		EnemyStateMachineProxy esm16_3 = c16_3.components [5].proxy as EnemyStateMachineProxy;
		StatsProxy s16_3 = c16_3.components [6].proxy as StatsProxy;
		AudioSourceProxy as16_3 = c16_3.components [7].proxy as AudioSourceProxy;

		NavMeshAgentProxy nm16 = c16.components[1].proxy as NavMeshAgentProxy;
		ExplosiveObjectProxy eo16 = c16.components[3].proxy as ExplosiveObjectProxy;
		EnemyProxy e16 = c16.components[4].proxy as EnemyProxy;
		StatsProxy s16 = c16.components[6].proxy as StatsProxy;
		RigidbodyProxy rb16 = c16.components[8].proxy as RigidbodyProxy;

		c16.prefabDetails = c16_3.prefabDetails;
		c16.name = c16_3.name;

		//Fields that don't need to be changed
		c16.components[0].proxy = t16_3;

		nm16.radius = nm16_3.radius;
		nm16.height = nm16_3.height;

		e16._speed.run = e16_3._speed.run;
		e16._speed.walk = e16_3._speed.walk;
		e16._speed.rotation = e16_3._speed.rotation;

		e16._behaviour.attack = e16_3._behaviour.attack;

		e16._distance.stop = e16_3._distance.stop;
		e16._distance.attack = e16_3._distance.attack;
		e16._distance.follow = e16_3._distance.follow;
		e16._distance.listen = e16_3._distance.listen;

		e16._behaviour.explode = e16_3._behaviour.explode;



		c16.components[7].proxy = as16_3;



		return c16;
	}
}
