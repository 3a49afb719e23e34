using UnityEngine;

public class KunaiRotation : MonoBehaviour {

    public float xSpeed;
    public float ySpeed;
    public float zSpeed;

	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
        // Speeds are degrees per second in local space, since Rotate defaults to Space.Self.
        this.transform.Rotate(xSpeed * Time.deltaTime, ySpeed * Time.deltaTime, zSpeed * Time.deltaTime);
	}
}
