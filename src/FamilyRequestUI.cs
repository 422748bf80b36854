/*
 * Lists the pending requests to join a family in a wrapping scroll view and sends agree and ignore
 * actions to the family logic. Show resets the scroll state and list, then asks the server for
 * requests; pulling the list back to its head asks again. A successful reply to the fetch, agree
 * or ignore command rebuilds the list from the family manager's cache.
 */
using System.Collections.Generic;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Logic;
using UnityEngine;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Dto.Impl;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.Data;

public class FamilyRequestUI : YxBaseUI {

	public UIPanel			uiPanel;

	public YxUIWrapContent 	wrapContent;

	/// <summary>
	/// Set by Show and read by RequestDatas, so Show must run before any refresh.
	/// </summary>
	private FamilyInfoData	infoData;

	public void 	Show(FamilyInfoData infoData) {
		this.infoData = infoData;
		GameTool.SetActive(true, this.gameObject);
		// Clears the expanded row left over from an earlier showing.
		FamilyRequestItem.current = null;

		// 初始化列表参数
		InitListParams();
		// 家族列表数据
		RequestDatas();
	}

	// Use this for initialization
	void Start () {
		wrapContent.gotoHeadFreshDelegate = RequestDatas;
	}

	private void 	RequestDatas() {
		FamilyDto dto 			= GameTool.GetDto<FamilyDto>();
		dto.familyId 			= infoData.id;
		dto.uiCallback 			= this.FreshUI;
		this.GetLogic<FamilyLogic>().GetMemRequest(dto);
	}

	public override void FreshUI (BaseDto dto)
	{
		base.FreshUI (dto);
		DebugTool.LogError("=========================刷新界面:" + dto.IsSuccess + ", dto.cmd:" + dto.cmd);
		if(!dto.IsSuccess) {
			return;
		}
		// For all three commands the list is rebuilt from the cache entry stored under 17, so
		// agree and ignore results show the refreshed request list.
		switch(dto.cmd) {
		case "17":
		case "20":
		case "21":
			InitListParams();
			wrapContent.ItemList = FamilyMgr.i.GetCacheData("17"); break;
		}
	}

	/// <summary>
	/// Scrolls back to the top: the clip offset is zeroed, the panel goes back to y -25, the clip
	/// region is re-centered with its size kept, and the list is emptied.
	/// </summary>
	private void InitListParams() {
		uiPanel.clipOffset 			= Vector2.zero;
		uiPanel.transform.localPosition = new Vector3(0, -25, 0);
		uiPanel.baseClipRegion = new Vector4(0, 0, uiPanel.baseClipRegion.z, uiPanel.baseClipRegion.w);
		wrapContent.ItemList 		= new List<YxWrapItemData>();
	}

	public void 	CallBackAgree(FamilyRequestData reqData) {
		FamilyDto dto 			= GameTool.GetDto<FamilyDto>();
		// The family id is taken from the family manager instead of this panel's own data.
		dto.familyId 			= FamilyMgr.i.GetMyFamilyInfoData().id;
		dto.userId 				= reqData.userId;
		dto.uiCallback 			= this.FreshUI;
		this.GetLogic<FamilyLogic>().AgreeRequest(dto);
	}

	public void 	CallBackIgnore(FamilyRequestData reqData) {
		FamilyDto dto 			= GameTool.GetDto<FamilyDto>();
		dto.familyId 			= FamilyMgr.i.GetMyFamilyInfoData().id;
		dto.userId 				= reqData.userId;
		dto.uiCallback 			= this.FreshUI;
		this.GetLogic<FamilyLogic>().IgnoreRequest(dto);
	}


	// Update is called once per frame
	void Update () {
		
	}
}
