/*
 * Holds one combine entry as list-row data, with each ingredient item id and its needed count kept
 * in itemLt.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Zalsafen.Game.Manager;

public class TravelCombineItemData : Com.Zalsafen.Common.UI.YxWrapItemData
{  
	public int nId;
	public string strFinalPropId;
	public int nNum;
	public int nMapId;
	public int type;
	/// <summary>
	/// Starts as an empty list, so ingredients can be added straight away without a null check.
	/// </summary>
	public List<TravelCombineItemStd> itemLt = new List<TravelCombineItemStd>();
}

public class TravelCombineItemStd
{
	public string strItemId;
	public int nNeedCount;
}
