/*
 * Copies a Stats component's maximum and current health into these fields and back; a non-Stats
 * component throws on the cast.
 */
using UnityEngine;

public class StatsProxy : ComponentProxy
{
    public float maxHealth;
    public float health;

    public override void ReadFrom(Component component)
    {
	var s = (Stats)component;
	maxHealth = s.MaxHealth;
	health = s.Health;
    }

    public override void ApplyTo(Component component)
    {
	var s = (Stats)component;
	s.MaxHealth = maxHealth;
	s.Health = health;
    }
}
