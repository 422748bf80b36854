/*
 * Opens the chat bubble panel in the middle UI layer and fills each of its grid children from
 * BubbleMgr's table.
 */
using System;
using Com.Zalsafen.Common.Tool;
using UnityEngine;

public class BubbleUI : YxBaseUI
{
	public UIGrid grid;

	public static void OpenUI()
	{
		UIParent.AddUIToLayer<BubbleUI> (UILayerDef.MiddleLayer);
	}

	// Use this for initialization
	void Start()
	{
		for (int i = 0; i < grid.GetChildList().Count; i++)
		{
			DebugTool.LogError("===============================BubbleUI index:" + i);
			// Child i gets the settings with id i + 1, so the table needs ids 1 through the child
			// count.
			grid.GetChild(i).GetComponent<BubbleItem>().InitData(BubbleMgr.i.bubbleCfg2Id[i + 1]);
		}
	}

	// Update is called once per frame
	void Update()
	{
	}
	
	public override void GC()
	{
		base.GC();
		UIParent.RemoveUI<BubbleUI> ();
	}
	
	public void OnClickClose()
	{
		GC ();
	}
}
