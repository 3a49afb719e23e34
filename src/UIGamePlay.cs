using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// References to the gameplay canvas' elements.
/// </summary>
public class UIGamePlay : MonoBehaviour
{
    public GameObject cubePanel, pauseButtonGameObject, firePanel;
    public Image crosshairs, fireButtonImage, tapIcon;
    public Text tapLabel;
    public Joystick joystick;
}
