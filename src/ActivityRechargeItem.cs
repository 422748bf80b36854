/*
 * Row in the recharge activity list that shows a reward icon, its count and the required amount.
 * Its claim button follows receivedState: 0 means not claimable, 1 claimable and 2 already
 * claimed. Start sets the labels and shows state 0 until SetData applies the data's own state.
 * Claiming sends the request and switches the row to state 2 at once.
 */
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;
using UnityEngine;

/// <summary>
/// 充值活动 item
/// </summary>
public class ActivityRechargeItem : YxWrapItemAttr {

	public UITexture icon;
	public UILabel lblAwardNum;
	//颜色:0 不可领取 1 可领取 2 已领取
	public GameObject btnReceive;
	public UILabel lblBtnReceive;
	public GameObject objReceivedFlag;
	public UILabel lblReceived;
	public UILabel lblTopic;
	public UILabel lblCannotReceived;

	public ActivityRechargeData mData;
	void Start () {
		InitText ();
		SetItemState (0);//0备用
	}

	void InitText(){
		FreshLanguage ();
		this.lblBtnReceive.text = LocalLang.VIP.VIP_GET_ENERGY;
		lblReceived.text = LocalLang.VIP.VIP_GOT_ENERGY;
		lblCannotReceived.text = LocalLang.VIP.VIP_GET_ENERGY;
	}
	public override void FreshLanguage ()
	{
		base.FreshLanguage ();
		GameTool.SetUILabelFont (new UILabel[]{
			lblAwardNum,lblBtnReceive,lblReceived,lblCannotReceived
		});
	}

	#region public function

	public override void SetData (YxWrapItemData data, int realIdx, int nIndex = 0)
	{
		// A direct cast, so data of another type throws InvalidCastException, while null passes
		// and returns early.
		mData = (ActivityRechargeData)data;
		if (mData == null) {
			return;
		}
		GameTool.LoadAndSetIconTexure (mData.itemId, icon);
		this.lblAwardNum.text = "X" + mData.awardNum;
		lblTopic.text = string.Format(LocalLang.ACTIVITY_GET_RECHARGE_AWARD, mData.requiredBone);
		SetItemState (mData.receivedState);
	}
	/// <summary>
	/// 设置item状态
	/// </summary>
	/// <param name="state">State.</param>
	public void SetItemState(int state){
		// State 2 hides the button and shows the claimed flag. Only state 1 enables the collider
		// and the receive label. State 0 shows the cannot-receive label and uses sprite 10.
		btnReceive.SetActive (state !=2);
		objReceivedFlag.SetActive (state == 2);
		btnReceive.GetComponent<BoxCollider> ().enabled = (state == 1);
		btnReceive.GetComponent<UISprite> ().spriteName = state == 0 ? "10" : "8";
		this.lblBtnReceive.gameObject.SetActive (state == 1);
		this.lblCannotReceived.gameObject.SetActive (state == 0);
	}
	/// <summary>
	/// 领取奖励
	/// </summary>
	public void OnReceiveAward(){
		ActivityDto dto = GameTool.GetDto<ActivityDto> ();
		dto.id = mData.id;
		dto.uiCallback = ActivityUI.i.ActivityUICallBack;
		GetLogic<ActivityLogic>().SendGetRechageItemMsg (dto);
		// Set to claimed locally without waiting for the server reply.
		mData.receivedState = 2;
		SetItemState (mData.receivedState);
	}
	#endregion
}
