/*
 * Carries a CharacterController's radius and height onto the placed one; its other settings stay
 * as the prefab has them.
 */
using UnityEngine;

public class CharacterControllerProxy : ComponentProxy
{
    public float radius;
    public float height;

    public override void ReadFrom(Component component)
    {
	var c = (CharacterController)component;
	radius = c.radius;
	height = c.height;
    }

    public override void ApplyTo(Component component)
    {
	var c = (CharacterController)component;
	c.radius = radius;
	c.height = height;
    }
}
