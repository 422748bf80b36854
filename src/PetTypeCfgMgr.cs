/*
 * Loads pet type rows from an XML string once into two static indexes, by numeric id and by item
 * id, and records how many ids were loaded. HasId reports whether a type exists and is in use.
 * GetDataById and GetDataByItemId fall back to type 1 or item "60100101" when a lookup fails. GC
 * drops only the singleton reference, because the null it assigns to xml is ignored and the loaded
 * data stays.
 */
using Com.Zalsafen.Common.Factory;
using System;
using System.Collections.Generic;
using Com.Zalsafen.Common.Tool;
using System.Xml;


public class PetTypeCfgMgr
{
	#region var
	private static PetTypeCfgMgr _i;
	private static string XML_PATH = "xml/cfg_pettype";
	private static bool mIsLoad = false;

    private static Dictionary<int, PetTypeData> mDict = new Dictionary<int, PetTypeData>();
    /// <summary>
    /// Every row must have an itemid, since storing a null key in this dictionary throws
    /// ArgumentNullException.
    /// </summary>
    private static Dictionary<string, PetTypeData> mTypeItemIdDict = new Dictionary<string, PetTypeData>(); //按照itemid 索取狗

    public static int mTotalTypeCount
    {
        get;
        set;
    }
    #endregion

    #region 单例初始化
    public static PetTypeCfgMgr i
    {
        get
        {
            if (_i == null)
                _i = new PetTypeCfgMgr();
            return _i;
        }
    }

    public static void GC()
    {
        if (_i == null)
            return;

        xml = null;
        _i = null;

        DebugTool.Log("______销毁PetTypeCfgMgr完成");
    }


    public static string xml
    {
        set
        {
            if (mIsLoad || CommonUtils.IsEmpty(value))
                return;

            XmlNode xmlRoot = XMLFactory.ParseXML(value);

            foreach (XmlNode mXML in xmlRoot.ChildNodes)
            {
                PetTypeData dd = new PetTypeData();

                foreach (XmlAttribute xmlAttr in mXML.Attributes)
                {
                    string xmlValue = xmlAttr.Value;
                    switch (xmlAttr.Name)
                    {
                        // petid and price use int.Parse and throw on bad text, while use and scale
                        // go through the CommonUtils parsers.
                        case "petid": dd.m_nID = int.Parse(xmlValue); break;
                        case "name": dd.m_strName = xmlValue; break;
                        case "realname": dd.m_strRealName = xmlValue; break;
                        case "des": dd.m_strDes = xmlValue; break;
                        case "price": dd.m_nPrice = int.Parse(xmlValue); break;
                        case "head": dd.m_strHeadTex = xmlValue; break;
                        case "use": dd.use = CommonUtils.ParseInt(xmlValue); break;
                        case "itemid": dd.m_ItemId = xmlValue; break;
                        case "fur":
                            dd.furName = xmlValue;
                            break;
                        case "scale":
                            // scale is a comma list, so "1,1.2" gives a two-element array of 1 and
                            // 1.2.
                            string[] arrScale = xmlValue.Split(',');
                            dd.scale = new float[arrScale.Length];
                            for (int i = 0; i < arrScale.Length; ++i)
                            {
                                dd.scale[i] = CommonUtils.ParseFloat(arrScale[i]);
                            }
                            break;
                    }
                }

                mDict[dd.m_nID] = dd;
                // Duplicate ids or item ids overwrite earlier rows, so the last row wins in each
                // index.
                mTypeItemIdDict[dd.m_ItemId] = dd;
            }

            // This counts distinct ids, including types whose use flag is not 1.
            mTotalTypeCount = mDict.Count;

            DebugTool.Log("______加载PetTypeCfgMgr完成 ", mTotalTypeCount);

            mIsLoad = true;
        }
    }
    #endregion

    #region 数据获取

    public bool HasId(int id)
    {
        // Id 0 is never valid, and a known id also needs its use flag set to 1.
        if (id == 0)
            return false;

        return mDict.ContainsKey(id) && mDict[id].IsUse;
    }

    /// <summary>
    /// 狗 刚开始可用的钻石黛比
    /// </summary>
    public static int DftTypeId
    {
        get
        {
            return 1;
        }
    }

    /// <summary>
    /// 默认钻石狗的itemid
    /// </summary>
    public static string DftItemId
    {
        get
        {
            return "60100101";
        }
    }

    public PetTypeData GetDataById(int id)
    {
        // Unlike HasId, this does not check the use flag. Id 0 is sent to the default type.
        if (id == 0)
            return GetDataById(DftTypeId);
        if (mDict.ContainsKey(id))
        {
            return mDict[id];
        }
        DebugTool.LogWarning("没有该宠物的类型数据 " + id);
        // Throws KeyNotFoundException if the default type 1 was not loaded.
        return mDict[DftTypeId];
    }

    public PetTypeData GetDataByItemId(string strItemId)
    {
        if (CommonUtils.IsEmpty(strItemId))
        {
            // Empty or unknown item ids both return the default item, which must be present in the
            // config.
            return mTypeItemIdDict[DftItemId];
        }

        if (mTypeItemIdDict.ContainsKey(strItemId))
        {
            return mTypeItemIdDict[strItemId];
        }
        return mTypeItemIdDict[DftItemId];
    }

    #endregion
}
