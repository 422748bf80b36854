/*
 * Map-selection screen for pet travel. Start builds travel data, fills the country list and
 * traveller level display, reselects the last chosen map, and asks the server for travel state
 * when no current map is known; the reply may offer to resume an unfinished trip. SelectType
 * refreshes the medal list, ticket count, country highlight and ticket icon. TicketGo checks that
 * the country is open and unlocked, then confirms entry paid with tickets or, when tickets are
 * short, bones; both send an enter request whose callback deducts the cost locally and opens the
 * map scene. TravelMgr.m_nCurrentMapId is set before each request and reset to 0 on failure.
 */
using System.Collections.Generic;
using Com.Zalsafen.Common.Const;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.UI;

/// <summary>
/// 大地图界面
/// </summary>
public class TravelUI : YxBaseUI
{
	public GameObject m_objTicketGo;
	public UILabel m_lblTicketNum;
	public UILabel m_lblUiTitle;
	public UILabel m_lblSouvenirTitle;
	public UILabel m_lblTravelCreditTitle;
	public UILabel m_lblTravelCreditNum;
	public UILabel m_lblTravelSignName;
	
	public UISprite m_spProgressBar;
	public UITexture m_ticketTt;
	
	public YxUIWrapContent m_CountriesContent;
	
	public YxUIWrapContent m_CombinesContent;
	
	/// <summary>
	/// Indexed by TravelLv; levels beyond the last entry show the last name.
	/// </summary>
	private string[] m_arrTravelLvName;
	
	/// <summary>
	/// Country last selected; an unknown map id in SelectType leaves it unchanged.
	/// </summary>
	private TravelCountryData m_Data;

	private static TravelUI _ins;
	public static TravelUI i 
	{
		get 
		{
			return _ins;
		}
	}
	void Awake()
	{
		_ins = this;
		
		m_arrTravelLvName = new string[] {
			LocalLang.HOME_BOY,
			LocalLang.VISITOR,
			LocalLang.TRAVEL_LOVE_MAN,
			LocalLang.EXPERIENCE_VISITOR,
			LocalLang.TRAVEL_LEADER,
			LocalLang.TRAVELLER,
			LocalLang.TRAVEL_CONSULTANT,
			LocalLang.ADVENTURE,
			LocalLang.EXPLORER,
			LocalLang.POINEER
		};
	}
	
	
	/// <summary>
	/// Static, so the chosen map survives closing and reopening; starts at 1.
	/// </summary>
	private static int m_nMap_id = 1;
	void Start()
	{
		FreshLanguage();
		
		// Prepares TravelMgr's data before InitUI reads the country list.
		TravelMgr.i.InitTravelData();
		InitUI();
		
		
		if (0 == TravelMgr.i.m_nCurrentMapId)	//沒有地图ID 說明说是刚打开界面;
		{
			TravelDto travelDto = GameTool.GetDto<TravelDto>();
			travelDto.uiCallback  = TavelGetCallback;
			GameBridge.logicMgr.GetLogic<TravelLogic>().SendGet(travelDto);
		}
	}
	
	private void TavelGetCallback(BaseDto dto)
	{
		// Resuming is offered only when isExitSence and passedCheck are both 0 and a current map
		// id is set.
		if (TravelMgr.i.isExitSence==0 && TravelMgr.i.m_nCurrentMapId!=0 && TravelMgr.i.passedCheck==0)
		{
			TravelCountryData data = TravelMgr.i.GetCountryDataByMapId(TravelMgr.i.m_nCurrentMapId);
			if (null != data)
			{
				TipMgr.i.ConfirmWithCancel(string.Format(LocalLang.TRAVEL_CONTINUE, data.strName), new CallFunc(OnClickEnterTravel),null);
				
			}
		}
		
		
	}
	
	/// <summary>
	/// The parameter is ignored; this enters the stored map without charging tickets or bones.
	/// </summary>
	private void OnClickEnterTravel(object param)
	{
		TravelWaitUI.OpenUI();
        TravelUI.i.EnterMap(TravelMgr.i.m_nCurrentMapId);
	}

	public static void OpenUI()
	{
		UIParent.AddUIToLayer<TravelUI>(UILayerDef.MiddleLayer);
	}
	
	public override void FreshLanguage()
	{
		base.FreshLanguage();
		
		GameTool.SetUILabelFont(new UILabel[]{
			m_lblTicketNum,
			m_lblUiTitle,
			m_lblSouvenirTitle,
			m_lblTravelCreditTitle,
			m_lblTravelCreditNum,
			m_lblTravelSignName,
		});
	}
	
	public override void FreshUI(BaseDto dto)
	{
		base.FreshUI(dto);
	}
	
	public void InitUI()
	{
		List<YxWrapItemData> dataList = TravelMgr.i.GetCountryWrapDataLt();
		
		m_CountriesContent.ItemList = dataList;
		
		m_spProgressBar.fillAmount = UserMgr.i.MyUserData.TravelLvlExpPercent;
		
		// Level 0 shows the first name; with 10 names, level 12 shows the tenth.
		m_lblTravelSignName.text = UserMgr.i.MyUserData.TravelLv < m_arrTravelLvName.Length ? m_arrTravelLvName[UserMgr.i.MyUserData.TravelLv] : m_arrTravelLvName[m_arrTravelLvName.Length-1];  
		
		// At or beyond the last threshold only the total is shown, e.g. "350"; below it the next
		// target follows, e.g. "350/500".
		if (UserMgr.i.MyUserData.TravelLv >= Constants.LVL_TRAVEL_EXP_ARR.Length)
		{
			m_lblTravelCreditNum.text = UserMgr.i.MyUserData.TravelExp.ToString();	
		}
		else
		{
			m_lblTravelCreditNum.text = CommonUtils.BuildString(UserMgr.i.MyUserData.TravelExp, "/", UserMgr.i.MyUserData.NextTravelLvExp);	
		}
		
		m_lblTravelCreditTitle.text = LocalLang.TRAVEL_CREDIT;
		m_lblUiTitle.text = LocalLang.PET_TRAVEL;
		m_lblSouvenirTitle.text = LocalLang.SOUVENIR;
		
		// Restores the map chosen during an earlier opening.
		SelectType(m_nMap_id);
	}
	
	public override void GC()
	{
		base.GC();
	}
	
	public void FreshUI()
	{
		// Falls back to map 1 when no country has been selected yet.
		SelectType(null == m_Data ? 1 :m_Data.nMapId);
	}
	
	public void SelectType(int nType)
	{
		// Stored even when no country matches, so the medal list below still uses it.
		m_nMap_id = nType;
		
		//加载勋章
		m_CombinesContent.ItemList = TravelMgr.i.GetTravelCombineWrapDataDict(m_nMap_id, 1);
		
		m_objTicketGo.SetActive(true);
		TravelCountryData dt = TravelMgr.i.GetCountryDataByMapId(nType);
		
		// With no country data the ticket count, highlight and icon keep their previous values.
		if (null == dt)
		{
			return;
		}
		m_Data = dt;
		
		int _itemNum = BagMgr.i.GetItemNumByItemId(m_Data.strTicketId);
		// Shows owned against needed tickets, e.g. "1/2".
		m_lblTicketNum.text = CommonUtils.BuildString(_itemNum, "/", dt.nNeedTicketNum);
		
		// Walks the wrap content's child objects, skipping any without country data.
		for (int i=0;i<m_CountriesContent.transform.childCount;++i)
		{
			GameObject go = m_CountriesContent.transform.GetChild(i).gameObject;
			
			
			TravelCountryUIWrapItemAttr item = go.GetComponent<TravelCountryUIWrapItemAttr>();
			if (null == item || null == item.m_Data)
			{
				continue;
			}
			
			if (m_nMap_id == item.m_Data.nMapId)
			{
				item.Select();
			}
			else
			{
				item.UnSelect();
			}
		}
		
		
		// The map id serves as the key for the ticket icon load.
		UnityTools.GetRes<Texture>(GameTool.GetIcon(m_Data.strTicketId), m_nMap_id.ToString(), new ResCallback(UnityTools.TextureCallBack), m_ticketTt);
	}
	
	public void OnClickCloseBtn()
	{
		AudioFactory.i.PlaySound("Audio/Sound/btn_xx");
		UIParent.RemoveUI(this);
		// Cleared after removal so callers of TravelUI.i see no closed instance.
		_ins = null;
	}
	
	/// <summary>
	/// Bone-paid entry; bones are checked here but deducted only in EnterCallBack after success.
	/// </summary>
	public void ConfirmEnter(object param)
	{
		if (!UserMgr.i.MyUserData.HasEnoughBone(m_Data.nNeedBoneNum))
		{
			NoticeUI.INote(LocalLang.POOR_BONE_TO_BUY);
			return;
		}
		
		TravelDto dto = GameBridge.dtoMgr.GetDto<TravelDto>();
		dto.nMapId = m_nMap_id;
		dto.nEnterType = 1;
		dto.uiCallback = EnterCallBack;
		// Set before sending so EnterCallBack can reset it to 0 if the server refuses.
		TravelMgr.i.m_nCurrentMapId = m_Data.nMapId;
		GameBridge.logicMgr.GetLogic<TravelLogic>().SendEnterScene(dto);
		TravelWaitUI.OpenUI();
	}
	
	public void EnterCallBack(BaseDto dto)
	{
		if (null == dto)
		{
			return;
		}
		
		if (dto.IsFail)
		{
			// Resetting to 0 makes the next Start ask the server for travel state again.
			TravelMgr.i.m_nCurrentMapId = 0;
			TravelWaitUI.CloseUI();
			return;
		}
		
		// Reads the entry type from the sent values: 2 removes tickets from the bag, anything else
		// deducts bones.
		int entertype = dto.GetSend<int>("enter_type");
		if (entertype == 2)
		{
			BagItem bagitem = BagMgr.i.GetDataByItemId(m_Data.strTicketId);
			BagMgr.i.DecreaseItemNum(bagitem, m_Data.nNeedTicketNum);
		}
		else
		{
			UserMgr.i.PayBone(m_Data.nNeedBoneNum);
		}
		
		EnterMap(m_Data.nMapId);
	}
	
	/// <summary>
	/// 进入大地图场景;
	/// </summary>
	/// <param name="mapId">
	/// A <see cref="System.Int32"/>
	/// </param>
	public void EnterMap(int mapId)
	{
		// Also used by the resume path, which bypasses payment.
		TravelMgr.i.m_nCurrentMapId = mapId;
		OpenScene();
	}
	
	public void TicketGo()
	{
		if (null == m_Data)
		{
			return;
		}
		
		if (!TravelMgr.i.IsTheCoutryOpen(m_Data.nMapId))
		{
			NoticeUI.INote(LocalLang.OPEN_SOON);
			return;
		}
		
		if (TravelMgr.i.IsTheCountryLocked(m_Data.nMapId))
		{
			NoticeUI.INote(TravelMgr.i.GetTheCountryLockCondition(m_Data.nMapId));
			return;
		}
			
		string strDesc = string.Empty;	
		
		// Power below its maximum adds the energy warning, followed by a comma, to the
		// confirmation text.
		if (UserMgr.i.MyUserData.Power < UserMgr.i.MyUserData.MaxPower)
		{
			strDesc = LocalLang.TRAVEL_NEED_ENERGY;
		}
		
		if (!CommonUtils.IsEmpty(strDesc))
		{
			strDesc = CommonUtils.BuildString(strDesc ,",");
		}
		
		
		int _itemNum = BagMgr.i.GetItemNumByItemId(m_Data.strTicketId);
		
		// Needing 2 tickets while owning 1 shows the bone-payment prompt, which calls
		// ConfirmEnter; otherwise the ticket prompt sends entry type 2.
		if (m_Data.nNeedTicketNum > _itemNum)
		{
			TipMgr.i.ConfirmWithNoTitle(CommonUtils.BuildString(LocalLang.NO_ENOUGH_TICKET,",",strDesc, string.Format(LocalLang.IF_GO_USE_BONE, m_Data.nNeedBoneNum)), new CallFunc(ConfirmEnter), null);
		}
		else
		{
			TipMgr.i.ConfirmWithNoTitle(CommonUtils.BuildString(strDesc, string.Format(LocalLang.IF_GO_USE_TICKET, m_Data.nNeedTicketNum)), 
			new CallFunc((object param)=>
				{
					// The bag item is looked up when the prompt is confirmed, and its id and idx
					// tell the server which stack to spend.
					BagItem bagitem = BagMgr.i.GetDataByItemId(m_Data.strTicketId);
					
					TravelDto dto = GameBridge.dtoMgr.GetDto<TravelDto>();
                    dto.nMapId = m_nMap_id;
                    dto.nEnterType = 2;
                    dto.strBagItem = bagitem.std.sId;
                    dto.idx = bagitem.idx;
                    dto.uiCallback = EnterCallBack;
                    TravelMgr.i.m_nCurrentMapId = m_Data.nMapId;
                    GameBridge.logicMgr.GetLogic<TravelLogic>().SendEnterScene(dto);
					
					TravelWaitUI.OpenUI();
				}),null);
		}
	}
	
	private void OpenScene()
	{
		// OpenScene closes this UI right after opening the map scene, which also clears the
		// singleton.
		TravelMapScene.OpenScene(TravelMgr.i.m_nCurrentMapId);
		OnClickCloseBtn();
	}
	
	public void OnClickHandBook()
	{
		TravelHandBookUI.OpenUI();
	}
}
