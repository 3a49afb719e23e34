using UnityEditor;
using UnityEngine;

/// <summary>
/// Whether an object is an instance of a prefab asset, and that asset's guid.
/// </summary>
public class PrefabDetails
{
    public bool hasPrefab;
    public string guid;

    public PrefabDetails(GameObject gameObject)
    {
	var prefab = PrefabUtility.GetCorrespondingObjectFromSource(gameObject);
	hasPrefab = (null != prefab);
	guid = hasPrefab ? AssetDatabase.AssetPathToGUID(AssetDatabase.GetAssetPath(prefab)) : string.Empty;
    }
}
