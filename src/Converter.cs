/*
 * Picks and runs the converter that rebuilds an imported object's proxy on a given prefab when the
 * identifier sees the two as different types, and returns null otherwise.
 */
using System;
using UnityEngine;

public static class Converter
{
	/// <summary>
	/// Returns null both when the types match and when the pair is not supported; only the four
	/// listed pairs give a result. Each converter gets the imported proxy and a fresh proxy built
	/// from the prefab, and returns the fresh one filled in.
	/// </summary>
	public static GameObjectProxy UpdateIfNeeded(GameObjectProxy proxy, GameObject prefab)
	{
		GameObjectIdentifier identifier = new GameObjectIdentifier();
		RecognizedType proxyResult = identifier.Identify(proxy);
		RecognizedType prefabResult = identifier.Identify(prefab);
		
		if(proxyResult != prefabResult)
		{
			if(proxyResult == RecognizedType.C10Enemy && prefabResult == RecognizedType.C16Enemy)
			{
				// The converter is found by class name and its static method by method name, so
				// renaming either one breaks this lookup. An unqualified name like this resolves
				// only to a type without a namespace in the calling assembly.
				Type converterClass = Type.GetType("C10toC16Enemy");
				if(converterClass != null)
				{
					return (GameObjectProxy)converterClass.GetMethod("ConvertC10ToC16Enemy").Invoke(null, new object[]{proxy, new GameObjectProxy(prefab)});
				}
				else
				{
					Debug.LogError("Unable to convert C10 to C16 enemy. CODE SHOULD NEVER GET HERE");
				}
			}

			else if(proxyResult == RecognizedType.C10SpiderBot && prefabResult == RecognizedType.C16SpiderBot)
			{
				Type converterClass = Type.GetType("C10toC16SpiderBot");
				if(converterClass != null)
				{
					return (GameObjectProxy)converterClass.GetMethod("ConvertC10toC16SpiderBot").Invoke(null, new object[]{proxy, new GameObjectProxy(prefab)});
				}
				else
				{
					Debug.LogError("Unable to convert C10 to C16 SpiderBot. CODE SHOULD NEVER GET HERE");
				}
			}	

			else if(proxyResult == RecognizedType.C16_3SpiderBot && prefabResult == RecognizedType.C16SpiderBot)
			{
				Type converterClass = Type.GetType("C16_3toC16SpiderBot");
				if(converterClass != null)
				{
					return (GameObjectProxy)converterClass.GetMethod("ConvertC16_3toC16SpiderBot").Invoke(null, new object[]{proxy, new GameObjectProxy(prefab)});
				}
				else
				{
					Debug.LogError("Unable to convert C16_3 to C16 SpiderBot. CODE SHOULD NEVER GET HERE");
				}
			}


			else if(proxyResult == RecognizedType.C10ExplosiveBarrel && prefabResult == RecognizedType.C16ExplosiveBarrelType2)
			{
				Debug.Log ("Converting Barrels");
				Type converterClass = Type.GetType("C10toC16Barrel");
				if(converterClass != null)
				{
					return (GameObjectProxy)converterClass.GetMethod("ConvertC10ToC16Barrel").Invoke(null, new object[]{proxy, new GameObjectProxy(prefab)});
				}
				else
				{
					Debug.LogError("Unable to convert C10 to C16 Barrel. CODE SHOULD NEVER GET HERE");
				}
			}

			// Reached for any unsupported pair, and also after a converter class is not found, in
			// which case two errors are logged.
			Debug.LogErrorFormat("Could not import object \"{0}\" (type: {1}) onto prefab type {2}", proxy.name, proxyResult, prefabResult);
		}
		return null;
	}

    
}
