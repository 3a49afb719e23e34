using UnityEngine;

public class UFPS_DamageSender : MonoBehaviour
{
    /// <summary>
    /// Only colliders on these layers can be hit.
    /// </summary>
    public LayerMask mask;
    public AudioClip hitSound;
    /// <summary>
    /// Hits farther than 2.1 units are ignored.
    /// </summary>
    public float maxDistance = 2.1f;
    public string methodName = "Damage";

    //We'll notify our enemies about the hit-
    //ray-cast using this SendMessage function,
    //rather than using one major Damage function
    //that handles ALL enemies inside the Raycast's hit.
    private void SendDamage(float damage)
    {
        RaycastHit hit;

        //Alert whatever's been hit.
        if (Physics.Raycast(transform.position,
                            transform.forward,
                            out hit,
                            maxDistance, mask))
        {
            // hit.transform belongs to the Rigidbody when there is one, so the message starts
            // there and goes up.
            hit.transform.SendMessageUpwards(methodName,
            damage,
                SendMessageOptions.DontRequireReceiver);
            // This needs an AudioSource on this object. The sound plays only when something is
            // hit.
            GetComponent<AudioSource>().PlayOneShot(hitSound);
        }
    }
}
