/*
 * Declares a panel type that adds nothing to GUIPanelBase beyond its own empty constructor.
 */
using UnityEngine;

public class StorePanel : GUIPanelBase 
{
//-------------------------------------------------------------------------------
//-------------------------------------------------------------------------------
	public StorePanel()
	{
	}
}
