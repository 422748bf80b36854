using System.Collections.Generic;
using UnityEngine;

/// <summary>
///族职位数据
/// </summary>
public class FamilyPosition
{
    /// <summary>
    /// 位置ID
    /// </summary>
    public int id;

    /// <summary>
    /// 位置描述
    /// </summary>
    public string name;

    /// <summary>
    /// 初始名称
    /// </summary>
    public string initName;

    /// <summary>
    /// 等级限制
    /// </summary>
    public int limit_level;

    /// <summary>
    /// 活跃度限制
    /// </summary>
    public int limit_liveness;

    /// <summary>
    /// 次数
    /// </summary>
    public int limit_donate_money;

    /// <summary>
    /// 人数
    /// </summary>
    public int limit_num;

    /// <summary>
    /// 权限集合
    /// </summary>
    private Dictionary<int, FamilyPower> powers2Id = new Dictionary<int, FamilyPower>();

    public FamilyPosition()
    {

    }

    /// <summary>
    /// 添加权限
    /// </summary>
    /// <param name="power"></param>
    public void AddPower(FamilyPower power)
    {
        if (power == null)
        {
            // A null power is ignored, not stored.
            return;
        }
        // Keyed by power id, so adding a duplicate id replaces the earlier power.
        powers2Id[power.id] = power;
    }


    /// <summary>
    /// Matches only by id, with the enum value cast to int, so enum values must equal power ids.
    /// </summary>
    public bool ContainsPower(FamilyPowerEnum power)
    {
        return powers2Id.ContainsKey((int)power);
    }

    public override string ToString()
    {
        // Leaves out initName and the powers.
        return string.Format("id:{0}, name:{1}, limit_level:{2}, limit_liveness:{3}, donate_money:{4},limit_num:{5}", id, name, limit_level, limit_liveness, limit_donate_money, limit_num);
    }
}
