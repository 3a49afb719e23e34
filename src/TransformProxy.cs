using UnityEngine;

/// <summary>
/// Where an object is: its position and rotation in the world, and its scale.
/// </summary>
public class TransformProxy : ComponentProxy
{
    public Vector3 position;
    public Quaternion rotation;
    public Vector3 scale;

    public override void ReadFrom(Component component)
    {
	var t = (Transform)component;
	position = t.position;
	rotation = t.rotation;
	scale = t.localScale;
    }

    public override void ApplyTo(Component component)
    {
	var t = (Transform)component;
	t.position = position;
	t.rotation = rotation;
	t.localScale = scale;
    }
}
