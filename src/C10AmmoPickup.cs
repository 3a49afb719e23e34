using UnityEngine;

//This class converts a C10 ammo pickup into a C16 ammo pickup.
public static class C10AmmoPickup
{
	//Fields that need to be kept the same:
	//All transform related fields (position, rotation, scale) 

	//AmmoPickup component (ammoToAdd, weaponNumber)
	
	public static GameObjectProxy ConvertC10ToC16AmmoPickup(GameObjectProxy c10, GameObjectProxy c16)
	{
		TransformProxy t10 = c10.components[0].proxy as TransformProxy;
		BoxColliderProxy bc10 = c10.components[1].proxy as BoxColliderProxy;
		AmmoPickupProxy apc10 = c10.components[2].proxy as AmmoPickupProxy;
		RigidbodyProxy rb10 = c10.components[3].proxy as RigidbodyProxy;
		MeshFilterProxy mf10 = c10.components[4].proxy as MeshFilterProxy;
		MeshRendererProxy mr10 = c10.components[5].proxy as MeshRendererProxy;

		TransformProxy t16 = c16.components[0].proxy as TransformProxy;
		AmmoPickupProxy apc16 = c16.components[2].proxy as AmmoPickupProxy;
		
		c16.prefabDetails = c10.prefabDetails;
		c16.name = c10.name;
		
		c16.components[0].proxy = t10;





		Debug.LogFormat ("<color=blue>ammoPickupC16:{0}, ammoPickupC10;{1}</color>", c16, c10);

		apc16.ammoToAdd = apc10.ammoToAdd;

		apc16.weaponNumber = apc10.weaponNumber;


		return c16;
	}
}
