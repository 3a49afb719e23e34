// Stands in for UnityEditor.PrefabUtility: instantiates prefab assets and remembers each instance's prefab.
using System.Runtime.CompilerServices;
using UnityEngine;

namespace UnityEditor
{
    public static class PrefabUtility
    {
	// Keyed by identity: an instance's link to its prefab asset.
	private static readonly ConditionalWeakTable<GameObject, GameObject> sources = new ConditionalWeakTable<GameObject, GameObject>();

	/// <summary>
	/// A copy of the prefab under parent, named as the prefab, that keeps its link to it.
	/// </summary>
	public static Object InstantiatePrefab(Object assetComponentOrGameObject, Transform parent)
	{
	    var prefab = (GameObject)assetComponentOrGameObject;
	    var instance = (GameObject)Object.Instantiate(prefab, parent);
	    instance.name = prefab.name;
	    sources.AddOrUpdate(instance, prefab);
	    return instance;
	}

	/// <summary>
	/// The prefab asset the object is an instance of; null when it is none.
	/// </summary>
	public static T GetCorrespondingObjectFromSource<T>(T componentOrGameObject) where T : Object
	{
	    GameObject prefab;
	    return sources.TryGetValue(componentOrGameObject as GameObject, out prefab) ? prefab as T : null;
	}
    }
}
