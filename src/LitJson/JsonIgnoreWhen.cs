using System;

namespace LitJson
{
    /// <summary>
    /// The directions of conversion a JsonIgnore applies to; both may be combined.
    /// </summary>
    [Flags]
    public enum JsonIgnoreWhen
    {
	Serializing = 1,
	Deserializing = 2
    }
}
