/**
 * 星星公园选场景界面
 */
using System.Collections.Generic;

using UnityEngine;

using Com.Zalsafen.Game.Dto;

using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using System;
public class ParkLobbyUI : YxBaseUI {

	#region 数据成员
	// 刷新时长
	private const double MIN_FRESH_DATA_INTERVAL = 10;
	
	// 场景数据
	// 场景列表
	public delegate void VoidListHouseDataDelegate (List<ParkHouseData> lst);
    [SerializeField]
    private UISprite selectCheckFlag;
	/// <summary>
	/// houseDataList holds the last successful server reply. curhouseDataList is what the list
	/// shows: either that same list, or a copy filtered to rooms not full under the non-VIP cap.
	/// </summary>
	public List<ParkHouseData> houseDataList;
	public List<ParkHouseData> curhouseDataList;
	
	// 用户输入的场景号
	[SerializeField]
	private UIInput parkNumberInput;
	
	[SerializeField]
	private YxUIWrapContent wrapContent;
	
	[HideInInspector]
	public int curSelectParkNum;

	public UILabel labQuickEnter;
	public UILabel labTitle;
	public UILabel labJumpTo;
	public UILabel labPark;
	public UILabel labParkHint;
	#endregion
	
	
	#region 请求列表状态
	private enum State {
		Idle,
		RequestingData
	}
	
	/// <summary>
	/// Lets only one list request run at a time. HouseDatasGeted returns the state to Idle whether
	/// or not the reply succeeded.
	/// </summary>
	private State curState = State.Idle;
	#endregion
	#region 静态数据
	public static ParkLobbyUI ins;
	
	// 是否在游戏中寻找新场景
	public static bool IsSearchingForNewHouse = false;

	public static bool curSelectFlag = false;
	#endregion
	
	#region 快速找房尝试间隔
	private int quickEnterTryCount = 0;
	#endregion
	#region 刷新求情时间检测
	/// <summary>
	/// Set when the panel is created and updated only by refreshes that pass the throttle.
	/// </summary>
	private System.DateTime lastFreshDataTime = System.DateTime.Now;
	#endregion

	/// <summary>
	/// The first open creates the panel, and later opens only reveal it; the street UI is hidden in
	/// both cases.
	/// </summary>
	public static void OpenUI ()
	{
		Debug.Log("OpenUI ParkLobbyUI");
		if (ins == null) {
			UIParent.AddUIToLayer<ParkLobbyUI>(UILayerDef.MiddleLayer, false, null, null);
		} else {
			UIParent.RevealUI<ParkLobbyUI>();
		}
		
		UIParent.HideUI<StreetUI>();
	}
	
	public void CloseUI ()
	{
		Debug.Log("CloseUI ParkLobbyUI");
		if (ins == null) {
			Debug.LogError("ParkLobbyUI is not active");
		}
		UIParent.RemoveUI<ParkLobbyUI>();
		UIParent.RevealUI<StreetUI>();
		ins = null;
	}
	
	public override void FreshLanguage ()
	{
		base.FreshLanguage ();
		
		GameTool.SetUILabelFont(new UILabel[]{
			labQuickEnter,
			labTitle,
			labJumpTo,
			labPark,
			labParkHint,
		});
		
		GameTool.SetInputFont(new UIInput[]{
			parkNumberInput,
		});
	}
	
	public void FreshUI ()
	{
		Debug.Log("FreshUI ParkLobbyUI");
		if ( houseDataList != null && houseDataList.Count > 0 ) {
			// Example: with rooms loaded and the last accepted refresh 4 seconds ago, 4 < 10, so
			// an alert shows and no request is sent. At 12 seconds the timestamp resets and the
			// request goes out. A null or empty list skips the throttle.
			if (System.DateTime.Now.Subtract(ParkLobbyUI.ins.lastFreshDataTime).TotalSeconds < MIN_FRESH_DATA_INTERVAL ) {
				TipMgr.i.Alert(LocalLang.FRESH_TOO_FREQUENTLY);
				return;
			} else {
				lastFreshDataTime = System.DateTime.Now;
			}
		}
		GetHouseDataFromServer();
	}
	
	private void QuickEnterPark ()
	{
		Debug.Log("QuickEnterPark ParkLobbyUI");
		// With no list yet, a request starts and the user is told to wait. An empty list only
		// raises an alert.
		if (ParkLobbyUI.ins.houseDataList == null) {
			GetHouseDataFromServer();
			TipMgr.i.Alert(LocalLang.REQUESTING_PARK_HOUSE_DATA);
			return;
		}
		if (ParkLobbyUI.ins.houseDataList.Count == 0) {
			TipMgr.i.Alert(LocalLang.NONE_HOUSE_DATA_EXIST);
			return;
		}
		bool flag = false;
		for (int i = 0; i < houseDataList.Count; i++)
		{
			ParkHouseData houseDto = houseDataList[i];
			if( ! houseDto.IsFull(UserMgr.i.MyUserData.IsVip))
			{
				flag = false;
				break;
			}
		}

		int roomId = 0;
		int cur = 0;
		
		
		// Picks the room with the most users among those not full under the non-VIP cap; on a tie
		// the earlier room stays. Example: rooms 3 (5 users), 7 (12) and 9 (12, full) give room 7.
		for(int i = 0; i < houseDataList.Count; i++) {
			ParkHouseData houseDto = houseDataList[i];
			if( ! houseDto.IsFull(false)) {
				if(roomId == 0 && cur == 0) {
					roomId = houseDto.id;
					cur = houseDto.curNumber;
				}
				if(cur < houseDto.curNumber) {
					roomId = houseDto.id;
					cur = houseDto.curNumber;
				}
			}
		}

		// A roomId of 0 marks that no candidate was found.
		if(flag || roomId == 0)
		{
			TipMgr.i.Alert(LocalLang.ALL_PARK_IS_FULL);
		}else
		{
			SmartLogic quickEnter = GameBridge.logicMgr.GetLogic<SmartLogic>();
			quickEnter.smartDto.userId = UserMgr.i.MyUserId;
			quickEnter.smartDto.loginRand = UserMgr.i.loginRand;
			quickEnter.smartDto.roomId = roomId.ToString();
			// The address, port and zone come from the prototype table by room id, not from the
			// list entry.
			ParkHouseData temp = ParkLobbyHousePrototypeTable.i.GetPrototype(roomId);
			quickEnter.smartDto.ip = temp.serverIP;
			quickEnter.smartDto.port = temp.port;
			quickEnter.smartDto.zone = temp.zone;
			quickEnter.smartDto.joinRoomType = JoinRoomType.QuickEnter;
			quickEnter.QuickEnter();
		}
	}

	public static void EnterPark (int parkIndex)
	{
		SmartLogic quickEnter = GameBridge.logicMgr.GetLogic<SmartLogic>();
		quickEnter.smartDto.userId = UserMgr.i.MyUserId;
		quickEnter.smartDto.loginRand = UserMgr.i.loginRand;
		ParkHouseData temp = ParkLobbyHousePrototypeTable.i.GetPrototype(parkIndex);
		quickEnter.smartDto.ip = temp.serverIP;
		quickEnter.smartDto.port = temp.port;
		quickEnter.smartDto.zone = temp.zone;
		quickEnter.smartDto.roomId = temp.id.ToString();
		// Builds the same join request as QuickEnterPark but marks it Specified.
		quickEnter.smartDto.joinRoomType = JoinRoomType.Specified;
		quickEnter.QuickEnter();
	}

	public void SubmitParkNum () {
		curSelectParkNum = CommonUtils.ParseInt(parkNumberInput.value);
		// The input box is cleared whether or not a matching room is found.
		parkNumberInput.value = string.Empty;
		MoveToParkIndex(curSelectParkNum);
	}
	
	public void MoveToParkIndex (int parkIndex)
	{
		UnityEngine.Debug.Log(string.Format("MoveToParkIndex {0} park!", parkIndex));

		bool found = false;
		int index = -1;
		// index ends at the matching room's position in the shown list, so with the filter on it
		// counts only the listed rooms. Example: shown ids 4, 8, 15 and a request for 15 give
		// index 2.
		for (int i = 0; i < curhouseDataList.Count; i++) {
			ParkHouseData housedata = curhouseDataList[i];
			index++;
			if (housedata.id == parkIndex) {
				found = true;
				break;
			}
		}

		if (!found) {
			TipMgr.i.Alert(LocalLang.HOUSE_NOT_FOUND);
			return;
		}

		this.wrapContent.ResetPostion ();
		this.wrapContent.MoveRelative (index);
	}

	private void OnClickCheckBox()
	{
		Debug.Log("OnClickCheckBox");
		// Toggles the filter, then rebuilds both the wrapped item list and curhouseDataList from
		// houseDataList.
		curSelectFlag = !curSelectFlag;
		this.selectCheckFlag.animation.Play();
		this.selectCheckFlag.gameObject.SetActive(curSelectFlag);
		List<YxWrapItemData> lstData = new List<YxWrapItemData>();
		List<ParkHouseData> lstData2 = new List<ParkHouseData>();
		if(curSelectFlag)
		{
			for(int i = 0; i < houseDataList.Count; i++)
			{
				if(!houseDataList[i].IsFull(false))
				{
					lstData.Add(houseDataList[i]);
					lstData2.Add(houseDataList[i]);
				}
			}
		}
		else 
		{
			for(int i = 0; i < houseDataList.Count; i++)
			{
				lstData.Add(houseDataList[i]);
				lstData2.Add(houseDataList[i]);
			}
		}
		this.wrapContent.ItemList = lstData;
		this.curhouseDataList = lstData2;
	}
	
	void Awake () {
		ins = this;
		ins.selectCheckFlag.gameObject.SetActive(curSelectFlag);
		houseDataList = new List<ParkHouseData>();
	}
	
	void Start () {
		GetHouseDataFromServer();
		FreshLanguage();
		parkNumberInput.value = string.Empty;
		labQuickEnter.text = LocalLang.QUICK_ENTER;
		labTitle.text = LocalLang.SELECT_SCENE;
		labJumpTo.text = LocalLang.JUMP_TO;
		labPark.text = LocalLang.PARK_NUM;
		labParkHint.text = LocalLang.SELECT_SCENE_HINT;
	}
	
	private void GetHouseDataFromServer () {
		if (curState == State.Idle) {
			curState = State.RequestingData;
			Debug.Log("GetHouseDataFromServer");
		} else {
			Debug.Log("Is in Requesting Data state!");
			return;
		}
		// 构造参数Dto
		ParkLobbyDto dto = new ParkLobbyDto();
		dto.cmd = "1";
		dto.msg = "park";
		dto.uiCallback = HouseDatasGeted;
		GameBridge.yxClient.logicMgr.GetLogic<ParkLogic>().GetHouseDatas(dto);
	}

	/// <summary>
	/// 数据成功回传后
	/// </summary>
	/// <param name="dto"></param>
	private void HouseDatasGeted (BaseDto dto) {
		
		// The state returns to Idle before the success check, so after a failed reply a new
		// request is allowed.
		if (curState == State.RequestingData) {
			curState = State.Idle;
		}

		if( !dto.IsSuccess ) {
			return;
		}
		ParkLobbyDto parkDto = (ParkLobbyDto)dto;
		// The shown list is rebuilt unfiltered from the reply, and curhouseDataList is set to the
		// same object as houseDataList.
		houseDataList.Clear();
		houseDataList.AddRange(parkDto.retData);
		
		List<YxWrapItemData> lstData = new List<YxWrapItemData>();
		for (int i = 0; i < parkDto.retData.Count; i++) {
			lstData.Add(parkDto.retData[i]);
		}
		this.wrapContent.ItemList = lstData;

		this.curhouseDataList = houseDataList;
	}

	void OnDestroy()
	{
		houseDataList.Clear();
		houseDataList = null;
		if (curhouseDataList != null) {
			curhouseDataList.Clear ();
		}
		curhouseDataList = null;
		ins = null;
	}
}
