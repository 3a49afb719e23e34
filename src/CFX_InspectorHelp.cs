/*
 * Holds Inspector help text and a lock flag; the context menu item clears Locked.
 */
using UnityEngine;

public class CFX_InspectorHelp : MonoBehaviour {
	
	[ContextMenu("Unlock editing")]
	void Unlock()
	{
		Locked = false;
	}
	
	public bool Locked;
	public string Title;
	public string HelpText;
	public int MsgType;
}
