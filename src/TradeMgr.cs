/*
 * Keeps the client-side state of a trading market: listings grouped by trade type and split into
 * 20-entry pages, the player's own listings laid out two per row, a fee table loaded from XML, and
 * cooldowns for each type's refreshes. Server replies enter through the Parse...Msg methods. Each
 * one runs its entries through ParseTradeData, merges them into a store keyed by id, rebuilds a
 * newest-first list with SortTradeData and repages it with TestInit; paging calls then pass one
 * type's pages to TradeUI. Buy and remove replies act on SelectedMyItem, so BuyItem or
 * ShowChoicePanel must set it first. ClearData drops the singleton, so the next access to i starts
 * again from Init.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Game.Manager;

public class TradeMgr
{

    /// <summary>
    /// Singleton instance, created lazily by i and set back to null by ClearData.
    /// </summary>
    private static TradeMgr _i;
    /// <summary>
    /// Id passed in through SetAddedDataId; after storing the new listing, ParseAddItemMsg removes
    /// the listing with this id from both the public store and the player's store.
    /// </summary>
    private long addedTradeDataId = 0;

    /// <summary>
    /// Trade type to page number to the listings shown on that page. TestInit rebuilds it from
    /// scratch and puts at most 20 entries on each page.
    /// </summary>
    private Dictionary<TradeType, Dictionary<int, List<YxWrapItemData>>> mDataDic =
            new Dictionary<TradeType, Dictionary<int, List<YxWrapItemData>>>();
    /// <summary>
    /// Trade type to listing id to listing. Every parsed reply merges into it, so it accumulates
    /// across new, past and add replies until ClearData.
    /// </summary>
    private Dictionary<TradeType, Dictionary<long, YxWrapItemData>> mTempDataDic =
            new Dictionary<TradeType, Dictionary<long, YxWrapItemData>>();

    /// <summary>
    /// Last newest-first output of SortTradeData, with one list per trade type.
    /// </summary>
    private Dictionary<TradeType, List<YxWrapItemData>> tempDic = new Dictionary<TradeType, List<YxWrapItemData>>();

    /// <summary>
    /// Rows for the player's own listings, each row holding two slots; InitMyWrapTradeData fills
    /// it.
    /// </summary>
    private List<YxWrapItemData> mMyWrapDataDic = new List<YxWrapItemData>();
    /// <summary>
    /// The player's own listings by id, and the source that mMyWrapDataDic is built from.
    /// </summary>
    private Dictionary<long, YxWrapItemData> mMyDataTempDic = new Dictionary<long, YxWrapItemData>();

    /// <summary>
    /// Lowest and highest listing id per type, taken at the last TestInit call with needFresh true;
    /// GetTradeMinId and GetTradeMaxId read them and return 0 for a type that has no entry.
    /// </summary>
    private Dictionary<TradeType, long> mMinIdDic = new Dictionary<TradeType, long>();
    private Dictionary<TradeType, long> mMaxIdDic = new Dictionary<TradeType, long>();

    private TradeType currentType = TradeType.ITEMS;
    private int currentPage = 1;
    /// <summary>
    /// Zero means not yet computed; MaxMyItemNum fills it on its first read.
    /// </summary>
    private int maxMyItemNum = 0;
    private int currentMyItemNum = 0;
    private TradeData selectedMyItem;
    private bool canUseCoin = false;

    private Hashtable addedItemTable;

    //刷新按钮显示
    private static Dictionary<string, int> abv;
    /// <summary>
    /// Time of the last allowed button refresh per type, set by CanDoBtnRefresh; the tab tables
    /// below do the same job for CanDoTabRefresh.
    /// </summary>
    private Dictionary<TradeType, DateTime> lastBtnRefreshTime = new Dictionary<TradeType, DateTime>();
    /// <summary>
    /// Stays true until the first refresh check for a type. Init sets it for ITEMS, PETS and
    /// MYITEM; checking any other type throws, because the indexer finds no key.
    /// </summary>
    private Dictionary<TradeType, bool> isFristBtnRefresh = new Dictionary<TradeType, bool>();
    private Dictionary<TradeType, DateTime> lastTabRefreshTime = new Dictionary<TradeType, DateTime>();
    private Dictionary<TradeType, bool> isFristTabRefresh = new Dictionary<TradeType, bool>();
    /// <summary>
    /// Minutes that must pass between allowed refreshes, compared against TotalMinutes.
    /// </summary>
    private int btnRefreshTimeInterval = 3;
    private int tabRefreshTimeInterval = 3;

    public TradeMgr() { }

    /// <summary>
    /// Fee rows by id, shared by every instance and filled by the xml setter; ClearData leaves this
    /// table intact.
    /// </summary>
    private static Dictionary<int, TradeFeeData> tradeFeeDic = new Dictionary<int, TradeFeeData>();
    public static TradeMgr i
    {
        get
        {
            // First access builds the instance and runs Init, which seeds the id and first-refresh
            // tables that other methods index directly.
            if (_i == null)
            {
                _i = new TradeMgr();
                _i.Init();
            }
            return _i;
        }
    }

    /// <summary>
    /// Write-only property. Assigning XML text rebuilds the fee table; assigning null leaves the
    /// old table in place.
    /// </summary>
    public static string xml
    {
        set
        {
            if (value != null)
            {
                Debug.Log("加载 marketFeeXml");
                // Cleared before parsing, so a reload replaces the rows instead of merging with
                // them.
                tradeFeeDic.Clear();
                XmlNodeList childList = XMLFactory.GetChildNodes(value);
                foreach (XmlNode node in childList)
                {
                    {
                        TradeFeeData data = new TradeFeeData();

                        // Attributes other than id, time, type and count are ignored. A missing
                        // attribute keeps its default of 0, and a non-numeric value makes
                        // int.Parse throw.
                        foreach (XmlAttribute item in node.Attributes)
                        {
                            switch (item.Name)
                            {
                                case "id":
                                    data.id = int.Parse(item.Value);
                                    break;
                                case "time":
                                    data.time = int.Parse(item.Value);
                                    break;
                                case "type":
                                    data.feeType = int.Parse(item.Value);
                                    break;
                                case "count":
                                    data.feeCount = int.Parse(item.Value);
                                    break;
                            }
                        }

                        // Add throws on a repeated id, so each id must appear only once in the
                        // XML; rows parsed before the repeat stay in the table.
                        tradeFeeDic.Add(data.id, data);
                    }
                }
            }
        }
    }

    private TradeType CurrentType { get { return currentType; } }
    public int CurrentPage { get { return currentPage; } }
    public int MaxMyItemNum
    {
        get
        {
            // Computed once and then cached: a base of 5 slots plus one slot per ExtremeVIP level
            // above 1. Example: ExtremeVIP 3 gives 5 + 2 = 7, while 0 or 1 gives 5. The result is
            // at least 5, so the cached value never reads as unset again.
            if (maxMyItemNum == 0)
                maxMyItemNum = 5 + ((UserMgr.i.MyUserData.ExtremeVIP - 1) > 0 ? UserMgr.i.MyUserData.ExtremeVIP - 1 : 0);
            return maxMyItemNum;
        }
    }
    public int CurrentMyItemNum
    {
        get
        {
            return currentMyItemNum;
        }
        set
        {
            currentMyItemNum = value;
        }
    }
    public TradeData SelectedMyItem { get { return selectedMyItem; } set { selectedMyItem = value; } }
    /// <summary>
    /// Recomputed on every read. True only when the server's date is later than the last trade's.
    /// </summary>
    public bool CanUseCoin
    {
        get
        {
            DateTime day1 = BaseData.nowServerDateTime.Date;
            DateTime day2 = UserMgr.i.MyUserData.LastTradeDateTime.Date;
            if (day1 > day2)
                canUseCoin = true;
            else
                canUseCoin = false;
            return canUseCoin;
        }
    }

    void Init()
    {
        // Other methods read these tables with the indexer, so each type needs an entry before the
        // refresh checks run.
        mMinIdDic[TradeType.ITEMS] = 0;
        mMinIdDic[TradeType.PETS] = 0;
        mMaxIdDic[TradeType.ITEMS] = 0;
        mMaxIdDic[TradeType.PETS] = 0;

        isFristBtnRefresh[TradeType.ITEMS] = true;
        isFristBtnRefresh[TradeType.PETS] = true;
        isFristBtnRefresh[TradeType.MYITEM] = true;

        isFristTabRefresh[TradeType.ITEMS] = true;
        isFristTabRefresh[TradeType.PETS] = true;
        isFristTabRefresh[TradeType.MYITEM] = true;
    }

    /// <summary>
    /// Returns null for an unknown id; GetFeeData returns the same result.
    /// </summary>
    public TradeFeeData GetTradeFeeData(int id)
    {
        if (tradeFeeDic.ContainsKey(id))
            return tradeFeeDic[id];
        return null;
    }



    /*---------------------以下为测试初始数据方法---------------------*/
    public void TestInit(Dictionary<TradeType, List<YxWrapItemData>> tempDic, bool needFresh = true)
    {
        // Pages are rebuilt from scratch, so a type absent from tempDic loses its pages.
        mDataDic.Clear();

        List<TradeType> typeList = new List<TradeType>(tempDic.Keys);
        for (int t = 0; t < typeList.Count; t++)
        {
            // SortTradeData delivers each list newest first, so the last entry holds the lowest id
            // and the first holds the highest. With needFresh false, or with an empty list, the
            // ids from the previous load are kept.
            if (needFresh && tempDic[typeList[t]].Count > 0)
            {
                TradeData tds = (TradeData)tempDic[typeList[t]][tempDic[typeList[t]].Count - 1];
                if (tds != null)
                    mMinIdDic[typeList[t]] = tds.id;
                tds = (TradeData)tempDic[typeList[t]][0];
                if (tds != null)
                    mMaxIdDic[typeList[t]] = tds.id;
                tds = null;
            }

            for (int i = 0; i < tempDic[typeList[t]].Count; i++)
            {
                // Twenty entries go on each page, and pages are numbered from 1. Example: 45
                // entries give pages 1 and 2 with 20 each and page 3 with 5; index 39 lands on
                // 39/20+1 = 2.
                int page = (i / 20) + 1;
                if (!mDataDic.ContainsKey(typeList[t]))
                    mDataDic[typeList[t]] = new Dictionary<int, List<YxWrapItemData>>();
                if (!mDataDic[typeList[t]].ContainsKey(page))
                    mDataDic[typeList[t]][page] = new List<YxWrapItemData>();

                mDataDic[typeList[t]][page].Add(tempDic[typeList[t]][i]);
            }
        }
    }

    void InitMyWrapTradeData(Dictionary<long, YxWrapItemData> dic)
    {
        // Sorting by ascending id fixes which slot each listing takes.
        List<long> idList = new List<long>(dic.Keys);
        idList.Sort();

        // Counts every listing, including any that do not fit into the rows built below.
        CurrentMyItemNum = idList.Count;

        // Half the slot count, rounded up. Example: 7 slots give 4 rows with 8 places, and the
        // spare place holds null.
        int wrapNum = MaxMyItemNum % 2 == 0 ? MaxMyItemNum / 2 : MaxMyItemNum / 2 + 1;

        mMyWrapDataDic.Clear();

        for (int i = 0; i < wrapNum; i++)
        {
            MyWrapTradeData data = new MyWrapTradeData();
            // Row i takes the listings at sorted positions 2i and 2i+1, or null once the list runs
            // out; listings past the last row are not placed.
            if (idList.Count > i * 2)
                data.myDataList.Add(dic[idList[i * 2]]);
            else
                data.myDataList.Add(null);

            if (idList.Count > i * 2 + 1)
                data.myDataList.Add(dic[idList[i * 2 + 1]]);
            else
                data.myDataList.Add(null);
            mMyWrapDataDic.Add(data);
        }
    }
    public void ShowTradeDes(TradeData data)
    {
        TradeUI.i.ShowTradeDes(data);
    }

    public void OnTab(TradeType type)
    {
        SetTradePages(type, 1);
    }

    /// <summary>
    /// Records the type and page as current, then passes that type's page table to TradeUI for
    /// display.
    /// </summary>
    public void SetTradePages(TradeType type, int page)
    {
        // The player's listings form a single page, so page 1 always holds the whole row list.
        if (type == TradeType.MYITEM)
        {
            currentType = type;
            currentPage = page;

            Dictionary<int, List<YxWrapItemData>> tmpMyDic = new Dictionary<int, List<YxWrapItemData>>();

            tmpMyDic[1] = mMyWrapDataDic;

            TradeUI.i.SetTradePages(type, page, tmpMyDic);
        }
        else
        {
            // A type that was never loaded gets an empty page table, so the check below always
            // passes and the UI receives no entries.
            if (!mDataDic.ContainsKey(type))
                mDataDic[type] = new Dictionary<int, List<YxWrapItemData>>();

            if (mDataDic.ContainsKey(type))
            {
                currentType = type;
                currentPage = page;

                TradeUI.i.SetTradePages(type, page, mDataDic[type]);
            }
        }
    }

    public void GoToForwardPage()
    {
        // Page 1 is the lower bound, so no call is made there.
        if (currentPage == 1)
            return;
        SetTradePages(currentType, currentPage - 1);
    }

    public void GoToNextPage()
    {
        if (currentPage >= GetCurrentTradeMaxPage())
            return;
        SetTradePages(currentType, currentPage + 1);
    }

    public void JumpToPage(int page)
    {
        int maxPageNum = GetCurrentTradeMaxPage();

        // A page from 1 up to one below the last is shown directly. A number at or past the last
        // page goes to the last page, except on MYITEM, where nothing happens; numbers below 1 are
        // ignored. Example with 3 pages: 2 shows page 2, 9 shows page 3, and 0 does nothing.
        if (page >= 1 && page < maxPageNum)
        {
            SetTradePages(currentType, page);
        }
        else if (page >= maxPageNum)
        {
            if (currentType != TradeType.MYITEM)
                SetTradePages(currentType, maxPageNum);
        }
    }

    /// <summary>
    /// 加入上架的Data
    /// </summary>
    /// <param name="data"></param>
    public void AddSoldItem(TradeData data)
    {
        TradeUI.i.SetSoldItem(data);
    }

    public void FreshCurrentPage()
    {
        SetTradePages(currentType, currentPage);
    }

    /// <summary>
    /// 显示花钞/兑换券按钮群
    /// </summary>
    /// <param name="mData"></param>
    public void ShowChoicePanel(TradeData mData)
    {
        // Must be set before a buy or remove reply arrives, because ParseBuyItemMsg and
        // ParseRemoveItemMsg read this entry's id and type.
        SelectedMyItem = mData;
        TradeUI.i.ShowChoicePanel();
    }

    public void OpenAddItemPanel()
    {
        TradeUI.i.OpenAddItemPanel(false);
    }

    public void BuyItem(TradeData mData)
    {
        SelectedMyItem = mData;
        TradeUI.i.BuyItem(mData);
    }
    /// <summary>
    /// 判断是否能够刷新
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public bool CanDoTabRefresh(TradeType type)
    {
        // The first check for a type always passes and starts the cooldown. Later checks pass only
        // after tabRefreshTimeInterval minutes, and each pass restarts the cooldown. Example: a
        // check passes at 10:00, is refused at 10:02 and passes again at 10:03.
        if (isFristTabRefresh[type])
        {
            isFristTabRefresh[type] = false;
            lastTabRefreshTime[type] = BaseData.nowServerDateTime;
            return true;
        }

        //如果过了规定的时间间隔，可以刷新
        if ((BaseData.nowServerDateTime - lastTabRefreshTime[type]).TotalMinutes >= tabRefreshTimeInterval)
        {
            lastTabRefreshTime[type] = BaseData.nowServerDateTime;
            return true;
        }
        return false;
    }

    public bool CanDoBtnRefresh(TradeType type)
    {
        // Same rule as CanDoTabRefresh but with its own timestamps, so a button refresh does not
        // start the tab cooldown.
        if (isFristBtnRefresh[type])
        {
            isFristBtnRefresh[type] = false;
            lastBtnRefreshTime[type] = BaseData.nowServerDateTime;
            return true;
        }

        //如果过了规定的时间间隔，可以刷新
        if ((BaseData.nowServerDateTime - lastBtnRefreshTime[type]).TotalMinutes >= btnRefreshTimeInterval)
        {
            lastBtnRefreshTime[type] = BaseData.nowServerDateTime;
            return true;
        }
        return false;
    }

    public void DoRefresh()
    {
        // During the cooldown, OnTab shows the cached pages again from page 1 instead.
        if (CanDoBtnRefresh(CurrentType))
        {
            TradeUI.i.DoRefresh(CurrentType);
        }
        else
        {
            OnTab(CurrentType);
        }
    }

    public void ClearData()
    {
        mDataDic.Clear();
        mTempDataDic.Clear();
        tempDic.Clear();
        mMyWrapDataDic.Clear();
        mMyDataTempDic.Clear();
        mMinIdDic.Clear();
        mMaxIdDic.Clear();

        //因为是第一次刷新，将刷新剩余时间设为0
        lastBtnRefreshTime.Clear();
        isFristBtnRefresh.Clear();
        lastTabRefreshTime.Clear();
        isFristTabRefresh.Clear();

        // Dropping the singleton makes the next access to i build a new instance through Init,
        // which reseeds the tables cleared above; the static fee table is kept.
        _i = null;
    }

    public TradeType GetCurrentTradeType()
    {
        return currentType;
    }

    public int GetCurrentPage()
    {
        return currentPage;
    }

    public int GetCurrentTradeMaxPage()
    {
        if (currentType == TradeType.MYITEM)
            return 1;
        // The page count equals the number of page entries, because TestInit numbers pages from 1
        // upward with no gaps; a type with no pages still reports 1.
        if (mDataDic.ContainsKey(currentType) && mDataDic[currentType].Count > 0)
        {
            return mDataDic[currentType].Count;
        }
        return 1;
    }

    public long GetTradeMaxId(TradeType type)
    {
        if (mMaxIdDic.ContainsKey(type))
            return mMaxIdDic[type];
        return 0;
    }

    public long GetTradeMinId(TradeType type)
    {
        if (mMinIdDic.ContainsKey(type))
            return mMinIdDic[type];
        return 0;
    }

    public TradeFeeData GetFeeData(int id)
    {
        if (tradeFeeDic.ContainsKey(id))
            return tradeFeeDic[id];
        return null;
    }

    public int GetFeeDataMaxIdx()
    {
        // Fee table size minus one, so an empty table gives -1.
        return tradeFeeDic.Count - 1;
    }

    public int GetMyCurrentItemNum()
    {
        return CurrentMyItemNum;
    }
    public int GetMyMaxItemNum()
    {
        return MaxMyItemNum;
    }

    public TradeData GetSelectesTradeData()
    {
        return SelectedMyItem;
    }

    public void SetAddedDataId(long id)
    {
        addedTradeDataId = id;
    }

    public void ParseGetNewMsg(JSONObject json)
    {
        Debug.LogError("解析请求新数据消息");

        Debug.LogError("发送数据： " + json.SendDataJosn);
        Debug.LogError("接收数据： " + json.RecdDataJosn);
        if (json.RecdHasKey("trade_data"))
        {
            Hashtable subTable = json.GetRecd<Hashtable>("trade_data");
            if (subTable != null && subTable.Count > 0)
            {
                // Each value holds one listing; its key is used only to look the value up.
                foreach (string key in subTable.Keys)
                {
                    TradeData data = new TradeData();
                    bool TradeDataHasExpired = false;
                    Hashtable tmpTable = CommonUtils.GetVal<Hashtable>(subTable, key);

                    data = ParseTradeData(tmpTable);

                    // Two kinds of listing are dropped before merging: those already expired by
                    // server time, and item listings whose item id is missing from the item table.
                    if ((CommonUtils.DateParse(data.expire)) <= BaseData.nowServerDateTime)
                    {
                        TradeDataHasExpired = true;
                        continue;
                    }

                    if (data.item != null)
                    {
                        StdItem itm = ItemMgr.i.GetStdItem(data.item.sId);
                        if (itm == null)
                        {
                            Debug.LogError("Item is not exist! id : " + data.item.sId);
                            continue;
                        }
                    }

                    if (!TradeDataHasExpired)
                    {
                        // Listings merge by type and id, so a listing seen again replaces its
                        // earlier copy, and entries from earlier replies remain.
                        if (!mTempDataDic.ContainsKey((TradeType)data.type))
                            mTempDataDic[(TradeType)data.type] = new Dictionary<long, YxWrapItemData>();
                        mTempDataDic[(TradeType)data.type][data.id] = data;
                    }
                }

                // A full rebuild with needFresh true, so the min and max ids follow this reply
                // set.
                tempDic = SortTradeData(mTempDataDic);

                TestInit(tempDic);
            }
        }
    }

    private Dictionary<TradeType, List<YxWrapItemData>> SortTradeData(Dictionary<TradeType, Dictionary<long, YxWrapItemData>> dic)
    {
        Dictionary<TradeType, List<YxWrapItemData>> tempTradeData = new Dictionary<TradeType, List<YxWrapItemData>>();
        List<TradeType> typeList = new List<TradeType>(dic.Keys);
        for (int j = 0; j < typeList.Count; j++)
        {
            if (!tempTradeData.ContainsKey(typeList[j]))
                tempTradeData[typeList[j]] = new List<YxWrapItemData>();
            Dictionary<long, YxWrapItemData> tmp = dic[typeList[j]];
            List<long> idList = new List<long>(tmp.Keys);
            // Sorting ascending and walking backward puts the highest id first. Example: ids 3, 7,
            // 5 become 7, 5, 3.
            idList.Sort();
            for (int i = idList.Count - 1; i >= 0; i--)
            {
                TradeData data = (TradeData)tmp[idList[i]];
                // Entries that expired after they were stored are also removed from the source
                // store, so later rebuilds do not bring them back.
                if ((CommonUtils.DateParse(data.expire)) <= BaseData.nowServerDateTime)
                {
                    dic[typeList[j]].Remove(idList[i]);
                    continue;
                }
                tempTradeData[typeList[j]].Add(tmp[idList[i]]);
            }
        }

        return tempTradeData;
    }

    TradeData ParseTradeData(Hashtable subTable)
    {
        TradeData data = new TradeData();
        if (subTable != null && subTable.Count > 0)
        {

            data.id = CommonUtils.GetVal<int>(subTable, "id");
            // Stored as text; the expiry checks parse it back with CommonUtils.DateParse.
            data.expire = CommonUtils.GetVal<DateTime>(subTable, "expire").ToString();
            data.type = CommonUtils.GetVal<int>(subTable, "type");

            int priceType = CommonUtils.GetVal<int>(subTable, "price_type");
            // A missing or zero price type is read as 1.
            if (priceType == 0)
                priceType = 1;
            data.priceType = priceType;
            data.price = CommonUtils.GetVal<int>(subTable, "price");

            Hashtable tradeSubTable = CommonUtils.GetVal<Hashtable>(subTable, "trade_data_json");

            if (tradeSubTable != null && tradeSubTable.Count > 0)
            {
                // The description arrives base64-encoded and is decoded here.
                data.itemDes = CommonUtils.Base64Decode(CommonUtils.GetVal<string>(tradeSubTable, "des"));

                if (tradeSubTable.ContainsKey("bag_data"))
                {
                    Hashtable bagDataTable = CommonUtils.GetVal<Hashtable>(tradeSubTable, "bag_data");

                    if (bagDataTable != null && bagDataTable.Count > 0)
                    {
                        data.item = new BagItem();
                        data.item.sId = CommonUtils.GetVal<string>(bagDataTable, "item_id");
                        data.item.std = ItemMgr.i.GetStdItem(data.item.sId);
                        data.item.idx = CommonUtils.GetVal<ulong>(bagDataTable, "idx");
                        data.item.num = CommonUtils.GetVal<int>(bagDataTable, "num");
                        string expireStr = CommonUtils.GetVal<string>(bagDataTable, "expire");
                        data.item.expireDay = CommonUtils.DateParse(expireStr);
                        float expireDay = (float)(data.item.expireDay - BaseData.nowServerDateTime).TotalDays;
                        expireDay = Mathf.Max(0, expireDay);
                        // Fraction of item lifetime left, never negative. Example: 3 days left on
                        // a 10-day item gives 0.3. std is null for an id that the item table lacks,
                        // which the new and the past listings then skip.
                        if (data.item.std != null)
                            data.item.per = expireDay / data.item.std.expire;

                        // A listing with item data and no type from the server gets type 1; one
                        // with pet data gets type 2 below. If both kinds of data are present, the
                        // item rule runs first and the type stays 1.
                        if (data.type == 0)
                            data.type = 1;
                    }
                }

                if (tradeSubTable.ContainsKey("user_data"))
                {
                    Hashtable userDataTable = CommonUtils.GetVal<Hashtable>(tradeSubTable, "user_data");
                    UserData user = UserMgr.i.ParseUserData(userDataTable, false);
                    data.userData = user;
                }

                if (tradeSubTable.ContainsKey("pets_data"))
                {
                    Hashtable petDateTable = CommonUtils.GetVal<Hashtable>(tradeSubTable, "pets_data");
                    if (petDateTable != null)
                    {
                        PetData pet = PetDataMgr.i.ParsePetData(petDateTable, false);

                        data.petData = pet;

                        if (data.type == 0)
                            data.type = 2;
                    }
                }
            }
        }

        return data;
    }

    /// <summary>
    /// Same filtering and merging as ParseGetNewMsg. Both methods feed mTempDataDic, so older and
    /// newer pages accumulate into one set.
    /// </summary>
    public void ParseGetPastMsg(JSONObject json)
    {
        Debug.LogError("解析请求旧数据消息");

        Debug.LogError("发送数据： " + json.SendDataJosn);
        Debug.LogError("接收数据： " + json.RecdDataJosn);
        if (json.RecdHasKey("trade_data"))
        {

            Hashtable subTable = json.GetRecd<Hashtable>("trade_data");
            if (subTable != null && subTable.Count > 0)
            {
                foreach (string key in subTable.Keys)
                {
                    TradeData data = new TradeData();
                    bool TradeDataHasExpired = false;
                    Hashtable tmpTable = CommonUtils.GetVal<Hashtable>(subTable, key);
                    data = ParseTradeData(tmpTable);

                    if ((CommonUtils.DateParse(data.expire)) <= BaseData.nowServerDateTime)
                    {
                        TradeDataHasExpired = true;
                        continue;
                    }

                    if (data.item != null)
                    {
                        StdItem itm = ItemMgr.i.GetStdItem(data.item.sId);
                        if (itm == null)
                        {
                            Debug.LogError("Item is not exist! id : " + data.item.sId);
                            continue;
                        }
                    }

                    if (!TradeDataHasExpired)
                    {
                        if (!mTempDataDic.ContainsKey((TradeType)data.type))
                            mTempDataDic[(TradeType)data.type] = new Dictionary<long, YxWrapItemData>();
                        mTempDataDic[(TradeType)data.type][data.id] = data;
                    }
                }

                tempDic = SortTradeData(mTempDataDic);

                TestInit(tempDic);
            }
        }
    }

    public void ParseAddItemMsg(JSONObject json)
    {
        Debug.LogError("解析上架消息");

        Debug.LogError("发送数据： " + json.SendDataJosn);
        Debug.LogError("接收数据： " + json.RecdDataJosn);

        // A value of 0 in the sent expire field stamps the last trade time with server time, which
        // makes CanUseCoin false until the server date moves on.
        if (json.SendHasKey("expire"))
        {
            int t = json.GetSend<int>("expire");
            if (t == 0)
                UserMgr.i.MyUserData.LastTradeDateTime = BaseData.nowServerDateTime;
        }

        if (json.RecdHasKey("trade_data"))
        {
            Hashtable tmpTable = json.GetRecd<Hashtable>("trade_data");
            TradeData data = ParseTradeData(tmpTable);

            // No expiry or item-table check happens here, unlike in the list replies.
            if (!mTempDataDic.ContainsKey((TradeType)data.type))
                mTempDataDic[(TradeType)data.type] = new Dictionary<long, YxWrapItemData>();
            mTempDataDic[(TradeType)data.type][data.id] = data;

            if (mTempDataDic[(TradeType)data.type].ContainsKey(addedTradeDataId))
                mTempDataDic[(TradeType)data.type].Remove(addedTradeDataId);

            tempDic = SortTradeData(mTempDataDic);

            // needFresh false keeps the min and max ids from the last full load.
            TestInit(tempDic, false);

            // The new listing also joins the player's own listings, and their rows are rebuilt.
            mMyDataTempDic[data.id] = data;

            if (mMyDataTempDic.ContainsKey(addedTradeDataId))
                mMyDataTempDic.Remove(addedTradeDataId);
            InitMyWrapTradeData(mMyDataTempDic);
        }
    }

    public void ParseBuyItemMsg(JSONObject json)
    {
        Debug.LogError("解析购买消息");

        Debug.LogError("发送数据： " + json.SendDataJosn);
        Debug.LogError("接收数据： " + json.RecdDataJosn);

        Debug.LogError("ParseBuyItemMsg 11111111111111111111");
        // SelectedMyItem must be set, normally by BuyItem, before this reply is handled.
        long id = SelectedMyItem.id;

        //是否在背包里
        if (mMyDataTempDic.ContainsKey(id))
        {
            if (mMyDataTempDic.ContainsKey(id))
                mMyDataTempDic.Remove(id);
            InitMyWrapTradeData(mMyDataTempDic);
        }

        //是否在交易所里
        TradeType type = (TradeType)SelectedMyItem.type;
        // Public pages are rebuilt only when the listing was actually present.
        if (mTempDataDic.ContainsKey(type))
        {
            if (mTempDataDic[type].ContainsKey(id))
            {
                mTempDataDic[type].Remove(id);
                tempDic = SortTradeData(mTempDataDic);
                TestInit(tempDic, false);
            }
        }

        Debug.LogError("ParseBuyItemMsg 22222222222222222222222");
    }

    public void ParseRemoveItemMsg(JSONObject json)
    {
        Debug.LogError("解析下架消息");
        Debug.LogError("发送数据： " + json.SendDataJosn);
        Debug.LogError("接收数据： " + json.RecdDataJosn);

        // Reads the entry chosen through ShowChoicePanel and follows the same removal steps as
        // ParseBuyItemMsg.
        long id = SelectedMyItem.id;
        {//自己列表
            if (mMyDataTempDic.ContainsKey(id))
            {
                if (mMyDataTempDic.ContainsKey(id))
                    mMyDataTempDic.Remove(id);
                InitMyWrapTradeData(mMyDataTempDic);
            }
        }

        {//公共列表
            TradeType type = (TradeType)SelectedMyItem.type;
            if (mTempDataDic.ContainsKey(type))
            {
                if (mTempDataDic[type].ContainsKey(id))
                {
                    mTempDataDic[type].Remove(id);
                    tempDic = SortTradeData(mTempDataDic);
                    TestInit(tempDic, false);
                }
            }
        }
    }

    public Hashtable GetAddedItemTable()
    {
        return addedItemTable;
    }

    public void ParseGetMyDataMsg(JSONObject json)
    {
        Debug.LogError("解析我的交易数据消息");

        Debug.LogError("发送数据： " + json.SendDataJosn);
        Debug.LogError("接收数据： " + json.RecdDataJosn);
        if (json.RecdHasKey("trade_data"))
        {
            Hashtable subTable = json.GetRecd<Hashtable>("trade_data");
            // An empty table still clears the player's listings, which leaves every row with null
            // slots.
            if (subTable != null)
            {
                // The player's listings are replaced wholesale, with no expiry filtering.
                mMyDataTempDic.Clear();
                ArrayList keyList = new ArrayList();
                keyList.AddRange(subTable.Keys);
                for (int i = 0; i < keyList.Count; i++)
                {
                    Hashtable tmpTable = CommonUtils.GetVal<Hashtable>(subTable, keyList[i].ToString());
                    if (tmpTable != null)
                    {
                        TradeData data = ParseTradeData(tmpTable);
                        mMyDataTempDic[data.id] = data;
                    }
                }

                InitMyWrapTradeData(mMyDataTempDic);
            }
        }
    }
}
