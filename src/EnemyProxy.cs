using UnityEngine;

/// <summary>
/// The C16 enemy's settings. The attack range values are copied, so that changing them changes
/// neither the component they came from nor the one they go to.
/// </summary>
public class EnemyProxy : ComponentProxy
{
    public AssetReference skinMaterial;
    public Enemy.SpeedSettings _speed;
    public Enemy.BehaviourSettings _behaviour;
    public Enemy.DistanceSettings _distance;
    public Enemy.PropertySettings _properties;

    public override void ReadFrom(Component component)
    {
	var e = (Enemy)component;
	skinMaterial = (null != e.skinMaterial) ? new AssetReference(e.skinMaterial) : null;
	_speed = e.speed;
	_behaviour = e.behaviour;
	_distance = e.distance;
	_properties = CopyOf(e.properties);
    }

    public override void ApplyTo(Component component)
    {
	var e = (Enemy)component;
	e.skinMaterial = (null != skinMaterial) ? skinMaterial.Load<Material>() : null;
	e.speed = _speed;
	e.behaviour = _behaviour;
	e.distance = _distance;
	e.properties = CopyOf(_properties);
    }

    public override AssetReference[] GetAssetReferences()
    {
	return (null != skinMaterial) ? new[] { skinMaterial } : new AssetReference[0];
    }

    private static Enemy.PropertySettings CopyOf(Enemy.PropertySettings properties)
    {
	var copy = new FloatGroupRange();
	copy.value = (float[])properties.attackRange.value.Clone();
	properties.attackRange = copy;
	return properties;
    }
}
