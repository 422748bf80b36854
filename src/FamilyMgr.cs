/*
 * Keeps the family (guild) rules and lists for the client. A lazily created singleton holds four
 * configuration tables that the XmlFamily* setters fill from XML, and it caches server list data
 * per command string, treating each entry as fresh for five minutes. Loading powers attaches each
 * power to positions by comparing ids, so positions must be loaded before powers.
 * RequestListCacheData either replays a fresh cached list through the dto's UI callback or sends
 * the dto over HTTP. The Parse* methods turn the Hashtable under family_data into list items and
 * store them under the decimal string of a FamilyEventType value. Permission checks read the
 * current user's cached member record, and several getters return only generated test items.
 */
using UnityEngine;
using System.Collections;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Common.Factory;
using System.Xml;
using Com.Zalsafen.Common.Tool;
using System.Collections.Generic;
using System;

/// <summary>
/// Members without an explicit value are numbered in order from Modify = 0 up to MODIFY_HEAD = 25.
/// The aliases at the end reuse existing values and add no new ones: Modify_Family_Name equals
/// Modify (0), and Transfer_Family equals AdjustLeader (14). Inserting a member in the middle
/// shifts the value of every member after it and of any alias that refers to those members.
/// </summary>
public enum FamilyPowerEnum
{
    Modify,//修改家族名称、等级require_op_rights
    BanishMem,//开除成员
    FirstPassElite,//设置成员为首发精英
    SetRequestEliteLv,//设置申请的玩家首发精英等级上限
    DelNotice,//删除公告
    DelMsgBoard,//删除 家族聊天和留言板
    ApproveJoin, //同意/拒绝/忽略加入帮派申请
    GenHeadquarter,//设置为总舵
    Disband,//解散
    AdjustPositionAed,//只能调低
    AdjustPositionEqu,//与自己同级
    AdjustPositionByLv,//调整自己权限下的等级
    SetNotice,   //  发布公告
    SendMsgBoard,//发送帮派聊天和留言板消息
    AdjustLeader,//禅让帮主
    ModifyPower,//修改权限
    ModifyPosition,//修改职位名称
    DonateFoot,//捐献黄金脚印
    DonateAO,//捐献远航宝典
    DonateMirror,//捐献沧海之镜
    /// <summary>
    /// 使用家族仓库直接刷新精英通缉
    /// </summary>
    StorageRefreshGold,
    Public_Declaration,//修改宣言
    Upgrade,//升级家族、仓库
    OPEN_STORAGE,//打开家族仓库
    SET_STORAGE_LIMIT,//设置仓库容量限制
    MODIFY_HEAD,//修改家族头像
    Modify_Family_Name = Modify,
    Remove_Member = BanishMem,
    Manager_Request = ApproveJoin,
    Dismisss_Family = Disband,
    Manager_Position = AdjustPositionByLv,
    Public_Notice = SetNotice,
    Public_Msg = SendMsgBoard,
    Transfer_Family = AdjustLeader,
    Change_Position_Name = ModifyPosition,
}

/// <summary>
/// Only one instance is reached through i. Every table, cache and list lives on that instance, so
/// GC followed by i starts again from empty tables until the XML setters run again.
/// </summary>
public class FamilyMgr
{
    /// <summary>
    /// This is the age in minutes up to which a cached list is served without a request. The
    /// comparison is strictly greater-than, so a list exactly five minutes old is still served from
    /// cache.
    /// </summary>
    private const int DUA_TIME_IN_MINUTE = 5;

    static FamilyMgr _i;

    /// <summary>
    /// Holds power rows by id. Clearing this table leaves every power already attached to a
    /// FamilyPosition in place.
    /// </summary>
    private Dictionary<int, FamilyPower> familyPower2Id = new Dictionary<int, FamilyPower>();
    /// <summary>
    /// Holds position rows by id. Each position also collects FamilyPower objects through
    /// AddToPosition, and MeetPower answers permission checks from those.
    /// </summary>
    private Dictionary<int, FamilyPosition> familyPosition2Id = new Dictionary<int, FamilyPosition>();
    private Dictionary<int, FamilyLevel> familyLevel2Id = new Dictionary<int, FamilyLevel>();
    private Dictionary<int, FamilyStorageLevel> familyStorageLevel2Id = new Dictionary<int, FamilyStorageLevel>();
    /// <summary>
    /// Maps a command string to a cached list and the time it was received. Parsers store lists
    /// under the decimal string of a FamilyEventType value, while RequestListCacheData and
    /// DelFamilyRequest look them up by dto.cmd, so the two only meet when those strings match.
    /// </summary>
    private Dictionary<string, CacheListData> cacheDatas2Cmd = new Dictionary<string, CacheListData>();
    /// <summary>
    /// Holds the accumulated family list. ParseFamilyList deduplicates it by family id and sorts
    /// it, and ClearCache empties it.
    /// </summary>
    private List<YxWrapItemData> familyInfoDatas = new List<YxWrapItemData>();
    /// <summary>
    /// Holds the family ids that HasSendRequest has already seen since the last ClearCache.
    /// </summary>
    private List<int> requestFamilyIds = new List<int>();

    private FamilyMgr()
    {
    }

    /// <summary>
    /// When true, MeetPower grants every power, GetFamilyList returns ten generated entries, and
    /// RequestListCacheData reports success without sending anything.
    /// </summary>
    public static bool isTest = false;

    public static FamilyMgr i
    {
        get
        {
            // The instance is created on first access and lives until GC clears the static
            // reference.
            if (_i == null)
                _i = new FamilyMgr();
            return _i;
        }
    }

    /// <summary>
    /// Clears only the family list and the sent-request ids. The configuration tables, myInfoData
    /// and the per-command list cache are kept.
    /// </summary>
    public void ClearCache()
    {
        DebugTool.LogError("=======================清除家族缓存数据");
        familyInfoDatas.Clear();
        requestFamilyIds.Clear();
    }

    /// <summary>
    /// Only the static reference is dropped. Code still holding the old instance keeps using it,
    /// and the next call to i builds a new, empty one.
    /// </summary>
    public void GC()
    {
        _i = null;
    }

     public string GetFamilyPositionName(FamilyPositionEnum position)
    {
        return GetFamilyPositionName((int)position);
    }
    /// <summary>
    /// Returns an empty string rather than null when the position id has no configuration row.
    /// </summary>
    public string GetFamilyPositionName(int position)
    {
        FamilyPosition data = GetFamilyPosition(position);
        if (data == null)
        {
            return string.Empty;
        }

        return data.name;
    }

    public FamilyPosition GetFamilyPosition(FamilyPositionEnum position)
    {
        return GetFamilyPosition((int)position);
    }

    /// <summary>
    /// Returns null for an id that has no configuration row, so callers must check the result
    /// before using it.
    /// </summary>
    public FamilyPosition GetFamilyPosition(int position)
    {
        if (familyPosition2Id.ContainsKey(position))
        {
            return familyPosition2Id[position];
        }

        DebugTool.LogError("===========================请求不存在等级:" + position);

        return null;
    }

    private FamilyInfoData myInfoData;

    public void SetMyFamilyInfoData(FamilyInfoData infoData)
    {
        this.myInfoData = infoData;
    }

    /// <summary>
    /// Returns null until SetMyFamilyInfoData or ParseMyFamilyInfo has filled it.
    /// </summary>
    public FamilyInfoData GetMyFamilyInfoData()
    {
        DebugTool.LogError("===========================GetMyFamilyInfoData:" + myInfoData);
        return myInfoData;
    }

    /// <summary>
    /// Maps a position number to a sprite name. The loop only accepts numbers that are defined in
    /// FamilyPositionEnum. For example, (int)FamilyPositionEnum.Leader gives "leader", while an
    /// undefined number, None, or any member missing from the switch gives an empty string.
    /// </summary>
    public string GetFamilyPositionSprName(int position)
    {
        string ret = string.Empty;
        foreach (FamilyPositionEnum positionEnum in Enum.GetValues(typeof(FamilyPositionEnum)))
        {
            if (position == (int)positionEnum)
            {
                switch (positionEnum)
                {
                    case FamilyPositionEnum.Leader:
                        ret = "leader";
                        break;
                    case FamilyPositionEnum.Member_Normal:
                        ret="mem";
                        break;
                    case FamilyPositionEnum.Member_One:
                        ret="mem_one";
                        break;
                    case FamilyPositionEnum.Member_Three:
                        ret="mem_three";
                        break;
                    case FamilyPositionEnum.Member_Two:
                        ret="mem_two";
                        break;
                    case FamilyPositionEnum.None:
                        ret = string.Empty;
                        break;
                    case FamilyPositionEnum.Sub_Leader:
                        ret="sub_leader";
                        break;
                }
                // Leaves the foreach once the matching member has been handled, so the first match
                // decides the result.
                break;
            }
        }
        return ret;
    }

    /// <summary>
    /// Returns null for a level that has no row, after the log call.
    /// </summary>
    public FamilyLevel GetFamilyLevel(int level)
    {
        if (familyLevel2Id.ContainsKey(level))
        {
            return familyLevel2Id[level];
        }

        DebugTool.LogError("===========================请求不存在家族等级:" + level);

        return null;
    }

    /// <summary>
    /// Returns null for a storage level that has no row, after the log call.
    /// </summary>
    public FamilyStorageLevel GetFamilyStorageLevel(int level)
    {
        if (familyStorageLevel2Id.ContainsKey(level))
        {
            return familyStorageLevel2Id[level];
        }

        DebugTool.LogError("===========================请求不存在家族仓库等级:" + level);

        return null;
    }
    
    /// <summary>
    /// An empty value leaves the table unchanged. Otherwise the table is cleared and rebuilt with
    /// one FamilyLevel per child node of the parsed root, and attribute names that no case matches
    /// are ignored.
    /// </summary>
    public string XmlFamilyLevel
    {
        set
        {
            if (CommonUtils.IsEmpty(value))
            {
                return;
            }
            familyLevel2Id.Clear();
            // Each child of the parsed root node becomes one row, and its attributes are the
            // columns of that row.
            XmlNode node = (XmlNode)XMLFactory.ParseXML(value);
            foreach (XmlNode childNode in node.ChildNodes)
            {
                FamilyLevel level = new FamilyLevel();
                foreach (XmlAttribute item in childNode.Attributes)
                {
                    string val = item.Value;
                    switch (item.Name)
                    {
                        case "id":
                            level.id = CommonUtils.ParseInt(val);
                            break;
                        case "name":
                            level.name = val;
                            break;
                        case "total_num":
                            level.total_num = CommonUtils.ParseInt(val);
                            break;
                        case "leader":
                            level.leader = CommonUtils.ParseInt(val);
                            break;
                        case "sub_leader":
                            level.sub_leader = CommonUtils.ParseInt(val);
                            break;
                        case "mem_one":
                            level.mem_one = CommonUtils.ParseInt(val);
                            break;
                        case "mem_two":
                            level.mem_two = CommonUtils.ParseInt(val);
                            break;
                        case "mem_three":
                            level.mem_three = CommonUtils.ParseInt(val);
                            break;
                        case "mem_normal":
                            level.mem_normal = CommonUtils.ParseInt(val);
                            break;
                        case "money":
                            level.money = CommonUtils.ParseInt(val);
                            break;
                        case "liveness":
                            level.liveness = CommonUtils.ParseInt(val);
                            break;
                        case "top":
                            level.Top = CommonUtils.ParseInt(val);
                            break;
                    }
                }
                // Uses the indexer rather than Add, so a later row with the same id replaces the
                // earlier one instead of throwing.
                familyLevel2Id[level.id] = level;
            }
        }
    }

    /// <summary>
    /// Clearing this table discards the positions that powers were attached to, so XmlFamilyPower
    /// has to be set again after this setter for permission checks to work.
    /// </summary>
    public string XmlFamilyPosition
    {
        set
        {
            if (CommonUtils.IsEmpty(value))
            {
                return;
            }
            familyPosition2Id.Clear();
            XmlNode node = (XmlNode)XMLFactory.ParseXML(value);
            foreach (XmlNode childNode in node.ChildNodes)
            {
                FamilyPosition position = new FamilyPosition();
                foreach (XmlAttribute item in childNode.Attributes)
                {
                    string val = item.Value;
                    switch (item.Name)
                    {
                        case "id":
                            position.id = CommonUtils.ParseInt(val);
                            break;
                        case "name":
                            position.name = val;
                            // The configured name is copied into initName as well, so initName
                            // keeps the configuration text even if name is changed later.
                            position.initName = val;
                            break;
                        case "limit_level":
                            position.limit_level = CommonUtils.ParseInt(val);
                            break;
                        case "limit_liveness":
                            position.limit_liveness = CommonUtils.ParseInt(val);
                            break;
                        case "donate_money":
                            // The XML attribute donate_money fills limit_donate_money on a
                            // position, whereas the power table stores it as donate_money.
                            position.limit_donate_money = CommonUtils.ParseInt(val);
                            break;
                        case "limit_num":
                            position.limit_num = CommonUtils.ParseInt(val);
                            break;
                    }
                }
                familyPosition2Id[position.id] = position;
            }
        }
    }
    /// <summary>
    /// Each power is stored by id and then attached to positions at once. Positions must therefore
    /// already be loaded, and setting this twice without reloading positions calls AddPower twice
    /// for each power.
    /// </summary>
    public string XmlFamilyPower
    {
        set
        {
            if (CommonUtils.IsEmpty(value))
            {
                return;
            }
            familyPower2Id.Clear();
            XmlNode node = (XmlNode)XMLFactory.ParseXML(value);
            foreach (XmlNode childNode in node.ChildNodes)
            {
                FamilyPower power = new FamilyPower();
                foreach (XmlAttribute item in childNode.Attributes)
                {
                    string val = item.Value;
                    switch (item.Name)
                    {
                        case "id":
                            power.id = CommonUtils.ParseInt(val);
                            break;
                        case "name":
                            power.name = val;
                            break;
                        case "limit_position":
                            power.limit_position = CommonUtils.ParseInt(val);
                            break;
                        case "limit_level":
                            power.limit_level = CommonUtils.ParseInt(val);
                            break;
                        case "limit_liveness":
                            power.limit_liveness = CommonUtils.ParseInt(val);
                            break;
                        case "donate_money":
                            power.donate_money = CommonUtils.ParseInt(val);
                            break;
                        case "limit_num":
                            power.limit_num = CommonUtils.ParseInt(val);
                            break;
                    }
                }
                familyPower2Id[power.id] = power;
                // Attaching happens per row, so a power whose id repeats an earlier row is
                // attached again even though the table keeps only the last one.
                AddToPosition(power);
            }
        }
    }
    /// <summary>
    /// Rebuilds the storage-level table in the same way as the other setters. An empty value leaves
    /// the current table untouched.
    /// </summary>
    public string XmlFamilyStorageLevel
    {
        set
        {
            if (CommonUtils.IsEmpty(value))
            {
                return;
            }
            familyStorageLevel2Id.Clear();
            XmlNode node = (XmlNode)XMLFactory.ParseXML(value);
            foreach (XmlNode childNode in node.ChildNodes)
            {
                FamilyStorageLevel level = new FamilyStorageLevel();
                foreach (XmlAttribute item in childNode.Attributes)
                {
                    string val = item.Value;
                    switch (item.Name)
                    {
                        case "id":
                            level.id = CommonUtils.ParseInt(val);
                            break;
                        case "name":
                            level.name = val;
                            break;
                        case "money":
                            level.money = CommonUtils.ParseInt(val);
                            break;
                        case "family_lv":
                            level.familyLv = CommonUtils.ParseInt(val);
                            break;
                        case "cell_num":
                            level.cellNum = CommonUtils.ParseInt(val);
                            break;
                    }
                }
                // Only the row with id 5 is flagged isTop. Every other row keeps the value a new
                // FamilyStorageLevel starts with.
                if (level.id == 5)
                {
                    level.isTop = true;
                }
                familyStorageLevel2Id[level.id] = level;
            }
        }
    }

    /// <summary>
    /// Gives the power to every loaded position whose id is at least limit_position. For example,
    /// with positions 1 to 5 and limit_position 3, positions 3, 4 and 5 receive the power and 1 and
    /// 2 do not. A null power is ignored.
    /// </summary>
    private void AddToPosition(FamilyPower power)
    {
        if (power == null)
        {
            return;
        }

        // Walks the position table with its enumerator and adds to each position's own power
        // collection; the dictionary itself is not modified during the walk.
        Dictionary<int, FamilyPosition>.Enumerator em = familyPosition2Id.GetEnumerator();
        while(em.MoveNext())
        {
            FamilyPosition p = em.Current.Value;
            if (p.id >= power.limit_position)
            {
                p.AddPower(power);
            }
        }
    }

    /// <summary>
    /// 已请求过
    /// </summary>
    /// <param name="dto"></param>
    /// <returns>如果已发送过返回true</returns>
    public bool HasSendRequest(FamilyDto dto)
    {
        if (requestFamilyIds.Contains(dto.familyId))
        {
            return true;            
        }
        requestFamilyIds.Add( dto.familyId);
        return false;
    }


    /// <summary>
    /// 是否满足我的权限
    /// </summary>
    public bool MeetMyPower(FamilyPowerEnum familyPowerEnum)
    {
        // Uses the position from the current user's cached member record. If the member list is
        // not cached or the user is not in it, the method falls back to m_nFamilyPositionLv on the
        // user data.
        FamilyMemData memData = GetMyFamilyMem();
        return MeetPower(memData == null ? UserMgr.i.MyUserData.m_nFamilyPositionLv :memData.position, familyPowerEnum);
    }

    /// <summary>
    /// An unknown position id grants nothing; otherwise the answer comes from the powers that
    /// AddToPosition attached to that position.
    /// </summary>
    public bool MeetPower(int p, FamilyPowerEnum familyPowerEnum)
    {
        if (FamilyMgr.isTest)
        {
            return true;
        }
        if (!familyPosition2Id.ContainsKey(p))
        {
            return false;
        }
        return familyPosition2Id[p].ContainsPower(familyPowerEnum);
    }

    /// <summary>
    /// Outside test mode this returns the live list itself, so later ParseFamilyList or ClearCache
    /// calls change what the caller holds.
    /// </summary>
    public List<YxWrapItemData> GetFamilyList()
    {
        if (FamilyMgr.isTest)
        {
            List<YxWrapItemData> vs = new List<YxWrapItemData>();
            for (int i = 0; i < 10; i++)
            {
                (vs).Add(FamilyInfoData.GenTestData(i));
            }
            return vs;
        } 
        return familyInfoDatas;
    }
    /// <summary>
    /// Always returns ten generated notice items, built with indexes 0 to 9.
    /// </summary>
    public List<YxWrapItemData> GetFamilyNotice()
    {
        List<YxWrapItemData> vs = new List<YxWrapItemData>();
        for (int i = 0; i < 10; i++)
        {
            (vs).Add(FamilyNoticeData.GenTestData(i));
        }
        return vs;
    }
    /// <summary>
    /// Generates one item for each FamilyDynamicType value except the first. The index i is passed
    /// rather than the enum value itself.
    /// </summary>
    public List<YxWrapItemData> GetFamilyDynamic()
    {
        List<YxWrapItemData> vs = new List<YxWrapItemData>();
        for (int i = 1; i < Enum.GetValues(typeof(FamilyDynamicType)).Length; i++)
        {
            (vs).Add(FamilyDynamicData.GenTestData(i));
        }
        return vs;
    }
    /// <summary>
    /// Always returns six generated message-board items, built with indexes 1 to 6.
    /// </summary>
    public List<YxWrapItemData> GetFamilyMsgBorad()
    {
        List<YxWrapItemData> vs = new List<YxWrapItemData>();
        for (int i = 1; i < 7; i++)
        {
            (vs).Add(FamilyMsgBoradData.GenTestData(i));
        }
        return vs;
    }
    /// <summary>
    /// The dto is not read; six generated member items are returned every time.
    /// </summary>
    public List<YxWrapItemData> GetFamilyMems(FamilyDto dto)
    {
        List<YxWrapItemData> vs = new List<YxWrapItemData>();
        for (int i = 1; i < 7; i++)
        {
            (vs).Add(FamilyMemData.GenTestData(i));
        }
        return vs;
    }

    /// <summary>
    /// LevelDown puts the current user first and orders everyone else by position from high to low.
    /// Position orders all items by position from high to low, and any other request type leaves
    /// the list unchanged. For example, positions 1, 3 and 2 come out as 3, 2, 1. Every item is
    /// cast to FamilyMemData.
    /// </summary>
    public void SortMem(FamilyMemRequestType reqMemType, ref List<YxWrapItemData> datas)
    {
        DebugTool.LogError("=====================================排序方式" + Enum.GetName(typeof(FamilyMemRequestType), reqMemType));
        if (reqMemType==FamilyMemRequestType.LevelDown)
        {
            datas.Sort(delegate(YxWrapItemData myMem, YxWrapItemData otherMem)
            {
                DebugTool.LogError("=====================================myMem.userId:" + myMem.userId + ", otherMem.userId:"+otherMem.userId);
                // When both items are the current user, they compare as equal so that the
                // comparison stays consistent.
                if (myMem.userId == UserMgr.i.MyUserId && otherMem.userId == UserMgr.i.MyUserId)
                {
                    return 0;
                }
                if (myMem.userId == UserMgr.i.MyUserId)
                {
                    return -1;
                }
                if (otherMem.userId == UserMgr.i.MyUserId)
                {
                    return 1;
                }
                // Subtracting the positions in this order gives a descending sort: a member with
                // position 3 sorts before one with position 1 because 1 - 3 is negative.
                return ((FamilyMemData)otherMem).position - ((FamilyMemData)myMem).position;
            });
        }
        else if (reqMemType == FamilyMemRequestType.Position)
        {
            datas.Sort(delegate(YxWrapItemData myMem, YxWrapItemData otherMem)
            {
                return ((FamilyMemData)otherMem).position - ((FamilyMemData)myMem).position;
            });
        }
    }

    /// <summary>
    /// Six generated request items are sorted with the default comparer, so their order comes from
    /// FamilyRequestData's own comparison.
    /// </summary>
    public List<YxWrapItemData> GetFamilyMemRequest()
    {
        List<YxWrapItemData> vs = new List<YxWrapItemData>();
        for (int i = 1; i < 7; i++)
        {
            (vs).Add(FamilyRequestData.GenTestData(i));
        }
        (vs).Sort();
        return vs;
    }

    /// <summary>
    /// Has three outcomes. Test mode reports success at once. A missing or stale cache entry sends
    /// the dto over HTTP. A fresh entry is handed straight to the UI callback. For example, a list
    /// cached at 10:00 is served at 10:04 (4 minutes) but requested again at 10:06 (6 minutes, more
    /// than 5).
    /// </summary>
    public void RequestListCacheData(FamilyDto familyDto)
    {
        DebugTool.LogError("=======================请求数据RequestListCacheData：" + familyDto.cmd + ", contains:" + cacheDatas2Cmd.ContainsKey(familyDto.cmd));
        //test
        if (FamilyMgr.isTest)
        {
            familyDto.IsSuccess = true;
            familyDto.ExecuteUICallback();
            return;
        }

        CacheListData cacheData = cacheDatas2Cmd.ContainsKey(familyDto.cmd) ? cacheDatas2Cmd[familyDto.cmd] : null;
        if (cacheData == null)
        {
            //如果没有
            PrisaLin.yxClient.SendHTTP(familyDto);
        }
        else
        {
            // TotalMinutes includes fractions, so 5.2 minutes already counts as stale. The age is
            // measured against local DateTime.Now.
            double subMinute = (System.DateTime.Now - cacheDatas2Cmd[familyDto.cmd].receiveTime).TotalMinutes;
            DebugTool.LogError("=======================time:" + cacheDatas2Cmd[familyDto.cmd].receiveTime.ToString() + ", sub :" + subMinute);
            if (subMinute > (DUA_TIME_IN_MINUTE))
            {
                //如果有，判断时间，超过5分钟重新拉取，否则使用缓存
                PrisaLin.yxClient.SendHTTP(familyDto);
            }
            else
            {
                DebugTool.LogError("=======================请求数据RequestListCacheData：有数据");
                familyDto.IsSuccess = true;
                // The cached list object itself is given to the dto, so any change the UI makes to
                // wrapDatas also changes the cache.
                familyDto.wrapDatas = cacheDatas2Cmd[familyDto.cmd].datas;
                familyDto.ExecuteUICallback();
            }
        }
    }

    /// <summary>
    /// 获取家族信息
    /// </summary>
    public List<YxWrapItemData> GetCacheData(string cmd)
    {
        List<YxWrapItemData> ret = new List<YxWrapItemData>();
        if (cacheDatas2Cmd.ContainsKey(cmd))
        {
            ret = cacheDatas2Cmd[cmd].datas;            
        }
        return ret;
    }

    /// <summary>
    /// An empty cmd is ignored. An existing entry is reset through its own SetToNull. A missing
    /// entry is created with the current time, which makes RequestListCacheData treat it as fresh
    /// for five minutes.
    /// </summary>
    private void SetToNull(string cmd)
    {
        DebugTool.LogError("===========================SetToNull:" + cmd);
        if (CommonUtils.IsEmpty(cmd))
        {
            return;
        }
        if (cacheDatas2Cmd.ContainsKey(cmd))
        {
            cacheDatas2Cmd[cmd].SetToNull();
        }
        else
        {
            CacheListData data = new CacheListData();
            data.receiveTime = System.DateTime.Now;
            cacheDatas2Cmd[cmd] = data;
        }
    }

    /// <summary>
    /// 把这次操作的数据缓存起来
    /// </summary>
    private void AddToCache(string cmd, List<YxWrapItemData> datas)
    {
        if (CommonUtils.IsEmpty(cmd) || datas == null)
        {
            DebugTool.LogError("=========================AddToCache 缓存数据为空 cmd:" + cmd + ", datas:" + datas);
            return;
        }
        // An existing entry object is reused, so anyone holding that CacheListData sees the new
        // list and time.
        CacheListData data = null;
        if (!cacheDatas2Cmd.ContainsKey(cmd))
        {
            data = new CacheListData();
        }
        else
        {
            data = cacheDatas2Cmd[cmd];
        }
        data.datas = datas;
        data.receiveTime = System.DateTime.Now;
        cacheDatas2Cmd[cmd] = data;
        DebugTool.LogError("=========================添加缓存数据 dto.cmd：" + cmd + ", count:" + datas.Count);
    }

    /// <summary>
    /// Merges every family in family_data into familyInfoDatas and then sorts the list. A missing
    /// or empty payload clears dto.uiCallback and returns before touching the list.
    /// </summary>
    public void ParseFamilyList(BaseDto dto)
    {
        DebugTool.LogError("===================================解析家族列表" + dto);
        Hashtable tab = dto.GetRecd<Hashtable>(FamilyDto.family_data);
        if (tab == null || tab.Count == 0)
        {
            DebugTool.LogError("===================================不存在数据：ParseFamilyList");

            dto.uiCallback = null;
            return;
        }
        DebugTool.LogError("===================================存在数据");
        IDictionaryEnumerator iter = tab.GetEnumerator();
        while (iter.MoveNext())
        {
            // Values that are not Hashtables are skipped.
            Hashtable datas = iter.Value as Hashtable;           
            if (datas == null)
            {
                continue;
            }
            DebugTool.LogError("===================================存在数据" + datas);
            FamilyInfoData data = null;
            // A failed parse is caught and logged, and the entry is skipped, so one bad family
            // does not stop the rest.
            try
            {
                data = FamilyInfoData.Parse(datas);
            }
            catch (Exception e)
            {
                DebugTool.LogError("=================================" + e.Message + ",e.StackTrace:" + e.StackTrace);
            }
            if (data == null)
            {
                DebugTool.LogError("=========================================家族数据为空");
                continue;
            }
            else
            {
                DebugTool.LogError("=========================================infoData:" + data);
            }
            // sameId is the index of an existing entry with the same family id, or -1 when there
            // is none.
            int sameId = -1;
            for (int i = 0; i < familyInfoDatas.Count; i++)
            {
                // Every stored item is cast to FamilyInfoData, so the list must only ever hold
                // that type.
                FamilyInfoData tempIno = familyInfoDatas[i] as FamilyInfoData;
                if (tempIno.id == data.id)
                {
                    sameId = i;
                    break;
                } 
            }
            if (sameId >= 0)
            {
                DebugTool.LogError("===================有重复的家族数据" + sameId + ", id" +
                    (familyInfoDatas[sameId]).id + ", name:" +((FamilyInfoData)familyInfoDatas[sameId]).name);
                // Replacing at the same index keeps the family's place in the list until the sort
                // below runs.
                familyInfoDatas.RemoveAt(sameId);
                familyInfoDatas.Insert(sameId, data);
            }
            else
            {
                familyInfoDatas.Add(data);
            }

            DebugTool.LogError("=========================================familyInfoDatas:" + familyInfoDatas.Count);
        }        

        // Fewer than two entries need no sort. The null test cannot succeed because the field is
        // always initialised.
        if (familyInfoDatas == null || familyInfoDatas.Count <= 1)
        {
            DebugTool.LogError("===============================数据不足1个");
            return;
        }
        // Orders by family level, then donated money, then liveness, each from high to low. For
        // example, two level-3 families with donations of 100 and 50 come out as 100 first.
        // List.Sort is not stable, so fully tied families may swap places.
        familyInfoDatas.Sort(delegate(YxWrapItemData myMem, YxWrapItemData otherMem)
        {
            FamilyInfoData my = myMem as FamilyInfoData;
            FamilyInfoData other = otherMem as FamilyInfoData;
            if (other.familyLv != my.familyLv)
            {
                return other.familyLv - my.familyLv;
            }

            if (other.donateMoney != my.donateMoney)
            {
                return other.donateMoney - my.donateMoney;
            }

            if (other.liveness != my.liveness)
            {
                return other.liveness - my.liveness;
            }
            return 0;
        }); 
    }

    /// <summary>
    /// 添加到列表里第一个
    /// </summary>
    /// <param name="dto"></param>
    public void ParseSearchFamily(BaseDto dto)
    {
        Hashtable datas = dto.GetRecd<Hashtable>(FamilyDto.family_data);
 
        if (datas == null)
        {
            DebugTool.LogError("===================================不存在数据：ParseFamilyList");
            return;
        }
        FamilyDto myDto = dto.ParseDto<FamilyDto>();
        List<YxWrapItemData> singles = new List<YxWrapItemData>();
        singles.Add(FamilyInfoData.Parse(datas));
        myDto.wrapDatas = singles;
    }

    /// <summary>
    /// Parses into the existing myInfoData object, or a new one when none exists yet, so other
    /// holders of that object see the update.
    /// </summary>
    public void ParseMyFamilyInfo(BaseDto dto)
    {
        DebugTool.LogError("===================================ParseMyFamilyInfo");
        
        Hashtable datas = dto.GetRecd<Hashtable>(FamilyDto.family_data);
        if (datas == null)
        {
            DebugTool.LogError("===================================不存在数据：ParseMyFamilyInfo");
            return;
        }

        if (myInfoData == null)
        {
            myInfoData = new FamilyInfoData();
        }
        // A parse error is logged and the object is kept as far as it was filled. The refresh
        // below is still queued.
        try
        {
            FamilyInfoData.Parse(datas, myInfoData, dto as FamilyDto);
        }
        catch (Exception e)
        {
            DebugTool.LogError("===============================" + e.Message + ", stack:" + e.StackTrace);
        }
        // The profile refresh is handed to DispatchToMainThread rather than called directly, and
        // it runs only if FamilyProfileUI.i exists when the delegate executes.
        PrisaLin.yxClient.DispatchToMainThread(delegate(object param)
        {
            if (FamilyProfileUI.i != null)
            {
                FamilyProfileUI.i.FreshFamilyInfo(myInfoData);                
            }    
        }, null);
    }

    /// <summary>
    /// 公告
    /// </summary>
    /// <param name="dto"></param>
    public void ParseFamilyNotice(BaseDto dto)
    {
        Hashtable datasFull = dto.GetRecd<Hashtable>(FamilyDto.family_data);
        if (datasFull == null)
        {
            DebugTool.LogError("===================================不存在数据ParseFamilyNotice：tab");
            return;
        }
        FamilyDto myDto = dto.ParseDto<FamilyDto>();
        Hashtable packData = CommonUtils.GetVal<Hashtable>(datasFull, FamilyDto.Tab_DataJson);
        if (packData == null)
        {
            DebugTool.LogError("===================================不存在数据ParseFamilyNotice：tabDataJson");
            return;
        }
        // Resets the cache entry as soon as the key is present. If notice_data then turns out not
        // to be a Hashtable, the entry stays reset and receives no new list.
        if(packData.ContainsKey("notice_data"))
        {
            SetToNull(((int)FamilyEventType.Notice).ToString());
        }
        Hashtable datas = CommonUtils.GetVal<Hashtable>(packData, "notice_data");
        if (datas == null)
        {
            DebugTool.LogError("===================================不存在数据ParseFamilyNotice：datas");
            return;
        }

        List<YxWrapItemData> wrapDatas = new List<YxWrapItemData>();
        if (datas != null)
        {
            IDictionaryEnumerator iter = datas.GetEnumerator();
            while (iter.MoveNext())
            {
                Hashtable data = iter.Value as Hashtable;

                if (data == null)
                {

                    continue;
                }
                
                // Entries that FamilyNoticeData.Parse returns as null are left out of the cached
                // list.
                FamilyNoticeData single = FamilyNoticeData.Parse(data);
                if (single == null)
                {
                    continue;
                }
                wrapDatas.Add(single);
            }
        }
        Sort(ref wrapDatas);
        AddToCache(((int)FamilyEventType.Notice).ToString(), wrapDatas);
    }

    /// <summary>
    /// 留言板
    /// </summary>
    /// <param name="dto"></param>
    public void ParseFamilyMsgBorad(BaseDto dto)
    {
        Hashtable datasFull = dto.GetRecd<Hashtable>(FamilyDto.family_data);
        if (datasFull == null)
        {
            DebugTool.LogError("===================================不存在数据ParseFamilyMsgBorad：tab");
            return;
        }
        FamilyDto myDto = dto.ParseDto<FamilyDto>();
        Hashtable packData = CommonUtils.GetVal<Hashtable>(datasFull, FamilyDto.Tab_DataJson);
        if (packData == null)
        {
            DebugTool.LogError("===================================不存在数据ParseFamilyMsgBorad：tabDataJson");
            return;
        }
        // A present msg_board_data key resets the MsgBorad entry before its value is checked.
        if (packData.ContainsKey("msg_board_data"))
        {
            SetToNull(((int)FamilyEventType.MsgBorad).ToString());
        }
        Hashtable datas = CommonUtils.GetVal<Hashtable>(packData, "msg_board_data");
        if (datas == null)
        {
            DebugTool.LogError("===================================不存在数据ParseFamilyMsgBorad：datas");
            return;
        }

        List<YxWrapItemData> wrapDatas = new List<YxWrapItemData>();
        if (datas != null)
        {
            IDictionaryEnumerator iter = datas.GetEnumerator();
            while (iter.MoveNext())
            {
                Hashtable data = iter.Value as Hashtable;

                if (data == null)
                {

                    continue;
                }

                FamilyMsgBoradData single = FamilyMsgBoradData.Parse(data);
                if (single == null)
                {
                    continue;
                }
                wrapDatas.Add(single);
            }
        }
        Sort(ref wrapDatas);
        AddToCache(((int)FamilyEventType.MsgBorad).ToString(), wrapDatas);
    }

    /// <summary>
    /// 动态
    /// </summary>
    /// <param name="dto"></param>
    public void ParseFamilyDynamic(BaseDto dto)
    {
        Hashtable datasFull = dto.GetRecd<Hashtable>(FamilyDto.family_data);
        if (datasFull == null)
        {
            DebugTool.LogError("===================================不存在数据ParseFamilyDynamic：tab");
            return;
        }
        FamilyDto myDto = dto.ParseDto<FamilyDto>();
        Hashtable packData = CommonUtils.GetVal<Hashtable>(datasFull, FamilyDto.Tab_DataJson);
        if (packData == null)
        {
            DebugTool.LogError("===================================不存在数据ParseFamilyDynamic：tabDataJson");
            return;
        }
        if (packData.ContainsKey("dynamic_data"))
        {
            SetToNull(((int)FamilyEventType.FamilyDynamic).ToString());
        }
        Hashtable datas = CommonUtils.GetVal<Hashtable>(packData, "dynamic_data");
        if (datas == null)
        {
            DebugTool.LogError("===================================不存在数据ParseFamilyDynamic：datas");
            return;
        }

        List<YxWrapItemData> wrapDatas = new List<YxWrapItemData>();
        if (datas != null)
        {
            IDictionaryEnumerator iter = datas.GetEnumerator();
            while (iter.MoveNext())
            {
                Hashtable data = iter.Value as Hashtable;

                if (data == null)
                {

                    continue;
                }

                FamilyDynamicData single = FamilyDynamicData.Parse(data);
                if (single == null)
                {
                    continue;
                }
                wrapDatas.Add(single);
            }
        }
        // Sorting by id before caching means GetCacheData and cache hits return the highest ids
        // first.
        Sort(ref wrapDatas);
        AddToCache(((int)FamilyEventType.FamilyDynamic).ToString(), wrapDatas);
    }

    /// <summary>
    /// 按时间顺序排序
    /// </summary>
    public void Sort(ref List<YxWrapItemData> datas)
    {
        if (datas == null || datas.Count <= 1)
        {
            DebugTool.LogError("===============================数据不足1个");
            return;
        }
        datas.Sort(delegate(YxWrapItemData myMem, YxWrapItemData otherMem)
        {
            return otherMem.id - myMem.id;
        });
    }

    /// <summary>
    /// Follows the same path as ParseFamilyNotice for mem_data, but the member list is cached
    /// unsorted, in Hashtable enumeration order. SortMem orders it when needed.
    /// </summary>
    public void ParseFamilyMem(BaseDto dto)
    {
        Hashtable datasFull = dto.GetRecd<Hashtable>(FamilyDto.family_data);
        if (datasFull == null)
        {
            DebugTool.LogError("===================================不存在数据ParseFamilyMem：tab");
            return;
        }
        FamilyDto myDto = dto.ParseDto<FamilyDto>();
        Hashtable packData = CommonUtils.GetVal<Hashtable>(datasFull, FamilyDto.Tab_DataJson);
        if (packData == null)
        {
            DebugTool.LogError("===================================不存在数据ParseFamilyMem：tabDataJson");
            return;
        }
        // A present mem_data key resets the Mem entry. Until the new list is stored, GetFamilyMem,
        // and with it MeetMyPower, sees the reset entry.
        if (packData.ContainsKey("mem_data"))
        {
            SetToNull(((int)FamilyEventType.Mem).ToString());
        }
        Hashtable datas = CommonUtils.GetVal<Hashtable>(packData, "mem_data");
        if (datas == null)
        {
            DebugTool.LogError("===================================不存在数据ParseFamilyMem：datas");
            return;
        }

        List<YxWrapItemData> wrapDatas = new List<YxWrapItemData>();
        if (datas != null)
        {
            IDictionaryEnumerator iter = datas.GetEnumerator();
            while (iter.MoveNext())
            {
                Hashtable data = iter.Value as Hashtable;

                if (data == null)
                {

                    continue;
                }

                FamilyMemData single = FamilyMemData.Parse(data);
                if (single == null)
                {
                    continue;
                }
                wrapDatas.Add(single);
            }
        }

        AddToCache(((int)FamilyEventType.Mem).ToString(), wrapDatas);
    }

    /// <summary>
    /// Follows the same path for request_data into FamilyRequestData items, cached unsorted under
    /// the Request event key.
    /// </summary>
    public void ParseFamilyRequest(BaseDto dto)
    {
        Hashtable datasFull = dto.GetRecd<Hashtable>(FamilyDto.family_data);
        if (datasFull == null)
        {
            DebugTool.LogError("===================================不存在数据ParseFamilyRequest：tab");
            return;
        }
        FamilyDto myDto = dto.ParseDto<FamilyDto>();
        Hashtable packData = CommonUtils.GetVal<Hashtable>(datasFull, FamilyDto.Tab_DataJson);
        if (packData == null)
        {
            DebugTool.LogError("===================================不存在数据ParseFamilyRequest：tabDataJson");
            return;
        }
        if (packData.ContainsKey("request_data"))
        {
            SetToNull(((int)FamilyEventType.Request).ToString());
        }
        Hashtable datas = CommonUtils.GetVal<Hashtable>(packData, "request_data");
        if (datas == null)
        {
            DebugTool.LogError("===================================不存在数据ParseFamilyRequest：datas");
            return;
        }

        List<YxWrapItemData> wrapDatas = new List<YxWrapItemData>();
        if (datas != null)
        {
            IDictionaryEnumerator iter = datas.GetEnumerator();
            while (iter.MoveNext())
            {
                Hashtable data = iter.Value as Hashtable;

                if (data == null)
                {
                    continue;
                }
                
                FamilyRequestData single = FamilyRequestData.Parse(data);
                if (single == null)
                {
                    continue;
                }
                wrapDatas.Add(single);
            }
        }
        AddToCache(((int)FamilyEventType.Request).ToString(), wrapDatas);
    }

    /// <summary>
    /// Returns null when the member list is not cached or the current user is not in it.
    /// MeetMyPower relies on that null to fall back to the user data.
    /// </summary>
    public FamilyMemData GetMyFamilyMem()
    {
        return GetFamilyMem(UserMgr.i.MyUserId);
    }
    /// <summary>
    /// Scans the cached Mem list linearly and returns the first item whose userId matches, or null.
    /// Every item is cast to FamilyMemData.
    /// </summary>
    public FamilyMemData GetFamilyMem(int userId)
    {
        if (!cacheDatas2Cmd.ContainsKey(((int)FamilyEventType.Mem).ToString()))
        {
            return null;
        }
        for (int i = 0; i < cacheDatas2Cmd[((int)FamilyEventType.Mem).ToString()].datas.Count; i++)
        {
            FamilyMemData tempIno = cacheDatas2Cmd[((int)FamilyEventType.Mem).ToString()].datas[i] as FamilyMemData;
            if (tempIno.userId == userId)
            {
                return tempIno;
            }
        }
        return null;
    }

    //删除请求列表数据
    public void DelFamilyRequest(BaseDto dto)
    {
        FamilyDto myDto = dto.ParseDto<FamilyDto>();
        CacheListData data=null;
        if (!cacheDatas2Cmd.ContainsKey(myDto.cmd))
        {
            return;
        }
        data = cacheDatas2Cmd[myDto.cmd];
        for (int i = 0; i < data.datas.Count; i++)
        {
            FamilyRequestData tempIno = data.datas[i] as FamilyRequestData;
            if (tempIno.userId == myDto.userId)
            {
                data.datas.Remove(tempIno);
                // Stopping right after the removal avoids reading past the index shift that Remove
                // causes.
                break;
            }
        }
    }

}
