/*
 * Renders one park room row in a wrapped list. A click enters that room unless it is full for the
 * user's VIP status.
 */
using UnityEngine;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Manager;

public class ParkLobbyHouseAttr : YxWrapItemAttr
{
	public ParkHouseData mData;
    [SerializeField]
	private UILabel houseId;
	[SerializeField]
	private UILabel houseName;
	[SerializeField]
	private UILabel houseNumber;
	private Color dftNumberLableColor;
	private Color fullNumberLableColor = new  Color(1,0,0);

    void Awake()
	{
		// Keeps the label's original color so that SetData can restore it on recycled rows that
		// were turned red.
		dftNumberLableColor = this.houseNumber.color;
	}
	
	public override void SetData (YxWrapItemData data, int realIdx, int nIndex = 0)
	{
		if (data is ParkHouseData)
		{
			mData = data as ParkHouseData;
			// An id above 9999 returns before any label is written. mData is already set by then,
			// so a click still targets that room.
			if (mData.id > 9999) {
				Debug.LogError("房间序号错误");
				return;
			}
			FreshLanguage ();
			this.houseId.text = "ID " + mData.id;
			this.houseName.text = mData.name;
			this.houseNumber.text = mData.curNumber.ToString()+"/"+ mData.maxNumberNoneVip.ToString();
			if(mData.curNumber >= mData.maxNumberVip){
				this.houseNumber.color = fullNumberLableColor;
			}else{
				this.houseNumber.color = dftNumberLableColor;
			}
		}
	}
	
	public override void FreshLanguage ()
	{
		base.FreshLanguage ();
		GameTool.SetUILabelFont (new UILabel[]{
			houseId,
			houseName,
			houseNumber
		});
	}
	
	private void OnClick()
	{
		if (mData.IsFull(UserMgr.i.MyUserData.IsVip)) {
			TipMgr.i.Alert(LocalLang.THE_HOUSE_IS_FULL);
			return;
		}
		ParkLobbyUI.EnterPark (mData.id);
	}
}
