using System;
using System.Collections.Generic;

namespace LitJson
{

    /// <summary>
    /// Mark property or field with JsonIgnore, so that it will be ignored when converting to/from Json.
    /// If a type has members want to be ignored, use the JsonIgnoreMember attribute on the type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class JsonIgnore : Attribute
    {
	/// <summary>
	/// Ignore the member in both directions of conversion.
	/// </summary>
	public JsonIgnore()
	{
	    // Both flags are combined, so the member is skipped on write and on read.
	    Usage = JsonIgnoreWhen.Serializing | JsonIgnoreWhen.Deserializing;
	}

	/// <summary>
	/// Control the direction of conversion JsonIgnore is applied for.
	/// For the direction excluded, this Json attribute has no affect.
	/// </summary>
	/// <param name="usage">JsonIgnoreWhen</param>
	public JsonIgnore(JsonIgnoreWhen usage)
	{
	    // Stored as given. With a single flag, the other direction still converts the member.
	    Usage = usage;
	}

	/// <summary>
	/// Indication of the direction of conversion this Json attribute has affect for.
	/// </summary>
	public JsonIgnoreWhen Usage { get; private set; }
    }

    /// <summary>
    /// Mark a class or struct with JsonIgnoreMember, naming the members to be ignored when converting to/from Json.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = true)]
    public class JsonIgnoreMember : Attribute
    {		
	/// <summary>
	/// The members of the decorated type to be ignored.
	/// </summary>
	public JsonIgnoreMember(params string[] members)
	    : this(members as ICollection<string>)
	{}

	/// <summary>
	/// The names are copied into a set, so duplicates collapse to one entry. The params overload
	/// passes its array here, since arrays implement ICollection&lt;string&gt;.
	/// </summary>
	public JsonIgnoreMember(ICollection<string> members)
	{
	    this.Members = new HashSet<string>(members);
	}

	/// <summary>
	/// The members to be ignored when converting to/from Json.
	/// </summary>
	public HashSet<string> Members { get; private set; }
    }

    /// <summary>
    /// Mark field/property as JsonInclude so that LitJson will treat this
    /// read only property (or field) as serializable.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class JsonInclude : Attribute
    {
	/// <summary>
	/// Marker only: its presence on a read-only member is the whole signal.
	/// </summary>
	public JsonInclude()
	{}
    }

    /// <summary>
    /// Mark field/property with JsonAlias to rename named fields/properties from class
    /// to a specified name when generating Json.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This attribute is useful when the json generated is not what is desired. For example,
    /// fields starts with an '_' or properties start with an'm' should not go to the
    /// json generator.
    /// </para>
    /// </remarks>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class JsonAlias : Attribute
    {
	/// <summary>
	/// acceptOriginalName defaults to false, so by default reading Json requires the alias.
	/// </summary>
	public JsonAlias(string aliasName, bool acceptOriginalName = false)
	{
	    Alias = aliasName;
	    AcceptOriginal = acceptOriginalName;
	}

	/// <summary>
	/// Indicate the actual name used in the Json object.
	/// </summary>
	public string Alias { get; private set; }

	/// <summary>
	/// True if original name can also be used when converting back to object from Json.
	/// False if Json object must carry the alias name only.
	/// </summary>
	public bool AcceptOriginal { get; private set; }
    }

}
