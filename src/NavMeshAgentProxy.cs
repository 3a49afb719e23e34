/*
 * Carries a NavMeshAgent's radius and height from the captured agent onto the placed one, leaving
 * its other settings as the prefab has them.
 */
using UnityEngine;

public class NavMeshAgentProxy : ComponentProxy
{
    public float radius;
    public float height;

    public override void ReadFrom(Component component)
    {
	var a = (NavMeshAgent)component;
	radius = a.radius;
	height = a.height;
    }

    public override void ApplyTo(Component component)
    {
	var a = (NavMeshAgent)component;
	a.radius = radius;
	a.height = height;
    }
}
