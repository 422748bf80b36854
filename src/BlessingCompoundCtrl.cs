/*
 * Drives the blessing compound panel. SetCompoundInfo fills two material slots and one result slot
 * from the bag and shows the fee. DoCompound checks the materials and the currency and then asks
 * for confirmation. DoRealCompound sends the compound request through BagLogic, and the reply
 * comes back to CompoundItemUICallBack. The callback takes two units off the first bag stack, adds
 * the returned items to the bag and shows the result in the third slot. SetCompoundInfo and
 * DoCompound work out the fee stage the same way.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Tool;

using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;

public class BlessingCompoundCtrl:YxBaseUI
{
	public GameObject compoundPanel;
	public GameObject btnCompound;
	/// <summary>
	/// Slots 0 and 1 show the two materials and slot 2 shows the compound result, so the array
	/// needs at least three entries.
	/// </summary>
	public CompoundItem[] compoundItems;
	public UILabel lblTipsTop;
	public UILabel lblFee;
	public UILabel lblBtnCompound;

	/// <summary>
	/// Item passed to SetCompoundInfo; DoCompound and the callback look up its bag stacks by sId
	/// and its upper stage by nId.
	/// </summary>
	private BagItem compoundItem;
	/// <summary>
	/// Set only by a successful reply that carries bag_data, and never reset inside this class.
	/// </summary>
	private bool isCompundSuccess=false;
	/// <summary>
	/// Computed in SetCompoundInfo from the bag at display time; DoRealCompound checks the bag
	/// again when the player confirms.
	/// </summary>
	private bool canCompoud=false;

	public override void FreshLanguage ()
	{
		base.FreshLanguage ();
		GameTool.SetUILabelFont (lblTipsTop,lblFee,lblBtnCompound);
	}
	
	// Use this for initialization
	void Awake () {
		FreshLanguage ();
		InitUIText ();
	}

	void InitUIText(){
		lblBtnCompound.text = LocalLang.DONATE.BTN_COMPOUND;
	}

	public void SetCompoundInfo(BagItem item){
		if (item == null) {
			return;		
		}
		compoundItem = item;
		// Bag stacks of the same item; num[0] is read without a count check, so the item must have
		// at least one stack here.
		List<BagItem> num = BagMgr.i.GetDataListByItemId (item.sId);
		compoundItems [0].SetData (num [0], false);
		// Both materials may come from one stack. A stack of 3 fills both slots from stack 0. Two
		// stacks of 1 fill them from stack 0 and stack 1. A single stack of 1 shows slot 1 as
		// empty and blocks compounding.
		if (num [0].num > 1) {
			compoundItems [1].SetData (num [0], false);
			canCompoud=true;
		} else if (num.Count > 1) {
			compoundItems [1].SetData (num [1], false);
			canCompoud=true;
		} else {
			compoundItems [1].SetData (num [0], true);
			canCompoud=false;
		}

		string upperItemId = PetDonateMgr.GetUpperStageBlessingItemId (item.nId);
		BagItem upperItem = new BagItem ();
		upperItem.sId = upperItemId;
		// The result slot gets a new BagItem that carries only the upper stage sId, and it is
		// drawn as empty until a compound succeeds.
		compoundItems [2].SetData (upperItem, true);
		lblTipsTop.text = ItemMgr.i.GetItemDes (upperItemId).name;

		int id = CommonUtils.ParseInt16 (upperItemId);
		int stage = ItemConstants.GetBlessingStageById(id);
		// Fees are looked up for stages 2 to 6 only; a computed stage of 1 uses the stage 2 fee
		// and a stage of 7 uses the stage 6 fee.
		stage = Mathf.Clamp (stage,2,6);
		BlessingCompoundFee bcf = PetDonateMgr.i.GetBlessingCompoundFee (stage);
		// feeType 0 is priced in gold and 1 in bone; any other type leaves lblFee unchanged.
		if (bcf.feeType == 0) {
			lblFee.text = LocalLang.DONATE.COMPOUND_FEE+":"+bcf.feeNum+LocalLang.GOLD;
		} else if (bcf.feeType == 1) {
			lblFee.text = LocalLang.DONATE.COMPOUND_FEE+":"+bcf.feeNum+LocalLang.BONE;
		}

		compoundPanel.SetActive (true);
	}

	public void DoCompound(){
		//强化成功点了强化按钮以后关闭界面
		if (isCompundSuccess) {
			PetDonateUI.i.CloseUI();
			return;
		}
		if (compoundItem == null) {
			return;		
		}
		if (!canCompoud) {
			TipMgr.i.Alert(LocalLang.DONATE.BLESSING_NOT_ENOUGH);
			return;		
		}

		string upperItemId = PetDonateMgr.GetUpperStageBlessingItemId (compoundItem.nId);
		int id = CommonUtils.ParseInt16 (upperItemId);
		int stage = ItemConstants.GetBlessingStageById(id);
		stage = Mathf.Clamp (stage,2,6);
		BlessingCompoundFee bcf = PetDonateMgr.i.GetBlessingCompoundFee (stage);
		// The fee is checked against the current gold or bone total before the dialog opens; any
		// feeType other than 0 or 1 shows no dialog at all.
		if (bcf.feeType == 0) {
			//金币不够
			if (UserMgr.i.MyUserData.moneyData.Gold < bcf.feeNum) {
				TipMgr.i.Alert(LocalLang.POOR_GOLD);
				return;
			}
			TipMgr.i.Confirm(string.Format(LocalLang.DONATE.COMPOUND_CONFIRM_TIPS,bcf.feeNum,LocalLang.GOLD,ItemMgr.i.GetItemDes(upperItemId).name), DoRealCompound);
		} else if (bcf.feeType == 1) {
			//骨头不够
			if (UserMgr.i.MyUserData.moneyData.TotalBone < bcf.feeNum) {
				TipMgr.i.Alert(LocalLang.POOR_BONE);
				return;
			}
			TipMgr.i.Confirm(string.Format(LocalLang.DONATE.COMPOUND_CONFIRM_TIPS,bcf.feeNum,LocalLang.BONE, ItemMgr.i.GetItemDes(upperItemId).name), DoRealCompound);
		}
	}

	void DoRealCompound(object param){
		// Reads the bag again because it can change between opening the panel and confirming.
		List<BagItem> num = BagMgr.i.GetDataListByItemId(compoundItem.sId);
		if (num == null || num.Count == 0) {
			return;		
		}
		// The request names a single stack by sId and idx, so that first stack has to hold at
		// least two units.
		if (num[0].num < 2) {
			TipMgr.i.Alert(LocalLang.DONATE.BLESSING_NOT_ENOUGH);
			return;		
		}
		BagDto dto = GameTool.GetDto<BagDto> ();
		dto.itemId = num [0].sId;
		dto.idx = num [0].idx;
		dto.uiCallback = CompoundItemUICallBack;
		// Disabled to block repeated requests; only the callback turns it back on, and only when
		// the reply carries bag_data.
		btnCompound.GetComponent<BoxCollider> ().enabled = false;
		GetLogic<BagLogic> ().CompoundBlessing (dto);
	}

	public void CloseUI(){
		PetDonateUI.i.CloseUI ();
	}

	public void CompoundItemUICallBack (BaseDto dto) {
		BagDto blessingDto = dto.ParseDto<BagDto> ();
		// Only replies whose cmd is "11" are handled, and failed replies change nothing here.
		switch (blessingDto.cmd) {
		case "11":
			if(dto.IsSuccess){
				//删除两个材料，如果数量为0，则直接删除，否则刷新数量

				if (compoundItem != null) {
					List<BagItem> baglist = BagMgr.i.GetDataListByItemId (compoundItem.sId);
					// Takes the two consumed units off the client copy, from the same first stack
					// the request named.
					baglist [0].num -= 2;;
					//删除bag
					if (baglist [0].num <= 0) {
						BagMgr.i.DeleteItem (baglist [0]);
					}
					compoundItems [0].SetData(compoundItem,true);
					compoundItems [1].SetData(compoundItem,true);
				}

				if (dto.resposeJSON.RecdHasKey ("bag_data")) {
					Hashtable bag_data = dto.resposeJSON.GetRecd<Hashtable> ("bag_data");
					BagItem item = null;
					// Each non-null entry is parsed and added to the bag; item keeps the last one
					// parsed, which slot 2 then shows.
					foreach (Hashtable value in bag_data.Values) {
						if (value != null) {
							item = BagMgr.i.ParseBagItem (value,UserMgr.i.strMyUserId);
							BagMgr.i.AddItem (item);
						}
					}
					TipMgr.i.Alert(LocalLang.DONATE.BLESSING_SUCC_COMPOUND);

					btnCompound.GetComponent<BoxCollider> ().enabled = true;
					isCompundSuccess = true;
					lblBtnCompound.text = LocalLang.OKBTN;

					compoundItems [2].SetData(item,false);
				}

				// Refreshes the bag view after every successful reply, with or without bag_data.
				BagUI.FreshBagUI();
			}
			break;
		}
	}
}
