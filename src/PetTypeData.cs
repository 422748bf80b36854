/*
 * Holds one pet type row as parsed by PetTypeCfgMgr, with derived values for the enum type, the id
 * string, the use flag and the prefab name.
 */
using UnityEngine;
using Com.Zalsafen.Common.Tool;


public class PetTypeData
{
    #region var
    public int m_nID;
    public string m_strName;
    public string m_strRealName;
    public string m_strDes;
    public int m_nPrice;
    public string m_strHeadTex;
    public int use;
    public string m_ItemId;
    public string furName;
    public float[] scale;
    #endregion

    public PetTypeData() { }

    public PetType m_petType
    {
        get
        {
            // This is a plain cast, so an id with no matching PetType member gives an unnamed enum
            // value.
            return (PetType)m_nID;
        }
    }

    public string m_strID
    {
        get
        {
            return m_nID.ToString();
        }
    }

    public bool IsUse
    {
        get
        {
            // Only the value 1 marks a type as usable; 0, missing or any other number does not.
            return use == 1;
        }
    }

    public string mPrefabName
    {
        get
        {
            // The prefab name joins id and name with '_', so id 5 with name x gives "5_x".
            return CommonUtils.BuildString(m_strID, "_", m_strName);
        }
    }

    public string Log()
    {
        return CommonUtils.BuildStringWithSpace(
            "[PetType]"
            , m_strID
            , m_strName
            , m_strRealName
            , m_nPrice
            , m_strDes
            , m_strHeadTex
            );
    }
}
