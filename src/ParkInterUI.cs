/*
 * Shows the item page for using park items on the pet held in the static petData. Awake fills each
 * child sprite from the prop list by index. A click looks up the prop and asks for confirmation,
 * and the confirm callback charges the user and sends the use request. After any confirmed
 * attempt, paid or not, the panel destroys itself.
 */
using Com.Zalsafen.Common.Tool;

using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Tool;

using Com.Zalsafen.Game.Manager;
using System;
using System.Collections.Generic;

using UnityEngine;

public class ParkInterUI : YxBaseUI
{
	private static ParkInterUI ins;
	public static PetData petData;

	[SerializeField]
	private Transform useItemPage;

	void Awake () {
		ins = this;
		PostInitUI();
	}

	private void PostInitUI()
	{
		List<ParkInterProp> list = ParkMgr.i.GetParkInterPropList();
		// Child i takes the icon of list entry i, so the prop list needs at least as many entries
		// as the page has children.
		for (int i = 0; i < useItemPage.childCount; i++) {
			Transform child = useItemPage.GetChild(i);
			UISprite uiSprite = child.GetComponent<UISprite>();
			if (uiSprite != null)
				uiSprite.spriteName = list[i].icon;
		}
	}

	/// <summary>
	/// Deducts locally before the request goes out. Gold is checked and subtracted directly; bone
	/// goes through HasEnoughBone and GameTool.SubMyBone. Any other currency returns false with no
	/// alert.
	/// </summary>
	public static bool DecreaseUserMoney(ParkInterProp data) {
		if (data == null)
			return false;
		switch (data.currencyType) {
		case CurrencyType.Gold:
			if (UserMgr.i.MyUserData.moneyData.Gold < data.cost) {
				TipMgr.i.Alert(String.Format(LocalLang.BUY_USE_GLOD_LACK, UserMgr.i.MyUserData.moneyData.Gold, data.cost));
				return false;
			} else {
                UserMgr.i.MyUserData.moneyData.Gold -= data.cost;
				return true;
			}
		case CurrencyType.Bone:
			if (UserMgr.i.MyUserData.moneyData.HasEnoughBone(data.cost)) {
				GameTool.SubMyBone(data.cost);
				return true;
			} else {
				TipMgr.i.Alert(String.Format(LocalLang.BUY_USE_BONE_LACK,  UserMgr.i.MyUserData.moneyData.TotalBone, data.cost));
				return false;
			}
		default:
			return false;
		}
	}

	#region 点击事件
	
	private void OnClickItem1 () {
		Debug.Log("[ParkInterUI.OnClickItem4] use item 1 ");
		UseParkInterItem(1);
	}
	
	private void OnClickItem2 () {
		Debug.Log("[ParkInterUI.OnClickItem4] use item 2 ");
		UseParkInterItem(2);
	}
	
	private void OnClickItem3 () {
		Debug.Log("[ParkInterUI.OnClickItem4] use item 3 ");
		UseParkInterItem(3);
	}
	
	private void OnClickItem4 () {
		Debug.Log("[ParkInterUI.OnClickItem4] use item 4 ");
		UseParkInterItem(4);
	}
	#endregion
	

	private void UseParkInterItem(int id) {
		if(petData==null)
		{
			return;
		}
		ParkInterProp prop = ParkMgr.i.GetParkInterProp(id);
		if (prop != null) {
			// A currency type value of 0 picks the gold label; any other value picks the bone
			// label.
			TipMgr.i.Confirm(String.Format(LocalLang.WANT_TO_USE_ITEM, prop.cost, (int)prop.currencyType == 0 ? LocalLang.GOLD : LocalLang.BONE, prop.name),
			                 CallBackToUse, prop);
		}
	}
	
	private void CallBackToUse(System.Object param) {
		ParkInterProp prop = param as ParkInterProp;
		if (prop == null)
			return;
		ParkDto dto = new ParkDto();
		dto.userId = UserMgr.i.MyUserId;
		dto.tUserId = petData.userId;
		dto.itemId = prop.id;
		// The request is sent only when the charge succeeds, but GC runs either way.
		if (DecreaseUserMoney(prop)) {
			GameBridge.logicMgr.GetLogic<ParkLogic>().UseInterItem(dto);
		}
		GC();
	}
	
	public override void GC ()
	{
		base.GC ();
		GameTool.Destroy(this);
	}
	
	public void OnClose () {
		GC();
	}
}
