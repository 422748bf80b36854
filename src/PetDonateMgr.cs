/*
 * Loads five blessing and donation configuration tables from XML strings into static dictionaries
 * keyed by id, and hands out entries by id through a lazily created singleton. Each table is
 * filled by assigning its XML string to a static setter, which replaces the previous contents, and
 * is read through the matching instance getter, which returns null for an unknown id. It also
 * builds hexadecimal blessing item ids from a type and a stage, forwards job selection to the UI,
 * and defines the plain data classes the tables hold.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Common.JSON;
using System;
using Com.Zalsafen.Common.Tool;

public class PetDonateMgr
{

    static private PetDonateMgr _i;
    /// <summary>
    /// Created on first access and reused afterwards. The tables are static, so their setters can
    /// be assigned before this instance exists.
    /// </summary>
    static public PetDonateMgr i
    {
        get
        {
            if (_i == null)
            {
                _i = new PetDonateMgr();
            }
            return _i;
        }
    }


    static Dictionary<int, BlessingStage> blessingStageDic = new Dictionary<int, BlessingStage>();
    static public string blessingStageXml   //祝福五行阶段xml
    {
        set
        {
            // A null string leaves the current table unchanged. Any other string clears the table
            // first.
            if (value == null)
            {
                return;
            }
            Debug.Log("加载 blessingStageXml");
            blessingStageDic.Clear();
            XmlNodeList ItemList = XMLFactory.GetChildNodes(value);
            foreach (XmlNode node in ItemList)
            {
                // Attributes that are not listed below are ignored, and a node without an id gets
                // id 0. A later node with the same id overwrites the earlier one. A non-numeric
                // value makes int.Parse throw, and the nodes already added stay in the cleared
                // table.
                BlessingStage stage = new BlessingStage();
                foreach (XmlAttribute attr in node.Attributes)
                {
                    switch (attr.Name)
                    {
                        case "id":
                            stage.id = int.Parse(attr.Value);
                            break;
                        case "name":
                            stage.stageName = attr.Value;
                            break;
                        case "added_percent":
                            // Stored as a fraction, so added_percent="15" becomes 0.15f.
                            stage.addedPer = int.Parse(attr.Value) * 1.0f / 100f;
                            break;

                    }
                }
                blessingStageDic[stage.id] = stage;
            }
        }
    }
    public BlessingStage GetBlessingStage(int id)
    {
        if (blessingStageDic.ContainsKey(id))
        {
            return blessingStageDic[id];
        }
        return null;
    }

    static Dictionary<int, BlessingType> blessingTypeDic = new Dictionary<int, BlessingType>();
    static public string blessingTypeXml   //祝福类型
    {
        set
        {
            if (value == null)
            {
                return;
            }
            Debug.Log("加载 blessingTypeXml");
            blessingTypeDic.Clear();
            XmlNodeList ItemList = XMLFactory.GetChildNodes(value);
            foreach (XmlNode node in ItemList)
            {
                BlessingType type = new BlessingType();
                foreach (XmlAttribute attr in node.Attributes)
                {
                    switch (attr.Name)
                    {
                        case "id":
                            type.id = int.Parse(attr.Value);
                            break;
                        case "color":
                            type.colorName = attr.Value;
                            break;
                        case "meaning":
                            type.meaning = attr.Value;
                            break;

                    }
                }
                blessingTypeDic[type.id] = type;
            }
        }
    }
    public BlessingType GetBlessingType(int id)
    {
        if (blessingTypeDic.ContainsKey(id))
        {
            return blessingTypeDic[id];
        }
        return null;
    }

    static Dictionary<int, DonateJob> donateJobDic = new Dictionary<int, DonateJob>();
    static public string jobXml //选择职业
    {
        set
        {
            if (value == null)
            {
                return;
            }
            Debug.Log("加载 jobXml");
            donateJobDic.Clear();
            XmlNodeList ItemList = XMLFactory.GetChildNodes(value);
            foreach (XmlNode node in ItemList)
            {
                DonateJob job = new DonateJob();
                foreach (XmlAttribute attr in node.Attributes)
                {
                    switch (attr.Name)
                    {
                        case "id":
                            job.id = int.Parse(attr.Value);
                            break;
                        case "donate_job":
                            // An empty value leaves jobs null, so readers must check for null. For
                            // example, "3,5,7" becomes jobs {3, 5, 7}.
                            if (!CommonUtils.IsEmpty(attr.Value))
                            {
                                string[] values = attr.Value.Split(',');
                                job.jobs = new int[values.Length];
                                for (int i = 0; i < values.Length; i++)
                                {
                                    job.jobs[i] = int.Parse(values[i]);
                                }
                            }
                            break;

                    }
                }
                donateJobDic[job.id] = job;
            }
        }
    }
    public DonateJob GetDonateJob(int id)
    {
        if (donateJobDic.ContainsKey(id))
        {
            return donateJobDic[id];
        }
        return null;
    }

    static Dictionary<int, DonateJobBlessing> donateJobBlessingDic = new Dictionary<int, DonateJobBlessing>();
    static public string jobBlessingXml //职业祝福
    {
        set
        {
            if (value == null)
            {
                return;
            }
            Debug.Log("加载 jobBlessingXml");
            donateJobBlessingDic.Clear();
            XmlNodeList ItemList = XMLFactory.GetChildNodes(value);
            foreach (XmlNode node in ItemList)
            {
                DonateJobBlessing jobBlessing = new DonateJobBlessing();
                foreach (XmlAttribute attr in node.Attributes)
                {
                    switch (attr.Name)
                    {
                        case "id":
                            jobBlessing.id = int.Parse(attr.Value);
                            break;
                        case "name":
                            jobBlessing.jobName = attr.Value;
                            break;
                        case "blessing":
                            // Each comma-separated entry is key_value, so "a_2,b_3" gives {a: 2,
                            // b: 3}. If a key repeats, the last value wins. An entry without an
                            // underscore throws on vs[1]. An empty value leaves blessingDic null.
                            if (!CommonUtils.IsEmpty(attr.Value))
                            {
                                jobBlessing.blessingDic = new Dictionary<string, int>(); 
                                string[] values = attr.Value.Split(',');
                                for (int i = 0; i < values.Length; i++)
                                {
                                    string[] vs = values[i].Split('_');
                                    jobBlessing.blessingDic[vs[0]] = int.Parse(vs[1]);
                                }
                            }
                            break;

                    }
                }
                donateJobBlessingDic[jobBlessing.id] = jobBlessing;
            }
        }
    }
    public DonateJobBlessing GetJobBlessing(int id)
    {
        if (donateJobBlessingDic.ContainsKey(id))
        {
            return donateJobBlessingDic[id];
        }
        return null;
    }

    static Dictionary<int, BlessingCompoundFee> blessingCompoundFee = new Dictionary<int, BlessingCompoundFee>();
    static public string blessingCompoundFeeXml //合成费用
    {
        set
        {
            if (value == null)
            {
                return;
            }
            Debug.Log("加载 blessingCompoundFeeXml");
            blessingCompoundFee.Clear();
            XmlNodeList ItemList = XMLFactory.GetChildNodes(value);
            foreach (XmlNode node in ItemList)
            {
                BlessingCompoundFee fee = new BlessingCompoundFee();
                foreach (XmlAttribute attr in node.Attributes)
                {
                    switch (attr.Name)
                    {
                        case "id":
                            fee.id = int.Parse(attr.Value);
                            break;
                        case "feeType":
                            fee.feeType = int.Parse(attr.Value);
                            break;
                        case "num":
                            fee.feeNum = int.Parse(attr.Value);
                            break;

                    }
                }
                blessingCompoundFee[fee.id] = fee;
            }
        }
    }
    public BlessingCompoundFee GetBlessingCompoundFee(int id)
    {
        if (blessingCompoundFee.ContainsKey(id))
        {
            return blessingCompoundFee[id];
        }
        return null;
    }

    /// <summary>
    /// Passes the chosen item straight to the PetDonateUI singleton and does no checks here.
    /// </summary>
    public void OnSelectJob(DonateJobItem item)
    {
        PetDonateUI.i.OnSelectJob(item);
    }

    /// <summary>
    /// Always returns a new item. Either field is null when its table has no matching id, so
    /// callers must check both.
    /// </summary>
    public BlessingItem GetBlessingItem(int type, int stage)
    {
        BlessingItem item = new BlessingItem();
        item.blessingStage = GetBlessingStage(stage);
        item.blessingType = GetBlessingType(type);
        return item;
    }


    /// <summary>
    /// 0x20000000 + 0x1200000 = 0x21200000, the stage is shifted into bit 12 and above, and the
    /// type sits in the low 12 bits. Stage 3 and type 5 give 0x21203005, returned as the lowercase
    /// hex string "21203005". A type of 4096 or more overlaps the stage bits.
    /// </summary>
    public static string GetBlessingItemId(int type, int stage)
    {
        return System.Convert.ToString(0x20000000 + 0x1200000 + (stage << 12) + type, 16);

    }

    /// <summary>
    /// Reads the type and stage back out of nId through ItemConstants and builds the id for the
    /// same type one stage higher. It does not check that this stage exists in the stage table.
    /// </summary>
    public static string GetUpperStageBlessingItemId(int nId)
    {
        return GetBlessingItemId(ItemConstants.GetBlessingTypeById(nId), ItemConstants.GetBlessingStageById(nId) + 1);
    }

    /// <summary>
    /// Only writes the sent and received JSON payloads to the error log and changes no state.
    /// </summary>
    public void ParsePetDonateMsg(JSONObject json)
    {
        Debug.LogError("ParsePetDonateMsg Send:" + json.SendDataJosn);
        Debug.LogError("ParsePetDonateMsg Recd:" + json.RecdDataJosn);
    }
}

/// <summary>
/// One row of the stage table, keyed by id.
/// </summary>
public class BlessingStage
{
    public int id;
    public string stageName;
    /// <summary>
    /// Fraction derived from the added_percent attribute.
    /// </summary>
    public float addedPer;
}

/// <summary>
/// One row of the blessing type table. Both strings are copied from the XML as given.
/// </summary>
public class BlessingType
{
    public int id;
    public string colorName;
    public string meaning;
}

/// <summary>
/// Pairs a stage with a type as looked up by GetBlessingItem. Either field may be null.
/// </summary>
public class BlessingItem
{
    public BlessingStage blessingStage;
    public BlessingType blessingType;
}

/// <summary>
/// Holds the job ids parsed from the donate_job attribute. jobs stays null when that attribute is
/// empty or missing.
/// </summary>
public class DonateJob
{
    public int id;
    public int[] jobs;
}

/// <summary>
/// Holds the key-to-number map parsed from the blessing attribute. blessingDic stays null when that
/// attribute is empty or missing.
/// </summary>
public class DonateJobBlessing
{
    public int id;
    public string jobName;
    public Dictionary<string, int> blessingDic;
}

/// <summary>
/// Read from the feeType and num attributes. Both default to 0 when an attribute is absent.
/// </summary>
public class BlessingCompoundFee
{
    public int id;
    public int feeType;
    public int feeNum;
}


/// <summary>
/// Groups a GameObject, a list of bag items, a DressCallBackDelegate callback and an untyped
/// parameter so they can be passed around as one object.
/// </summary>
public class PetDressEvent
{
    public GameObject go;
    public List<BagItem> itemList;
    public DressCallBackDelegate callBack;
    public object param;
}
