/*
 * Extension helpers for strings, dictionaries and Unity GameObjects. Stripping whitespace lets two
 * strings be compared while ignoring formatting. The dictionary helpers render and compare
 * key/value content. The Unity helpers reduce a GameObject's components to short type names. They
 * also pick one renderer through FindPrimaryRenderer, whose shared material FindPrimaryMaterial
 * reads and SetPrimaryMaterial replaces.
 */
using System.Collections.Generic;
using System.Text;

using UnityEngine;

public static class EnemyExporterExtensionMethods
{
    public static string RemoveWhitespace(this string str)
    {
        // Splitting with a null separator array splits on every whitespace character, and
        // RemoveEmptyEntries drops the empty gaps, so "a b\n c" becomes "abc".
        return string.Join("", str.Split(default(string[]), System.StringSplitOptions.RemoveEmptyEntries));
    }

    public static bool EqualsAfterRemovingWhitespace(this string str, string compareTo)
    {
        var strStripped = str.RemoveWhitespace();
        var compareToStripped = compareTo.RemoveWhitespace();
        return strStripped.Equals(compareToStripped);
    }

    public static string KeyValueString(this Dictionary<string, object> d)
    {
	var sb = new StringBuilder();
	foreach (var kv in d)
	{
	    sb.AppendFormat("{0} => {1}; ", kv.Key, kv.Value);
	}
	return sb.ToString();
    }

    public static bool ContentEquals<TKey, TValue>(this Dictionary<TKey, TValue> d1, Dictionary<TKey, TValue> d2)
    {
	// Two null dictionaries give false, not true.
	if ((null == d1) || (null == d2))
	{
	    return false;
	}
	var count = d1.Count;
	// Equal counts plus every d1 key found in d2 with an equal value means the key sets match too,
	// since dictionary keys are unique.
	if (count != d2.Count)
	{
	    return false;
	}
	foreach (var kv in d1)
	{
	    TValue val;
	    if (!d2.TryGetValue(kv.Key, out val))
	    {
		return false;
	    }
	    if (!kv.Value.Equals(val))
	    {
		return false;
	    }
	}
	return true;
    }

    //
    // UnityEngine stuff
    //
	
    private const string unityEnginePrefix = "UnityEngine.";
    private static readonly int unityEnginePrefixLength = unityEnginePrefix.Length;
	
    public static string TypeName(this Component c)
    {
	if (null != c)
	{
	    var t = c.GetType();
	    var str = t.ToString();
	    // Only UnityEngine types lose their namespace, so "UnityEngine.BoxCollider" becomes
	    // "BoxCollider" while other types keep their full name.
	    return str.StartsWith(unityEnginePrefix) ? str.Substring(unityEnginePrefixLength) : str;
	}
	else
	{
	    return string.Empty;
	}
    }

    public static string[] GetComponentNames(this GameObject obj)
    {
	var components = obj.GetComponents<Component>();
	var n = components.Length;
	var names = new string[n];
	for (int i = 0; i < n; i++)
	{
	    names[i] = components[i].TypeName();
	}
	return names;
    }

    public static Renderer FindPrimaryRenderer(this GameObject obj)
    {
	// Preference order is a skinned mesh renderer, then a plain mesh renderer, then any renderer,
	// each searched on the object and its children.
	Renderer renderer = obj.GetComponentInChildren<SkinnedMeshRenderer>();
	if (null != renderer)
	{
	    return renderer;
	}
	renderer = obj.GetComponentInChildren<MeshRenderer>();
	if (null != renderer)
	{
	    return renderer;
	}
	renderer = obj.GetComponentInChildren<Renderer>();
	if (null != renderer)
	{
	    return renderer;
	}
	return null;
    }

    public static Material FindPrimaryMaterial(this GameObject obj)
    {
	var renderer = obj.FindPrimaryRenderer();
	return (null != renderer) ? renderer.sharedMaterial : null;
    }

    public static void SetPrimaryMaterial(this GameObject obj, Material material)
    {
	var renderer = obj.FindPrimaryRenderer();
	if ((null != renderer) && (null != material))
	{
	    // Assigning sharedMaterial swaps the renderer's material without creating a per-renderer
	    // material instance.
	    renderer.sharedMaterial = material;
	}
    }
}
