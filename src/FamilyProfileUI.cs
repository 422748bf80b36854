/*
 * Shows a family's profile screen and routes its tab buttons, member actions, donations and family
 * head-image changes to the family and user logic layers. A caller must first run the static
 * OpenUI, which stores the family data in a static field and adds the screen to the middle layer;
 * Start then reads that data to fill labels, load the head image and select the declaration tab.
 * Button clicks go through OptBtn, which either shows an alert or confirm dialog or swaps the
 * visible sub-panel. Server replies come back through FreshUI, which reacts by command code. The
 * static instance is used by the request list items to reach the request panel.
 */
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Dto.Impl;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using System.Collections;
using UnityEngine;

public class FamilyProfileUI : YxBaseUI {
	
	// 解散为0人，解散，退出家族的成员限制
	private const int DISMISS_MIN_EXITS_MEM_NUM = 2;
	
	public UITexture 	icon;
	
	public UILabel 		lbLv;
	
	public UILabel 		lbFamilyName;
	
	public UILabel 		lbLeaderName;
	
	public UILabel 		lbCurMem;
	
	public UILabel 		lbDonateMoney;
	
	public UILabel 		lbLiveness;
	
	public UILabel 		lbLivenessRule;
	
	public UILabel 		lbLivenessToday;

	public UILabel      lbNo; //家族编号
	
	public GameObject 	btnDeclaration;
	
	public GameObject 	btnMem;
	
	public GameObject 	btnActivity;
	
	public GameObject 	btnShop;
	
	public GameObject 	btnMgr;
	
	public GameObject 	btnStorage;
	
	public GameObject 	btnExitFamily;
	
	public GameObject 	btnDismissFamily;
	
	public GameObject 	btnClose;
	
	public GameObject 	btnDonateMoney;
	
	public GameObject 	goLivenessUI;

	public GameObject goCommonBg;
	
	public DonateMoneyUI 		donateMoneyUI;
	
	public FamilyDeclarationUI 	declarationUI;
	
	public FamilyMemTotalUI		memTotalUI;
	
	public FamilyMgrTotalUI		mgrUI;
	
	public FamilyStorageUI		storageUI;
	
	/// <summary>
	/// The tab button whose pressed sprite is showing, or null when none is selected; OptBtn
	/// ignores clicks on it.
	/// </summary>
	private GameObject 	curSelBtn = null;
	
	/// <summary>
	/// Static so OpenUI can set it before the instance exists; every instance method reads it, and
	/// OnDestroy clears it.
	/// </summary>
	private static FamilyInfoData 	infoData = null;
	
	private string imgPath = string.Empty;
	
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null whenever the screen is not open.
	/// </summary>
	private static FamilyProfileUI	_i = null;
	
	
	public static FamilyProfileUI i {
		get {
			return FamilyProfileUI._i;
		}
	}

	/// <summary>
	/// Starts with the donate and declaration panels hidden and today's liveness popup closed.
	/// </summary>
	void Awake() {
		_i = this;
		GameTool.SetActive(false, donateMoneyUI.gameObject);
		GameTool.SetActive(false, declarationUI.gameObject);
		GameTool.SetActive(true, goCommonBg);
		HideTodayLivenessUI();
	}


	void OnDestroy() {
		_i = null;
		infoData = null;
	}

	/// <summary>
	/// A null argument logs an error and opens nothing; otherwise the data is stored both in the
	/// family manager and in the static field before the screen is added, so Start finds it ready.
	/// </summary>
	public static void OpenUI(FamilyInfoData infoData) {
		if (infoData == null) {
			DebugTool.LogError("=============================家族数据为空");
			return;
		}
		FamilyMgr.i.SetMyFamilyInfoData(infoData);
		FamilyProfileUI.infoData = infoData;
		UIParent.AddUIToLayer<FamilyProfileUI>(UILayerDef.MiddleLayer);
	}
	
	// Use this for initialization
	void Start () {
		
		FreshLanguage();
		InitTxt();
		
		GameTool.InitDefaultFamilyImg(icon);
		// The default family image is set first, so it stays visible if the download fails or does
		// not return a Texture2D.
		UnityTools.GetWWW<Texture>(GameBridge.yxClient.imgFamilyFolder + infoData.headUrl ,infoData.headVer, GetHeadImg);
		
		FreshFamilyInfo(infoData);
		
		// Passing false selects the declaration tab as the opening page without playing a click
		// sound.
		OptBtn(btnDeclaration, false);
		GetLogic<UserLogic> ().GetUserInfo (UserMgr.i.MyUserId);
	}
	
	public void FreshFamilyInfo(FamilyInfoData infoData) {
		lbLv.text 				= infoData.familyLv.ToString();
		lbFamilyName.text 		= infoData.name;
		lbLeaderName.text 		= infoData.leaderUserName;
		lbCurMem.text 			= infoData.memNub + "/" + infoData.familyCfg.total_num;
		FreshDonateMoney(infoData);
		
		lbLiveness.text 		= infoData.liveness.ToString();
		
		// The dismiss and exit buttons read the same power check with opposite results, so only
		// one of them is visible.
		GameTool.SetActive(FamilyMgr.i.MeetMyPower(FamilyPowerEnum.Dismisss_Family), this.btnDismissFamily);
		GameTool.SetActive(!FamilyMgr.i.MeetMyPower(FamilyPowerEnum.Dismisss_Family), this.btnExitFamily);
	}
	
	
	/// <summary>
	/// HideAllUI runs first so that only the chosen panel is left active; the activity and shop
	/// branches show nothing.
	/// </summary>
	private void 	SwitchBtn(GameObject 	btn) {
		// 隐藏所有页面
		HideAllUI();
		
		// 更新按钮状态
		if(curSelBtn != null && curSelBtn != btn) {
			UnChoose(this.curSelBtn);
		}
		Choose(btn);
		
		// 显示选中的界面
		if(btn == this.btnActivity) {
		} else if(btn == this.btnShop) {
		} else if(btn == this.btnStorage) {
			// This comes after HideAllUI turns the common background back on, so the storage panel
			// is the only view left without it.
			GameTool.SetActive(false, goCommonBg);
			this.storageUI.Show(infoData);
		} else if(btn == this.btnDeclaration) {
			this.declarationUI.Show(infoData);
		} else if(btn == this.btnMem) {
			this.memTotalUI.Show(infoData);
		} else if(btn == this.btnMgr) {
			this.mgrUI.Show(infoData);
		}
	}
	
	// 隐藏所有的UI TOTAL
	public void 	HideAllUI() {
		GameTool.SetActive(false, memTotalUI.gameObject, declarationUI.gameObject, mgrUI.gameObject, storageUI.gameObject);
		GameTool.SetActive(true, goCommonBg);
	}
	
	private void 	CallBackOpenStorage(object param) {
		// The storage contribution limit is subtracted from the local family donate total before
		// the request is sent, not after the reply.
		infoData.donateMoney -= infoData.storageMoneyContributionLimit;
		FamilyDto dto = GameTool.GetDto<FamilyDto>();
		dto.familyId = FamilyMgr.i.GetMyFamilyInfoData().id;
		dto.uiCallback = this.FreshUI;
		this.GetLogic<FamilyLogic>().OpenStorage(dto);
	}
	
	/// <summary>
	/// Only a Texture2D result replaces the icon; any other result leaves the current image in
	/// place.
	/// </summary>
	public void 	GetHeadImg(DownLoadData  data) {
		if (data.obj != null && data.obj is Texture2D) {
			icon.mainTexture = data.obj as Texture2D;
		}
	}


	private void 	InitTxt() {
		btnActivity.SetBtnLabelTxt(LocalLang.ACTIVITY);
		btnDeclaration.SetBtnLabelTxt(LocalLang.FIRST_PAGE);
		btnDismissFamily.SetBtnLabelTxt(LocalLang.DISMISS_FAMILY);
		btnExitFamily.SetBtnLabelTxt(LocalLang.EXIT_FAMILY);
		btnMem.SetBtnLabelTxt(LocalLang.GROUP_MEM);
		btnMgr.SetBtnLabelTxt(LocalLang.MANAGER);
		btnShop.SetBtnLabelTxt(LocalLang.SHOP);
		btnStorage.SetBtnLabelTxt(LocalLang.STORAGE);

		lbNo.text = infoData.id.ToString();
	}
	
	private void 	FreshDonateMoney(FamilyInfoData infoData) {
		lbDonateMoney.text = infoData.donateMoney.ToString();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public override void FreshLanguage ()
	{
		base.FreshLanguage ();
		GameTool.SetUILabelFont(lbLv, lbCurMem, lbDonateMoney, lbFamilyName, lbLeaderName, lbLiveness, lbLivenessRule, lbLivenessToday, lbNo);
		GameTool.SetBtnFont(btnActivity.gameObject, btnDeclaration.gameObject, btnDismissFamily.gameObject,
		                     btnExitFamily.gameObject, btnMem.gameObject, btnMgr.gameObject, btnShop.gameObject
		                     , btnStorage.gameObject);
	}
	
	public  void 	HideTodayLivenessUI() {
		GameTool.SetActive(false, goLivenessUI);
	}
	
	public  void 	ShowTodayLivenessUI() {
		GameTool.SetActive(true, goLivenessUI);
		lbLivenessRule.text = LocalLang.LIVENESS_RULE;
		// Fills the format string with the user's liveness earned today and the fixed value 50.
		lbLivenessToday.text = string.Format(LocalLang.LIVENESS_TODAY, UserMgr.i.MyUserData.todayFamilyLiveness, 50);
	}
	
	
	#region 操作相关
		/// <summary>
		/// The declaration button uses the btn4 sprite set and every other tab uses btn3, matching
		/// Choose.
		/// </summary>
		private void UnChoose(GameObject obj) {
		if(obj == null) {
			return;
		}
		if(obj == this.btnDeclaration) {
			GameTool.InitBtnSprName(obj.GetComponent<UIButton>(), "btn4_normal");
		} else {
			GameTool.InitBtnSprName(obj.GetComponent<UIButton>(), "btn3_normal");
		}
		curSelBtn = null;
	}
	
	private void Choose(GameObject obj) {
		if(obj == null) {
			return;
		}
		curSelBtn = obj;
		if(obj == this.btnDeclaration) {
			GameTool.InitBtnSprName(obj.GetComponent<UIButton>(), "btn4_press");
		} else {
			GameTool.InitBtnSprName(obj.GetComponent<UIButton>(), "btn3_press");
		}
	}
	
	/// <summary>
	/// isClick is false for calls made from code and only controls the sound. Clicking the tab that
	/// is already selected does nothing.
	/// </summary>
	private void OptBtn(GameObject obj, bool isClick) {
		if(curSelBtn != null && curSelBtn == obj) 
			return;
		if(this.btnClose == obj) {
			if(isClick)
				AudioFactory.i.PlaySound("Audio/Sound/btn_xx", false);
			UIParent.RemoveUI<FamilyProfileUI>();
		} else {
			if(isClick)
				AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);
			if(this.btnActivity == obj || this.btnShop == obj ) {
				TipMgr.i.Alert(LocalLang.DONT_OPEN);
			} else if(this.btnDismissFamily == obj) {
				// Dismissing is refused once the member count reaches the limit; with a limit of
				// 2, a family of 3 gets the alert and only a family of 1 reaches the confirm
				// dialog.
				if(infoData.memNub >= DISMISS_MIN_EXITS_MEM_NUM) {
					TipMgr.i.Alert(string.Format(LocalLang.DISMISS_FAMILY_LIMIT, DISMISS_MIN_EXITS_MEM_NUM));
					return;
				}
				TipMgr.i.Confirm(string.Format(LocalLang.CONFIRM_DISMISS_FAMILY, infoData.name), CallBackDismissFamily);
			} else if(this.btnExitFamily == obj) {
				TipMgr.i.Confirm(string.Format(LocalLang.CONFIRM_EXIT_FAMILY, infoData.name), CallBackExitFamily);
			} else if(this.btnMem == obj || this.btnMgr == obj || this.btnDeclaration == obj) {
				SwitchBtn(obj);
			} else if(this.btnStorage == obj) {
				// The member's own donations must reach the storage contribution limit before
				// anything else is checked; a null member skips both this check and the due-time
				// check and goes straight to the tab.
				if(FamilyMgr.i.GetMyFamilyMem() != null && FamilyMgr.i.GetMyFamilyMem().donateMoney < infoData.storageMoneyContributionLimit) {
					TipMgr.i.Alert(string.Format(LocalLang.FAMILY_STORAGE_LACK_CONTRIBUTION, infoData.storageMoneyContributionLimit));
					return;
				}
				// When the storage due time has passed, a member with the open-storage power is
				// asked to reopen it and others are told they lack the power; in both cases the
				// tab is not shown.
				if(FamilyMgr.i.GetMyFamilyMem() != null && FamilyMgr.i.GetMyFamilyMem().StorageDueTime < BaseData.nowServerDateTime) {
					if(FamilyMgr.i.MeetMyPower(FamilyPowerEnum.OPEN_STORAGE)) {
						TipMgr.i.Confirm(string.Format(LocalLang.CONFIRM_OPEN_FAMILY_STORAGE, 20), CallBackOpenStorage);
					} else {
						TipMgr.i.Alert(LocalLang.LACK_OPEN_STORAGE_POWER);
					}
					return;
				}
				SwitchBtn(obj);
			} else if(btnDonateMoney == obj) {
				GameTool.SetActive(true, donateMoneyUI.gameObject);
				donateMoneyUI.Show();
			}
		}
	}
	
	public void OnClickBtn(GameObject obj) {
		OptBtn(obj, true);
	}
	
	/// <summary>
	/// Both dismiss and exit send the family id with FreshUI as the callback, so the outcome is
	/// handled there.
	/// </summary>
	private void CallBackDismissFamily(object param) {
		FamilyDto dto = GameTool.GetDto<FamilyDto>();
		dto.familyId = infoData.id;
		dto.uiCallback = this.FreshUI;
		this.GetLogic<FamilyLogic>().DismissFamily(dto);
	}
	
	private void CallBackExitFamily(object param) {
		FamilyDto dto = GameTool.GetDto<FamilyDto>();
		dto.familyId = infoData.id;
		dto.uiCallback = this.FreshUI;
		this.GetLogic<FamilyLogic>().ExitFamily(dto);
	}
	
	
	#endregion
	
	
	#region 捐赠相关
		/// <summary>
		/// The amount is sent as given; the donate label is refreshed only once the reply reaches
		/// FreshUI.
		/// </summary>
		public 	void 	DonateMoney(int donateMoney) {
		FamilyDto dto 			= GameTool.GetDto<FamilyDto>();
		dto.donateMoney 		= donateMoney;
		dto.familyId 			= infoData.id;
		dto.uiCallback 			= this.FreshUI;
		this.GetLogic<FamilyLogic>().DonateMoney(dto);
	}
	#endregion
	
	#region 修改头像
		/// <summary>
		/// Members with the head-edit power get the native photo picker; everyone else gets a
		/// full-size view of the current head image.
		/// </summary>
		public void 	ClickHead() {
		if(FamilyMgr.i.MeetMyPower(FamilyPowerEnum.MODIFY_HEAD)) {
			NativeDto nativeDto = GameTool.GetDto<NativeDto>();
			nativeDto.uiCallback = SelectPhotoCallBack;
			nativeDto.uiCallbackParam = infoData;
			// The picked photo is written to the next-version default head path at 400 by 400, the
			// same path that SelectPhotoCallBack and WaitToUpLoad read later.
			nativeDto.filePath = PrisaLin.rwPath + infoData.DftHeadImgPathNextVer;
			nativeDto.width = 400;
			nativeDto.height = 400;
			
			nativeDto.optionText = LocalLang.OPTIONS_ALBUM_CAMERA;
			nativeDto.txtOK = LocalLang.OKBTN;
			nativeDto.txtCancel = LocalLang.CANCEL;
			nativeDto.txtReset = LocalLang.RESET;
			PrisaLin.CallNativeJSON("getPhoto", nativeDto);
		} else {
			UnityTools.GetWWW<Texture>(infoData.DftHeadImgBigPath, infoData.headVer, DownLoadBigImgCallback);
		}
	}

	/// <summary>
	/// Opens the picture viewer on the top layer with the downloaded texture and a null second
	/// argument.
	/// </summary>
	private void DownLoadBigImgCallback(DownLoadData data) {
		Texture img = data.obj as Texture;
		UIParent.AddUIToLayer<PictureViewUI>(UILayerDef.TopLayer, new object[]{img, null});
	}
	
	private void 	SelectPhotoCallBack (BaseDto dto)
	{
		// The native reply's param value holds the local file path that is uploaded.
		imgPath = dto.resposeJSON.GetRecd<string>("param");
		UnityTools.GetRes<Texture>(infoData.DftHeadImgPathNextVer, "head_img", OnTextureGeted);
		// The icon is updated from the local file right away, while the upload starts half a
		// second later on the main thread.
		StartCoroutine(WaitToUpLoad(imgPath));
	}
	
	private IEnumerator WaitToUpLoad(string imgPath) {
		yield return new WaitForSeconds(0.5F);
		GameBridge.yxClient.DispatchToMainThread(delegate(object param) {
			GetLogic<UserLogic>().UploadFamilyHead(infoData.DftHeadImgPathNextVer, imgPath, infoData.id, UploadOk);
		}, null);
	}
	
	private void UploadOk(BaseDto dto) {
		DebugTool.LogError("-------------------------------UploadOk");
		// On success the version goes up by one and headUrl switches to the versioned path, so
		// later downloads ask for the new image.
		infoData.headVer ++;
		infoData.headUrl = infoData.HeadImgVerPathNotPrefixFolder;
		// Any file already at the versioned path is deleted, and the default image is then copied
		// over it with overwrite on, so the cached copy matches what was uploaded.
		if(System.IO.File.Exists(PrisaLin.rwPath + infoData.HeadImgVerPath)) {
			System.IO.File.Delete(PrisaLin.rwPath + infoData.HeadImgVerPath);
		}
		System.IO.File.Copy(PrisaLin.rwPath + infoData.DftHeadImgPath, PrisaLin.rwPath + infoData.HeadImgVerPath, true);
		UnityTools.GetRes<Texture>(infoData.HeadImgVerPath, "head_img", OnTextureGeted);
	}
	
	private void OnTextureGeted(string path, string name, object obj, object param) {
		DebugTool.LogError("-------------------------------OnTextureGeted");
		icon.mainTexture = obj as Texture; 
	}
	#endregion

	/// <summary>
	/// Only successful replies act. Command 6 refreshes the donate label and reopens the donate
	/// panel. Commands 18 and 19 both clear the family cache and close the screen.
	/// </summary>
	public override void FreshUI (BaseDto dto)
	{
		DebugTool.LogError("===============================主页刷新命令：" + dto.cmd);
		if (dto.IsSuccess) {
			if(dto.cmd == "6") {
				TipMgr.i.Alert(LocalLang.OPT_SUCCC);
				FreshDonateMoney(infoData);
				donateMoneyUI.Show();
			} else if(dto.cmd == "18") {
				TipMgr.i.Alert(LocalLang.OPT_SUCCC);
				FamilyMgr.i.ClearCache();
				UIParent.RemoveUI<FamilyProfileUI>();
			} else if(dto.cmd == "19") {
				TipMgr.i.Alert(LocalLang.OPT_SUCCC);
				FamilyMgr.i.ClearCache();
				UIParent.RemoveUI<FamilyProfileUI>();
			} else if(dto.cmd == "29") {
				TipMgr.i.Alert(LocalLang.OPT_SUCCC);
				// Command 29 replays the storage click without sound, so the contribution and
				// due-time checks run again before the tab opens.
				this.OptBtn(btnStorage, false);
			}
		} 
	}
}
