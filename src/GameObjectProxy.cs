using System;
using System.Collections.Generic;
using System.Linq;

using LitJson;
using UnityEditor;
using UnityEngine;

/// <summary>
/// A scene object captured as values: its name, the prefab it is an instance of, and for each
/// component, in order, the component's type name and a proxy of its values (null for types that
/// have no proxy class).
/// </summary>
public class GameObjectProxy
{
    public class ComponentEntry
    {
	public string name;
	public ComponentProxy proxy;
    }

    public string name;
    public PrefabDetails prefabDetails;
    public ComponentEntry[] components;

    public GameObjectProxy(GameObject gameObject)
    {
	name = gameObject.name;
	prefabDetails = new PrefabDetails(gameObject);
	var found = gameObject.GetComponents<Component>();
	var n = found.Length;
	components = new ComponentEntry[n];
	for (int i = 0; i < n; i++)
	{
	    var entry = new ComponentEntry();
	    entry.name = found[i].TypeName();
	    // The proxy class is found by name: "<TypeName>Proxy".
	    var proxyType = Type.GetType(entry.name + "Proxy");
	    if (null != proxyType)
	    {
		entry.proxy = (ComponentProxy)Activator.CreateInstance(proxyType);
		entry.proxy.ReadFrom(found[i]);
	    }
	    components[i] = entry;
	}
    }

    public string[] GetComponentNames()
    {
	return components.Select(c => c.name).ToArray();
    }

    public AssetReference[] GetAllAssetReferences()
    {
	var all = new List<AssetReference>();
	foreach (var c in components)
	{
	    if (null != c.proxy)
	    {
		all.AddRange(c.proxy.GetAssetReferences());
	    }
	}
	return all.ToArray();
    }

    /// <summary>
    /// Instantiates the prefab that prefabDetails names under parent and applies each proxy onto
    /// the new object's component at the same index, where that component has the entry's type.
    /// With updatePrefab, an object of another kind than its prefab is first converted onto it.
    /// Returns false, creating nothing, when there is no prefab or the conversion fails.
    /// </summary>
    public bool PlaceInScene(Transform parent, bool updatePrefab)
    {
	if (!prefabDetails.hasPrefab)
	{
	    return false;
	}
	var prefab = AssetDatabase.LoadAssetAtPath<GameObject>(AssetDatabase.GUIDToAssetPath(prefabDetails.guid));
	if (null == prefab)
	{
	    return false;
	}
	var source = this;
	if (updatePrefab)
	{
	    var identifier = new GameObjectIdentifier();
	    if (identifier.Identify(this) != identifier.Identify(prefab))
	    {
		source = Converter.UpdateIfNeeded(this, prefab);
		if (null == source)
		{
		    return false;
		}
	    }
	}
	var instance = (GameObject)PrefabUtility.InstantiatePrefab(prefab, parent);
	instance.name = source.name;
	var targets = instance.GetComponents<Component>();
	for (int i = 0; (i < source.components.Length) && (i < targets.Length); i++)
	{
	    var entry = source.components[i];
	    if ((null != entry.proxy) && (entry.name == targets[i].TypeName()))
	    {
		entry.proxy.ApplyTo(targets[i]);
	    }
	}
	return true;
    }

    /// <summary>
    /// One line: the proxy's values as JSON.
    /// </summary>
    public override string ToString()
    {
	return JsonMapper.ToJson(this);
    }

    /// <summary>
    /// Equal when every value is equal: the same JSON.
    /// </summary>
    public override bool Equals(object other)
    {
	return (other is GameObjectProxy) && (ToString() == other.ToString());
    }

    public override int GetHashCode()
    {
	return ToString().GetHashCode();
    }
}
