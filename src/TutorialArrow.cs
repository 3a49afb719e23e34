/*
 * Points at each target in turn. It moves on once the current target is destroyed and deactivates
 * itself after the last one.
 */
using UnityEngine;

public class TutorialArrow : MonoBehaviour
{
    public Transform[] ObjectsToPointAt;
	
	private int CurObj = 0;

	private void Update()
	{
		if (!ObjectsToPointAt[CurObj])
		{
			if (++CurObj >= ObjectsToPointAt.Length)
			{
				this.gameObject.SetActive(false);	
			}
		}
		else
		{
			this.transform.LookAt(ObjectsToPointAt[CurObj]);
		}
	}
    
}
