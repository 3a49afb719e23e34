/*
 * A dictionary of dictionaries that reaches a value through two keys and makes the inner
 * dictionary for the outer key on first access.
 */
using System.Collections.Generic;

public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
{
    /// <summary>
    /// Hides the base indexer only when called through this type; a base-class reference still uses
    /// the default indexer.
    /// </summary>
    public new Dictionary<T2, T3> this[T1 key]
    {
        get
        {
            if(!ContainsKey(key)) Add(key, new Dictionary<T2, T3>());  // auto create sub-Dictionary instead of error when using default implementation
            Dictionary<T2, T3> val;
            TryGetValue(key, out val);
            return val;
        }
    }

    /// <summary>
    /// Checks both keys without creating an inner dictionary, so it returns false when the outer
    /// key is absent.
    /// </summary>
    public bool ContainsKey(T1 key1, T2 key2)
    {
        Dictionary<T2, T3> val;
        TryGetValue(key1, out val);
        if (val == null)
            return false;
        return val.ContainsKey(key2);
    }
}
