/*
 * Static event hub: raising passes a null sender and null arguments to subscribers, and does
 * nothing when there are none.
 */
using System;

public static class Interop 
{
	public static event EventHandler CollapseAdControl;

	public static void RaiseCollapsedAdControl()
	{
		if(CollapseAdControl != null)
		{
			CollapseAdControl(null, null);
		}
	}
}
