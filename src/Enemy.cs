/*
 * Holds an enemy's settings in four serialized structs and a skin material. Each struct is exposed
 * by a property that returns or replaces it whole. Because the structs are values, changing a
 * field on what a getter returns leaves the component as it was; the changed struct has to be
 * assigned back through the setter.
 */
using UnityEngine;

/// <summary>
/// The C16 enemy's settings: speeds, behaviour, distances, properties and skin.
/// </summary>
public class Enemy : MonoBehaviour
{
    [System.Serializable]
    public struct SpeedSettings
    {
	public float walk;
	public float run;
	public float rotation;
    }

    [System.Serializable]
    public struct BehaviourSettings
    {
	public bool attack;
	public bool explode;
    }

    [System.Serializable]
    public struct DistanceSettings
    {
	public float stop;
	public float attack;
	public float follow;
	public float listen;
    }

    [System.Serializable]
    public struct PropertySettings
    {
	/// <summary>
	/// FloatGroupRange is a class, so a copy of PropertySettings still shares one FloatGroupRange
	/// with the original; EnemyProxy clones its array for that reason.
	/// </summary>
	public FloatGroupRange attackRange;
    }

    [SerializeField]
    private SpeedSettings _speed;
    [SerializeField]
    private BehaviourSettings _behaviour;
    [SerializeField]
    private DistanceSettings _distance;
    [SerializeField]
    private PropertySettings _properties = new PropertySettings { attackRange = new FloatGroupRange() };

    public Material skinMaterial;

    public SpeedSettings speed
    {
	get { return _speed; }
	set { _speed = value; }
    }

    public BehaviourSettings behaviour
    {
	get { return _behaviour; }
	set { _behaviour = value; }
    }

    public DistanceSettings distance
    {
	get { return _distance; }
	set { _distance = value; }
    }

    public PropertySettings properties
    {
	get { return _properties; }
	set { _properties = value; }
    }
}
