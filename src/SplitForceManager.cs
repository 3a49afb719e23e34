/*
 * Initialises the SplitForce SDK on Awake, setting SplitforceInitialised as the callback before
 * calling Init so that the result is received.
 */
using System.Collections;
using UnityEngine;
using UnitySplitForce;

public class SplitForceManager : MonoBehaviour 
{
	void Awake()
	{
		SFManager.Instance.initCallback = SplitforceInitialised;
		SFManager.Init("YOUR_SPLITFORCE_APP_ID", "YOUR_SPLITFORCE_APP_KEY");
	}

	void SplitforceInitialised(bool isFailed, Hashtable additionalData)
	{
		if(isFailed && additionalData.ContainsKey("errorMessage"))
		{
		}
	}
}
