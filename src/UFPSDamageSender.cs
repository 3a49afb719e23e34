using UnityEngine;

/// <summary>
/// Sends a damage message to whatever enters this object's trigger.
/// </summary>
public class UFPSDamageSender : MonoBehaviour
{
    /// <summary>
    /// Passed as the single argument to the receiving method.
    /// </summary>
    public float damage;
    /// <summary>
    /// The receiver must have a method with this name that takes a float.
    /// </summary>
    public string methodName = "Damage";

    //This will be called when some other collider
    //enters our collider:
    public void OnTriggerEnter(Collider other)
    {
        //Alert the other collider that
        //it's been "hit" by our weapon:
        other.SendMessageUpwards(methodName,
            damage,
            SendMessageOptions.DontRequireReceiver);

        //Obviously, the weapon must be destroyed once it
        //collides with something:
        Destroy(gameObject);
    }
}
