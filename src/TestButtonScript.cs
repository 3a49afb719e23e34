/*
 * Writes a fixed line to the Unity console each time TestButton is called.
 */
using UnityEngine;

public class TestButtonScript : MonoBehaviour
{
    public void TestButton()
    {
        Debug.Log("BUTTON WORKS");
    }

}
