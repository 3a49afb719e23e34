using UnityEngine;

/// <summary>
/// The values of one component, read from it when an object is captured and applied back onto a
/// component of the same type when the object is placed. A proxy with no members of its own is
/// only moved whole by the converters.
/// </summary>
public abstract class ComponentProxy
{
    public virtual void ReadFrom(Component component) {}

    public virtual void ApplyTo(Component component) {}

    public virtual AssetReference[] GetAssetReferences()
    {
	return new AssetReference[0];
    }
}
