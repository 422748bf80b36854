/*
 * One exchange slot in the activity screen. SetExchangeData picks a random reward from the data's
 * item ids and shows its icon and point cost. OnExchange checks the player's activity points and
 * asks for confirmation. On OK the exchange is sent through ActivityLogic with the chosen item id.
 */
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Manager;
using UnityEngine;
using Com.Zalsafen.Common.Tool;

public class ActivityExchangeItem : YxBaseUI {

	public UITexture icon;
	public UILabel lblRequiredBone;

	private ActivityExchangeData mData;
	// Use this for initialization
	void Start () {
		FreshLanguage ();
	}

	#region public function

	public override void FreshLanguage ()
	{
		base.FreshLanguage ();
		GameTool.SetUILabelFont (new UILabel[]{lblRequiredBone});
	}

	/// <summary>
	/// 设置兑换数据
	/// </summary>
	/// <param name="data">Data.</param>
	public void SetExchangeData(ActivityExchangeData data){
		mData = data;
		if (mData == null) {
			return;
		}
		//设置随机奖励
		int indx = CommonUtils.GetRandomInt(0, data.itemId.Length);
		// The pick is written back into the data, so the confirm text and the request name the
		// same item.
		data.awardItemId = data.itemId[indx];
		GameTool.LoadAndSetIconTexure (data.awardItemId, icon);
		//设置需要门票
		this.lblRequiredBone.text = data.requiredBone.ToString ();
	}


	/// <summary>
	/// 兑换物品
	/// </summary>
	public void OnExchange(){
		int requiredBone = mData.requiredBone;
		// With too few points the player gets an alert and no request is sent.
		if (GetLogic<ActivityLogic> ().GetMyActPoint () < requiredBone) {
			TipMgr.i.Alert (LocalLang.NOT_ENOUGH_ACT_POINT);
			return;
		}
		TipMgr.i.Confirm (string.Format (LocalLang.ACTIVITY_EXCHANGE_TIPS, requiredBone, ItemMgr.i.GetStdItem (mData.awardItemId).name), this.OnExchangeOKCallBack);
	}
	/// <summary>
	/// 确定回调
	/// </summary>
	/// <param name="param">Parameter.</param>
	private void OnExchangeOKCallBack(object param){
		ActivityDto dto = GameTool.GetDto<ActivityDto> ();
		dto.id = mData.id;
		dto.itemId = mData.awardItemId;
		// ActivityUI must be open; its callback receives the awarded item id.
		dto.uiCallback = ActivityUI.i.ActivityUICallBack;
		dto.uiCallbackParam = mData.awardItemId;
		GetLogic<ActivityLogic> ().SendExchangeItem (dto);
	}


	#endregion
}
