/*
 * Wrap-list data carrying one VipItem for a VIP row.
 */
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Manager;

public class VipUIWrapItemData : YxWrapItemData
{
	public VipItem item;
}
