using UnityEditor;
using UnityEngine;

/// <summary>
/// An asset (such as a skin material) kept by its guid and path, so that placing can load it again.
/// </summary>
public class AssetReference
{
    public string guid;
    public string path;

    public AssetReference(Object asset)
    {
	path = AssetDatabase.GetAssetPath(asset);
	guid = AssetDatabase.AssetPathToGUID(path);
    }

    /// <summary>
    /// The asset now at the guid's path; null when the guid names none.
    /// </summary>
    public T Load<T>() where T : Object
    {
	return AssetDatabase.LoadAssetAtPath<T>(AssetDatabase.GUIDToAssetPath(guid));
    }
}
