/*
 * Holds one row of part configuration, telling which model letter each body-part group uses. Parts
 * share fields by group: eye, eyeball and eyelid use one, chest and bottom another, and arm, leg
 * and foot a third. GetModelTypeStrByPart turns a part into its letter string through
 * PetPartCfgMgr.
 */
using UnityEngine;
using Com.Zalsafen.Common.Tool;



public class PetPartData
{
    #region var
    public int m_nID;
    public string m_strName;
    public string eyeball;
    public PetModelType m_eye_ball_lid;
    public PetModelType m_ear;
    public PetModelType m_head;
    public PetModelType m_tongue;
    public PetModelType m_chest_bottom;
    public PetModelType m_arm_leg_foot;
    public PetModelType m_tail;
    public PetModelType m_fur;
    #endregion

    public PetPartData()	{	}

    /// <summary>
    /// With the parser's mapping, any nonzero fur attribute yields Z and makes this true.
    /// </summary>
    public bool mHasFur
    {
        get
        {
            // True when m_fur is not None.
            return m_fur != PetModelType.None;
        }
    }

    #region log
    /// <summary>
    /// Builds a space-separated summary for logs, with mHasFur in place of the fur letter.
    /// </summary>
    public string Log()
    {
        return CommonUtils.BuildStringWithSpace(
            "[PetPart]"
            , m_nID
            , m_strName
            , m_eye_ball_lid
            , m_ear
            , m_tongue
            , m_chest_bottom
            , m_arm_leg_foot
            , m_tail
            , mHasFur
            );
    }
    #endregion

    #region 各部位对应模型
    /// <summary>
    /// For example, arm with m_arm_leg_foot set to B gives "B". Fur set to Z gives "A", and None
    /// gives an empty string.
    /// </summary>
    public string GetModelTypeStrByPart(PetPartType part)
    {
        PetModelType modelType = GetModelTypeByPart(part);
        return PetPartCfgMgr.GetPetModelTypeStr(modelType);
    }

    public PetModelType GetModelTypeByPart(PetPartType part)
    {
        switch (part)
        {
            case PetPartType.eye:
            case PetPartType.eyeball:
            case PetPartType.eyelid: return m_eye_ball_lid;
            case PetPartType.ear: return m_ear;
            case PetPartType.tongue: return m_tongue;
            case PetPartType.head: return m_head;
            case PetPartType.chest:
            case PetPartType.bottom: return m_chest_bottom;
            case PetPartType.arm:
            case PetPartType.leg:
            case PetPartType.foot: return m_arm_leg_foot;
            case PetPartType.tail: return m_tail;
            case PetPartType.fur: return m_fur;
            // Parts not listed here give None, which the string form turns into an empty string.
            default: return PetModelType.None;
        }
    }
    #endregion
}
