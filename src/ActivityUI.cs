/*
 * Runs a three-tab event panel (intro text, recharge list, exchange slots) on top of an
 * ActivityLogic fetched in Awake. Start fills the texts and opens the intro tab. Opening the
 * recharge or exchange tab first redraws that tab from the logic and may send a request whose
 * reply comes back through ActivityUICallBack and is dispatched on its command string. The public
 * Update methods take the lists and points to display.
 */
using UnityEngine;
using System.Collections.Generic;

using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Game.Tool;

public class ActivityUI : YxBaseUI
{
	/// <summary>
	/// Holds the last ActivityUI whose Awake ran; it is null until then.
	/// </summary>
	static private ActivityUI _i;
	static public ActivityUI i
	{ 
		get { return _i; } 
	}
	public UILabel lblTopic;
	public GameObject btnClose;
	public GameObject btnActivity;
	public UISprite sprActivity;
	public UILabel  lblBtnActivity;
	public GameObject btnRecharge;
	public UISprite sprRecharge;
	public UILabel lblBtnRecharge;
	public GameObject btnExchange;
	public UISprite sprExchange;
	public UILabel lblBtnExchange;
	
	public Transform tfActivity;
	public UILabel lblActivity;
	
	public Transform tfRecharge;
	public GameObject recharge;
	public UILabel lblRecharge;
	public UILabel lblMyPayPoint;
	public Com.Zalsafen.Common.UI.YxUIWrapContent rechargeContent;
	
	public Transform tfExchange;
	public ActivityExchangeItem[] exchangeItems;
	public UILabel lblMyActPoint;
	
	ActivityLogic logic;
	/// <summary>
	/// Set only by the recharge branch of OnTab, after its first request.
	/// </summary>
	bool hasSendGetMsg = false;
	
	public override void FreshLanguage ()
	{
		base.FreshLanguage ();
		GameTool.SetUILabelFont(new UILabel[]{
			lblActivity,lblTopic,lblBtnActivity,lblBtnRecharge,lblBtnExchange,lblRecharge,lblMyPayPoint
		});
	}
	
	public static void OpenUI()
	{
		UIParent.AddUIToLayer<ActivityUI>(UILayerDef.MiddleLayer);
	}
	public void CloseUI()
	{
		UIParent.RemoveUI<ActivityUI>();
	}
	
	// Use this for initialization
	void Awake () {
		_i = this;
		logic = this.GetLogic<ActivityLogic>();
	}
	
	void Start()
	{
		InitText();
		OnTab(btnActivity);
	}
	
	void InitText()
	{
		FreshLanguage();
		// The spring start and end times from BaseData fill the intro text's format placeholders.
		lblActivity.text = string.Format(LocalLang.ACTIVITY_INTRODUCTIONS,BaseData.actSpringStartTime,BaseData.actSpringEndTime);
		lblTopic.text = LocalLang.ACTIVITY_HAPPY_NEWYEAR;
		lblBtnActivity.text = LocalLang.ACTIVITY;
		lblBtnRecharge.text = LocalLang.VIP.VIP_PAY;
		lblBtnExchange.text = LocalLang.ACTIVITY_EXCHANGR;
		lblRecharge.text = LocalLang.ACTIVITY_RECHARGE;
	}
	
	public void OnBtnClick(GameObject obj)
	{
		AudioFactory.i.PlayBtnClickOk();
		if(obj == btnActivity ||
			obj == btnRecharge||
			obj == btnExchange)
		{
			OnTab(obj);
		}
		else if(obj == recharge)
		{
			// The recharge button hands over to the shop panel and then removes this one.
			ShopUI.OpenUI(0,4,0);
			CloseUI();
		}
	}
	
	void OnTab(GameObject tab)
	{
		// The chosen tab gets sprite "3" and the others "4", and only its content root stays
		// active; a tab that is none of the three leaves every sprite "4" and every root hidden.
		sprActivity.spriteName = tab == btnActivity ? "3":"4";
		sprRecharge.spriteName = tab == btnRecharge ? "3":"4";
		sprExchange.spriteName = tab == btnExchange ? "3":"4";
		
		tfActivity.gameObject.SetActive(tab == btnActivity);
		tfRecharge.gameObject.SetActive(tab == btnRecharge);
		tfExchange.gameObject.SetActive(tab == btnExchange);
		
		if(tab == btnRecharge)
		{
			// The panel is drawn at once from what the logic already holds; a successful "1" reply
			// later redraws both panels.
			logic.UpdateRechargePanel();
			if(!hasSendGetMsg)
			{
				SendGetRechargeMsg();
				hasSendGetMsg = true;
			}
			
		}
		else if(tab == btnExchange)
		{
			logic.UpdateExchangePanel();
			// This branch checks the flag but leaves it false, so it sends the request on every
			// exchange visit until the recharge tab has been opened once.
			if(!hasSendGetMsg)
			{
				SendGetRechargeMsg();
			}
		}
	}
	
	
	public void UpdateRechargePanel(List<YxWrapItemData> list,int pay)
	{
		rechargeContent.ItemList = list;
		rechargeContent.ResetPostion();
		lblMyPayPoint.text = string.Format(LocalLang.HAVE_SOME_PAY_POINT,pay);
	}
	
	/// <summary>
	/// Slot i shows list[i], and slots past the end of the list fall back to list[0]: 4 slots with
	/// 2 entries show entries 0, 1, 0, 0.
	/// </summary>
	public void UpdateExchangePanel(List<ActivityExchangeData> list)
	{
		for(int i=0;i<exchangeItems.Length;i++)
		{
			int type = i;
			if(type >= list.Count) type = 0;
			exchangeItems[i].SetExchangeData(list[type]);
		}
		
	}
	
	public void UpdateMyActPoint(int actPoint)
	{
		lblMyActPoint.text = actPoint.ToString();
	}
	
	public void SendGetRechargeMsg()
	{
		ActivityDto dto = GameTool.GetDto<ActivityDto>();
		// Routes the reply for this request back to ActivityUICallBack.
		dto.uiCallback = ActivityUICallBack;
		logic.SendGetRechargeMsg(dto);
	}
	
	/// <summary>
	/// Failed replies and unknown command strings are ignored without any message.
	/// </summary>
	public void ActivityUICallBack(BaseDto dto)
	{
		string code = dto.cmd;
		switch(code)
		{
		case "1":
			if(dto.IsSuccess)
			{
				logic.UpdateRechargePanel();
				logic.UpdateExchangePanel();
			}
			break;
		case "2":
			if(dto.IsSuccess)
			{
				NoticeUI.INote(LocalLang.SUCCESS_GET_RECHARGE);
			}
			break;
		case "3":
			if(dto.IsSuccess)
			{
				// The callback parameter must be a string item id; that one id gets its own notice
				// and a PingPongData call, and every exchange ends with the exchange panel
				// redrawn.
				string itemId = (string)dto.uiCallbackParam;
				if(itemId == "60101701")
				{
					NoticeUI.INote(LocalLang.SUCCESS_GET_EXCHANGE_PET);
					CallFunctions.PingPongData();
				}
				else
				{
					NoticeUI.INote(LocalLang.SUCCESS_GET_EXCHANGE);
				}
				logic.UpdateExchangePanel();
			}
			break;
		}
	}
}
