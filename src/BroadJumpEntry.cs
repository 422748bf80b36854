/*
 * Click handler on an ItemBaseFG item that opens the BroadJumpEntryUI screen.
 */
using UnityEngine;

public class BroadJumpEntry : ItemBaseFG {
	public void OnClick()
	{
		BroadJumpEntryUI.OpenUI ();
	}
}
