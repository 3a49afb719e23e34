/*
 * Carries only a CharacterDamage's hit points from the captured component to the placed one.
 */
using UnityEngine;

public class CharacterDamageProxy : ComponentProxy
{
    public float hitPoints;

    public override void ReadFrom(Component component)
    {
	hitPoints = ((CharacterDamage)component).hitPoints;
    }

    public override void ApplyTo(Component component)
    {
	((CharacterDamage)component).hitPoints = hitPoints;
    }
}
