/*
 * Loads per-pet part model settings from an XML string into a static dictionary keyed by pet id,
 * and serves lookups with a fallback to the default type id. The xml setter parses only once and
 * ignores empty input. GC clears only the singleton reference, because assigning null to xml
 * returns early and the dictionary and load flag are kept. All data is static, so the instance
 * from i serves only as an access point.
 */
using System;
using System.Collections.Generic;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Common.Tool;
using System.Xml;


public class PetPartCfgMgr
{
	#region var
	private static 	PetPartCfgMgr 							_i;

	private static 	string                              	XML_PATH = "xml/cfg_petpart";
    private static 	bool                                	mIsLoad = false;
							
    private static 	Dictionary<int, PetPartData>       		mDict = new Dictionary<int, PetPartData>();
    #endregion

    #region 单例初始化
    public static PetPartCfgMgr i
    {
        get
        {
            if (_i == null)
                _i = new PetPartCfgMgr();
            return _i;
        }
    }

    public static void GC()
    {
        if (_i == null)
            return;

        xml = null;
        _i = null;

        DebugTool.Log("______销毁PetPartCfgMgr完成");
    }
		

    public static string xml
    {
        set
        {
            // Only the first non-empty assignment is parsed; every later one is ignored.
            if (mIsLoad || CommonUtils.IsEmpty(value))
                return;

			XmlNode xmlRoot = XMLFactory.ParseXML(value);

			// Each child element of the root is one pet row, and its attributes are read by name.
			// Unknown attributes are ignored, and missing ones keep their defaults. A non-numeric
			// petid makes int.Parse throw.
			foreach (XmlNode mXML in xmlRoot.ChildNodes)
			{
				PetPartData pd = new PetPartData();
				
				foreach (XmlAttribute xmlAttr in mXML.Attributes){
					string xmlValue = xmlAttr.Value;
					switch (xmlAttr.Name)
					{
					case "petid": pd.m_nID = int.Parse(xmlValue); break;
					case "name": pd.m_strName =(xmlValue); break;
					case "eye_ball_lid": pd.m_eye_ball_lid =  GetPetModelType(xmlValue); break;
					case "ear": pd.m_ear =  GetPetModelType(xmlValue); break;
					case "head": pd.m_head =  GetPetModelType(xmlValue); break;
					case "tongue": pd.m_tongue =  GetPetModelType(xmlValue); break;
					case "chest_bottom": pd.m_chest_bottom =  GetPetModelType(xmlValue); break;
					case "arm_leg_foot": pd.m_arm_leg_foot =  GetPetModelType(xmlValue); break;
					case "tail": pd.m_tail =  GetPetModelType(xmlValue); break;
					// fur is numeric: 0 gives None and any other number gives Z; text that is not
					// a number throws.
					case "fur": pd.m_fur =  int.Parse(xmlValue) == 0 ?PetModelType.None:PetModelType.Z ; break;
                    case "eyeball": pd.eyeball = xmlValue; break;
					}
				}
				// A later row with the same petid replaces the earlier one, and a row without
				// petid is stored under 0.
				mDict[pd.m_nID] = pd;
			}

            DebugTool.Log("______加载PetPartCfgMgr完成 ", mDict.Count);
			mIsLoad = true;
		}
	}

    /// <summary>
    /// Only the exact uppercase letters A–F and Z are recognised; anything else, lowercase
    /// included, gives None.
    /// </summary>
    private static PetModelType GetPetModelType(string str)
    {
        switch (str)
        {
            case "A": return PetModelType.A;
            case "B": return PetModelType.B;
            case "C": return PetModelType.C;
            case "D": return PetModelType.D;
            case "E": return PetModelType.E;
            case "F": return PetModelType.F;
            case "Z": return PetModelType.Z;
            default :   return PetModelType.None;
        }
    }

    public static string GetPetModelTypeStr(PetModelType type)
    {
        switch (type)
        {
            // Z maps to the same "A" string as A; None and other values give an empty string.
            case PetModelType.Z: return PET_MODEL_DEF.A;
            case PetModelType.A: return PET_MODEL_DEF.A;
            case PetModelType.B: return PET_MODEL_DEF.B;
            case PetModelType.C: return PET_MODEL_DEF.C;
            case PetModelType.D: return PET_MODEL_DEF.D;
            case PetModelType.E: return PET_MODEL_DEF.E;
            case PetModelType.F: return PET_MODEL_DEF.F;
            default:                                                return string.Empty;
        }
    }

    #endregion

    #region 数据获取

    public bool HasId(int id)
    {
        return mDict.ContainsKey(id);
    }

    public PetPartData GetDataById(int id)
    {
        if (mDict.ContainsKey(id))
            return mDict[id];
        DebugTool.LogWarning("没有该宠物各部位的配置数据 ", id);

        // Unknown ids fall back to type id 1. If that row is also absent, the indexer throws
        // KeyNotFoundException.
        id = PetTypeCfgMgr.DftTypeId;
        return mDict[id];
    }
    #endregion
}
