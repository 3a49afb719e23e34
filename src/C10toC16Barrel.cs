using UnityEngine;

//This class converts a C10 barrel into a C16 barrel.
public static class C10toC16Barrel
{	
	//Fields that need to be kept the same:
	//All transform related fields (position, rotation, scale) 

	//AudioSource component

	//Explosive component

	//Things that need to be modifed
	//Stats component (maxHealth 50)

	public static GameObjectProxy ConvertC10ToC16Barrel(GameObjectProxy c10, GameObjectProxy c16)
	{
		TransformProxy t10 = c10.components[0].proxy as TransformProxy;
		MeshFilterProxy mf10 = c10.components[1].proxy as MeshFilterProxy;
		MeshRendererProxy mr10 = c10.components[2].proxy as MeshRendererProxy;
		MeshColliderProxy mc10 = c10.components [3].proxy as MeshColliderProxy;
		RigidbodyProxy rb10 = c10.components [4].proxy as RigidbodyProxy;
		AudioSourceProxy as10 = c10.components [5].proxy as AudioSourceProxy;
		ExplosiveObjectProxy eo10 = c10.components[6].proxy as ExplosiveObjectProxy;

		ExplosiveObjectProxy eo16 = c16.components[6].proxy as ExplosiveObjectProxy;
		StatsProxy s16 = c16.components [7].proxy as StatsProxy;

		c16.prefabDetails = c10.prefabDetails;
		c16.name = c10.name;
	
		c16.components[0].proxy = t10;
		c16.components[5].proxy = as10;
		c16.components[6].proxy = eo10;

		s16.maxHealth = 50;

		return c16;
	}
}
