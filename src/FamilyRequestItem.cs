/*
 * Draws one row of the join-request list and lets a manager accept or ignore that request. A
 * static field tracks the single expanded row; clicking a row collapses the previous one, and the
 * agree and ignore buttons appear only for users with the request-management power. Confirmed
 * actions are passed to the request panel reached through the profile screen's static instance.
 */
using UnityEngine;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Logic;

public class FamilyRequestItem : YxWrapItemAttr {
	
	
	private const string BG_SPR_NAME_0 = "select_bg5";
	
	private const string BG_SPR_NAME_NORMAL2 = "select_bg3";
	
	private const string BG_SPR_NAME_1 = "select_bg1";
	
	public		UILabel			lbLv;
	
	public		UILabel			lbName;
	
	public		UILabel			lbContent;
	
	public		UITexture		icon;
	
	public 		UISprite 		sprBg;
	
	public		GameObject		btnAgree;
	
	public 		GameObject 		btnIgnore;
	
	private FamilyRequestData 	requestData;
	
	/// <summary>
	/// The row whose buttons are showing; clicking the same row again sets it back to null.
	/// </summary>
	public 	static	FamilyRequestItem	current = null;

	/// <summary>
	/// Rows that are not FamilyRequestData are left unchanged. A gender-based default avatar is set
	/// before the head download, and even rows use select_bg5 while odd rows use select_bg1.
	/// </summary>
	public override void SetData (YxWrapItemData data, int realIdx, int nIndex = 0)
	{
		if(data is FamilyRequestData) {
			this.realIdx 		= realIdx;
			requestData 				= data as FamilyRequestData;
			
			lbLv.text 			= requestData.lv.ToString();
			lbName.text 		= requestData.userName;
			GameTool.SetUILabelText(lbContent, requestData.requestContent);
			
			icon.mainTexture 	= UnityTools.GetResources<Texture>("Texture/" + (requestData == null || !requestData.m_IsBoy ? "npc_photo_g" : "npc_photo_b"));
			GameTool.GetHeadImg(requestData.headUrl, requestData.headVer, GetHeadImg);
			// Recycled rows start collapsed, so buttons from the row's previous data do not carry
			// over.
			UnChoose();
			
			sprBg.spriteName 	= realIdx % 2 == 0 ? BG_SPR_NAME_0 : BG_SPR_NAME_1;
			
		}
	}
	
	public void 	GetHeadImg(DownLoadData  data) {
		if (data.obj != null && data.obj is Texture2D) {
			icon.mainTexture = data.obj as Texture2D;
		}
	}
	
	public override void FreshLanguage ()
	{
		base.FreshLanguage ();
		GameTool.SetUILabelFont(lbLv, lbName, lbContent);
		GameTool.SetBtnFont(btnAgree, btnIgnore);
	}
	
	// Use this for initialization
	void Start () {
		FreshLanguage();
		GameTool.SetBtnLabelTxt(btnIgnore, LocalLang.IGNORE);
		GameTool.SetBtnLabelTxt(btnAgree, LocalLang.AGREE);
	}
	
	public void UnChoose() {
		HideBtns();
	}
	
	private void 	HideBtns() {
		GameTool.SetActive(false, btnAgree, btnIgnore);
	}
	
	/// <summary>
	/// Buttons are hidden first and shown again only if the user holds the power, so a row without
	/// that power stays collapsed even while it is current.
	/// </summary>
	private void 	FreshBtns() {
		HideBtns();
		if(FamilyMgr.i.MeetMyPower(FamilyPowerEnum.Manager_Request)) {
			GameTool.SetActive(true, btnAgree, btnIgnore);
		}
	}
	
	public void Choose() {
		current = this;
		FreshBtns();
	}
	
	public void OnClickBtn(GameObject btn) {
		AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);
		if(btn == this.btnAgree) {
			// The buttons are hidden only after the confirm dialog is accepted; cancelling keeps
			// them visible.
			TipMgr.i.Confirm(string.Format(LocalLang.CONFIRM_AGREE_JOIN_FAMILY_REQUEST, requestData.userName), delegate(object param) {
				HideBtns();
				FamilyProfileUI.i.memTotalUI.requestUI.CallBackAgree(requestData);
			});
		} else if(btn == this.btnIgnore) {
			TipMgr.i.Confirm(string.Format(LocalLang.CONFIRM_IGNORE_JOIN_FAMILY_REQUEST, requestData.userName), delegate(object param) {
				HideBtns();
				FamilyProfileUI.i.memTotalUI.requestUI.CallBackIgnore(requestData);
			});
		}
	}
	
	/// <summary>
	/// Clicking the current row collapses it and clears current; clicking any other row collapses
	/// the old one and expands this one.
	/// </summary>
	public void 	OnClickItem() {
		if(current != null) {
			current.UnChoose();
		}
		if(current != this) {
			Choose();
		} else {
			current = null;
		}
	}
}
