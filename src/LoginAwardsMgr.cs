/*
 * Loads the sign-in, monthly continuous-login, invite, super-invite and charge reward tables from
 * XML into dictionaries, and answers lookups by id, by day or by the current month. It also holds
 * the daily sign state and works out the re-sign cost from the user's re-sign count. GC empties
 * most tables and drops the singleton, so the next access to i builds a new instance.
 * MagicalChestMgr is a separate, publicly constructed holder for a per-instance open count.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.UI;
using UnityEngine;

/// <summary>
/// 签到奖励管理
/// </summary>
public class LoginAwardsMgr
{
    private static LoginAwardsMgr _i;

    /// <summary>
    /// 开服月份及其当月奖励
    /// </summary>
    private Dictionary<int, List<LoginAwardsItem>> loginContinueAwardsDict = new Dictionary<int, List<LoginAwardsItem>>();
    /// <summary>
    /// 设计表ID及连续登陆奖励
    /// </summary>
    private Dictionary<int, LoginAwardsItem> loginContinueAwardsIdDict = new Dictionary<int, LoginAwardsItem>();
    /// <summary>
    /// 所有签到奖励集合
    /// </summary>
    private Dictionary<int, LoginAwardsItem> loginAwardsDict = new Dictionary<int, LoginAwardsItem>();
    private Dictionary<int, InviteAwardsProp> inviteDict = new Dictionary<int, InviteAwardsProp>();
    private Dictionary<int, SuperInviteAwardsProp> superInviteDict = new Dictionary<int, SuperInviteAwardsProp>();
    private Dictionary<int, ChargeAwardsProp> chargeDict = new Dictionary<int, ChargeAwardsProp>();
    private List<ChargeAwardsProp> chargeList = new List<ChargeAwardsProp>();    

    /// <summary>
    /// 每日签到状态
    /// </summary>
    public LoginAwardsData data = new LoginAwardsData();

    public Dictionary<int, int> dailySignDict = new Dictionary<int, int>();

    /// <summary>
    /// 重签消耗
    /// </summary>
    public int[] resignCost = new int[] { 0, 5, 10, 20, 35, 55, 70 };

    private LoginAwardsMgr()
    {
    }

    /// <summary>
    /// For example, a count of 3 gives resignCost[2] = 10, a count of 9 falls through to
    /// resignCost[6] = 70, and zero or a negative count gives 0.
    /// </summary>
    public int GetResignCostBoneNum()
    {
        var time = UserMgr.i.MyUserData.loginAwardsResignTimes;
        if (time < 1)
        {
            return 0;
        }
        else if (1 <= time && time <= 7)
        {
            return resignCost[time - 1];
        }
        else
        {
            return resignCost[6];
        }
    }

    public static LoginAwardsMgr i
    {
        get
        {
            if (_i == null)
                _i = new LoginAwardsMgr();

            return _i;
        }
    }

    /// <summary>
    /// 清缓存
    /// </summary>
    public void GC()
    {
        loginAwardsDict.Clear();
        inviteDict.Clear();
        superInviteDict.Clear();
        chargeDict.Clear();
        chargeList.Clear();
        dailySignDict.Clear();
        // Clearing _i makes the next read of i create a fresh instance. Callers that still hold
        // the old one keep using it.
        _i = null;
    }

    /// <summary>
    /// 所有签到奖励
    /// </summary>
    public string xml
    {
        set
        {
            XmlNodeList itemList = XMLFactory.GetChildNodes(value);
            foreach (XmlNode itemNode in itemList)
            {
                var item = new LoginAwardsItem();
                foreach (XmlAttribute attribute in itemNode.Attributes)
                {
                    var attrValue = attribute.Value;
                    switch (attribute.Name)
                    {
                        case "id":
                            item.id = CommonUtils.ParseInt(attribute.Value);
                            break;
                        case "item_id":
                            item.item_id = attribute.Value;
                            break;
                        case "num":
                            item.num = CommonUtils.ParseUInt(attribute.Value);
                            break;
                        case "day":
                            item.day = CommonUtils.ParseInt(attribute.Value);
                            break;
                        case "month":
                            item.month = CommonUtils.ParseInt(attribute.Value);
                            break;
                    }
                }
                // Entries are keyed by id, so a repeated id replaces the earlier item.
                loginAwardsDict[item.id] = item;
            }
        }
    }
    /// <summary>
    /// 每个月的连续登陆签到奖励
    /// </summary>
    public string XmlContinueAwards
    {
        set
        {
            XmlNodeList itemList = XMLFactory.GetChildNodes(value);
            foreach (XmlNode itemNode in itemList)
            {
                var item = new LoginAwardsItem();
                foreach (XmlAttribute attribute in itemNode.Attributes)
                {
                    var attrValue = attribute.Value;
                    switch (attribute.Name)
                    {
                        case "id":
                            item.id = CommonUtils.ParseInt(attribute.Value);
                            break;
                        case "item_id":
                            // When several items are configured, only the first is kept. For
                            // example, "a,b" becomes "a".
                            if (attribute.Value.Contains(",")) //出现奖励配置了两件物品
                            {
                                string[] arrItems = attribute.Value.Split(',');
                                if (arrItems.Length > 0)
                                {
                                    item.item_id = arrItems[0];
                                }
                            }
                            else
                            {
                                item.item_id = attribute.Value;
                            }

                            break;
                        case "num":
                            item.num = CommonUtils.ParseUInt(attribute.Value);
                            break;
                        case "day":
                            item.day = CommonUtils.ParseInt(attribute.Value);
                            break;
                        case "month":
                            item.month = CommonUtils.ParseInt(attribute.Value);
                            break;
                    }
                }
                // The same item goes into the month list and into the id dictionary. A repeated id
                // is appended to the month list again, but it replaces the earlier entry in the id
                // dictionary.
                if (!loginContinueAwardsDict.ContainsKey(item.month))
                {
                    loginContinueAwardsDict[item.month] = new List<LoginAwardsItem>();
                }

                loginContinueAwardsDict[item.month].Add(item);
                loginContinueAwardsIdDict[item.id] = item;
            }
        }
    }

    /// <summary>
    /// 是否今日已签到
    /// </summary>
    public bool bIsTodaySigned
    {
        get
        {
            var list = data.isSignDaily;
            // The server date decides the day, and isSignDaily is indexed from zero. For example,
            // the 15th reads list[14].
            var day = BaseData.nowServerDateTime.Day;
            // An array shorter than today's day number counts as not signed, instead of going out
            // of range.
            if (list.Length >= day && list[day - 1])
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// 获取签到奖励元素
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public LoginAwardsItem GetLoginAwardsItem(int id)
    {
        if (loginAwardsDict.ContainsKey(id))
        {
            return loginAwardsDict[id];
        }
        return null;
    }

    /// <summary>
    /// 获取连续登陆签到奖励元素
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public LoginAwardsItem GetContinueAwardsItemById(int id)
    {
        if (loginContinueAwardsIdDict.ContainsKey(id))
        {
            return loginContinueAwardsIdDict[id];
        }
        return null;
    }

    /// <summary>
    /// 获取连续登陆签到奖励元素
    /// </summary>
    /// <param name="day"></param>
    /// <returns></returns>
    public LoginAwardsItem GetContinueLoginAwardsItem(int day)
    {
        // The month comes from the local device clock, unlike bIsTodaySigned, which uses the
        // server date.
        int monthIndex = System.DateTime.Now.Month;
        if (loginContinueAwardsDict.ContainsKey(monthIndex))
        {
            List<LoginAwardsItem> list = loginContinueAwardsDict[monthIndex];
            for (int i = 0; i < list.Count; i++)
            {
                if (list == null) continue;
                // This returns the first reward in the month's list whose day matches.
                if (day == list[i].day)
                {
                    return list[i];
                }
            }
        }
        else
        {
            // When the current month has no table, the highest configured month is used instead.
            // For example, with months 1 to 6 loaded and the month now 9, month 6 is searched.
            int month = 0;
            var enumer = loginContinueAwardsDict.Keys.GetEnumerator();
            while (enumer.MoveNext())
            {
                var ele = enumer.Current;
                if (ele > month)
                {
                    month = ele;
                }
            }
            // With an empty table the month stays 0, so this check fails and null is returned.
            if (loginContinueAwardsDict.ContainsKey(month))
            {
                List<LoginAwardsItem> list = loginContinueAwardsDict[month];
                for (int i = 0; i < list.Count; i++)
                {
                    if (list == null) continue;
                    if (day == list[i].day)
                    {
                        return list[i];
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// 邀请函奖励
    /// </summary>
    public string inviteXML
    {
        set
        {
            XmlNodeList itemList = XMLFactory.GetChildNodes(value);
            foreach (XmlNode itemNode in itemList)
            {
                var item = new InviteAwardsProp();
                foreach (XmlAttribute attribute in itemNode.Attributes)
                {
                    var attrValue = attribute.Value;
                    switch (attribute.Name)
                    {
                        case "id":
                            item.id = CommonUtils.ParseInt(attribute.Value);
                            break;
                        case "level":
                            // int.Parse throws on empty or non-numeric text, so a bad level or num
                            // stops the whole load.
                            item.level = int.Parse(attribute.Value);
                            break;
                        case "item_id":
                            item.item_id = attribute.Value;
                            break;
                        case "num":
                            item.num = int.Parse(attribute.Value);
                            break;
                    }
                }
                inviteDict[item.id] = item;
            }
        }
    }

    /// <summary>
    /// 邀请函奖励
    /// </summary>
    public string superInviteXML
    {
        set
        {
            XmlNodeList itemList = XMLFactory.GetChildNodes(value);
            foreach (XmlNode itemNode in itemList)
            {
                var item = new SuperInviteAwardsProp();
                foreach (XmlAttribute attribute in itemNode.Attributes)
                {
                    var attrValue = attribute.Value;
                    switch (attribute.Name)
                    {
                        case "id":
                            item.id = CommonUtils.ParseInt(attribute.Value);
                            break;
                        case "level":
                            item.level = CommonUtils.ParseInt(attribute.Value);
                            break;
                        case "minMatchNum":
                            item.minMatchNum = CommonUtils.ParseInt(attribute.Value);
                            break;
                        case "item_id":
                            item.item_id = attribute.Value;
                            break;
                        case "num":
                            item.num = CommonUtils.ParseInt(attribute.Value);
                            break;
                    }
                }
                // Super-invite entries are keyed by id in their own dictionary, separate from the
                // plain invite table.
                superInviteDict[item.id] = item;
            }
        }
    }

    /// <summary>
    /// 邀请函奖励
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public InviteAwardsProp GetInviteProp(int id)
    {
        if (inviteDict.ContainsKey(id))
        {
            return inviteDict[id];
        }
        return null;
    }

    public SuperInviteAwardsProp GetSuperInviteProp(int id)
    {
        if (superInviteDict.ContainsKey(id))
        {
            return superInviteDict[id];
        }
        return null;
    }

    /// <summary>
    /// 充值日期差奖励数据
    /// </summary>
    public string chargeXML
    {
        set
        {
            XmlNodeList itemList = XMLFactory.GetChildNodes(value);
            foreach (XmlNode itemNode in itemList)
            {
                var item = new ChargeAwardsProp();
                foreach (XmlAttribute attribute in itemNode.Attributes)
                {
                    var attrValue = attribute.Value;
                    switch (attribute.Name)
                    {
                        case "id":
                            item.id = CommonUtils.ParseInt(attribute.Value);
                            break;
                        case "item_id":
                            item.item_id = attribute.Value;
                            break;
                        case "num":
                            item.num = int.Parse(attribute.Value);
                            break;
                        case "credit":
                            item.nCredit = CommonUtils.ParseInt(attribute.Value);
                            break;
                        case "awards":
                            item.strAwards = attribute.Value;
                            break;
                        case "name":
                            item.name = attribute.Value;
                            break;
                    }
                }
                // Each entry goes into both collections. The dictionary keeps the last item for
                // each id, while the list keeps every node in file order, repeats included.
                chargeDict[item.id] = item;
                chargeList.Add(item);
            }
        }
    }

    public ChargeAwardsProp GetChargeProp(int id)
    {
        if (chargeDict.ContainsKey(id))
        {
            return chargeDict[id];
        }
        return null;
    }

    /// <summary>
    /// Returns the stored list itself, in load order, not a copy.
    /// </summary>
    public List<ChargeAwardsProp> GetChargePropList()
    {
        return chargeList;
    }

}

/// <summary>
/// 神秘宝箱
/// </summary>
public class MagicalChestMgr
{
    /// <summary>
    /// 累计打开次数
    /// </summary>
    private int playCount = 0;

    /// <summary>
    /// Unlike the managers above, this class has a public constructor, so each instance keeps its
    /// own count, starting at zero.
    /// </summary>
    public MagicalChestMgr()
    {
        
    }

    /// <summary>
    /// 累计打开次数
    /// </summary>
    /// <value></value>
    public int PlayCount
    {
        get
        {
            return playCount;
        }
    }

}
