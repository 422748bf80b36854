/*
 * Shop-goods row data; the item field stays null until InitStdItem looks the item up by the
 * current id.
 */
using UnityEngine;
using Com.Zalsafen.Game.Manager;

public class TravelGoodsItem : Com.Zalsafen.Common.UI.YxWrapItemData
{
	private string sID;
	public string strId
	{
		get { return sID; }
		set { sID = value; }
	}
	public int nPrice;
	public int nCurrencyType;
	public int nType;
	public int nMapId;
	public float nDiscount;
	public StdItem item;
	public void InitStdItem()
	{
		// Reads sID at call time, so strId must be set before this runs.
		item = ItemMgr.i.GetStdItem(sID);
	}
}
