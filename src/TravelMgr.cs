/*
 * Keeps one shared store of travel-mode data: static map, country, item, paint, combine and
 * mark-event tables loaded through the Xml* setters, plus server travel state loaded through
 * ParseData, and answers the travel scene's queries against them. Most lookups are keyed by
 * m_nCurrentMapId. Cards exist in two views: m_dictMapTypeIdData holds every card by id, while
 * m_CountTravelCheckDataDict holds only the cards that count as steps, sorted by id.
 * m_nCurrentSpaceIdx indexes the step list, and the step queries turn step distances into card-id
 * ranges. XmlMapPositionCfg has to be applied before ParseData, or the server events find no step
 * list to attach to.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Manager;

// 旅行
public class TravelMgr
{
    /// <summary>
    /// Created lazily by the i property and dropped by GC, so the next access builds a fresh, empty
    /// instance.
    /// </summary>
    private static TravelMgr _ins = null;
    /// <summary>
    /// Position in the current map's step list in m_CountTravelCheckDataDict, not a card id; Exit
    /// and GC reset it to 0.
    /// </summary>
    public int m_nCurrentSpaceIdx = 0;          // 当前卡片idx
    /// <summary>
    /// Set from the server's map_id in ParseData and reset to 0 by Exit; the paint, mark-event,
    /// step and event lookups all key on it.
    /// </summary>
    public int m_nCurrentMapId = 0;             // 当前地图id
    /// <summary>
    /// Server-side flag read in ParseData; it is separate from bIsSkipIntroduce, which reads a
    /// local PlayerPrefs key.
    /// </summary>
    public int nSkipIntroduce = 0;              // 是否跳过介绍开关 0 为不跳
    /// <summary>
    /// Filled by InitStartPosData from the card with id 0 of the current map.
    /// </summary>
    public TravelSpaceItem m_startPosData;      // 开始位置信息
    // FIELD
	public List<int> m_triggeredEventDataList = new List<int>();	//已经触发的事件
    /// <summary>
    /// Map id to paint entries, grouped by XmlScenePaintCfg in XML order.
    /// </summary>
    public Dictionary<int, List<TravelScenePaintItemData>> m_mapScenePaintDict = new Dictionary<int, List<TravelScenePaintItemData>>();//场景绘画
	/// <summary>
	/// Appended by XmlCountryCfg and by XmlTravelCombineItemCfg for placeholder countries; unlike
	/// m_dictCountryData it is not cleared when XmlCountryCfg is applied again.
	/// </summary>
	public List<TravelCountryData> mCountryDataList = new List<TravelCountryData>();							//国家数据
    /// <summary>
    /// Keyed by map_id; when two country rows share a map_id, the later row replaces the earlier
    /// one.
    /// </summary>
    public Dictionary<int, TravelCountryData> m_dictCountryData = new Dictionary<int, TravelCountryData>(); //国家数据
    /// <summary>
    /// Every card of every map, including types 0 and 2, keyed by card id; the step queries index
    /// it by id, so ids are expected to run from 0 without gaps.
    /// </summary>
    public Dictionary<int, Dictionary<int, TravelSpaceData>> m_dictMapTypeIdData = new Dictionary<int, Dictionary<int, TravelSpaceData>>();  // 地图类型下节点数据 int为地图类型 int为节点Id
    /// <summary>
    /// Every card of a map, including types 0 and 2, sorted by card id.
    /// </summary>
    public Dictionary<int, List<TravelSpaceData>> m_dictLocSpaceData = new Dictionary<int, List<TravelSpaceData>>();    // 地图类型下节点数据 int为地图类型 index为节点Idx
    /// <summary>
    /// Only cards whose nType is neither 0 nor 2, sorted by card id; m_nCurrentSpaceIdx and an
    /// event's nCheckIndex are positions in this list.
    /// </summary>
    public Dictionary<int, List<TravelSpaceData>> m_CountTravelCheckDataDict = new Dictionary<int, List<TravelSpaceData>>();//有效的卡片数据
    /// <summary>
    /// Map id, then item type such as souvenir, handbook or food, then the goods of that type in
    /// XML order.
    /// </summary>
    public Dictionary<int, Dictionary<int, List<TravelGoodsItem>>> m_dTravelItemDict = new Dictionary<int, Dictionary<int, List<TravelGoodsItem>>>();//纪念品和图鉴
    public Dictionary<int, int> m_colorSignDict = new Dictionary<int,int>();     // (宠物·旅行)为上色子事件的颜色标识标记 初始化的时候为来判断事件用
    /// <summary>
    /// Filled by ParseDataJson keyed by nCheckIndex and never cleared here, so entries from an
    /// earlier parse stay unless overwritten.
    /// </summary>
    public Dictionary<int, TravelEventItemData> m_currentMapEventDataDict = new Dictionary<int, TravelEventItemData>();// (宠物·旅行)当前地图的卡片对应的事件Dict
    /// <summary>
    /// Only combine rows with a non-empty finalprop_id are stored here, and a later row with the
    /// same final id replaces the earlier one.
    /// </summary>
    public Dictionary<string, TravelCombineItemData> m_combineItemDataDict = new Dictionary<string, TravelCombineItemData>();//可合成道具key为最终道具id
    /// <summary>
    /// Keyed by the shop index parsed from each JSON key in ParseShopJson.
    /// </summary>
    public Dictionary<int, TravelShopData> m_travelShopDataDict = new Dictionary<int, TravelShopData>();//商店数据
    /// <summary>
    /// Map id, then event id; GetMarkCfgItem only looks inside the current map's table.
    /// </summary>
    public Dictionary<int, Dictionary<int, TravelMarkEventItemCfg>> m_travelMarkEventItemCfg = new Dictionary<int, Dictionary<int, TravelMarkEventItemCfg>>();//打标签事件配置
    /// <summary>
    /// Makes InitTravelData run its derivation once per instance.
    /// </summary>
    private bool bIsInited = false;
    private StateBase m_streetBase;             // 街道模块
    /// <summary>
    /// Stays -1 until a server payload contains passed_check.
    /// </summary>
    public int passedCheck = -1;
    /// <summary>
    /// Copied from is_exit_scene in each ParseData call.
    /// </summary>
    public int isExitSence = 0;
    /// <summary>
    /// Looks up the travel-scene state and makes Enter and Exit its enter and leave callbacks. The
    /// handlers are assigned, not added, so an instance created after GC replaces the previous
    /// instance's handlers.
    /// </summary>
    public TravelMgr()
    {
        m_streetBase = StateManager.GetInstance().GetStateBase(StateManager.SceneState.TravelScene);
        m_streetBase.OnEnterEvent = new StateBase.OnSwitchState(Enter);
        m_streetBase.OnLeaveEvent = new StateBase.OnSwitchState(Exit);
    }

    /// <summary>
    /// The first access constructs the instance, which also hooks the scene callbacks.
    /// </summary>
    public static TravelMgr i
    {
        get
        {
            if (_ins == null)
            {
                _ins = new TravelMgr();
            }
            return _ins;
        }
    }

    /// <summary>
    /// A missing key counts as not skipping; any stored value of 1 or more counts as skipping.
    /// </summary>
    public bool bIsSkipIntroduce
    {
        get
        {
            if (!UnityTools.HasPlayerPrefs("is_skip_introduce"))
            {
                return false;
            }
            return UnityTools.GetPlayerPrefsInt("is_skip_introduce") >= 1;
        }
    }
    // FUNC
    public void Enter()
    {
        PetAICtrl.i.InitAI(AILocation.Travel, true);
        PetAICtrl.i.DestoryAll();
    }

    /// <summary>
    /// Only writes the map id into the shared dto and sends the enter request; m_nCurrentMapId is
    /// not changed here.
    /// </summary>
    public void EnterTravelScene(int map_id)
    {
        TravelDto dto = GameBridge.dtoMgr.GetDto<TravelDto>();
        dto.nMapId = map_id;
        GameBridge.logicMgr.GetLogic<TravelLogic>().SendEnterScene(dto);
    }

    /// <summary>
    /// Clears the current position and map before releasing the map scene, so queries after leaving
    /// see map 0, index 0.
    /// </summary>
    public void Exit()
    {
        m_nCurrentSpaceIdx = 0;
        m_nCurrentMapId = 0;
        TravelMapScene.GC();
    }

    /// <summary>
    /// Reads the card with id 0 as the start, so XmlMapPositionCfg and m_nCurrentMapId must be set
    /// first.
    /// </summary>
    public void InitStartPosData()
    {
        // An unknown map gets a blank start item.
        if (!m_dictMapTypeIdData.ContainsKey(m_nCurrentMapId))
        {
            m_startPosData = new TravelSpaceItem();
            return;
        }
        // If the map is known but has no card with id 0, m_startPosData keeps whatever value it
        // held before.
        if (m_dictMapTypeIdData[m_nCurrentMapId].ContainsKey(0))
        {
            m_startPosData = m_dictMapTypeIdData[m_nCurrentMapId][0].item;
        }
    }

    /// <summary>
    /// Item setup runs before index assignment. Later calls do nothing, even if the config setters
    /// are applied again.
    /// </summary>
    public void InitTravelData()
    {
        if (bIsInited)
        {
            return;
        }
        InitTravelItemRunData();
        InitCheckData();
        bIsInited = true;
    }

    /// <summary>
    /// 初始化场景卡片检测数据...为了算index
    /// </summary>
    public void InitCheckData()
    {
        // Assigns each counted card its nIdx as a running count that skips types 0 and 2. Cards
        // loaded by XmlMapPositionCfg are already filtered that way, so for example a three-card
        // step list gets nIdx 0, 1 and 2, matching list positions.
        foreach (var pair in m_CountTravelCheckDataDict)
        {
            var currentmaplist = pair.Value;
            int index = 0;
            for (int i = 0; i < currentmaplist.Count; i++)
            {
                if (currentmaplist[i].item.nType == 0 || currentmaplist[i].item.nType == 2)
                {
                    continue;
                }
                currentmaplist[i].nIdx = index;
                index++;
            }
        }
    }

    /// <summary>
    /// An index already in m_triggeredEventDataList cannot fire again; any other index can.
    /// </summary>
    public bool CanDoThisEvent(int nIndex)
    {
        if (m_triggeredEventDataList.Contains(nIndex))
        {
            return false;
        }
        return true;
    }
	
	/// <summary>
	/// A map counts as open only when its card positions are loaded; unlock conditions are not
	/// checked here.
	/// </summary>
	public bool IsTheCoutryOpen(int nMapId)
	{
		if(!m_dictMapTypeIdData.ContainsKey(nMapId))
		{
			return false;
		}
		return true;
	}

    /// <summary>
    /// Returns true while the unlock rule from the country config is unmet. A map with no country
    /// data counts as locked, and unknown unlock types count as unlocked.
    /// </summary>
    public bool IsTheCountryLocked(int nMapId)
    {
        TravelCountryData tData = GetCountryDataByMapId(nMapId);
        if (tData == null)
        {
            return true;
        }
        switch (tData.nUnlockType)  //1 已有x阶宠物
        {
            // Type 1 unlocks as soon as any owned pet has a partner; strSpecial is not read here,
            // although the condition text formats a count from it.
            case 1:
                {
                    List<PetData> petDataList = UserMgr.i.MyUserData.GetAllMyPetDatas(true, true);
                    if (petDataList != null)
                    {
						for(int i=0;i<petDataList.Count ; i++)
						{
							if (petDataList[i].HasPartner == true)
							{
								return false;
							}
						}
					}

                    return true;
                }
            // Type 2 compares the player level with strSpecial parsed as an integer; for example,
            // level 8 against "10" stays locked.
            case 2: //2玩家等级达到x
                {
                    int nPlayerLv = UserMgr.i.MyUserData.m_nLv;
                    int nNeedPlayerLv = CommonUtils.ParseInt(tData.strSpecial);
                    if (nPlayerLv < nNeedPlayerLv)
                    {
                        return true;
                    }
                    break;
                }
            case 0://无解锁条件
                {
                    return false;
                }
            // Type 4 uses the separate travel level, not the player level.
            case 4: //4区域解锁条件
                {
                    int nPlayerLv = UserMgr.i.MyUserData.TravelLv;
                    int nNeedPlayerLv = CommonUtils.ParseInt(tData.strSpecial);
                    if (nPlayerLv < nNeedPlayerLv)
                    {
                        return true;
                    }
                    break;
                }
            // Type 3 compares the VIP level with strSpecial.
            case 3: //3vip条件
                {
                    int nVipLv = UserMgr.i.MyUserData.VipLevel;
                    int nNeedVipLv = CommonUtils.ParseInt(tData.strSpecial);
                    if (nVipLv < nNeedVipLv)
                    {
                        return true;
                    }
                    break;
                }
			// Type 5 is a time window given as "start,end" in strSpecial. Fewer than two parts
			// means no window, so the map is unlocked.
			case 5:
				{
					string[] strSpitList = tData.strSpecial.Split(',');
					if(strSpitList.Length<2)
					{
						return false;
					}
					var startTime = DateTime.Now; 
					var endTime = DateTime.Now;
					// Map 2 takes its window from the spring activity times in BaseData instead of
					// strSpecial.
					if(nMapId==2)
					{
						startTime = CommonUtils.DateParse(BaseData.actSpringStartTime);
						endTime = CommonUtils.DateParse(BaseData.actSpringEndTime);
					}
					else
					{
						startTime = CommonUtils.DateParse(strSpitList[0]);
						endTime = CommonUtils.DateParse(strSpitList[1]);
					}
					// Locked before the start or after the end. With start 10:00, end 12:00 and
					// server time 11:00, startLong is positive and endLong is negative, so the map
					// is open; the exact boundary instants count as open.
					long startLong = BaseData.nowServerDateTime.Subtract(startTime).Ticks;
					if( startLong < 0 )
					{
					    return true;
					}
					long endLong = BaseData.nowServerDateTime.Subtract(endTime).Ticks;
					if( endLong > 0 )
					{
					    return true;
					}
				}
				break;
        }
        return false;
    }

    /// <summary>
    /// Returns the mark-event config for eventId in the current map, or null when the map or the
    /// event is absent.
    /// </summary>
    public TravelMarkEventItemCfg GetMarkCfgItem(int eventId)
    {
        if (m_travelMarkEventItemCfg.ContainsKey(m_nCurrentMapId))
        {
            var markevent = m_travelMarkEventItemCfg[m_nCurrentMapId];
            if (markevent.ContainsKey(eventId))
            {
                return markevent[eventId];
            }else{
                return null;
            }
        }
        return null;
    }

    /// <summary>
    /// Builds the text shown for a locked country, using the same unlock types as
    /// IsTheCountryLocked. Conditions that are met, or have no text, give an empty string.
    /// </summary>
    public string GetTheCountryLockCondition(int nMapId)
    {
        TravelCountryData tData = GetCountryDataByMapId(nMapId);
        if (tData == null)
        {
            return LocalLang.OPEN_SOON;
        }
        // Types 0 and below need no condition text.
        if (tData.nUnlockType <= 0)
        {
            return string.Empty;
        }
        switch (tData.nUnlockType)
        {
            case 1: //1 已有x阶宠物
                int nPartnerNum = CommonUtils.ParseInt(tData.strSpecial);
                return string.Format(LocalLang.NEED_N_PARTNER, nPartnerNum);
            case 2: //2玩家等级达到x
                int nPlayerLv = CommonUtils.ParseInt(tData.strSpecial);
                return string.Format(LocalLang.NEED_N_LV, nPlayerLv);
            case 0://无解锁条件
                return string.Empty;
            case 4: //区域等级达到 5级
                int needTravelLv = CommonUtils.ParseInt(tData.strSpecial);
                return string.Format(LocalLang.NEED_TRAVEL_LV, needTravelLv);
            case 3: //3vip条件
                int nVipLv = CommonUtils.ParseInt(tData.strSpecial);
                return string.Format(LocalLang.NEED_VIP_N_LV, nVipLv);
            // Here the window always comes from strSpecial, including map 2. Inside the window the
            // result is empty.
            case 5:
                {
                    string[] strSpitList = tData.strSpecial.Split(',');
                    if(strSpitList.Length<2)
                    {
                        return string.Empty;
                    }
                    
                    var startTime = CommonUtils.DateParse(strSpitList[0]);
                    var endTime = CommonUtils.DateParse(strSpitList[1]);
                    long startLong = BaseData.nowServerDateTime.Subtract(startTime).Ticks;
                    if( startLong < 0 )
                    {
                        return LocalLang.ACTIVITY_NOT_COME;
                    }
                    long endLong = BaseData.nowServerDateTime.Subtract(endTime).Ticks;
                    if( endLong > 0 )
                    {
                        return LocalLang.ACTIVITY_OVER_DUE;
                    }
                }
            break;
        }
        return string.Empty;
    }

    #region 旅行整体数据解析
    /// <summary>
    /// 处理json数据
    /// </summary>
    /// <param name="json"></param>
    public void ParseData(JSONObject json)
    {
        // Reads the whole server travel payload: scalar flags, the current map id, per-card
        // events, shop data and bag items.
        if (json == null)
        {
            return;
        }
        // Any exception is only logged as a warning and stops the remaining steps, so fields set
        // before the failure keep their new values.
        try
        {
            Hashtable data = json.GetRecd<Hashtable>("travel_data");
            if (data == null)
            {
                return;
            }
            // passed_check is optional; without it the previous value stays.
            if(data.ContainsKey("passed_check"))
            {
                passedCheck = CommonUtils.GetVal<int>(data, "passed_check");
            }
            this.nSkipIntroduce = CommonUtils.GetVal<int>(data, "is_skip_introduce");
            Hashtable travel_data_json = CommonUtils.GetVal<Hashtable>(data, "travel_data_json");
            // The map id is read before the events because ParseDataJson attaches events to the
            // step list of m_nCurrentMapId.
            if (travel_data_json.ContainsKey("map_id"))
            {
                this.m_nCurrentMapId = CommonUtils.GetVal<int>(travel_data_json, "map_id");  // 地图Id

            }
            this.isExitSence = CommonUtils.GetVal<int>(travel_data_json, "is_exit_scene");
            // Without init_data the shop and bag data are not parsed either.
            Hashtable init_data = CommonUtils.GetVal<Hashtable>(travel_data_json, "init_data");
            if (init_data == null)
            {
                return;
            }
            Hashtable shop_data = CommonUtils.GetVal<Hashtable>(travel_data_json, "shop_data");
            Hashtable bag_data = json.GetRecd<Hashtable>("bag_data");
            // Events are parsed first, then shop entries, then bag items are added to the user's
            // bag.
            ParseDataJson(init_data);
            ParseShopJson(shop_data);
            BagMgr.i.ParseDataAndAddItem(bag_data, UserMgr.i.strMyUserId, false,false,false);
        }
        catch (System.Exception e)
        {
            Debug.LogWarning(e.ToString());
        }
    }

    /// <summary>
    /// 开始解析json 通过事件类型分析是否要存储 该类型事件数据
    /// </summary>
    /// <param name="dataJsonTable"></param>
    public void ParseDataJson(Hashtable dataJsonTable)
    {
        // Builds a TravelEventItemData from each entry and attaches it to the step card at its
        // nCheckIndex in the current map.
        if (dataJsonTable == null)
        {
            return;
        }
        // No step list for the current map means the map positions are not loaded, so nothing is
        // attached.
        if(!m_CountTravelCheckDataDict.ContainsKey(this.m_nCurrentMapId))   // 当前不是此地图不解析
        {
            return;
        }
        var countCurrentMapDataList = m_CountTravelCheckDataDict[this.m_nCurrentMapId];
        foreach (string itemKey in dataJsonTable.Keys)
        {
            Hashtable itemTable = CommonUtils.GetVal<Hashtable>(dataJsonTable, itemKey);
            if (itemTable == null)
            {
                continue;
            }
            TravelEventItemData eventData = new TravelEventItemData(itemTable);
            // The event is stored by index before the range check, so an out-of-range event is
            // still recorded here. For example, with 5 step cards an event at index 7 is logged
            // and stored but attached to no card.
            m_currentMapEventDataDict[eventData.nCheckIndex] = eventData;
            if(eventData.nCheckIndex >= countCurrentMapDataList.Count)
            {
                Debug.LogError("travelSpacePos cfg error no index");
                continue;
            }
            countCurrentMapDataList[eventData.nCheckIndex].eventData = eventData;
        }
    }

    /// <summary>
    /// Each key is a shop index string and each value the shop entry; a repeated index replaces the
    /// earlier entry.
    /// </summary>
    public void ParseShopJson(Hashtable shopJsonTable)
    {
        if (shopJsonTable == null)
        {
            return;
        }
        foreach (string itemKey in shopJsonTable.Keys)
        {
            Hashtable itemTable = CommonUtils.GetVal<Hashtable>(shopJsonTable, itemKey);
            if (itemTable == null)
            {
                continue;
            }
            TravelShopData eventData = new TravelShopData(itemTable);
            eventData.shopIdx = CommonUtils.ParseInt(itemKey);
            m_travelShopDataDict[eventData.shopIdx] = eventData;
        }
    }

    #endregion

    /// <summary>
    /// Returns the stored list for the current map, or null when the map has no paint entries.
    /// </summary>
    public List<TravelScenePaintItemData> GetScenePaintCfgData()
    {
        if(m_mapScenePaintDict.ContainsKey(m_nCurrentMapId))
        {
            return m_mapScenePaintDict[m_nCurrentMapId];
        }
        return null;
    }

	/// <summary>
	/// Returns null both for an unknown map and for a map whose entry is null.
	/// </summary>
	public TravelCountryData GetCountryDataByMapId( int nMapType )
	{
		if( m_dictCountryData.ContainsKey( nMapType) && m_dictCountryData[nMapType] != null )
		{
			return m_dictCountryData[nMapType];
		}
		return null;
	}

	/// <summary>
	/// Returns a new list of the non-null countries in dictionary enumeration order; the list is
	/// empty when no countries are loaded.
	/// </summary>
	public List<TravelCountryData> GetCountryDataLt()
	{
		List<TravelCountryData> countryDataList = new List<TravelCountryData>();
        if (m_dictCountryData == null || m_dictCountryData.Count <=0)
        {
            return countryDataList;
        }
        foreach (TravelCountryData data in this.m_dictCountryData.Values)
        {
            if(data == null)
            {
                continue;
            }
            countryDataList.Add(data);
        }
        return countryDataList;
	}

    /// <summary>
    /// Same selection as GetCountryDataLt, typed for the wrap list and sorted by ascending nSortId.
    /// </summary>
    public List<YxWrapItemData> GetCountryWrapDataLt()
    {
        List<YxWrapItemData> countryDataList = new List<YxWrapItemData>();
        if (m_dictCountryData == null || m_dictCountryData.Count <=0)
        {
            return countryDataList;
        }
        foreach (TravelCountryData data in this.m_dictCountryData.Values)
        {
            if(data == null)
            {
                continue;
            }
            countryDataList.Add(data);
        }
        countryDataList.Sort(SortById);
        return countryDataList;
    }

    /// <summary>
    /// Compares by nSortId, lower first; a null on either side counts as equal.
    /// </summary>
    private int SortById(YxWrapItemData data1, YxWrapItemData data2)
    {
        if (data1 == null || data2 == null)
        {
            return 0;
        }
        var cdata1 = data1 as TravelCountryData;
        var cdata2 = data2 as TravelCountryData;
        if (cdata1.nSortId < cdata2.nSortId )
        {
            return -1;
        }
        if (cdata1.nSortId > cdata2.nSortId)
        {
            return 1;
        }
        return 0;
    }
    #region
    /// <summary>
    /// 获取对应对应类型的纪念品数据
    /// </summary>
    /// <param name="nMapType"></param>
    /// <returns></returns>
    public List<TravelGoodsItem> GetSouvenirDataByMapType(int nMapType)
    {
        // Returns the stored souvenir list itself, so changes made by a caller change the cached
        // config.
        if (m_dTravelItemDict.ContainsKey(nMapType)
            && m_dTravelItemDict[nMapType].ContainsKey((int)E_TRAVEL_ITEM_SHOW_PROPERTY.E_SOUVENIR))
        {
            return m_dTravelItemDict[nMapType][(int)E_TRAVEL_ITEM_SHOW_PROPERTY.E_SOUVENIR];
        }
        return null;
    }

    /// <summary>
    /// Returns the country's own combine list, or null when the map has no country entry.
    /// </summary>
    public List<TravelCombineItemData> GetTravelCombineDataDict(int nMapType)
    {
        if (m_dictCountryData.ContainsKey(nMapType))
        {
            return m_dictCountryData[nMapType].combineItemDataLt;
        }
        return null;
    }

    /// <summary>
    /// Returns a new list with souvenirs, then handbook items, then foods; a map with none of them
    /// gives an empty list.
    /// </summary>
    public List<TravelGoodsItem> GetTravelHandBookItemDataLtByType(int nMapType)
    {
        List<TravelGoodsItem> allList = new List<TravelGoodsItem>();
        if (m_dTravelItemDict.ContainsKey(nMapType))
        {
            if (m_dTravelItemDict[nMapType].ContainsKey((int)E_TRAVEL_ITEM_SHOW_PROPERTY.E_SOUVENIR))
            {
                allList.AddRange(m_dTravelItemDict[nMapType][(int)E_TRAVEL_ITEM_SHOW_PROPERTY.E_SOUVENIR]);
            }
            if (m_dTravelItemDict[nMapType].ContainsKey((int)E_TRAVEL_ITEM_SHOW_PROPERTY.E_HANDBOOK))
            {
                allList.AddRange(m_dTravelItemDict[nMapType][(int)E_TRAVEL_ITEM_SHOW_PROPERTY.E_HANDBOOK]);
            }
            if (m_dTravelItemDict[nMapType].ContainsKey((int)E_TRAVEL_ITEM_SHOW_PROPERTY.E_FOODS))
            {
                allList.AddRange(m_dTravelItemDict[nMapType][(int)E_TRAVEL_ITEM_SHOW_PROPERTY.E_FOODS]);
            }
            return allList;
        }
        return allList;
    }

    public List<TravelGoodsItem> GetTravelItemDataLtByTypeSub(int nMapType, int nSubType)
    {
        List<TravelGoodsItem> itemList = new List<TravelGoodsItem>();
        // Returns the stored list for one map and item type, or null when either key is missing.
        if (m_dTravelItemDict.ContainsKey(nMapType)
            && m_dTravelItemDict[nMapType].ContainsKey(nSubType))
        {
                return m_dTravelItemDict[nMapType][nSubType];
        }
        return null;
    }

    /// <summary>
    /// Returns a new list of the combine entries whose type equals nType, 1 by default; an unknown
    /// map gives an empty list.
    /// </summary>
    public List<YxWrapItemData> GetTravelCombineWrapDataDict(int nMapType, int nType = 1)
    {
        List<YxWrapItemData> combineList = new List<YxWrapItemData>();
        if (m_dictCountryData.ContainsKey(nMapType))
        {
            foreach (TravelCombineItemData data in m_dictCountryData[nMapType].combineItemDataLt)
            {
                if (data == null || nType != data.type)
                {
                    continue;
                }
                combineList.Add(data);
            }
            return combineList;
        }
        return combineList;
    }

    /// <summary>
    /// 获取之后几个卡片数据
    /// </summary>
    /// <param name="queue"></param>
    public void GetLastServeralTraveDataList(ref Queue<TravelSpaceData> queue)
    {

        // Appends to the queue every card from the current card's id up to the last id of the map.
        // With ids 0..9 and current card id 6, leftNum is 9 - 6 = 3 and ids 6, 7, 8 and 9 are
        // enqueued. The queue is not cleared, and a gap in the ids makes the dictionary indexer
        // throw KeyNotFoundException.
        if (!m_CountTravelCheckDataDict.ContainsKey(m_nCurrentMapId))
        {
            return;
        }
        int hasShowTotalId = m_CountTravelCheckDataDict[m_nCurrentMapId][m_nCurrentSpaceIdx].item.nId;
        int leftNum = m_dictMapTypeIdData[m_nCurrentMapId].Count - 1 - hasShowTotalId;    // 总数-1 是index 再减已经走过的长度 为剩下显示的卡片数量
        for (int i = 0; i <= leftNum; i++)
        {
            int checkShowId = hasShowTotalId + i;
            if (checkShowId >= m_dictMapTypeIdData[m_nCurrentMapId].Count || checkShowId < 0)
            {
                continue;
            }
            TravelSpaceData spaceData = m_dictMapTypeIdData[m_nCurrentMapId][checkShowId];
            queue.Enqueue(spaceData);
        }
    }

    /// <summary>
    /// Returns the stored step list of the given map, or null.
    /// </summary>
    public List<TravelSpaceData> GetSpaceDataListByType(int nMapType)
    {
        if(m_CountTravelCheckDataDict.ContainsKey(nMapType))
        {
            return m_CountTravelCheckDataDict[nMapType];
		}
        return null;
    }

    /// <summary>
    /// Returns the signed distance, in step-list positions, to the nearest step card with
    /// nEventType 11: positive ahead, negative behind, 0 when there is none or the index is out of
    /// range.
    /// </summary>
    public int GetStepNumToNearestColor()
    {
        var curList = GetSpaceDataListByType(m_nCurrentMapId);
        if(curList == null)
        {
            return 0;
        }
        DebugTool.LogError("m_nCurrentSpaceIdx =========== " + m_nCurrentSpaceIdx);
        if(m_nCurrentSpaceIdx >= curList.Count)
        {
            return 0;
        }
        int forwardStep = 0;
        int backStep = 0;
        for (int i = m_nCurrentSpaceIdx + 1; i < curList.Count; i++)
        {
            if(curList[i] == null)
            {
                continue;
            }
            if (curList[i].nEventType == 11)
            {
                forwardStep = i - m_nCurrentSpaceIdx;
                break;
            }
        }
        for (int i = m_nCurrentSpaceIdx - 1; i >= 0; i--)
        {
            if(i < 0)
            {
                break;
            }
            if(curList[i] == null)
            {
                continue;
            }
            if (curList[i].nEventType == 11)
            {
                backStep = i - m_nCurrentSpaceIdx;
                break;
            }
        }
        DebugTool.LogError("forwardStep =========== " + forwardStep + ",backStep =============== " + backStep);
        if (forwardStep == 0)
        {
            return backStep;
        }
        if (backStep == 0)
        {
            return forwardStep;
        }
        // A tie goes forward. From index 5 with matches at 8 and 3, forward is 3 and back is -2,
        // so -2 is returned; with matches at 9 and 1, both are 4 away and 4 is returned.
        if (forwardStep > -backStep)
        {
            return backStep;
        }
        return forwardStep;
    }

    /// <summary>
    /// 获取当前宠物站着的卡片数据 以及前后step长度的卡片信息
    /// </summary>
    /// <param name="nStep"></param>
    /// <param name="queue"></param>
    public void GetTravelDataListByStep(int nStep, ref Queue<TravelSpaceData> queue)
    {
        // Turns a move of nStep step-list positions into the range of card ids between the current
        // card and the target, inclusive, and enqueues the cards in walking order. Cards of types
        // 0 and 2 inside the range are included. The current map must have a step list, and nStep
        // 0 enqueues nothing.
        if (nStep > 0)      // 向前走
        {
            if (m_nCurrentSpaceIdx >= m_CountTravelCheckDataDict[m_nCurrentMapId].Count)
            {
                return;
            }
            int hasShowTotalId = 0;
            // A target past the end is clamped to the last step card. Example: step ids
            // [0,2,3,5,7], index 1 (id 2), nStep 2 reaches index 3 (id 5), so nStep becomes 3 and
            // ids 2, 3, 4 and 5 are enqueued.
            if(nStep + m_nCurrentSpaceIdx >= m_CountTravelCheckDataDict[m_nCurrentMapId].Count)
            {
                hasShowTotalId = m_CountTravelCheckDataDict[m_nCurrentMapId][m_nCurrentSpaceIdx].item.nId;
                nStep = m_CountTravelCheckDataDict[m_nCurrentMapId][m_CountTravelCheckDataDict[m_nCurrentMapId].Count - 1].item.nId - hasShowTotalId;
            }else
            {
                TravelSpaceData lastStep = m_CountTravelCheckDataDict[m_nCurrentMapId][nStep + m_nCurrentSpaceIdx];
                hasShowTotalId = m_CountTravelCheckDataDict[m_nCurrentMapId][m_nCurrentSpaceIdx].item.nId;
                nStep = lastStep.item.nId - hasShowTotalId;
            }
            for (int i = 0; i <= nStep; i++)
            {
                int checkShowId = hasShowTotalId + i;
                if (checkShowId >= m_dictMapTypeIdData[m_nCurrentMapId].Count)
                {
                    continue;
                }
                TravelSpaceData spaceData = m_dictMapTypeIdData[m_nCurrentMapId][checkShowId];
                queue.Enqueue(spaceData);
            }
        }
        else if (nStep < 0)     // 下一步要往后退
        {
            if (m_nCurrentSpaceIdx >= m_CountTravelCheckDataDict[m_nCurrentMapId].Count)
            {
                return;
            }
            int hasShowTotalId = 0;
            // Moving back to index 0 or beyond is clamped to the first step card.
            if(m_nCurrentSpaceIdx + nStep <= 0)
            {
                hasShowTotalId = m_CountTravelCheckDataDict[m_nCurrentMapId][m_nCurrentSpaceIdx].item.nId;
                nStep = hasShowTotalId - m_CountTravelCheckDataDict[m_nCurrentMapId][0].item.nId;
            }else
            {
                TravelSpaceData lastStep = m_CountTravelCheckDataDict[m_nCurrentMapId][m_nCurrentSpaceIdx + nStep];
                hasShowTotalId = m_CountTravelCheckDataDict[m_nCurrentMapId][m_nCurrentSpaceIdx].item.nId;
                nStep = hasShowTotalId - lastStep.item.nId;
            }
            
            // Walks ids downward. From index 3 (id 5) with nStep -2, the target is index 1 (id 2),
            // nStep becomes 3, and ids 5, 4, 3 and 2 are enqueued.
            for (int i = 0; i <= nStep; i++)
            {
                int checkShowId = hasShowTotalId - i;
				if (checkShowId >= m_dictMapTypeIdData[m_nCurrentMapId].Count || checkShowId < 0)
                {
                    continue;
                }
				TravelSpaceData spaceData = m_dictMapTypeIdData[m_nCurrentMapId][checkShowId];
                queue.Enqueue(spaceData);
            }
        }
    }
    #endregion

    #region 扫尾
    /// <summary>
    /// Drops the singleton, so the next access to i builds a new instance with empty tables that
    /// still need their config.
    /// </summary>
    public void GC()
    {
        m_nCurrentSpaceIdx = 0;
        _ins = null;
    }
    #endregion

    #region 配置表
    /// <summary>
    /// Replaces the card positions of all maps. Each top node is one map keyed by its id, or -1
    /// when the node has no id; each child becomes one card. A card with a repeated id replaces the
    /// earlier card in the id table but appears twice in both lists.
    /// </summary>
    public string XmlMapPositionCfg
    {
        set
        {
            m_dictMapTypeIdData.Clear();
            m_CountTravelCheckDataDict.Clear();
            m_dictLocSpaceData.Clear();
            XmlNodeList list = XMLFactory.GetChildNodes(value);
            foreach (XmlNode node in list)
            {
                int nNodeType = -1;
                foreach (XmlAttribute attribute in node.Attributes)
                {
                    switch (attribute.Name)
                    {
                        case "id":
                            nNodeType = CommonUtils.ParseInt(attribute.Value);
                            break;
                    }
                }
                m_dictMapTypeIdData[nNodeType] = new Dictionary<int, TravelSpaceData>();
                m_CountTravelCheckDataDict[nNodeType] = new List<TravelSpaceData>();
                m_dictLocSpaceData[nNodeType] = new List<TravelSpaceData>();
                foreach (XmlNode childNodeData in node.ChildNodes)
                {
                    TravelSpaceData data = new TravelSpaceData();
                    TravelSpaceItem item = new TravelSpaceItem();
                    foreach (XmlAttribute subChildAttribute in childNodeData.Attributes)
                    {
                        switch (subChildAttribute.Name)
                        {
                            case "id":
                                item.nId = CommonUtils.ParseInt(subChildAttribute.Value);
                                break;
                            // Vectors need at least three comma-separated numbers; shorter values
                            // leave the field unchanged.
                            case "vpos":
                                if (!CommonUtils.IsEmpty(subChildAttribute.Value))
                                {
                                    string[] vec = subChildAttribute.Value.Split(',');
                                    if (vec.Length >= 3)
                                    {
                                        item.vPos = new Vector3(CommonUtils.ParseFloat(vec[0]), CommonUtils.ParseFloat(vec[1]), CommonUtils.ParseFloat(vec[2]));
                                    }
                                }
                                break;
                            case "v_petrotate":
                                if (!CommonUtils.IsEmpty(subChildAttribute.Value))
                                {
                                    string[] vec = subChildAttribute.Value.Split(',');
                                    if (vec.Length >= 3)
                                    {
                                        item.fRotateAngle = new Vector3(CommonUtils.ParseFloat(vec[0]), CommonUtils.ParseFloat(vec[1]), CommonUtils.ParseFloat(vec[2]));
                                    }
                                }
                                break;
                            case "v_petbfrotate":
                                if (!CommonUtils.IsEmpty(subChildAttribute.Value))
                                {
                                    string[] vec = subChildAttribute.Value.Split(',');
                                    if (vec.Length >= 3)
                                    {
                                        item.fBeforeRotateAngle = new Vector3(CommonUtils.ParseFloat(vec[0]), CommonUtils.ParseFloat(vec[1]), CommonUtils.ParseFloat(vec[2]));
                                    }
                                }
                                break;
                            case "ntype":
                                item.nType = CommonUtils.ParseInt(subChildAttribute.Value);
                                break;
                        }
                    }
                    data.item = item;
                    m_dictMapTypeIdData[nNodeType][item.nId] = data;
                    // Types 0 and 2 are kept in the full tables but are not counted as steps.
                    if(data.item.nType != 2 && data.item.nType != 0)
                    {
                        m_CountTravelCheckDataDict[nNodeType].Add(data);
                    }
                    m_dictLocSpaceData[nNodeType].Add(data);
                }
                // Sorting by card id makes step positions follow id order, whatever the XML order.
                m_CountTravelCheckDataDict[nNodeType].Sort(SortById);
                m_dictLocSpaceData[nNodeType].Sort(SortById);
            }
        }
    }

    /// <summary>
    /// Replaces all paint entries and groups them by map_id in XML order.
    /// </summary>
    public string XmlScenePaintCfg
	{
		set 
		{
			m_mapScenePaintDict.Clear();
			XmlNodeList list = XMLFactory.GetChildNodes(value);
			foreach (XmlNode node in list) 
			{
				TravelScenePaintItemData scenePaintItem = new TravelScenePaintItemData();
				foreach (XmlAttribute attribute in node.Attributes) 
				{
					switch (attribute.Name) 
					{
					case "map_id":
						scenePaintItem.mapId = CommonUtils.ParseInt (attribute.Value);
						break;
					case "nodeType":
						scenePaintItem.nodeType = attribute.Value;
						break;
					case "textureName":
						scenePaintItem.textureName = attribute.Value;
						break;
					case "folderName":
						scenePaintItem.folderName = attribute.Value;
						break;
					case "vPos":
						if (!CommonUtils.IsEmpty (attribute.Value)) {
							string[] vec = attribute.Value.Split (',');
							if (vec.Length >= 3) {
								scenePaintItem.vPos = new Vector3 (CommonUtils.ParseFloat (vec [0]), CommonUtils.ParseFloat (vec [1]), CommonUtils.ParseFloat (vec [2]));
							}
						}
						break;
						case "depth":
							scenePaintItem.depth = CommonUtils.ParseInt (attribute.Value);
							break;
					// An empty vScale means a scale of one; a value with fewer than three parts
					// leaves the default.
					case "vScale":
						if (CommonUtils.IsEmpty (attribute.Value)) {
							scenePaintItem.vScale = Vector3.one;
						} else {
							string[] vec = attribute.Value.Split (',');
							if (vec.Length >= 3) {
								scenePaintItem.vScale = new Vector3 (CommonUtils.ParseFloat (vec [0]), CommonUtils.ParseFloat (vec [1]), CommonUtils.ParseFloat (vec [2]));
							}
						}
						break;
					}
				}
				if (m_mapScenePaintDict.ContainsKey (scenePaintItem.mapId)) {
					m_mapScenePaintDict [scenePaintItem.mapId].Add (scenePaintItem);
				}
				else
				{
					m_mapScenePaintDict [scenePaintItem.mapId] = new List<TravelScenePaintItemData> ();
					m_mapScenePaintDict [scenePaintItem.mapId].Add (scenePaintItem);
				}
			}
				
		}
	}

	/// <summary>
	/// Loads combine recipes, attaches each to its country's combine list and indexes it by final
	/// item id. If XmlCountryCfg is applied afterwards, its Clear discards the countries that carry
	/// these lists.
	/// </summary>
	public string XmlTravelCombineItemCfg
	{
		set
		{
			m_combineItemDataDict.Clear();
			XmlNodeList list = XMLFactory.GetChildNodes(value);
			foreach (XmlNode node in list)
			{
				TravelCombineItemData combineItem = new TravelCombineItemData();
				foreach (XmlAttribute attribute in node.Attributes)
				{
					switch (attribute.Name)
					{
						case "finalprop_id":
							combineItem.strFinalPropId = attribute.Value;
							break;
						case "id":
							combineItem.nId = CommonUtils.ParseInt(attribute.Value);
							break;
						case "type":
							combineItem.type = CommonUtils.ParseInt(attribute.Value);
							break;
						case "map_id":
							combineItem.nMapId = CommonUtils.ParseInt(attribute.Value);
							break;
						case "item_id":
							if (!CommonUtils.IsEmpty(attribute.Value))
							{
								// item_id lists requirements as "id_count" pairs separated by
								// commas; "a_2,b_1" gives two requirements, a×2 and b×1. Pieces
								// with fewer than two '_' parts are skipped, and extra parts are
								// ignored.
								string[] strItems = attribute.Value.Split(',');
								if (strItems != null && strItems.Length > 0)
								{
									for (int i = 0; i < strItems.Length; i++)
									{
										if (CommonUtils.IsEmpty(strItems[i]))
										{
											continue;
										}
										string[] data = strItems[i].Split('_');
										if (data != null && data.Length >= 2 )
										{
											TravelCombineItemStd _data = new TravelCombineItemStd();
											_data.strItemId = data[0];
											_data.nNeedCount = CommonUtils.ParseInt(data[1]);
											combineItem.itemLt.Add(_data);
										}
									}
								}
							}
							break;
						case "num":
							combineItem.nNum = CommonUtils.ParseInt(attribute.Value);
							break;
					}
				}
                if (m_dictCountryData.ContainsKey(combineItem.nMapId))
                {
                    if (m_dictCountryData[combineItem.nMapId].combineItemDataLt != null)
                    {
                        m_dictCountryData[combineItem.nMapId].combineItemDataLt.Add(combineItem);
                    }else
                    {
                        m_dictCountryData[combineItem.nMapId].combineItemDataLt = new List<TravelCombineItemData>();
                        m_dictCountryData[combineItem.nMapId].combineItemDataLt.Add(combineItem);
                    }
                }else
                {
                    // A map with no country entry gets a placeholder country that holds only the
                    // combine list.
                    m_dictCountryData[combineItem.nMapId] = new TravelCountryData();
                    m_dictCountryData[combineItem.nMapId].combineItemDataLt = new List<TravelCombineItemData>();
                    m_dictCountryData[combineItem.nMapId].combineItemDataLt.Add(combineItem);
                    this.mCountryDataList.Add(m_dictCountryData[combineItem.nMapId]);
                }
				if (!CommonUtils.IsEmpty(combineItem.strFinalPropId))
				{
					m_combineItemDataDict[combineItem.strFinalPropId] = combineItem;
				}
			}
		}
	}

	/// <summary>
	/// Rebuilds country data keyed by map_id. The id attribute becomes the sort key used by
	/// GetCountryWrapDataLt.
	/// </summary>
	public string XmlCountryCfg
	{
		set 
		{
			m_dictCountryData.Clear();
			XmlNodeList list = XMLFactory.GetChildNodes(value);
			foreach (XmlNode node in list) 
			{
				TravelCountryData countryData = new TravelCountryData();
				foreach (XmlAttribute attribute in node.Attributes) 
				{
					switch (attribute.Name) 
					{
					case "map_id":
						countryData.nMapId = CommonUtils.ParseInt (attribute.Value);
						break;
					case "id":
						countryData.nSortId = CommonUtils.ParseInt (attribute.Value);
						break;
					case "name":
						countryData.strName = attribute.Value;
						break;
					case "sprite_name":
						countryData.strSpriteName = attribute.Value;
						break;
					case "unlock_type":
						countryData.nUnlockType = CommonUtils.ParseInt (attribute.Value);
						break;
					case "unLock_condition":
						countryData.strUnLockCondition = attribute.Value;
						break;
					case "ticket_count":
						countryData.nNeedTicketNum = CommonUtils.ParseInt (attribute.Value);
						break;
					case "bone_count":
						countryData.nNeedBoneNum = CommonUtils.ParseInt (attribute.Value);
						break;
					// pos is split without an empty check; fewer than three parts leaves
					// petPhotoPos unchanged.
					case "pos":
						string[] vec = attribute.Value.Split(',');
						if (vec.Length >= 3) 
						{
							countryData.petPhotoPos = new Vector3 (CommonUtils.ParseFloat (vec [0]), CommonUtils.ParseFloat (vec [1]), CommonUtils.ParseFloat (vec [2]));
						}
						break;
					case "end_pos_index":
						countryData.nEndPosIndex = CommonUtils.ParseInt (attribute.Value);
						break;
					case "special":
						countryData.strSpecial = attribute.Value;
						break;
                    case "ticketid":
                        countryData.strTicketId = attribute.Value;
                        break;
					}
				}
				this.mCountryDataList.Add(countryData);
				m_dictCountryData[countryData.nMapId] = countryData;
			}
		}
	}

	/// <summary>
	/// Replaces the goods table, grouping items by map_id and then by type while keeping XML order
	/// inside each list.
	/// </summary>
	public string XmlTravelItemCfg
	{
		set 
		{
			m_dTravelItemDict.Clear();
			XmlNodeList list = XMLFactory.GetChildNodes(value);
			foreach (XmlNode node in list) 
			{
				TravelGoodsItem item = new TravelGoodsItem();
				foreach (XmlAttribute attribute in node.Attributes) 
				{
					switch (attribute.Name) 
					{
					case "item_id":
						item.strId = attribute.Value;
						break;
					case "map_id":
						item.nMapId = CommonUtils.ParseInt (attribute.Value);
						break;
					case "type":
						item.nType = CommonUtils.ParseInt (attribute.Value);
						break;
					case "price":
						item.nPrice = CommonUtils.ParseInt (attribute.Value);
						break;
                    case "currency_type":
                        item.nCurrencyType = CommonUtils.ParseInt(attribute.Value);
                        break;
					}
				}
				if (m_dTravelItemDict.ContainsKey (item.nMapId)) {
					if (m_dTravelItemDict [item.nMapId].ContainsKey (item.nType)) 
					{
						m_dTravelItemDict [item.nMapId] [item.nType].Add (item);
					}
					else
					{
						m_dTravelItemDict [item.nMapId] [item.nType] = new List<TravelGoodsItem>();
						m_dTravelItemDict [item.nMapId] [item.nType].Add (item);
					}
				} else {
					m_dTravelItemDict [item.nMapId] = new Dictionary<int, List<TravelGoodsItem>> ();
					m_dTravelItemDict [item.nMapId] [item.nType] = new List<TravelGoodsItem> ();
					m_dTravelItemDict [item.nMapId] [item.nType].Add (item);
				}
			}
		}
	}

    /// <summary>
    /// Replaces the mark-event table; a repeated (map_id, event_id) pair keeps the later row.
    /// </summary>
    public string XmlTravelMarkEventCfg
    {
        set
        {
            m_travelMarkEventItemCfg.Clear();
            XmlNodeList list = XMLFactory.GetChildNodes(value);
            foreach (XmlNode node in list)
            {
                TravelMarkEventItemCfg itemCfg = new TravelMarkEventItemCfg();
                foreach (XmlAttribute attribute in node.Attributes)
                {
                    switch (attribute.Name)
                    {
                        case "map_id":
                            itemCfg.map_id = CommonUtils.ParseInt(attribute.Value);
                            break;
                        case "event_id":
                            itemCfg.eventId = CommonUtils.ParseInt(attribute.Value);
                            break;
                        case "rare_type":
                            itemCfg.rareType = CommonUtils.ParseInt(attribute.Value);
                            break;
                        case "notice_type":
                            itemCfg.noticeType = CommonUtils.ParseInt(attribute.Value);
                            break;
                        case "result_type":
                            itemCfg.resultType = CommonUtils.ParseInt(attribute.Value);
                            break;
                        case "pay_num":
                            itemCfg.payNum = CommonUtils.ParseInt(attribute.Value);
                            break;
                        case "str_notice":
                            itemCfg.strNotice = attribute.Value;
                            break;
                    }
                }
                if (m_travelMarkEventItemCfg.ContainsKey(itemCfg.map_id))
                {
                    m_travelMarkEventItemCfg[itemCfg.map_id][itemCfg.eventId] = itemCfg;
                }
                else
                {
                    m_travelMarkEventItemCfg[itemCfg.map_id] = new Dictionary<int, TravelMarkEventItemCfg>();
                    m_travelMarkEventItemCfg[itemCfg.map_id][itemCfg.eventId] = itemCfg;
                }
            }
        }
    }

    #endregion

    #region 私有
    /// <summary>
    /// Runs InitStdItem on every souvenir and handbook item of every map; food items are not set up
    /// here.
    /// </summary>
    private void InitTravelItemRunData()
    {
        foreach (Dictionary<int, List<TravelGoodsItem>> dataDict in m_dTravelItemDict.Values)
        {
            if (dataDict == null)
            {
                continue;
            }
            DebugTool.LogError("dataDict is not null ============== ");
            if(dataDict.ContainsKey((int)E_TRAVEL_ITEM_SHOW_PROPERTY.E_SOUVENIR))
            {
                List<TravelGoodsItem> itemDataList = dataDict[(int)E_TRAVEL_ITEM_SHOW_PROPERTY.E_SOUVENIR];
                for (int i = 0; i < itemDataList.Count; i++)
                {
                    if(itemDataList[i] == null)
                    {
                        continue;
                    }
                    itemDataList[i].InitStdItem();
                }
            }else
            {
                DebugTool.LogError("!dataDict.ContainsKey((int)E_TRAVEL_ITEM_SHOW_PROPERTY.E_SOUVENIR) ============== ");
            }
            if (dataDict.ContainsKey((int)E_TRAVEL_ITEM_SHOW_PROPERTY.E_HANDBOOK))
            {
                List<TravelGoodsItem> itemDataList = dataDict[(int)E_TRAVEL_ITEM_SHOW_PROPERTY.E_HANDBOOK];
                for (int i = 0; i < itemDataList.Count; i++)
                {
                    if(itemDataList[i] == null)
                    {
                        continue;
                    }
                    itemDataList[i].InitStdItem();
                }
            }
        }
    }
    #endregion

    #region priva func
    /// <summary>
    /// Orders cards by ascending card id and is the comparator the map setter sorts with; a null on
    /// either side counts as equal. List.Sort is not stable, so cards with equal ids have no
    /// guaranteed order.
    /// </summary>
    private int SortById(TravelSpaceData data1, TravelSpaceData data2)
    {
        if (data1 == null || data2 == null)
        {
            return 0;
        }

        if (data1.item.nId > data2.item.nId)
        {
            return 1;
        }
        if (data1.item.nId < data2.item.nId)
        {
            return -1;
        }
        if(data1.item.nId == data2.item.nId)
        {
            return 0;
        }
        return 0;
    }

    /// <summary>
    /// Orders event data by ascending nCheckIndex, with a null on either side counting as equal.
    /// </summary>
    private int SortById(TravelEventItemData data1, TravelEventItemData data2)
    {
        if (data1 == null || data2 == null)
        {
            return 0;
        }
        
        if (data1.nCheckIndex > data2.nCheckIndex)
        {
            return 1;
        }
        if (data1.nCheckIndex < data2.nCheckIndex)
        {
            return -1;
        }
        if(data1.nCheckIndex == data2.nCheckIndex)
        {
            return 0;
        }
        return 0;
    }

    #endregion
}
