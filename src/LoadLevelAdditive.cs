/*
 * Adds the UIPointSystem scene to the current one when this object starts.
 */
using UnityEngine;

public class LoadLevelAdditive : MonoBehaviour {

	void Start () {
        UnityEngine.SceneManagement.SceneManager.LoadScene("UIPointSystem", UnityEngine.SceneManagement.LoadSceneMode.Additive);
    }

    void Update () {
		
	}
}
