/*
 * Keeps one shared, in-memory copy of the player's social lists: friends, nearby players, players
 * this user has blacklisted, and players who have blacklisted this user. Each list is held twice,
 * as a list of user ids for membership checks and as a list of item objects for display. Side maps
 * hold user records by id and item objects by id. On login or reload it first tries the locally
 * saved snapshot and keeps it if it was written on the same server day. Otherwise it clears the
 * snapshot and asks FrdLogic for fresh lists. Server replies go through ParseFrdGet or
 * ParseFrdGetNear, which rebuild the lists and then write the snapshot back through FileMgr in the
 * same layout the local parsers read.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;
using Com.Zalsafen.Game;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Manager;

/// <summary>
///  街道数据管理类
/// </summary>
public class FrdMgr
{

    #region 成员
    /// <summary>
    /// Backing field for the lazy singleton. GC sets it to null, so the next access to i builds a
    /// fresh, empty manager, and that also resets isGeted and preSendNearTime.
    /// </summary>
    private static FrdMgr _i;
    /// <summary>
    /// Set when the lists are edited or the saved snapshot turns out to be stale. SaveFrdToFile
    /// resets it to false.
    /// </summary>
    private bool m_bFrdChanged = false;
    /// <summary>
    /// Server time of the last successful server parse. SaveFrdToFile writes it as last_rq_time,
    /// and IsFrdDataExpired compares against that value. It stays empty until a server reply has
    /// been parsed.
    /// </summary>
    private string m_strFrdLastRecieveTime = string.Empty;
    /// <summary>
    /// 记录几个数据类型
    /// </summary>
    private Dictionary<int, List<YxWrapItemData>> mDictFrd;
    /// <summary>
    /// 记录每个数据类型中，数据的Id，防止重复
    /// </summary>
    private Dictionary<int, List<int>> mDictId;
    /// <summary>
    /// 对应userId的UserData数据
    /// </summary>
    private Dictionary<int, UserData> userDataDict = new Dictionary<int, UserData>();
    /// <summary>
    /// 便于直接修改FrdItemData的数据
    /// </summary>
    private Dictionary<int, FrdItemData> frdItemDataDict = new Dictionary<int, FrdItemData>();
    /// <summary>
    /// Ids of users this session has already sent a friend request to. SendAdd uses it to drop
    /// repeat requests.
    /// </summary>
    private List<int> mListAdd;
    #endregion

    #region 加载数据

    /// <summary>
    /// Builds the maps and an empty id list and item list for each of the four list types. Lookups
    /// such as GetFrdUserIdList and SaveFrdToFile index these keys directly and expect them to
    /// exist.
    /// </summary>
    private FrdMgr()
    {
        _frdCallback = new ParamDtoDelegate(FrdCallBack);
        mListAdd = new List<int>();
        NewDict();
        NewList(EFrdType.EFT_FRD);//1
        NewList(EFrdType.EFT_NEAR);//2
        NewList(EFrdType.EFT_BLACK);//3
        NewList(EFrdType.EFT_BLACKED);//4
    }

    public static FrdMgr i
    {
        get
        {
            if (_i == null)
            {
                _i = new FrdMgr();
            }
            return _i;
        }
    }


    /// <summary>
    /// Empties every list and lookup map, then drops the singleton. Anyone still holding this
    /// instance sees empty lists, and FrdMgr.i will hand out a new object.
    /// </summary>
    public void GC()
    {
        ClearList(EFrdType.EFT_FRD);
        ClearList(EFrdType.EFT_NEAR);
        ClearList(EFrdType.EFT_BLACK);
        ClearList(EFrdType.EFT_BLACKED);

        frdItemDataDict.Clear();
        userDataDict.Clear();

        _i = null;
    }

    /// <summary>
    /// 设置街道已经发生改变（添加删除）
    /// </summary>
    public void SetChanged()
    {
        // Marks the lists as changed and saves at once, so the snapshot on disk matches memory
        // after an add or delete.
        m_bFrdChanged = true;
        SaveFrdToFile();
    }


    private void NewDict()
    {
        mDictId = new Dictionary<int, List<int>>();
        mDictFrd = new Dictionary<int, List<YxWrapItemData>>();
    }

    /// <summary>
    /// Replaces both the id list and the item list for a type, discarding whatever they held
    /// before.
    /// </summary>
    private void NewList(int type)
    {
        mDictId[type] = new List<int>();
        mDictFrd[type] = new List<YxWrapItemData>();
    }

    /// <summary>
    /// Removes the type keys themselves, not just their contents, and also clears the user-record
    /// map.
    /// </summary>
    private void ClearDict()
    {
        mDictId.Clear();
        mDictFrd.Clear();
        userDataDict.Clear();
    }

    /// <summary>
    /// Empties a type's lists but keeps its keys. A type that was never created is ignored, so
    /// passing -1 from GetFrdType does nothing here.
    /// </summary>
    private void ClearList(int type)
    {
        if (mDictId.ContainsKey(type))
        {
            mDictId[type].Clear();
            mDictFrd[type].Clear();
        }
    }

    /// <summary>
    /// Checks membership through the id list, not the item list, so the cost grows with the list
    /// length. Returns false for a type that has no list.
    /// </summary>
    public bool Contains(int type, int userId)
    {
        if (mDictId.ContainsKey(type))
        {
            return mDictId[type].Contains(userId);
        }
        return false;
    }

    public bool ContainsFrd(int userId)
    {
        // Uses the literal type numbers 1 to 4. These are the values the constructor's comments
        // give for the four EFrdType constants.
        bool ret = Contains(1, userId);
        DebugTool.Log("是朋友 ", ret);
        return ret;
    }

    public bool ContainsNear(int userId)
    {
        bool ret = Contains(2, userId);
        DebugTool.Log("是附近的人 ", ret);
        return ret;
    }

    public bool ContainsBlack(int userId)
    {
        bool ret = Contains(3, userId);
        DebugTool.Log("是黑名单 ", ret);
        return ret;
    }

    public bool ContainsBlacked(int userId)
    {
        bool ret = Contains(4, userId);
        DebugTool.Log("是被拉黑 ", ret);
        return ret;
    }

    /// <summary>
    /// Adds an item to a type's list unless its user id is already there. The item map is updated
    /// first, even when the add is then rejected. Only the friend list may hold the player's own
    /// id; ParseList puts a placeholder for it there. Items with null data or null user data are
    /// ignored entirely.
    /// </summary>
    public void AddData(int type, FrdItemData data, bool bNeedSaveImmediately = false)
    {
        if (data != null && data.mUserData != null)
        {
            frdItemDataDict[data.mUserData.userId] = data;
            if (mDictId.ContainsKey(type))
            {
                if (!mDictId[type].Contains(data.mUserData.userId))
                {
                    // Rejecting the player's own id keeps the nearby and block lists free of the
                    // player, while the friend list can still hold its own placeholder.
                    if (type != EFrdType.EFT_FRD && data.mUserData.userId == UserMgr.i.MyUserId)
                    {
                        return;
                    }
                    mDictId[type].Add(data.mUserData.userId);
                    mDictFrd[type].Add(data);
                    // Stores the user record under data.userId, while the id lists use
                    // mUserData.userId. Callers that build items set both fields.
                    userDataDict[data.userId] = data.mUserData;
                }
            }
            else
            {
                // Path for a type with no list yet. It creates the id list and adds the item
                // without the duplicate or own-id checks, because the new list starts empty.
                mDictId[type] = new List<int>();
                mDictId[type].Add(data.mUserData.userId);
                if (!mDictFrd.ContainsKey(type))
                {
                    mDictFrd[type] = new List<YxWrapItemData>();
                }
                mDictFrd[type].Add(data);

                userDataDict[data.userId] = data.mUserData;
            }
            // Callers that add many items in a loop pass false and save once at the end.
            if (bNeedSaveImmediately)
            {
                SaveFrdToFile();
            }
        }
    }

    /// <summary>
    /// Looks up by user id alone, across all list types. OnClickBlack relies on this to find or
    /// register the item it is about to blacklist.
    /// </summary>
    public FrdItemData GetToBlackData(int userId)
    {
        if (frdItemDataDict.ContainsKey(userId))
        {
            return frdItemDataDict[userId];
        }
        return null;
    }

    /// <summary>
    /// First confirms the id through the id list, then scans the item list for the matching item.
    /// The id and item lists are kept in step, so the scan finds it when the id is present.
    /// </summary>
    public FrdItemData GetData(int type, int userId)
    {
        if (mDictId.ContainsKey(type) && mDictId[type].Contains(userId))
        {
            for (int i = 0; i < mDictFrd[type].Count; i++)
            {
                FrdItemData temp = mDictFrd[type][i] as FrdItemData;
                if (userId == temp.mUserData.userId)
                {
                    return temp;
                }
            }
        }
        DebugTool.Log("数据为空 ", type, ",", userId);
        return null;
    }

    /// <summary>
    /// Removes the id first, then the matching item or items, so both lists for the type stay in
    /// step.
    /// </summary>
    public void DelData(int type, int userId)
    {
        if (mDictId.ContainsKey(type) && mDictId[type].Contains(userId))
        {
            mDictId[type].Remove(userId);
            for (int i = 0; i < mDictFrd[type].Count; i++)
            {
                FrdItemData temp = mDictFrd[type][i] as FrdItemData;
                if (temp.mUserData != null && userId == temp.mUserData.userId)
                {
                    mDictFrd[type].Remove(temp);
                }
            }
        }
    }

    /// <summary>
    /// 获取街道userId的列表
    /// </summary>
    /// <returns></returns>
    public List<int> GetFrdUserIdList()
    {
        // Returns the live list, not a copy. Once ParseList has run it also contains the player's
        // own id.
        return mDictId[EFrdType.EFT_FRD];
    }

    /// <summary>
    /// 获取不同类型的frd数据列表
    /// </summary>
    /// <returns>The frd list by type.</returns>
    /// <param name="type">Type.</param>
    public List<YxWrapItemData> GetFrdListByType(int type)
    {
        // Returns the live item list, so sorting or editing it changes the manager's data. An
        // unknown type logs an error and returns null.
        if (mDictId.ContainsKey(type))
        {
            return mDictFrd[type];
        }
        DebugTool.LogError("获取好友列表的类型有误 ===============================", type);
        DebugTool.LogError("获取好友列表的类型有误 ", type);
        return null;
    }

    /// <summary>
    /// 获取朋友类型对应的操作数据
    /// </summary>
    /// <returns>The user.</returns>
    /// <param name="type">0-非好友 1-朋友 2-附近的人 3-黑名单 4-被拉黑 5-被邀请好友</param>
    public UserOperData GetUserOperData(int type)
    {
        // Maps a list type to a fixed set of four flags for UserOperData. Nearby (2), non-friend
        // (0) and any other value fall to the default, where all four flags are 0.
        switch (type)
        {
            case EFrdType.EFT_FRD:
                return new UserOperData(1, 1, 0, 1);
            case EFrdType.EFT_BLACK:
                return new UserOperData(0, 1, 1, 0);
            case EFrdType.EFT_BLACKED:
                return new UserOperData(0, 0, 1, 0);
            case EFrdType.EFT_BE_INVITE:
                return new UserOperData(1, 0, 1, 0);
            default:
                return new UserOperData(0, 0, 0, 0);
        }
    }

    /// <summary>
    /// 根据字符串获取该对应的类型
    /// 来自街道的数据
    /// </summary>
    /// <returns>The frd type.</returns>
    /// <param name="type">Type.</param>
    public static int GetFrdType(string type)
    {
        // Maps a saved or server list key to a list type. It is the inverse of GetFrdTypeStr for
        // the four keys, and any other string gives -1.
        switch (type)
        {
            case "frd_list":
                return EFrdType.EFT_FRD;
            case "near_list":
                return EFrdType.EFT_NEAR;
            case "black_list":
                return EFrdType.EFT_BLACK;
            case "blacked_list":
                return EFrdType.EFT_BLACKED;
            default:
                return -1;
        }
    }

    public static string GetFrdTypeStr(int type)
    {
        switch (type)
        {
            case EFrdType.EFT_FRD:
                return "frd_list";
            case EFrdType.EFT_NEAR:
                return "near_list";
            case EFrdType.EFT_BLACK:
                return "black_list";
            case EFrdType.EFT_BLACKED:
                return "blacked_list";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Waits 4 seconds before asking FrdLogic for the friend lists.
    /// </summary>
    private IEnumerator SendGet()
    {
        yield return new WaitForSeconds(4f);
        GameBridge.logicMgr.GetLogic<FrdLogic>().GetFrd();
    }

    /// <summary>
    /// Waits 5 seconds before asking for the nearby list. That is one second after SendGet when
    /// both are started together.
    /// </summary>
    private IEnumerator SendNear()
    {
        yield return new WaitForSeconds(5f);
        GameBridge.logicMgr.GetLogic<FrdLogic>().GetNear();
    }

    /// <summary>
    /// Records that a request to this user was sent, so later SendAdd calls for the same id return
    /// early. The success notice is shown through the main-thread dispatcher.
    /// </summary>
    public void AddSend(int tUserId)
    {
        if (!mListAdd.Contains(tUserId))
        {
            mListAdd.Add(tUserId);
        }
        GameBridge.yxClient.DispatchToMainThread(new ParamDtoDelegate(delegate(BaseDto dto)
        {
            NoticeUI.INote(LocalLang.SEND_FRD_MSG_SUCCESS);
        }), null);
    }

    /// <summary>
    /// Checks run in this order. A repeat request is silently ignored. A user who has blacklisted
    /// this player gets an alert. A friend list of 100 or more entries gets an alert; that count
    /// includes the own-user placeholder, so 100 entries means 99 other users. Otherwise the
    /// request goes to FrdLogic.
    /// </summary>
    public void SendAdd(int tUserId)
    {
        if (mListAdd.Contains(tUserId))
        {
            return;
        }
        else
        {
            if (ContainsBlacked(tUserId))
            {
                TipMgr.i.Alert(LocalLang.IN_BLACKED);
            }
            else
            {
                if (GetFrdUserIdList().Count >= 100)
                {
                    TipMgr.i.Alert(LocalLang.FRD_CNT_MAX);
                }
                else
                {
                    GameBridge.logicMgr.GetLogic<FrdLogic>().AddFrd(tUserId);
                }
            }
        }
    }

    public void SendDel(int tUserId)
    {
        // Forwards directly to FrdLogic without touching the local lists. Local removal happens
        // elsewhere, through DelData.
        GameBridge.logicMgr.GetLogic<FrdLogic>().DelFrd(tUserId);
    }

    public void SendBlack(int tUserId)
    {
        // Issues two FrdLogic calls for the same user, DoBlack first and then BlackFrd.
        GameBridge.logicMgr.GetLogic<FrdLogic>().DoBlack(tUserId);
        GameBridge.logicMgr.GetLogic<FrdLogic>().BlackFrd(tUserId);
    }

    /// <summary>
    /// Raises the click send black event.
    /// </summary>
    /// <param name="userData">User data.</param>
    public void OnClickSendBlack(UserData userData)
    {
        // A null user is logged and then ignored. Otherwise the user is asked to confirm, and the
        // record is passed through to OnClickBlack.
        DebugTool.LogError("=====================拉黑数据:" + userData);
        if (userData == null)
            return;
        TipMgr.i.ConfirmWithNoTitle(LocalLang.IF_BLACK_HIM, OnClickBlack, userData);
    }

    private void OnClickBlack(object param)
    {
        // When the user has no item yet, for example because they were never on a list, this
        // builds a minimal item from a copy of the base info. It registers that item in the user
        // and item maps, so GetToBlackData finds it during the blacklist flow.
        UserData userData = (UserData)param;
        FrdItemData data = FrdMgr.i.GetToBlackData(userData.userId);
        if (data == null)
        {
            DebugTool.LogError("=================================数据为空" + userData.ToString());
            data = new FrdItemData();
            data.mUserId = userData.userId;
            data.userId = userData.userId;
            data.mUserData = userData.CopyBaseInfo();
            if (!userDataDict.ContainsKey(userData.userId))
            {
                userDataDict[userData.userId] = userData;
            }
            frdItemDataDict[data.userId] = data;
        }
        SendBlack(userData.userId);
    }

    /// <summary>
    /// 加载之前保存在本地的frd数据
    /// </summary>
    public void LoadRealFrdData()
    {
        //解析本地保存的数据，内存中保存对应的数据
        ParseFrdLocalWhenLogin();
        //服务器没有数据返回, 目前暂定为请求数据，limitTime时间内能且只能请求一次
        if (!IsFrdDataExpired() && IsLocalHaveFrdData())
        {
            // Same-day snapshot with a non-empty friend list. It is used as is, and no server
            // request is made.
            DebugTool.Log("使用本地保存的街道数据");
        }
        else
        {
            // isGeted allows at most one full friend request per manager instance. Only GC, by
            // dropping the singleton, lets a new request happen.
            if (!isGeted)
            {
                Com.Zalsafen.Common.Manager.FileMgr.i.Clear("frd");
                DebugTool.Log("向服务器重新请求好友数据 ");
                GameBridge.yxClient.StartCoroutine(SendGet());
                isGeted = true;
            }
        }

    }

    public void ParseFrdLocalWhenLogin()
    {
        DebugTool.Log("解析本地保存的好友信息");
        // Reads the saved snapshot written by SaveFrdToFile. Unlike ParseFrdLocal, it restores
        // only the user records and the friend list; block lists and nearby players are left
        // alone.
        Hashtable table = FileMgr.i.GetVal<Hashtable>("frd", "frd_data");
        if (table == null)
        {
            DebugTool.Log("Hashtable为空");
            return;
        }
        string lastRQTime = CommonUtils.GetVal<string>(table, "last_rq_time");
        if (IsFrdDataExpired(lastRQTime))
        {
            // A snapshot from an earlier server day is not loaded. The changed flag is set so the
            // next save rewrites it.
            m_bFrdChanged = true;
            return;
        }

        Hashtable table1 = CommonUtils.GetVal<Hashtable>(table, "table_a");
        Hashtable table2 = CommonUtils.GetVal<Hashtable>(table, "table_b");
        //第一块数据，超时时间内一律不请求服务器
        DebugTool.Log("解析好友");
        Hashtable userTable = CommonUtils.GetVal<Hashtable>(table1, "user_data");
        foreach (Hashtable user in userTable.Values)
        {
            // Skips the player's own record, so the user map only holds other players.
            if (CommonUtils.GetVal<int>(user, "user_id") == UserMgr.i.MyUserId)
            {
                continue;
            }
            UserData userData = UserMgr.i.ParseUserData(user, false);
            if (userData == null)
            {
                continue;
            }
            userDataDict[userData.userId] = userData;
            userData.Log();
        }
        Hashtable frdTable = CommonUtils.GetVal<Hashtable>(table1, "frd_data");
        ParseList(frdTable, "frd_list");
    }

    /// <summary>
    /// Set once the delayed server request has been started. Both loaders check it, so the request
    /// is started only once.
    /// </summary>
    private bool isGeted = false;

    /// <summary>
    /// Bound to FrdCallBack by the constructor, so other code can pass it as a reply handler.
    /// </summary>
    public ParamDtoDelegate _frdCallback;

    /// <summary>
    /// Starts far in the past, so the first LoadFrdData call always passes the one-hour check and
    /// asks for nearby players.
    /// </summary>
    private float preSendNearTime = -99999;

    /// <summary>
    /// Same decision as LoadRealFrdData, but it loads every local list first. Unless isLoad is
    /// true, it also refreshes nearby players at most once per hour. realtimeSinceStartup counts
    /// seconds, so 3600 is one hour; a call at 1800 s after one at 100 s is skipped.
    /// </summary>
    public void LoadFrdData(bool isLoad = false)
    {
        ParseFrdLocal();
        //服务器没有数据返回, 目前暂定为请求数据，limitTime时间内能且只能请求一次
        if (!IsFrdDataExpired() && IsLocalHaveFrdData())
        {
            DebugTool.Log("使用本地保存的街道数据");
        }
        else
        {
            if (!isGeted)
            {
                Com.Zalsafen.Common.Manager.FileMgr.i.Clear("frd");
                DebugTool.Log("向服务器重新请求好友数据 ");
                GameBridge.yxClient.StartCoroutine(SendGet());
                isGeted = true;
            }
        }

        if (!isLoad && Time.realtimeSinceStartup - preSendNearTime > 3600)
        {
            GameBridge.yxClient.StartCoroutine(SendNear());
            preSendNearTime = Time.realtimeSinceStartup;
        }
    }

    private bool IsFrdDataExpired()
    {
        return IsFrdDataExpired(GetLastFrdRQTime());
    }

    private bool IsFrdDataExpired(string lastRQTime)
    {
        // Expiry is based on calendar day, not elapsed time. Two times on the same server day,
        // compared by year and day of year, count as fresh. A request made late on one day expires
        // just after the server clock passes midnight.
        DateTime lastDateTime = CommonUtils.DateParse(lastRQTime);
        DateTime nowDateTime = BaseData.nowServerDateTime;
        DebugTool.Log("上次请求的服务器时间: " + lastDateTime.ToString());
        DebugTool.Log("当前的服务器时间: " + nowDateTime.ToString());
        if (lastDateTime.Year == nowDateTime.Year && lastDateTime.DayOfYear == nowDateTime.DayOfYear)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    public string GetLastFrdRQTime()
    {
        // Reads the timestamp straight from the saved snapshot, not from m_strFrdLastRecieveTime.
        Hashtable table = FileMgr.i.GetVal<Hashtable>("frd", "frd_data");
        string lastRQTime = CommonUtils.GetVal<string>(table, "last_rq_time");
        return lastRQTime;
    }

    /// <summary>
    /// False when there is no snapshot, or when a friend list exists but is empty. After ParseList
    /// has run, the list holds the own-user placeholder, so an empty saved friend list still counts
    /// as local data.
    /// </summary>
    public bool IsLocalHaveFrdData()
    {
        Hashtable table = FileMgr.i.GetVal<Hashtable>("frd", "frd_data");
        if (table == null)
        {
            return false;
        }
        if (mDictFrd.ContainsKey(1) && mDictFrd[1].Count <= 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 继续解析本地保存的街道数据
    /// </summary>
    public void ParseFrdLocal()
    {
        DebugTool.Log("解析本地保存的好友信息");
        // Expects the layout SaveFrdToFile writes. table_a holds user_data and frd_data with the
        // three saved lists; table_b holds the nearby list under frd_data.
        Hashtable table = FileMgr.i.GetVal<Hashtable>("frd", "frd_data");
        if (table == null)
        {
            DebugTool.Log("Hashtable为空");
            return;
        }
        string lastRQTime = CommonUtils.GetVal<string>(table, "last_rq_time");
        if (IsFrdDataExpired(lastRQTime))
        {
            m_bFrdChanged = true;
            return;
        }

        Hashtable table1 = CommonUtils.GetVal<Hashtable>(table, "table_a");
        Hashtable table2 = CommonUtils.GetVal<Hashtable>(table, "table_b");
        //第一块数据，超时时间内一律不请求服务器
        DebugTool.Log("解析好友");
        Hashtable userTable = CommonUtils.GetVal<Hashtable>(table1, "user_data");
        foreach (Hashtable user in userTable.Values)
        {
            if (CommonUtils.GetVal<int>(user, "user_id") == UserMgr.i.MyUserId)
            {
                continue;
            }
            UserData userData = UserMgr.i.ParseUserData(user, false);
            if (userData == null)
            {
                continue;
            }
            // User records must be in the map before ParseList runs, because ParseList skips any
            // id that has no record here.
            userDataDict[userData.userId] = userData;
            userData.Log();
        }
        Hashtable frdTable = CommonUtils.GetVal<Hashtable>(table1, "frd_data");
        ParseList(frdTable, "frd_list");
        ParseList(frdTable, "black_list");
        ParseList(frdTable, "blacked_list");

        int type = GetFrdType("frd_list");
        List<YxWrapItemData> list = i.GetFrdListByType(type);

        //每次执行都会删除接收缓存的近距离好友列表
        DebugTool.Log("解析附近的人");
        // The nearby list is always rebuilt from the snapshot: it is cleared first, then filled.
        // For each saved player, the record UserMgr already holds is preferred, and the saved
        // table is parsed only when UserMgr has none.
        Hashtable nearTable = CommonUtils.GetVal<Hashtable>(table2, "frd_data");
        ClearList(EFrdType.EFT_NEAR);
        foreach (string key in nearTable.Keys)
        {
            Hashtable userDataTable = CommonUtils.GetVal<Hashtable>(nearTable, key);
            int userId = int.Parse(key);
            FrdItemData data = new FrdItemData();
            UserData userData = UserMgr.i.GetUserData(userId);
            if (userData == null)
            {
                data.mUserData = UserMgr.i.ParseUserData(userDataTable, false);
            }
            else
            {
                data.mUserData = userData;
            }
            AddData(EFrdType.EFT_NEAR, data, false);
        }

        // Asks the friend list screen to redraw with the default tab, now that local data is in
        // memory.
        FrdCallBack();

    }


    /// <summary>
    /// 解析街道的返回信息
    /// </summary>
    /// <param name="json"></param>
    public void ParseFrdGet(JSONObject json)
    {
        DebugTool.Log("解析好友");
        // Server reply for the friend request. User records are loaded first so ParseList can
        // attach them; a reply with no user_data is ignored whole. Records that fail to parse are
        // logged and skipped, and their ids then drop out of the lists.
        Hashtable userTable = json.GetRecd<Hashtable>("user_data");
        if (userTable == null) return;
        foreach (Hashtable user in userTable.Values)
        {
            UserData data = UserMgr.i.ParseUserData(user, false);
            if (data == null)
            {
                DebugTool.LogError("=======================解析好友数据有问题 null");
                continue;
            }
            DebugTool.LogError("=======================解析好友数据添加：" + data.ToString());
            userDataDict[data.userId] = data;
            data.Log();
        }
        Hashtable frdTable = json.GetRecd<Hashtable>("frd_data");
        Hashtable frdTableJson = CommonUtils.GetVal<Hashtable>(frdTable, "frd_data_json");
        ParseList(frdTableJson, "frd_list");
        ParseList(frdTableJson, "black_list");
        ParseList(frdTableJson, "blacked_list");

        // Stamps the current server time before saving. That makes the snapshot fresh for the rest
        // of this server day.
        m_strFrdLastRecieveTime = BaseData.nowServerTime;
        SaveFrdToFile();
    }

    /// <summary>
    /// 解析附近的人
    /// </summary>
    /// <param name="json"></param>
    public void ParseFrdGetNear(JSONObject json)
    {
        DebugTool.Log("解析附近的人");
        // Replaces the nearby list with the server reply. A reply with no frd_data is ignored, and
        // the old list is kept.
        Hashtable nearTable = json.GetRecd<Hashtable>("frd_data");
        if (nearTable == null) return;

        ClearList(EFrdType.EFT_NEAR);

        //先解析近距离的人

        UserData myUserData = UserMgr.i.MyUserData;
        foreach (string key in nearTable.Keys)
        {
            Hashtable data = CommonUtils.GetVal<Hashtable>(nearTable, key);

            if (data == null)
            {
            }
            else
            {
                Hashtable userDataTable = CommonUtils.GetVal<Hashtable>(data, "user_data");
                if (userDataTable == null)
                {
                    continue;
                }
                int userId = CommonUtils.ParseInt(key);
                // The server may include the player in the nearby reply, so that entry is skipped.
                if (userId == UserMgr.i.MyUserId)
                {
                    continue;
                }
                FrdItemData item = new FrdItemData();
                item.mUserData = UserMgr.i.ParseUserData(userDataTable, false);
                // A zero coordinate on either side means no known position, and the distance is
                // then stored as -1. With both positions set, GetDistance is cast down to an int.
                if (myUserData.m_nPosX == 0 || myUserData.m_nPosY == 0 || item.mUserData.m_nPosX == 0 || item.mUserData.m_nPosY == 0)
                {
                    item.mDistance = -1;
                }
                else
                {
                    item.mDistance = (int)CommonUtils.GetDistance(myUserData.m_nPosX, myUserData.m_nPosY, item.mUserData.m_nPosX, item.mUserData.m_nPosY);
                }

                Hashtable petDataTable = CommonUtils.GetVal<Hashtable>(data, "pets_data");

                // When pet data is attached, it is parsed and becomes the user's main pet, both
                // its id and its type.
                if (petDataTable != null)
                {
                    PetData chongball = PetDataMgr.i.ParsePetData(petDataTable, false);
                    item.mUserData.AddPetData(chongball);

                    item.mUserData.m_nMainPetID = chongball.m_PetId;
                    item.mUserData.m_nMainPetType = chongball.m_PetType;
                }

                AddData(EFrdType.EFT_NEAR, item, false);
            }
        }

        m_strFrdLastRecieveTime = BaseData.nowServerTime;
        SaveFrdToFile();
    }


    /// <summary>
    /// 解析街道列表信息
    /// </summary>
    /// <param name="table"></param>
    /// <param name="key"></param>
    private void ParseList(Hashtable table, string key)
    {
        // A missing key leaves that list untouched. A key whose value is null clears the list and
        // leaves it empty.
        if (table.ContainsKey(key))
        {
            DebugTool.Log("更新好友数据列表", key);
            int type = GetFrdType(key);
            ClearList(type);
            Hashtable listTable = CommonUtils.GetVal<Hashtable>(table, key);
            if (listTable == null)
            {
                return;
            }
            UserData myUserData = UserMgr.i.MyUserData;

            // The friend list always begins with a placeholder for the player, with level 10000
            // and no other data. FreshFrdNumForAchievement subtracts one for it.
            if (type == EFrdType.EFT_FRD)
            {
                UserData userData = new UserData();
                userData.m_nLv = 10000;
                userData.userId = myUserData.userId;
                FrdItemData data = new FrdItemData();
                data.userId = userData.userId;
                data.mUserId = userData.userId;
                data.mUserData = userData;
                AddData(type, data, false);
            }
            foreach (string id in listTable.Keys)
            {
                int userId = CommonUtils.ParseInt(id);
                Hashtable data = CommonUtils.GetVal<Hashtable>(listTable, id);
                //更改数据获取
                //之前的userdata可能是空的
                UserData userData = null;
                // Only ids with a record already in userDataDict become items. Others are logged
                // and dropped, so callers must load user records before lists.
                if (userDataDict.ContainsKey(userId))
                {
                    userData = userDataDict[userId];
                }
                if (userData != null)
                {
                    FrdItemData itemData = new FrdItemData();
                    itemData.userId = userId;
                    itemData.mUserId = userId;
                    itemData.visit = CommonUtils.GetVal<int>(data, "visit");
                    itemData.mUserData = userData;
                    // Distance is taken from the raw positions here. Unlike ParseFrdGetNear, there
                    // is no zero-coordinate check.
                    itemData.mDistance = (int)CommonUtils.GetDistance(myUserData.m_nPosX, myUserData.m_nPosY, itemData.mUserData.m_nPosX, itemData.mUserData.m_nPosY);
                    AddData(type, itemData, false);
                }
                else
                {
                    DebugTool.LogError("===============添加数userData为空:" + userId);
                }
            }
            // The achievement update also sorts the friend list. It runs only after the friend
            // list has been rebuilt.
            if (type == EFrdType.EFT_FRD)
            {
                FreshFrdNumForAchievement();
            }
        }
    }

    /// <summary>
    /// 刷新好友数成就
    /// </summary>
    public void FreshFrdNumForAchievement()
    {
        if (mDictFrd.ContainsKey(EFrdType.EFT_FRD) && mDictFrd[EFrdType.EFT_FRD] != null)
        {
            // Sorts the live list with FrdItemData.CompareByLv, so the UI sees friends in that
            // order. The own-user placeholder has level 10000, which places it by that comparison.
            mDictFrd[EFrdType.EFT_FRD].Sort(FrdItemData.CompareByLv);
            AchievementMgr.i.UpdateAchievementProgress(ETaskActionType.E_HAVE_FRD_NUM, (mDictFrd[EFrdType.EFT_FRD].Count - 1));//减去自己
        }
    }


    /// <summary>
    /// 解析好友的在线状态
    /// </summary>
    /// <param name="dto"></param>
    public void ParseOnline(BaseDto dto)
    {
        // Marks friends online when their last activity is under 15 minutes old, measured against
        // the device clock (DateTime.Now), not server time. For example, 10 minutes ago means
        // online and 20 minutes ago means offline. Ids not on the friend list, and empty times,
        // are skipped.
        Hashtable table = dto.resposeJSON.GetRecd<Hashtable>("frd_online");
        if (table == null) return;
        foreach (string key in table.Keys)
        {
            int userId = CommonUtils.ParseInt(key);
            string lastTime = CommonUtils.GetVal<string>(table, key);
            if (CommonUtils.IsEmpty(lastTime)) continue;
            FrdItemData data = GetData(EFrdType.EFT_FRD, userId);
            if (data == null) continue;
            UserData user = data.mUserData;
            DateTime now = DateTime.Now;
            TimeSpan timeSpan = now.Subtract(CommonUtils.DateParse(lastTime));
            user.mIsOnline = timeSpan.TotalMinutes < 15;
        }
    }
    #endregion

    #region 保存本地数据

    /// <summary>
    /// Writes the whole snapshot each call. The layout is last_rq_time, then table_a with the three
    /// list tables and the user records, then table_b with the nearby players, all under the frd
    /// file's frd_data key.
    /// </summary>
    public void SaveFrdToFile()
    {
        if (!m_bFrdChanged)
        {
            DebugTool.Log("Frd没有发生变化，不用存文件");
        }
        m_bFrdChanged = false;
        Hashtable table1 = new Hashtable();
        Hashtable table2 = new Hashtable();

        Hashtable frdHashtable = new Hashtable();
        Hashtable frdDictFrdList = new Hashtable();
        Hashtable frdDictBlackList = new Hashtable();
        Hashtable frdDictBlackedList = new Hashtable();

        // For friend entries without user data, this falls back to mUserId for the key and id.
        // Other lists read mUserData directly.
        foreach (FrdItemData item in mDictFrd[1])
        {
            Hashtable data = new Hashtable();
            string keyId = string.Empty;
            if (item.mUserData != null)
            {
                data["user_id"] = item.mUserData.userId;
                keyId = item.mUserData.userId.ToString();
            }
            else
            {
                data["user_id"] = item.mUserId;
                keyId = item.mUserId.ToString();
            }
            data["visit"] = item.visit;
            frdDictFrdList[keyId] = data;
        }

        foreach (FrdItemData item in mDictFrd[EFrdType.EFT_BLACK])
        {
            Hashtable data = new Hashtable();
            data["user_id"] = item.mUserData.userId;
            data["visit"] = item.visit;
            frdDictBlackList[item.mUserData.strUserId] = data;
        }
        foreach (FrdItemData item in mDictFrd[EFrdType.EFT_BLACKED])
        {
            Hashtable data = new Hashtable();
            data["user_id"] = item.mUserData.userId;
            data["visit"] = item.visit;
            frdDictBlackedList[item.mUserData.strUserId] = data;
        }
        DebugTool.Log("保存好友列表中 ", frdDictFrdList.Count, " 条数据");
        DebugTool.Log("保存黑名单中 ", frdDictBlackList.Count, " 条数据");
        DebugTool.Log("保存被拉黑名单中 ", frdDictBlackedList.Count, " 条数据");
        frdHashtable["frd_list"] = frdDictFrdList;

        frdHashtable["black_list"] = frdDictBlackList;
        frdHashtable["blacked_list"] = frdDictBlackedList;

        // Every user record is written once, keyed by user id, so a user on several lists shares
        // one record. ParseFrdLocal reloads these before the lists that refer to them.
        Hashtable frdUserDataTable = new Hashtable();

        foreach (FrdItemData item in mDictFrd[1])
        {
            FrdData2Hashtable(item, frdUserDataTable);
        }
        foreach (FrdItemData item in mDictFrd[EFrdType.EFT_BLACK])
        {
            FrdData2Hashtable(item, frdUserDataTable);
        }
        foreach (FrdItemData item in mDictFrd[EFrdType.EFT_BLACKED])
        {
            FrdData2Hashtable(item, frdUserDataTable);
        }


        table1["frd_data"] = frdHashtable;
        table1["user_data"] = frdUserDataTable;

        Hashtable frdNearTable = new Hashtable();
        foreach (FrdItemData item in mDictFrd[2])
        {


            Hashtable frdDataDictTable = new Hashtable();
            frdDataDictTable["user_id"] = item.mUserData.userId;
            frdDataDictTable["plate"] = item.mUserData.nPlate;
            // Nicknames are Base64-encoded before storing, and positions are multiplied by 100000.
            // The parsers in UserMgr read these fields back.
            frdDataDictTable["nick_name"] = CommonUtils.Base64Encode(item.mUserData.m_NickName);
            frdDataDictTable["user_level"] = item.mUserData.m_nLv;
            frdDataDictTable["user_gender"] = item.mUserData.m_nGender;
            frdDataDictTable["pos_x"] = item.mUserData.m_nPosX * 100000;
            frdDataDictTable["pos_y"] = item.mUserData.m_nPosY * 100000;
            frdDataDictTable["user_online"] = item.mIsOnline ? 1 : 0;
            // Nearby entries store the head image value as it is, while FrdData2Hashtable
            // URL-encodes it.
            frdDataDictTable["head_img"] = item.mUserData.m_strHeadImg;
            frdDataDictTable["head_img_ver"] = item.mUserData.m_nHeadImgVer;

            frdNearTable[item.mUserData.strUserId] = frdDataDictTable;

        }
        DebugTool.Log("保存附近列表中 ", frdNearTable.Count, " 条数据");
        table2["frd_data"] = frdNearTable;

        Hashtable frdHashtable2 = new Hashtable();
        // Stores the last server receive time, which is empty if no server reply has been parsed.
        // The next load judges freshness against this value.
        frdHashtable2["last_rq_time"] = m_strFrdLastRecieveTime;

        frdHashtable2["table_a"] = table1;
        frdHashtable2["table_b"] = table2;

        FileMgr.i.AddVal("frd", "frd_data", frdHashtable2);
    }

    /// <summary>
    /// Serializes one item's user record into the shared user table, keyed by strUserId. Items
    /// without user data are skipped, and a later item with the same id overwrites an earlier one.
    /// </summary>
    private void FrdData2Hashtable(FrdItemData data, Hashtable table)
    {
        if (data.mUserData == null)
        {
            return;
        }
        Hashtable userDataTable = new Hashtable();
        userDataTable["user_id"] = data.mUserData.userId;
        userDataTable["plate"] = data.mUserData.nPlate;
        userDataTable["nick_name"] = CommonUtils.Base64Encode(data.mUserData.m_NickName);
        userDataTable["user_level"] = data.mUserData.m_nLv;
        userDataTable["user_gender"] = data.mUserData.m_nGender;
        userDataTable["pos_x"] = data.mUserData.m_nPosX * 100000;
        userDataTable["pos_y"] = data.mUserData.m_nPosY * 100000;
        userDataTable["user_online"] = data.mIsOnline ? 1 : 0;
        userDataTable["head_img"] = CommonUtils.URLEncode(data.mUserData.m_strHeadImg);
        userDataTable["head_img_ver"] = data.mUserData.m_nHeadImgVer;
        table[data.mUserData.strUserId] = userDataTable;
    }

    #endregion

    #region 回调

    /// <summary>
    /// 获取街道返回回调
    /// </summary>
    public void FrdCallBack(BaseDto dto)
    {
        // Refreshes the friend list screen only while the player is on the street and the screen
        // exists. A null dto selects tab "1"; otherwise the dto's cmd chooses the tab.
        DebugTool.Log("[FrdMgr.FrdCallBack]");
        if (GlobalParameters.CurLocation == Location.Street)
        {
            if (FrdListUI.i != null)
            {
                string tabStr = "1";
                if (dto != null)
                {
                    tabStr = dto.cmd;
                }
                FrdListUI.i.UpdateCurrTab(tabStr);
            }
        }
    }

    /// <summary>
    /// Parameterless form for local callers such as ParseFrdLocal, which have no reply object.
    /// </summary>
    public void FrdCallBack() { FrdCallBack(null); }
    #endregion
    private static Dictionary<string, int> s_listTypeDict;
    private static ParamDtoDelegate s_paramCallback;
}
