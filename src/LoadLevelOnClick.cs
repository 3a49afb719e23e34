/*
 * Each frame, a left mouse press sends LoadNextLevel to the components on this object.
 */
using UnityEngine;

public class LoadLevelOnClick : MonoBehaviour {
	
	void Update () {

      if(Input.GetMouseButtonDown(0))
        {
            base.gameObject.SendMessage("LoadNextLevel");
         };
       }
    }
