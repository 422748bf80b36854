/*
 * Drives the VIP screen, a single panel that switches between a normal level list, a super card
 * page and several tip overlays. OpenUI adds the panel to the middle layer and stores the mode, an
 * optional close callback and a flag in static fields, because the instance has not run Start yet.
 * Start applies fonts and then InitUI, which switches on the stored mode to set which panels are
 * visible and fill one of them. Click handlers either call SetVipType to rerun InitUI with a new
 * mode or hide a single overlay. Server requests for energy, the gift bag and the super card carry
 * callbacks that update user flags and redraw the super page.
 */
using UnityEngine;
using System;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Tool;

public class VipUI : YxBaseUI {

	/// <summary>
	/// Level list panel; in normal mode it is shown on top of superPanel, so hiding it reveals the
	/// super page again.
	/// </summary>
	public GameObject normalPanel;
	public UITexture normal_HeadIcon;
	public UISprite normal_Slider;
	public UISprite normal_forceSprite;
	
	public UILabel normal_UserNameTitle;
	public UILabel normal_UserName;
	public UISprite normal_CurrentLvVip;
	public UISprite normal_NextLvVip;
	public UILabel normal_NextLvPrivilege;
	public UILabel normal_PayBtnName;
	public UILabel normal_UpdBtnName;
	public UILabel normal_VipProgress;
	
	public UILabel normal_VipLvLable;
	public YxUIWrapContent itemNormalContent;
	public UIScrollView scrollView;

	public GameObject superPanel;

	public YxUIWrapContent itemContent;
	public UISlider super_Slider;
	public UISprite super_forceSprite;
	public UISprite super_EnergySprite;
	public UISprite super_PackageSprite;
	public UISprite super_TimeSprite;
	public UISprite super_TimeMarkSprite;
	public UISprite super_CurrentLvVip;
	public UISprite super_NextLvVip;
	public UILabel super_VipProgress;
	public UILabel super_VipProgressDesc;
	public UILabel super_EnergyNum;
	public UILabel super_GiftBagNum;
	public UILabel super_EnergyName;
	public UILabel super_GiftBagName;
	public UILabel super_PayBtnName;
	public UILabel super_UpdBtnName;
	public UILabel super_PrivilegeBtnName;
	public UISprite super_EnergyRotateBg;
	public UISprite super_GiftRotateBg;
	public UILabel super_BecameVipDesc;
	public UILabel super_title;

	/// <summary>
	/// Container for every tip overlay; InitUI turns it on in all listed modes.
	/// </summary>
	public Transform noticePanel;

	/// <summary>
	/// Background shown behind a tip overlay; every Close*UI method hides it together with its
	/// overlay and buttons.
	/// </summary>
	public Transform noticeBgPanel;

	public GameObject notice_CloseBtn;
	public GameObject notice_OkBtn;
	public GameObject notice_UpdBtn;
	public UILabel notice_UpdBtnName;

	public Transform congratulatePanel;
	public UILabel congratulate_VipLv;
	public UILabel congratulate_Become;
	public UILabel congratulate_NextPrivilege;

	public Transform nextPrivilegePanel;
	public UILabel nextPrivilegeTitle;
	public UILabel nextPrivilegeContent;

	public Transform notVipPanel;
	public UILabel notVip_PayBtnName;
	public UILabel notVip_Title;
	public UILabel notVip_HavePay;
	public UILabel notVip_HavePayNum;	
	public UILabel notVip_BeVipCondition;

	public Transform vipOverduePanel;
	public UILabel vipOverdue_Title;
	public UILabel vipOverdue_UR;
	public UILabel vipOverdue_Over;

	public Transform updCallBackPanel;
	public UILabel updCallBack_Title;
	public UILabel updCallBack_ValidDate;

	public Transform updSvipPanel;
	public UITexture updSvipPanel_Icon;
	public UILabel updSvipPanel_UpdTo;
	public UILabel updSvipPanel_Time;
	public UILabel updSvipPanel_GetMore;

	public Transform validDatePanel;
	public UILabel validDate_Title;
	public UILabel validDate_EndTime;

	public Transform openPackage;
	public UILabel openPkg_CongratulateGot_Label;
	public UILabel openPkg_Award;
	public UITexture openPkg_AwardIcon;
	#region **************** vars

	/// <summary>
	/// Static so OpenUI can set it before this instance's Start reads it; CloseUI resets it to
	/// E_SUPER_VIP.
	/// </summary>
	private static E_VIP_TYPE m_eType;

	/// <summary>
	/// Set in Awake and read through i and by InitSuperUI.
	/// </summary>
	private static VipUI ins;

	//当关闭时执行的回调
	private static CallFunc closeUICallBack;
	//关台vipui时是否通过回值打开另一个ui
	private static bool m_bIsOpenSelfUI = false;

	/// <summary>
	/// Set once an energy request has been sent, so repeated taps from this instance send no second
	/// request.
	/// </summary>
	private bool bClickGotEnergy;
	/// <summary>
	/// Same guard as bClickGotEnergy, for the gift bag request.
	/// </summary>
	private bool bIsClickGiftBag;

	#endregion
	//==============================================
	#region **************** method
	public static VipUI i {
		get {	return ins;	}
	}

	/// <summary>
	/// Adds the panel first and stores the mode afterwards; this works because InitUI runs from
	/// Start, after Awake. For example OpenUI(E_VIP_TYPE.E_TIP_NOT_VIP, false, true, cb) shows the
	/// not-VIP tip, and on close opens SelfInfoUI and calls cb once.
	/// </summary>
	public static void OpenUI(E_VIP_TYPE eType, bool bIsInTop = false, bool bIsOpenSelfUI = false,CallFunc func = null) {
		UIParent.AddUIToLayer<VipUI>(UILayerDef.MiddleLayer);
		m_eType = eType;
		m_bIsOpenSelfUI = bIsOpenSelfUI;
		closeUICallBack = func;
	}

	/// <summary>
	/// Publishes this instance through the static accessor before any Start runs.
	/// </summary>
	void Awake() {
		ins = this;
	}

	/// <summary>
	/// Fonts are set before InitUI so any text InitUI writes uses the current language font.
	/// </summary>
	void Start() {
		FreshLanguage();
		InitUI();
	}

	/// <summary>
	/// Sets the font on the labels listed here, one call per label or a grouped call for several
	/// super labels.
	/// </summary>
	public override void FreshLanguage() {
		GameTool.SetUILabelFont(normal_UserNameTitle);
		GameTool.SetUILabelFont(normal_UserName);
		GameTool.SetUILabelFont(normal_NextLvPrivilege);
		GameTool.SetUILabelFont(normal_PayBtnName);
		GameTool.SetUILabelFont(normal_UpdBtnName);
		GameTool.SetUILabelFont(normal_VipProgress);

		GameTool.SetUILabelFont(super_PrivilegeBtnName);
		GameTool.SetUILabelFont(super_PayBtnName);
		GameTool.SetUILabelFont(super_GiftBagNum, super_title, super_BecameVipDesc, super_EnergyName, super_UpdBtnName, super_VipProgressDesc, super_GiftBagName);
		GameTool.SetUILabelFont(super_EnergyNum);
		GameTool.SetUILabelFont(super_VipProgress);

		GameTool.SetUILabelFont(notice_UpdBtnName);

		GameTool.SetUILabelFont(congratulate_VipLv);
		GameTool.SetUILabelFont(congratulate_Become);
		GameTool.SetUILabelFont(congratulate_NextPrivilege);

		GameTool.SetUILabelFont(nextPrivilegeTitle);
		GameTool.SetUILabelFont(nextPrivilegeContent);

		GameTool.SetUILabelFont(notVip_PayBtnName);
		GameTool.SetUILabelFont(notVip_Title);
		GameTool.SetUILabelFont(notVip_HavePay);
		GameTool.SetUILabelFont(notVip_HavePayNum);
		GameTool.SetUILabelFont(notVip_BeVipCondition);

		GameTool.SetUILabelFont(vipOverdue_Title);
		GameTool.SetUILabelFont(vipOverdue_UR);
		GameTool.SetUILabelFont(vipOverdue_Over);

		GameTool.SetUILabelFont(updCallBack_Title);
		GameTool.SetUILabelFont(updCallBack_ValidDate);

		GameTool.SetUILabelFont(updSvipPanel_UpdTo);
		GameTool.SetUILabelFont(updSvipPanel_Time);
		GameTool.SetUILabelFont(updSvipPanel_GetMore);

		GameTool.SetUILabelFont(openPkg_CongratulateGot_Label);
		GameTool.SetUILabelFont(openPkg_Award);


	}

	/// <summary>
	/// 关闭整个面板
	/// </summary>
	public void CloseUI() {
		// Removes the panel, plays the close sound, opens the player info UI when OpenUI asked for
		// it, then fires and clears the callback so it runs at most once. The statics are reset
		// last so a later OpenUI starts from defaults.
		UIParent.RemoveUI<VipUI>();
		AudioFactory.i.PlaySound("Audio/Sound/btn_xx", false);

		if (m_bIsOpenSelfUI)
		{
			SelfInfoUI.Open(UserMgr.i.MyUserData);
		}

		if (closeUICallBack != null) {
			closeUICallBack.Invoke(null);
			closeUICallBack = null;
		}
		m_bIsOpenSelfUI = false;
		m_eType = E_VIP_TYPE.E_SUPER_VIP;
	}

	/// <summary>
	/// Closes only the first overlay found active, checked in this order: next privilege, renewal,
	/// gift bag, valid date, then the level list; if none is active the whole panel closes. For
	/// example, with both the next privilege tip and the level list showing, one call hides only
	/// the tip.
	/// </summary>
	public void CloseNoticeUI(){

		if(nextPrivilegePanel.gameObject.activeSelf){
			CloseNextPrivilegeUI();
		}else if(updSvipPanel.gameObject.activeSelf){
			CloseUpdSVipUI();
		}else if( openPackage.gameObject.activeSelf){
			CloseOpenPkgUI();
		}else if(validDatePanel.gameObject.activeSelf){
			CloseValidDateUI();
		}else if(normalPanel.gameObject.activeSelf){
			CloseNormal();
		}else{
			CloseUI();
		}
		AudioFactory.i.PlaySound("Audio/Sound/btn_xx", false);

	}

	/// <summary>
	/// Opens the shop when it is not open, or redirects the open one, with fixed arguments, then
	/// closes this panel, which also runs the close callback.
	/// </summary>
	public void OnClickPay() {
		if(null == ShopUI.i)
		{
			ShopUI.OpenUI(0, 4, 0);
		}
		else
		{
			ShopUI.OpenTo(0, 4, 0);
		}
		CloseUI();
	}

	/// <summary>
	/// 设置显示面板
	/// </summary>
	private void SetVipType(E_VIP_TYPE eType) {
		m_eType = eType;
		InitUI();
	}

	/// <summary>
	/// 初始化面板
	/// </summary>
	private void InitUI() {
		// Each case sets every panel and notice button explicitly, so nothing from the previous
		// mode stays visible; a mode not listed here leaves all panels as they were.
		switch (m_eType) {
			// Normal mode keeps superPanel active underneath the level list and shows no tip
			// background.
			case E_VIP_TYPE.E_NORMAL_VIP://我的vip
			normalPanel.SetActive(true);
			superPanel.SetActive(true);
			noticePanel.gameObject.SetActive(true);
			openPackage.gameObject.SetActive(false);
			noticeBgPanel.gameObject.SetActive(false);
			notice_CloseBtn.gameObject.SetActive(false);
			notice_OkBtn.gameObject.SetActive(false);
			notice_UpdBtn.gameObject.SetActive(false);
			congratulatePanel.gameObject.SetActive(false);
			nextPrivilegePanel.gameObject.SetActive(false);
			notVipPanel.gameObject.SetActive(false);
			vipOverduePanel.gameObject.SetActive(false);
			updCallBackPanel.gameObject.SetActive(false);
			updSvipPanel.gameObject.SetActive(false);
			validDatePanel.gameObject.SetActive(false);
			InitNormalUI();
			break;
			case E_VIP_TYPE.E_SUPER_VIP://超级vip
			normalPanel.SetActive(false);
			superPanel.SetActive(true);
			noticePanel.gameObject.SetActive(true);
			openPackage.gameObject.SetActive(false);
			noticeBgPanel.gameObject.SetActive(false);
			notice_CloseBtn.gameObject.SetActive(false);
			notice_OkBtn.gameObject.SetActive(false);
			notice_UpdBtn.gameObject.SetActive(false);
			congratulatePanel.gameObject.SetActive(false);
			nextPrivilegePanel.gameObject.SetActive(false);
			notVipPanel.gameObject.SetActive(false);
			vipOverduePanel.gameObject.SetActive(false);
			updCallBackPanel.gameObject.SetActive(false);
			updSvipPanel.gameObject.SetActive(false);
			validDatePanel.gameObject.SetActive(false);
			InitSuperUI();
			break;
			case E_VIP_TYPE.E_TIP_CONGRATULATE://恭喜
			normalPanel.SetActive(false);
			superPanel.SetActive(false);
			noticePanel.gameObject.SetActive(true);
			openPackage.gameObject.SetActive(false);
			noticeBgPanel.gameObject.SetActive(true);
			notice_CloseBtn.gameObject.SetActive(false);
			notice_OkBtn.gameObject.SetActive(true);
			notice_UpdBtn.gameObject.SetActive(false);
			congratulatePanel.gameObject.SetActive(true);
			nextPrivilegePanel.gameObject.SetActive(false);
			notVipPanel.gameObject.SetActive(false);
			vipOverduePanel.gameObject.SetActive(false);
			updCallBackPanel.gameObject.SetActive(false);
			updSvipPanel.gameObject.SetActive(false);
			validDatePanel.gameObject.SetActive(false);
			InitCongratulateUI();
			break;
			case E_VIP_TYPE.E_TIP_NEXT_VIP_PRIVILEGE://N级专属尊享
			normalPanel.SetActive(false);
			superPanel.SetActive(false);
			noticePanel.gameObject.SetActive(true);
			openPackage.gameObject.SetActive(false);
			noticeBgPanel.gameObject.SetActive(true);
			notice_CloseBtn.gameObject.SetActive(false);
			notice_OkBtn.gameObject.SetActive(true);
			notice_UpdBtn.gameObject.SetActive(false);
			congratulatePanel.gameObject.SetActive(false);
			nextPrivilegePanel.gameObject.SetActive(true);
			notVipPanel.gameObject.SetActive(false);
			vipOverduePanel.gameObject.SetActive(false);
			updCallBackPanel.gameObject.SetActive(false);
			updSvipPanel.gameObject.SetActive(false);
			validDatePanel.gameObject.SetActive(false);
			InitNextPrivilegeUI();
			break;
			// Shows the not-VIP tip over the super page with a close button and no OK button.
			case E_VIP_TYPE.E_TIP_NOT_VIP://您不是vip
			normalPanel.SetActive(false);
			superPanel.SetActive(true);
			noticePanel.gameObject.SetActive(true);
			openPackage.gameObject.SetActive(false);
			noticeBgPanel.gameObject.SetActive(true);
			notice_CloseBtn.gameObject.SetActive(true);
			notice_OkBtn.gameObject.SetActive(false);
			notice_UpdBtn.gameObject.SetActive(false);
			congratulatePanel.gameObject.SetActive(false);
			nextPrivilegePanel.gameObject.SetActive(false);
			notVipPanel.gameObject.SetActive(true);
			vipOverduePanel.gameObject.SetActive(false);
			updCallBackPanel.gameObject.SetActive(false);
			updSvipPanel.gameObject.SetActive(false);
			validDatePanel.gameObject.SetActive(false);
			InitNotVipUI();
			break;
			// Shows the renewal offer over the super page with close and update buttons.
			case E_VIP_TYPE.E_TIP_UPD_VIP://续订vip
			normalPanel.SetActive(false);
			superPanel.SetActive(true);
			noticePanel.gameObject.SetActive(true);
			noticeBgPanel.gameObject.SetActive(true);
			notice_CloseBtn.gameObject.SetActive(true);
			notice_OkBtn.gameObject.SetActive(false);
			notice_UpdBtn.gameObject.SetActive(true);
			openPackage.gameObject.SetActive(false);
			congratulatePanel.gameObject.SetActive(false);
			nextPrivilegePanel.gameObject.SetActive(false);
			notVipPanel.gameObject.SetActive(false);
			vipOverduePanel.gameObject.SetActive(false);
			updCallBackPanel.gameObject.SetActive(false);
			updSvipPanel.gameObject.SetActive(true);
			validDatePanel.gameObject.SetActive(false);
			InitUpdSVipUI();
			break;
			// Shows the renewal success tip alone, with only an OK button.
			case E_VIP_TYPE.E_TIP_UPD_VIP_SUCCESS://您成功续订超级尊享卡
			normalPanel.SetActive(false);
			superPanel.SetActive(false);
			noticePanel.gameObject.SetActive(true);
			noticeBgPanel.gameObject.SetActive(true);
			notice_CloseBtn.gameObject.SetActive(false);
			notice_OkBtn.gameObject.SetActive(true);
			notice_UpdBtn.gameObject.SetActive(false);
			openPackage.gameObject.SetActive(false);
			congratulatePanel.gameObject.SetActive(false);
			nextPrivilegePanel.gameObject.SetActive(false);
			notVipPanel.gameObject.SetActive(false);
			vipOverduePanel.gameObject.SetActive(false);
			updCallBackPanel.gameObject.SetActive(true);
			updSvipPanel.gameObject.SetActive(false);
			validDatePanel.gameObject.SetActive(false);
			InitUpdSuccessUI();
			break;
			// Shows the expired card tip with close and update buttons, and the super page hidden.
			case E_VIP_TYPE.E_TIP_VIP_OVERDUE://超级尊享卡已过期
			normalPanel.SetActive(false);
			superPanel.SetActive(false);
			noticePanel.gameObject.SetActive(true);
			noticeBgPanel.gameObject.SetActive(true);
			notice_CloseBtn.gameObject.SetActive(true);
			notice_OkBtn.gameObject.SetActive(false);
			notice_UpdBtn.gameObject.SetActive(true);
			openPackage.gameObject.SetActive(false);
			congratulatePanel.gameObject.SetActive(false);
			nextPrivilegePanel.gameObject.SetActive(false);
			notVipPanel.gameObject.SetActive(false);
			vipOverduePanel.gameObject.SetActive(true);
			updCallBackPanel.gameObject.SetActive(false);
			updSvipPanel.gameObject.SetActive(false);
			validDatePanel.gameObject.SetActive(false);
			InitOverDueUI();
			break;
			// Shows the expiry date tip over the super page; InitValidDateUI relabels the update
			// button as renew.
			case E_VIP_TYPE.E_TIP_VALID_DATE://有效期
			normalPanel.SetActive(false);
			superPanel.SetActive(true);
			noticePanel.gameObject.SetActive(true);
			noticeBgPanel.gameObject.SetActive(true);
			notice_CloseBtn.gameObject.SetActive(true);
			notice_OkBtn.gameObject.SetActive(false);
			notice_UpdBtn.gameObject.SetActive(true);
			openPackage.gameObject.SetActive(false);
			congratulatePanel.gameObject.SetActive(false);
			nextPrivilegePanel.gameObject.SetActive(false);
			notVipPanel.gameObject.SetActive(false);
			vipOverduePanel.gameObject.SetActive(false);
			updCallBackPanel.gameObject.SetActive(false);
			updSvipPanel.gameObject.SetActive(false);
			validDatePanel.gameObject.SetActive(true);
			InitValidDateUI();
			break;
			// No init call here; OpenOpenPkgUI fills the award label and icon after switching to
			// this mode.
			case E_VIP_TYPE.E_TIP_GIFT_PACKAGE_CALL://礼包
			normalPanel.SetActive(false);
			superPanel.SetActive(true);
			noticePanel.gameObject.SetActive(true);
			noticeBgPanel.gameObject.SetActive(true);
			notice_CloseBtn.gameObject.SetActive(false);
			notice_OkBtn.gameObject.SetActive(true);
			notice_UpdBtn.gameObject.SetActive(false);
			openPackage.gameObject.SetActive(true);
			congratulatePanel.gameObject.SetActive(false);
			nextPrivilegePanel.gameObject.SetActive(false);
			notVipPanel.gameObject.SetActive(false);
			vipOverduePanel.gameObject.SetActive(false);
			updCallBackPanel.gameObject.SetActive(false);
			updSvipPanel.gameObject.SetActive(false);
			validDatePanel.gameObject.SetActive(false);
			break;
		}
	}

	/// <summary>
	/// Both help handlers show a single confirm-only alert with localized text.
	/// </summary>
	public void OnClickNotVipHelp(){
		TipMgr.i.Alert(string.Empty, LocalLang.NOT_VIP_HELP_NOTICE, LocalLang.CONFIRM, null, null, TipLevel.TIP);
	}
	public void OnClickUpdSvipHelp(){
		TipMgr.i.Alert(string.Empty, LocalLang.UPD_VIP_HELP_NOTICE, LocalLang.CONFIRM, null, null, TipLevel.TIP);
	}

	#region ******normalUI******
	/// <summary>
	/// 初始化普通UI
	/// </summary>
	private void InitNormalUI() {
		// Fills the level list from VipLogic; the other normal labels are not written here.
		itemNormalContent.ItemList = GetLogic<VipLogic>().GetVipInfo(E_VIP_TYPE.E_NORMAL_VIP);
	}

	/// <summary>
	/// Download callback for the head icon; any result that is null or not a Texture is ignored and
	/// the old texture stays.
	/// </summary>
	public void GetNormalHeadImg(DownLoadData data){
		if(data.obj != null && data.obj is Texture) {
				normal_HeadIcon.mainTexture = data.obj as Texture;
		}
	}	

	/// <summary>
	/// 打开 续费面板
	/// </summary>
	public void OpenUdpUI() {
		updSvipPanel.gameObject.SetActive(true);
		notice_CloseBtn.gameObject.SetActive(true);
		notice_UpdBtn.gameObject.SetActive(true);
		noticeBgPanel.gameObject.SetActive(true);
		InitUpdSVipUI();
	}

	/// <summary>
	/// 打开vip购买
	/// </summary>
	public void NormalUdp() {
		// Looks up the super card in the shop by item id; with no shop entry the method does
		// nothing.
		ShopItem item = ShopMgr.i.GetData("60e00101");//vip卡id
		if(item==null){
			return ;
		}
		//普通会员 提示开通超级会员
		if(UserMgr.i.MyUserData.VipLevel <= 0){
			// Passes the shop item but no handler, so this confirm only tells the user they are
			// not a VIP.
			TipMgr.i.Confirm(string.Empty, LocalLang.VIP.VIP_U_ARE_NOT_VIP, LocalLang.CONFIRM, null, item, LocalLang.CANCEL, null, null, TipLevel.TIP);
			return;
		}
		//是超级会员 直接弹出购买框
		TipMgr.i.Confirm(string.Format(LocalLang.BUY_MONEY_CONFIRM, item.price, LocalLang.BONE, item.std.name), LocalLang.CONFIRM, (param) => {
			//余额不足直接提示去购买骨币
			if(!UserMgr.i.MyUserData.HasEnoughBone((int)item.price)) {
				NoticeUI.INote(LocalLang.POOR_BONE);
				return;
			}
			// Reuses the shared UserDto from the dto manager and attaches BuySvipCallBack so the
			// reply can refresh this panel.
			UserDto dto = GameBridge.dtoMgr.GetDto<UserDto>();
			dto.uiCallback = this.BuySvipCallBack;
			GameBridge.yxClient.logicMgr.GetLogic<UserLogic>().SendUpdSvipMsg(dto);
			// Switches to the super page right after sending, before the server answers; the
			// callback redraws it once the purchase succeeds.
			SetVipType(E_VIP_TYPE.E_SUPER_VIP);
		}, null);
	}

	/// <summary>
	/// Only a successful reply shows the expiry alert and redraws the super page; a failed one
	/// changes nothing here.
	/// </summary>
	public void BuySvipCallBack(BaseDto dto){
		if(dto.IsSuccess){
			TipMgr.i.Alert(string.Format(LocalLang.SUPER_VIP_USE_SUCCESS, UserMgr.i.MyUserData.VipExtremeCardExpire));
			InitSuperUI();
		}
	}

	/// <summary>
	/// 关闭普通UI
	/// </summary>
	public void CloseNormal() {
		normalPanel.SetActive(false);
		superPanel.SetActive(true);
	}
	#endregion
	//==============================================
	#region ******superUI******
	/// <summary>
	/// 初始化超级UI
	/// </summary>
	private void InitSuperUI() {
		// Below level 6 progress is measured against the next level threshold, otherwise against
		// vipArr[5]. For example VIPBoneNum 120 and NextVipValue 300 give "120/300".
		if(UserMgr.i.MyUserData.VipLevel < 6) {
			super_VipProgress.text = UserMgr.i.MyUserData.VIPBoneNum + "/" + UserMgr.i.MyUserData.NextVipValue;
		}else {
			super_VipProgress.text = UserMgr.i.MyUserData.VIPBoneNum + "/" + UserData.vipArr[5];
		}
		super_PayBtnName.text = LocalLang.VIP.VIP_PAY;
		super_PrivilegeBtnName.text = LocalLang.VIP.VIP_PRIVILEGE;
		super_UpdBtnName.text = LocalLang.VIP.VIP_UPD;
		if(UserMgr.i.MyUserData.VipLevel < 6) {
			super_BecameVipDesc.gameObject.SetActive(true);
			// Remaining amount is threshold minus current value; with the numbers above it shows
			// 180.
			super_BecameVipDesc.text = string.Format(LocalLang.NEED_N_BONE_BE_VIP, UserMgr.i.MyUserData.NextVipValue - UserMgr.i.MyUserData.VIPBoneNum);
		}else {
			super_BecameVipDesc.gameObject.SetActive(false);
		}
		super_title.text = LocalLang.VIP.VIP_BECOME_SVIP_GET_MORE_PRIVILEGE;
		// An active super card replaces the default title with one formatted from ExtremeVIP.
		if(UserMgr.i.MyUserData.ExtremeVIP > 0)
		{
			super_title.text = string.Format(LocalLang.VIP.VIP_BECOME_SVIP_CAN_USE_PRIVILEGE, UserMgr.i.MyUserData.ExtremeVIP,  UserMgr.i.MyUserData.ExtremeVIP);
		}
		UserData userData = UserMgr.i.MyUserData;
		if (userData == null) {
			return ;
		}

		// The time sprite is shown only while ExtremeVIP is above zero.
		if(userData.ExtremeVIP <= 0) {
			super_TimeSprite.gameObject.SetActive(false);
		}else {
			super_TimeSprite.gameObject.SetActive(true);
		}
		super_GiftBagName.text = LocalLang.DAILY_PACKAGE;
		super_EnergyName.text = LocalLang.DAILY_ENERGY;
		// The daily energy and gift counts are fixed text here, not read from data.
		super_EnergyNum.text =  LocalLang.SUPPLY+" x 18";
		super_GiftBagNum.text = LocalLang.GIFT_PACKAGE+" x 1";


		// Scrolls the list so the current level is in view; level 3 moves by 2, and level 0 does
		// not scroll.
		ins.itemContent.ItemList = GetLogic<VipLogic>().GetVipInfo(E_VIP_TYPE.E_SUPER_VIP);
		if(UserMgr.i.MyUserData.VipLevel >= 1)
		{
			ins.itemContent.MoveRelative(UserMgr.i.MyUserData.VipLevel-1);
		}
		//调整动画相关
		super_PackageSprite.color = new Color(165f/255, 165f/255, 165f/255);
		super_EnergySprite.color = new Color(165f/255, 165f/255, 165f/255);
		if(UserMgr.i.MyUserData.ExtremeVIP > 0) {
			if(UserMgr.i.MyUserData.IsGotVipEnergy) {
				super_EnergyRotateBg.gameObject.SetActive(false);
				super_EnergySprite.color = new Color(165f/255, 165f/255, 165f/255);
			}else {
				super_EnergyRotateBg.gameObject.SetActive(true);
				super_EnergySprite.color = Color.white;
			}
			if(UserMgr.i.MyUserData.IsOpenedVipPackage) {
				super_GiftRotateBg.gameObject.SetActive(false);
				super_PackageSprite.color = new Color(165f/255, 165f/255, 165f/255);
			}else {
				super_GiftRotateBg.gameObject.SetActive(true);
				super_PackageSprite.color = Color.white;
			}
		}else {
			super_GiftRotateBg.gameObject.SetActive(false);
			super_EnergyRotateBg.gameObject.SetActive(false);
		}
		
		//调整进度条相关
		if(UserMgr.i.MyUserData.VipLevel < 6) {
			// The float casts stop integer division from making every partial value 0; 120 of 300
			// gives 0.4. From level 6 on the bar is full.
			super_Slider.value = (float)UserMgr.i.MyUserData.VIPBoneNum / (float)UserMgr.i.MyUserData.NextVipValue;
		}else {
			super_Slider.value = 1;
		}
		// Sprite names follow the level, so level 3 shows "vip3" and "vip4".
		super_CurrentLvVip.spriteName = "vip" + UserMgr.i.MyUserData.VipLevel;
		super_NextLvVip.spriteName = "vip" + (UserMgr.i.MyUserData.VipLevel + 1);
		// Hours left on the card are measured against server time; the warning mark shows only
		// when strictly between 0 and 2 hours remain, so 1.5 shows it while an expired card or 2
		// or more hours hide it.
		DateTime valid = CommonUtils.DateParse(UserMgr.i.MyUserData.VipExtremeCardExpire);
		TimeSpan t = valid - BaseData.nowServerDateTime;
		double dHours = t.TotalHours;
		if(0 < dHours && dHours < 2){
			super_TimeMarkSprite.gameObject.SetActive(true);
		}else{
			super_TimeMarkSprite.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// 打开下一级特权ui
	/// </summary>
	public void OpenNextPrivilege() {
		UserData userData = UserMgr.i.MyUserData;
		if (userData == null) {
			return ;
		}
		SetVipType(E_VIP_TYPE.E_NORMAL_VIP);
	}

	/// <summary>
	/// 领取体力
	/// </summary>
	public void AddEnergy() {
		if(UserMgr.i.MyUserData.ExtremeVIP <= 0) {
			SetVipType(E_VIP_TYPE.E_TIP_UPD_VIP);
			return;
		}
		if(UserMgr.i.MyUserData.IsGotVipEnergy) return;
		if(bClickGotEnergy) return;
		VipMgr.i.IsGetEnergy = true;
		UserDto dto = new UserDto();
		dto.cmd = "13";
		dto.uiCallback = this.GotEnergyCallBack;
		GetLogic<UserLogic>().SendGetVipPrize(dto);
		bClickGotEnergy = true;
	}

	/// <summary>
	/// 打开超级尊享礼包
	/// </summary>
	public void OpenGiftBag()
	{
		if(UserMgr.i.MyUserData.ExtremeVIP <= 0) {
			SetVipType(E_VIP_TYPE.E_TIP_UPD_VIP);
			return;
		}
		if(UserMgr.i.MyUserData.IsOpenedVipPackage) return;
		if(bIsClickGiftBag) return;
		if(!BagMgr.i.IsHasSpace("60700001", 1)){
			TipMgr.i.Alert(string.Empty, LocalLang.BAG_NO_MORE_SPACE, LocalLang.CONFIRM, null, null, TipLevel.TIP);
			return;
		}
		VipMgr.i.IsGetPackage = true;
		UserDto dto = new UserDto();
		dto.cmd = "12";
		dto.uiCallback = this.GotPrizeCallBack;
		GetLogic<UserLogic>().SendGetVipPrize(dto);	
		bIsClickGiftBag = true;
	}

	/// <summary>
	/// Sets nIsGotVipEnergy to 1 and redraws the super page so the energy icon shows its claimed
	/// state.
	/// </summary>
	public void GotEnergyCallBack(BaseDto dto) {
		UserData userData = UserMgr.i.MyUserData;
		if (userData == null) {
			return;
		}
		UserMgr.i.MyUserData.nIsGotVipEnergy = 1;
		InitSuperUI();
	}

	/// <summary>
	/// Sets nIsOpenedVipPackage to 1 and redraws the super page so the gift icon shows its claimed
	/// state.
	/// </summary>
	public void GotPrizeCallBack(BaseDto dto) {
		UserData userData = UserMgr.i.MyUserData;
		if (userData == null ){
			return;
		}
		UserMgr.i.MyUserData.nIsOpenedVipPackage = 1;
		InitSuperUI();
	}

	/// <summary>
	/// 打开到期时间面板
	/// </summary>
	public void OpenDatePanel() {
		SetVipType(E_VIP_TYPE.E_TIP_VALID_DATE);
	}
	#endregion
	//==============================================
	#region ******tip_congratulate******
	private void InitCongratulateUI() {
		// For level 4 the label reads "VIP4"; the privilege text comes from the normal list entry
		// for the current level.
		congratulate_VipLv.text = "VIP" + UserMgr.i.MyUserData.VipLevel;
		congratulate_Become.text = LocalLang.VIP.VIP_CONGRATULATE + UserMgr.i.MyUserData.VipLevel;
		congratulate_NextPrivilege.text = GetLogic<VipLogic>().GetVipItem(E_VIP_TYPE.E_NORMAL_VIP, UserMgr.i.MyUserData.VipLevel).strPrivilege;
	}
	#endregion
	//==============================================
	#region ******tip_nextPrivilege******
	/// <summary>
	/// 关闭下一级特权
	/// </summary>
	public void CloseNextPrivilegeUI() {
		nextPrivilegePanel.gameObject.SetActive(false);
		notice_OkBtn.gameObject.SetActive(false);
		noticeBgPanel.gameObject.SetActive(false);
	}

	/// <summary>
	/// Reads the entry for the level above the user's, so a level 2 user sees level 3's privileges.
	/// </summary>
	private void InitNextPrivilegeUI() {
		nextPrivilegeTitle.text = LocalLang.VIP.VIP_NEXT_PRIVILEGE;
		nextPrivilegeContent.text = GetLogic<VipLogic>().GetVipItem(E_VIP_TYPE.E_NORMAL_VIP, UserMgr.i.MyUserData.VipLevel+1).strPrivilege;
		
	}
	#endregion
	//==============================================
	#region ******tip_notVip******
	public void InitNotVipUI() {
		// Shows the amount paid so far as the raw VIPBoneNum value.
		notVip_Title.text = LocalLang.VIP.VIP_U_ARE_NOT_VIP;
		notVip_BeVipCondition.text = LocalLang.VIP.VIP_PAY_THIRTY_RMB_TO_BE_VIP;
		notVip_PayBtnName.text = LocalLang.VIP.VIP_PAY;
		notVip_HavePay.text = LocalLang.VIP.VIP_HAVE_PAY;
		notVip_HavePayNum.text = UserMgr.i.MyUserData.VIPBoneNum.ToString();
	}

	/// <summary>
	/// 关闭非会员ui
	/// </summary>
	public void CloseNotVipUI() {
		notVipPanel.gameObject.SetActive(false);
		notice_CloseBtn.gameObject.SetActive(false);
		notice_UpdBtn.gameObject.SetActive(false);
		noticeBgPanel.gameObject.SetActive(false);
	}

	#endregion
	//==============================================
	#region ******tip_overDue******
	public void InitOverDueUI() {
		vipOverdue_Title.text = LocalLang.VIP.VIP_SORRY;
		vipOverdue_UR.text = LocalLang.VIP.VIP_YOUR;
		vipOverdue_Over.text = LocalLang.VIP.VIP_OVER_DUE;
		notice_UpdBtnName.text = LocalLang.VIP.VIP_UPD;
	}
	#endregion
	//==============================================
	#region ******tip_updSVip******
	public void CloseUpdSVipUI() {
		updSvipPanel.gameObject.SetActive(false);
		notice_CloseBtn.gameObject.SetActive(false);
		notice_UpdBtn.gameObject.SetActive(false);
		noticeBgPanel.gameObject.SetActive(false);
	}

	/// <summary>
	/// Loads the card icon for the same shop id NormalUdp uses and hands updSvipPanel_Icon to the
	/// texture callback as the target.
	/// </summary>
	public void InitUpdSVipUI() {
		updSvipPanel_UpdTo.text = LocalLang.VIP.VIP_UPD_TO;
		updSvipPanel_Time.text = LocalLang.VIP.VIP_ONE_MONTH;
		updSvipPanel_GetMore.text = LocalLang.VIP.VIP_GET_MORE_PRIVILEGE;
		notice_UpdBtnName.text = LocalLang.VIP.VIP_UPD;
		UnityTools.GetRes<Texture>(GameTool.GetIcon("60e00101"), "60e00101", UnityTools.TextureCallBack, this.updSvipPanel_Icon, true);
	}
	#endregion
	//==============================================
	#region ******tip_updSvipSuccess******
	public void InitUpdSuccessUI() {
		// Appends the card expiry string from user data to the valid-until text.
		updCallBack_Title.text = LocalLang.VIP.VIP_UPD_SUCCESS;
		updCallBack_ValidDate.text = LocalLang.VIP.VIP_VALID_DATE_TO + UserMgr.i.MyUserData.VipExtremeCardExpire;
	}
	#endregion
	//==============================================
	#region ******tip_validDate******
	public void InitValidDateUI() {
		// Shows the expiry string as stored and relabels the shared update button as renew.
		validDate_Title.text = LocalLang.VIP.VIP_VALID_DATE_TO;
		validDate_EndTime.text = UserMgr.i.MyUserData.VipExtremeCardExpire;
		notice_UpdBtnName.text = LocalLang.RE_NEW;
	}

	/// <summary>
	/// Hides the expiry tip, its buttons and the background.
	/// </summary>
	public void CloseValidDateUI() {
		validDatePanel.gameObject.SetActive(false);
		notice_CloseBtn.gameObject.SetActive(false);
		notice_UpdBtn.gameObject.SetActive(false);
		noticeBgPanel.gameObject.SetActive(false);
	}

	#endregion
	//==============================================
	#region ******tip_openPackage******
	/// <summary>
	/// 打开提示vip礼包ui
	/// </summary>
	public void OpenOpenPkgUI(BagItem item) {
		if(item==null)	return;
		SetVipType(E_VIP_TYPE.E_TIP_GIFT_PACKAGE_CALL);
		openPkg_CongratulateGot_Label.text = LocalLang.CONRATULATE_GOT;
		openPkg_Award.text = item.std.name + "x" + 1;
		UnityTools.GetRes<Texture>("icon/" + item.std.iconId, item.std.iconId, UnityTools.TextureCallBack, this.openPkg_AwardIcon, true);
	}

	/// <summary>
	/// 关闭vip礼包ui
	/// </summary>
	public void CloseOpenPkgUI() {
		openPackage.gameObject.SetActive(false);
		notice_CloseBtn.gameObject.SetActive(false);
		notice_OkBtn.gameObject.SetActive(false);
		notice_UpdBtn.gameObject.SetActive(false);
		noticeBgPanel.gameObject.SetActive(false);
	}
	#endregion
	//==============================================
	public void OnClickLeftBtn()
	{
		if(normalPanel.activeSelf) {
			itemNormalContent.MovePage(true);
		}else {
			itemContent.MovePage(true);
		}
	}

	public void OnClickRightBtn()
	{
		if(normalPanel.activeSelf) {
			itemNormalContent.MovePage(false);
		}else {
			itemContent.MovePage(false);
		}
	}

	/// <summary>
	/// Shows the same renewal help alert as OnClickUpdSvipHelp.
	/// </summary>
	public void OnClickHelp(){
		OnClickUpdSvipHelp();
	}
	#endregion
	//==============================================
}
