/*
 * On each enable, collects the particle systems on this object and its active children, waits one
 * frame, then plays each one.
 */
using UnityEngine;
using System.Collections;

public class CFX_ShurikenThreadFix : MonoBehaviour {
	ParticleSystem[] systems;

	void OnEnable () {
		systems = GetComponentsInChildren<ParticleSystem>();
		StartCoroutine("WaitFrame");
	}
	
	IEnumerator WaitFrame () {
		yield return null; //Wait one frame
		
		foreach(ParticleSystem ps in systems) {
			ps.Play();
		}
	}
}
