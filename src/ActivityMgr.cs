/*
 * Holds activity configuration and the player's activity points, and turns them into data for the
 * activity screens. The static recharge and exchange tables are filled from XML through the static
 * xml setter. Point totals and claimed ids arrive from server JSON through ParseActivityData,
 * which overwrites only the fields present in the response. UpdateRechargePanel and
 * UpdateExchangePanel combine these two sources and push the result into ActivityUI, while
 * exchange responses also carry bag entries that become BagItem objects added to BagMgr. Parse the
 * XML and the server data before asking for the panels, or the lists are empty and the point
 * totals are still zero.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml;
using UnityEngine;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Manager;

public class ActivityMgr
{
    /// <summary>
    /// Lazily created instance; GC sets it back to null so the next access of i builds a fresh one.
    /// </summary>
    private static ActivityMgr _i;

    /// <summary>
    /// Activity points shown on the exchange panel, set from act_point in server data.
    /// </summary>
    private int actPoint;
    private int actPointToday;
    /// <summary>
    /// Paid points, compared with each recharge tier's requiredBone to decide whether the tier can
    /// be claimed.
    /// </summary>
    private int payPoint;

    /// <summary>
    /// Ids from the server's exchanged table, each prefixed with an underscore (keys 3 and 5 give
    /// "_3_5"); UpdateRechargePanel reads these ids to mark tiers as already received.
    /// </summary>
    private string exchangeId = string.Empty;

    /// <summary>
    /// Static, so the parsed XML tables outlive GC, which resets only the instance fields and the
    /// singleton.
    /// </summary>
    private static Dictionary<int, ActivityRechargeData> rechargeDataDic = new Dictionary<int, ActivityRechargeData>();
    private static Dictionary<int, ActivityExchangeData> exchangeDataDic = new Dictionary<int, ActivityExchangeData>();

    /// <summary>
    /// Creates the instance and runs Init on first access.
    /// </summary>
    public static ActivityMgr i
    {
        get
        {
            if (_i == null)
            {
                _i = new ActivityMgr();
                _i.Init();
            }
            return _i;
        }
    }

    public ActivityMgr()
    {
    }

    private void Init()
    {

    }

    /// <summary>
    /// Setter-only static property; assigning an XML string rebuilds both tables.
    /// </summary>
    public static string xml
    {
        set
        {
            // An empty string returns before the clears, so previously parsed tables stay in
            // place.
            if (CommonUtils.IsEmpty(value))
            {
                return;
            }
            rechargeDataDic.Clear();
            exchangeDataDic.Clear();
            XmlNodeList l = XMLFactory.GetChildNodes(value);
            foreach (XmlNode item in l)
            {
                // Each top-level node's id attribute selects which table its children fill: 1 for
                // recharge tiers, 2 for exchange entries. Nodes with other ids, or with no id, are
                // skipped.
                int type = 0;
                foreach (XmlAttribute attr in item.Attributes)
                {
                    switch (attr.Name)
                    {
                        case "id":
                            type = CommonUtils.ParseInt(attr.Value);
                            break;
                    }
                }
                if (type == 1)
                {
                    foreach (XmlNode subNode in item.ChildNodes)
                    {
                        ActivityRechargeData rechargeData = new ActivityRechargeData();
                        foreach (XmlAttribute attr in subNode.Attributes)
                        {
                            switch (attr.Name)
                            {
                                case "id":
                                    rechargeData.id = CommonUtils.ParseInt(attr.Value);
                                    break;
                                case "item":
                                    rechargeData.itemId = attr.Value;
                                    break;
                                case "requiredBone":
                                    rechargeData.requiredBone = CommonUtils.ParseInt(attr.Value);
                                    break;
                                case "num":
                                    rechargeData.awardNum = CommonUtils.ParseInt(attr.Value); ;
                                    break;
                            }
                        }
                        // Keyed by the child's id, so a repeated id replaces the earlier entry,
                        // and a child without an id attribute lands under 0.
                        rechargeDataDic[rechargeData.id] = rechargeData;
                    }
                }
                else if (type == 2)
                {
                    foreach (XmlNode subNode in item.ChildNodes)
                    {
                        ActivityExchangeData exchangeData = new ActivityExchangeData();
                        foreach (XmlAttribute attr in subNode.Attributes)
                        {
                            switch (attr.Name)
                            {
                                case "id":
                                    exchangeData.id = CommonUtils.ParseInt(attr.Value);
                                    break;
                                case "item":
                                    // The item attribute may list several items joined by
                                    // underscores; they are stored as an array.
                                    exchangeData.itemId = CommonUtils.Split(attr.Value, '_');
                                    break;
                                case "requiredBone":
                                    exchangeData.requiredBone = CommonUtils.ParseInt(attr.Value);
                                    break;
                            }
                        }
                        exchangeDataDic[exchangeData.id] = exchangeData;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds the recharge list with a state per tier: 2 if its id is among the received ids, 0 if
    /// requiredBone exceeds payPoint, otherwise 1. For example, with payPoint 80 a tier needing 100
    /// gets 0 and one needing 50 gets 1.
    /// </summary>
    public void UpdateRechargePanel()
    {
        List<YxWrapItemData> rechargeDataList = new List<YxWrapItemData>();
        List<int> receivedIdList = new List<int>();
        // exchangeId starts with an underscore, so the first split element is an empty string,
        // which is also passed to ParseInt.
        string[] receivedIds = exchangeId.Split('_');
        for (int i = 0; i < receivedIds.Length; i++)
        {
            receivedIdList.Add(CommonUtils.ParseInt(receivedIds[i]));
        }
        List<int> keys = new List<int>(rechargeDataDic.Keys);
        for (int i = 0; i < keys.Count; i++)
        {
            rechargeDataList.Add(rechargeDataDic[keys[i]]);
            if (receivedIdList.Contains(rechargeDataDic[keys[i]].id))
            {
                // The state is written onto the stored tier objects, which are the same objects
                // placed in the list handed to the UI.
                rechargeDataDic[keys[i]].receivedState = 2;
            }
            else
            {
                if (rechargeDataDic[keys[i]].requiredBone > payPoint)
                {
                    rechargeDataDic[keys[i]].receivedState = 0;
                }
                else
                {
                    rechargeDataDic[keys[i]].receivedState = 1;
                }
            }
        }
        ActivityUI.i.UpdateRechargePanel(rechargeDataList, payPoint);
    }

    public void UpdateExchangePanel()
    {
        List<ActivityExchangeData> exchangeDataList = new List<ActivityExchangeData>();
        List<int> keys = new List<int>(exchangeDataDic.Keys);
        for (int i = 0; i < keys.Count; i++)
        {
            exchangeDataList.Add(exchangeDataDic[keys[i]]);
        }
        ActivityUI.i.UpdateExchangePanel(exchangeDataList);
        // Refreshes the point display together with the exchange list.
        UpdateMyActPoint();
    }

    public void UpdateMyActPoint()
    {
        ActivityUI.i.UpdateMyActPoint(actPoint);
    }

    public int GetMyActPoint()
    {
        return actPoint;
    }

    /// <summary>
    /// Resets the three point fields and drops the singleton; exchangeId and the static tables are
    /// left as they are.
    /// </summary>
    public void GC()
    {
        actPoint = 0;
        actPointToday = 0;
        payPoint = 0;
        _i = null;
    }

    /// <summary>
    /// Entry point for server responses; reads activity_data and passes its activity_data_json
    /// table on to ParseActivityDataJson.
    /// </summary>
    public void ParseActivityData(JSONObject json)
    {
        if (json == null)
        {
            return;
        }
        Debug.LogError("Json Send:" + json.SendDataJosn);
        Debug.LogError("Json Recd:" + json.RecdDataJosn);
        if (json.RecdHasKey("activity_data"))
        {
            Hashtable table = json.GetRecd<Hashtable>("activity_data");
            ParseActivityData(table);
        }
    }

    public void ParseActivityData(Hashtable table)
    {
        if (table == null)
        {
            return;
        }
        if (table.ContainsKey("activity_data_json"))
        {
            ParseActivityDataJson(CommonUtils.GetVal<Hashtable>(table, "activity_data_json"));
        }
    }

    /// <summary>
    /// Each key is applied only when present, so a partial response keeps the previous values of
    /// the missing fields.
    /// </summary>
    private void ParseActivityDataJson(Hashtable data)
    {
        if (data.ContainsKey("act_point"))
        {
            actPoint = CommonUtils.GetVal<int>(data, "act_point");
        }
        if (data.ContainsKey("pay_point"))
        {
            payPoint = CommonUtils.GetVal<int>(data, "pay_point");
        }
        if (data.ContainsKey("act_point_today"))
        {
            actPointToday = CommonUtils.GetVal<int>(data, "act_point_today");
        }
        if (data.ContainsKey("exchanged"))
        {
            Hashtable table = CommonUtils.GetVal<Hashtable>(data, "exchanged");
            // exchangeId is rebuilt from scratch, adding one underscore-prefixed key per entry in
            // the table's enumeration order.
            exchangeId = string.Empty;
            foreach(var item in table.Keys)
            {
                exchangeId += "_" + item;
            }
        } 
    }

    public void ParseActivityRechargeData(JSONObject json)
    {
        ParseActivityData(json);
    }

    /// <summary>
    /// Applies the activity data, then adds every entry under bag_data to the bag; the values are
    /// iterated and their keys ignored.
    /// </summary>
    public void ParseActivityExchangeData(JSONObject json)
    {
        Debug.LogError("Json Send:" + json.SendDataJosn);
        Debug.LogError("Json Recd:" + json.RecdDataJosn);
        ParseActivityData(json);
        if (json.RecdHasKey("bag_data"))
        {
            Hashtable bagHt = json.GetRecd<Hashtable>("bag_data");
            foreach (Hashtable ht in bagHt.Values)
            {
                BagItem bagData = ParseBagItem(ht);
                BagMgr.i.AddItem(bagData);
            }
        }
    }

    /// <summary>
    /// Builds a bag item owned by the current user; the key joins item id and index, so item_id
    /// "A1" with idx 7 gives "A1_7".
    /// </summary>
    private BagItem ParseBagItem(Hashtable table)
    {
        BagItem data = new BagItem();
        data.sId = CommonUtils.GetVal<string>(table, "item_id");
        data.idx = CommonUtils.GetVal<ulong>(table, "idx");
        data.key = data.sId + "_" + data.idx;
        data.expireDay = CommonUtils.GetVal<DateTime>(table, "expire");
        data.bind = CommonUtils.GetVal<int>(table, "bind");
        data.num = CommonUtils.GetVal<int>(table, "num");
        data.uId = UserMgr.i.strMyUserId;
        return data;
    }
}

/// <summary>
/// One recharge tier; receivedState starts at 1 and is recomputed by UpdateRechargePanel.
/// </summary>
public class ActivityRechargeData : Com.Zalsafen.Common.UI.YxWrapItemData
{
    public int id;
    public string itemId;
    public int requiredBone;
    public int awardNum;
    public int receivedState = 1;
}

/// <summary>
/// One exchange entry; itemId holds the underscore-split item list from the XML.
/// </summary>
public class ActivityExchangeData
{
    public int id;
    public string[] itemId;
    public int requiredBone;
    public string awardItemId;
}
