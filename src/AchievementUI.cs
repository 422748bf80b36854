/*
 * Middle-layer window that lists achievements by type tab. OpenUI adds it and stores in a static
 * flag whether closing should reopen the self info screen. Awake sets the singleton, loads the
 * language text and achievement config itself when Global.i is null, and takes the first tab's
 * value as the current type. Start asks AchievementLogic for the visited user's data with FreshUI
 * as the callback and shows the tabs and list. A tab change arrives in FreshItemList, which
 * updates curType and rebuilds the list.
 */
using UnityEngine;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Common;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.UI;

public class AchievementUI :YxBaseUI 
{
	[SerializeField]
	private YxUIWrapContent itemWrap;
	public GameObject[] tabs;
	public UILabel label_AchievementCount;
	private string curType;
	private static bool m_bIsOpenSelfUI;
	
	public string curTypeIndex{
		get{
			return curType;
		}
	}

	private static AchievementUI ins;
	public static AchievementUI i
	{
		get
		{
			return ins;
		}
	}

	public static void OpenUI(bool bIsOpenSelfUI = false)
	{
		UIParent.AddUIToLayer<AchievementUI> (UILayerDef.MiddleLayer);

		// Set after the window is added; only OnClickClose reads it.
		m_bIsOpenSelfUI = bIsOpenSelfUI;
	}

	public override void FreshLanguage ()
	{
		base.FreshLanguage ();
		GameTool.SetUILabelFont(new UILabel[] {label_AchievementCount});

	}
	void Awake()
	{
		ins = this;
		
		if (Global.i == null)
		{			
			LangMgr.xml = UnityTools.GetResources<string> ("xml/lan/cn/txt");
			UnityTools.GetRes<string> ("xml/lan/cn/achieve_config", "achieve_config", AchievementMgr.i.OnXmlLoaded);
			
		}
		
		// tabs[0] must carry a YxTabButton; its value is the type shown until a tab is changed.
		curType = tabs[0].GetComponent<YxTabButton>().tabValue;
		
	}
	void Start () 
	{
		FreshLanguage ();
		InitUI();
	}


	/// <summary>
	/// 初始化界面
	/// </summary>
	private void InitUI()
	{	
		RequestAchieveDatas();

		// Only the first six tabs are shown; any tab past index 5 is hidden.
		int typeSum = 6;
		for (int i = 0; i < tabs.Length; i++) 
		{
			if(null == tabs[i])
				continue;

			if(i >= typeSum)
			{
				tabs[i].gameObject.SetActive(false);
				continue;
			}

			tabs[i].gameObject.SetActive(true);

			UISprite sprite = GameTool.GetBtnSpriteInChild(tabs[i].gameObject);
			string typeIndex = tabs[i].GetComponent<Com.Zalsafen.Game.UI.YxTabButton>().tabValue;
			if(null != sprite)
			{
				// A tab value of 3 gives the sprite name AchievementType3.
				sprite.spriteName = "AchievementType" + typeIndex;
			}
		}
		// Fills the list from the data already held; the server reply calls FreshUI again to
		// refresh it.
		FreshUI (null);
	}
	

	void OnDestroy()
	{
		ins = null;
	}

	/// <summary>
	/// 向服务器请求档案信息
	/// </summary>
	void RequestAchieveDatas()
	{
		AchievementDto dto = GameTool.GetDto<AchievementDto> ();
		dto.userId = UserMgr.i.curVisitUserId;
		dto.uiCallback = this.FreshUI;
		this.GetLogic<AchievementLogic>().GetAchieveData(dto);
	}

	/// <summary>
	/// 刷新界面
	/// </summary>
	public void FreshUI(BaseDto dto)
	{
		ShowAchieveList (curType);
	}
	/// <summary>
	/// Reached by name through SendMessage from YxTabButton with a TabParam; a null param is
	/// ignored.
	/// </summary>
	public void FreshItemList(object param)
	{
		if (param == null)
		{
			return;
		}

		TabParam theParam =param as TabParam;

		curType = theParam.tabObj.GetComponent<YxTabButton>().tabValue;

		DebugTool.Log("----------------------------------------------AchievementUI:curType: "+curType);
		ShowAchieveList (curType);
	}
	private void ShowAchieveList(string strType)
	{
		// Reads curType rather than strType; both callers pass curType. The list is written
		// through the static ins.
		ins.itemWrap.ItemList = this.GetLogic<AchievementLogic> ().GetTypeWrapItemList (curType);

		label_AchievementCount.text = CommonUtils.BuildString (LocalLang.ACHIEVE_HAVE_DONE, " :   ", AchievementMgr.i.nHaveDoneAchievementNum, "/", AchievementMgr.i.nAchievementTotalCount);
		
	}

	/// <summary>
	/// 关闭界面
	/// </summary>
	private void OnClickClose()
	{
		UIParent.RemoveUI<AchievementUI> ();
		AudioFactory.i.PlaySound ("Audio/Sound/btn_xx", false);

		if (m_bIsOpenSelfUI)
		{
			SelfInfoUI.Open(UserMgr.i.VisitData);
		}
	}

	public void OnClickLeftArrow()
	{
		if(null == itemWrap)
			return;
		
		// true for the left arrow, false for the right one.
		itemWrap.MoveOnePageRelative(true);
	}

	public void OnClickRightArrow()
	{
		if(null == itemWrap)
			return;
		
		itemWrap.MoveOnePageRelative(false);

	}
}
