/*
 * Every half second this checks whether the particle system, children included, is still alive.
 * Once it has finished, the object is deactivated or destroyed.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
	public bool OnlyDeactivate;
	
	void OnEnable()
	{
		// This is restarted on every enable, so an object that was only deactivated checks again
		// when it is reused.
		StartCoroutine("CheckIfAlive");
	}
	
	IEnumerator CheckIfAlive ()
	{
		while(true) {
			yield return new WaitForSeconds(0.5f);
			if(!GetComponent<ParticleSystem>().IsAlive(true)) {
				if(OnlyDeactivate) {
					gameObject.SetActive(false);
				}
				else {
					Object.Destroy (gameObject);
				}
				break;
			}
		}
	}
}
