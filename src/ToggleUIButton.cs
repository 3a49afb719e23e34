/*
 * Only stores an inspector-assigned array of button GameObjects and has no behaviour of its own.
 */
using UnityEngine;

public class ToggleUIButton : MonoBehaviour
{
	public GameObject[] m_Buttons;

}
