/*
 * Holds growth data per stage in a static table filled from XML, and maps a pet's level to a stage
 * to fetch that data. Setting xml to null empties the table. GC does the same and also drops the
 * singleton, which i recreates on the next access. A stage that was never loaded logs a message
 * and returns null.
 */
using UnityEngine;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Common.Tool;
using System;
using System.Collections.Generic;
using System.Xml;

public class PetGrowMgr
{
    static PetGrowMgr _i;

    private PetGrowMgr() { }

    /// <summary>
    /// One row per stage; a later row with the same stage replaces the earlier one.
    /// </summary>
    static Dictionary<int/*stage*/, PetGrowData> m_dictGrow = new Dictionary<int, PetGrowData>();

    public static PetGrowMgr i
    {
        get
        {
            if (_i == null)
            {
                _i = new PetGrowMgr();
            }
            return _i;
        }
    }

    public static void GC()
    {
        DebugTool.Log("__GC");
        // Clears the table through the setter's null branch.
        xml = null;
        _i = null;
    }

    public static string xml
    {
        set
        {
            if (value == null)
            {
                m_dictGrow.Clear();
                DebugTool.Log("______清空cfg_petgrow xml");
                return;
            }
            m_dictGrow.Clear();
            DebugTool.Log("______加载cfg_petgrow xml");

            PetGrowData itemData = null;

            XmlNodeList nodelist = XMLFactory.ParseXML(value).ChildNodes;
            foreach (XmlNode node in nodelist)
            {
                // Attributes missing from a row stay 0, so a row without "stage" is stored under
                // stage 0.
                itemData = new PetGrowData();
                foreach (XmlAttribute attr in node.Attributes)
                {
                    switch (attr.Name)
                    {
						case "stage":
							 itemData.m_nStage = CommonUtils.ParseInt(attr.Value);
							break;
						case "scale":
							 itemData.m_nScale = CommonUtils.ParseInt(attr.Value);
							 break;
						case "lv":
							 itemData.m_nLevel = CommonUtils.ParseInt(attr.Value);
							 break;
						case "eatM":
							 itemData.m_nEatMax = CommonUtils.ParseInt(attr.Value);
							 break;
						case "drinkM":
							 itemData.m_nDrinkMax = CommonUtils.ParseInt(attr.Value);
                             break;
						case "cleanM":
							 itemData.m_nCleanMax = CommonUtils.ParseInt(attr.Value);
							 break;
						case "emotionM":
							 itemData.m_nEmotionMax = CommonUtils.ParseInt(attr.Value);
							 break;
                    }
                }
                m_dictGrow[itemData.m_nStage] = itemData;
            }
        }
    }

    public bool HasStage(int stage)
    {
        return m_dictGrow.ContainsKey(stage);
    }

    public PetGrowData GetDataByLv(int lv)
    {
        int stage = GetGrowStage(lv);
        return GetDataByStage(stage);
    }

    /// <summary>
    /// Levels map to stages as follows: below 11 is 1, 11 to 15 is 2, 16 to 20 is 3, 21 to 24 is 4,
    /// and 25 or higher is 5. For example, level 18 gives stage 3.
    /// </summary>
    public int GetGrowStage(int lv)
    {
        if (lv < 11)
        {
            return 1;
        }
        if (lv < 16)
        {
            return 2;
        }
        if (lv < 21)
        {
            return 3;
        }
        if (lv < 25)
        {
            return 4;
        }
        return 5;
    }

    /// <summary>
    /// Returns null when the stage is missing, so callers of this method and GetDataByLv must
    /// handle null.
    /// </summary>
    public PetGrowData GetDataByStage(int stage) 
    {
        if (HasStage(stage))
        {
            return m_dictGrow[stage];
        }
        else
        {
            DebugTool.Log("没有阶段 ", stage, "对应的成长数据");
            return null;
        }
    }
}
