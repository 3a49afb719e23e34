// Stands in for UnityEditor.AssetDatabase: an in-memory asset database, each asset kept under a path and a guid.
using System.Collections.Generic;
using UnityEngine;

namespace UnityEditor
{
    public static class AssetDatabase
    {
	private static readonly Dictionary<string, Object> assetsByPath = new Dictionary<string, Object>();
	private static readonly Dictionary<string, string> guidsByPath = new Dictionary<string, string>();
	private static readonly Dictionary<string, string> pathsByGuid = new Dictionary<string, string>();

	/// <summary>
	/// Stand-in only: makes asset the asset at path with guid, replacing what was there. A
	/// GameObject leaves the scene, as a prefab asset is no scene object.
	/// </summary>
	public static void Register(Object asset, string path, string guid)
	{
	    var gameObject = asset as GameObject;
	    if (null != gameObject)
	    {
		gameObject.DetachFromScene();
	    }
	    assetsByPath[path] = asset;
	    guidsByPath[path] = guid;
	    pathsByGuid[guid] = path;
	}

	/// <summary>
	/// The path of a registered asset; "" for anything else.
	/// </summary>
	public static string GetAssetPath(Object asset)
	{
	    foreach (var kv in assetsByPath)
	    {
		if (ReferenceEquals(kv.Value, asset))
		{
		    return kv.Key;
		}
	    }
	    return string.Empty;
	}

	public static string AssetPathToGUID(string path)
	{
	    string guid;
	    return guidsByPath.TryGetValue(path, out guid) ? guid : string.Empty;
	}

	public static string GUIDToAssetPath(string guid)
	{
	    string path;
	    return pathsByGuid.TryGetValue(guid, out path) ? path : string.Empty;
	}

	/// <summary>
	/// The asset at path when it is a T; null otherwise.
	/// </summary>
	public static T LoadAssetAtPath<T>(string path) where T : Object
	{
	    Object asset;
	    return assetsByPath.TryGetValue(path, out asset) ? asset as T : null;
	}
    }
}
