/*
 * Holds an ordered array of GameObjectProxy snapshots and applies group-level operations to them.
 * It can be built from live GameObjects, compared element by element, recreated in the scene under
 * one parent, and asked for the asset and prefab references its members carry. The parameterless
 * constructor leaves objects null, so the array must be set before other members are used.
 */
using System.Collections.Generic;
using System.Text;

using LitJson.Extensions;

using UnityEngine;

public class GameObjectProxyGroup
{
    public GameObjectProxy[] objects;

    public GameObjectProxyGroup() {}

    public GameObjectProxyGroup(GameObject[] gameObjects)
    {
	var n = gameObjects.Length;
	objects = new GameObjectProxy[n];
	for (int i = 0; i < n; i++)
	{
	    objects[i] = new GameObjectProxy(gameObjects[i]);
	}
    }

    public override string ToString()
    {
	var sb = new StringBuilder();
	var n = objects.Length;
	sb.AppendFormat("EnemyHordeProxy containing {0} enemies\n", n);
	for (int i = 0; i < n; i++)
	{
	    sb.AppendFormat("- {0}\n", objects[i]);
	}
	return sb.ToString();
    }

    public override bool Equals(object other)
    {
	return this.Equals(other as GameObjectProxyGroup);
    }

    public bool Equals(GameObjectProxyGroup other)
    {
	if (null == other)
	{
	    return false;
	}
	// Order matters: the same proxies in a different order compare unequal.
	var n = objects.Length;
	if (n != other.objects.Length)
	{
	    return false;
	}
	for (int i = 0; i < n; i++)
	{
	    if (!objects[i].Equals(other.objects[i])) {
		return false;
	    }
	}
	return true;
    }

    public override int GetHashCode()
    {
	var n = objects.Length;
	// XOR of the members' hashes ignores order, so groups that are equal under Equals still get
	// equal codes.
	var code = n.GetHashCode();
	for (int i = 0; i < objects.Length; i++)
	{
	    code ^= objects[i].GetHashCode();
	}
	return code;
    }

    public PlacedInSceneResults PlaceInScene(string parentName = "Horde", bool updatePrefab = false)
    {
	var results = new PlacedInSceneResults();
	GameObject parent;
	// An existing "Enemies" object is reused only when that name is requested. Any other name, or
	// a missing Enemies object, creates a fresh parent, so repeated calls with the default name
	// make several "Horde" objects.
	if (GameObject.Find("Enemies") && (parentName == "Enemies"))
	{
	    parent = GameObject.Find("Enemies");
	}
	else
	{
	    parent = new GameObject(parentName);
	}
	for (int i = 0; i < objects.Length; i++)
	{
	    // Each proxy reports whether it created an object, and the two counters let callers see
	    // partial failures.
	    var created = objects[i].PlaceInScene(parent.transform, updatePrefab);
	    if (created)
	    {
		results.objectsCreated++;
	    }
	    else
	    {
		results.objectsNotCreated++;
	    }
	}
	results.parent = parent;
	return results;
    }

    public virtual AssetReference[] GetAllAssetReferences()
    {
	var all = new List<AssetReference>();
	foreach (var o in this.objects)
	{
	    var refs = o.GetAllAssetReferences();
	    all.AddRange(refs);
	}
	return all.ToArray();
    }

    public HashSet<string> GetPrefabReferences()
    {
	var ret = new HashSet<string>();
	foreach (var o in this.objects)
	{
	    if (o.prefabDetails.hasPrefab)
	    {
		// The HashSet keeps each prefab GUID once even when several proxies share a prefab.
		ret.Add(o.prefabDetails.guid);
	    }
	}
	return ret;
    }
}
