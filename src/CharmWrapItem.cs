/*
 * Shows one charm ranking entry in a wrapping list, with check and visit buttons that start
 * hidden. Awake colors the labels and hides the buttons, and SetData copies the id, nickname,
 * points and plate number into whichever labels are assigned. OnBtnClick routes a click by its
 * sender: check shows the pet in ShowTimeScene, visit calls DoVisit, and a click on the item
 * itself goes to ShowTimeUI.SelectMoreItem.
 */
using Com.Zalsafen.Common.UI;
using UnityEngine;

public class CharmWrapItem : YxWrapItemAttr
{
	public UILabel id;
	public UILabel userName;
	public UILabel userPoints;
	public UILabel plateNO;
	
	public GameObject btnCheck;
	public UILabel lblCheck;
	public GameObject btnVisit;
	public UILabel lblVisit;
	public GameObject btns;
	
	private CharmWrapItemData itemData;
	
	private Color labelColor;
	
	void Awake()
	{
		// Channel values on a 0 to 1 scale, matching 112, 60 and 2 out of 255.
		labelColor = new Color (0.43921569f, 0.23529412f, 0.00784314f);
		FreshLanguage ();
		
		// 这两个button	初始状态为隐藏
		SetBtnState (false);
		
		if (id != null) {
			id.color = labelColor;
		}
		if (userName != null) {
			userName.color = labelColor;
		}
		if (userPoints != null) {
			userPoints.color = labelColor;
		}
		if (plateNO != null) {
			plateNO.color = labelColor;
		}
	}
	
	public override void FreshLanguage ()
	{
		base.FreshLanguage ();
		Com.Zalsafen.Game.Tool.GameTool.SetUILabelFont (new UILabel[] {id, userName, userPoints, plateNO, lblCheck, lblVisit});
	}
	
	public override void SetData (YxWrapItemData data, int realIdx, int nIndex = 0)
	{
		FreshLanguage ();
		// The cast throws if data is not CharmWrapItemData.
		itemData = (CharmWrapItemData)data;
		if (id != null) {
			id.text = itemData.id.ToString();
		}
		if (userName != null) {
			userName.text = itemData.userData.m_NickName;
		}
		if (userPoints != null) {
			userPoints.text = itemData.points.ToString();
		}
		if (plateNO != null) {
			plateNO.text = itemData.userData.nPlate.ToString();
		}
	}

	public void OnBtnClick (GameObject obj)
	{
		AudioFactory.i.PlayBtnClickOk ();
		// Buttons are told apart by comparing the sender object with the assigned fields.
		if (obj == btnCheck)
		{
			Debug.Log("check!");
			ShowTimeScene.i.CreatShowPet (itemData);
		} else if (obj == btnVisit)
		{
			Debug.Log("visit!");
			DoVisit ();
		} else if (obj == this.gameObject)
		{
			ShowTimeUI.i.SelectMoreItem (this);
		}
	}

	public void SetBtnState (bool isShow)
	{
		btns.SetActive (isShow);
	}

	public void DoVisit ()
	{
		Debug.Log ("Do Visit");
		Com.Zalsafen.Game.Dto.UserDto dto = Com.Zalsafen.Game.Tool.GameTool.GetDto<Com.Zalsafen.Game.Dto.UserDto>();
		Debug.Log ("nPlate : " + itemData.userData.nPlate);

		// Matching plate numbers mean the entry is the player's own. Inside the house this goes to
		// the first floor lobby; otherwise the house scene opens.
		if (itemData.userData.nPlate == Com.Zalsafen.Game.Manager.UserMgr.i.MyUserData.nPlate)
		{
			if (House.i != null && House.i.IsInHouse)
			{
				House.i.EnterFloor1Lobby ();
			} else {
				House.OpenScene ();
			}
		} else
		{
			Debug.Log ("visitId : " + itemData.userData.userId);
			Debug.Log ("myId : " + Com.Zalsafen.Game.Manager.UserMgr.i.MyUserData.nPlate);
			// Any other entry is visited by user id, and House.FreshUI is passed as the callback
			// for the result.
			dto.visitId = itemData.userData.userId;
			dto.isVisitByUserId = true;
			dto.uiCallback = new ParamDtoDelegate (House.FreshUI);
			Com.Zalsafen.Game.Tool.GameBridge.logicMgr.GetLogic<Com.Zalsafen.Game.Logic.UserLogic> ().Visit (dto);
		}
	}
}
