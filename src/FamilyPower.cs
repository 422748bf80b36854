using UnityEngine;

/// <summary>
/// 族权限数据
/// </summary>
public class FamilyPower
{
    /// <summary>
    /// 权限ID
    /// </summary>
    public int id;

    /// <summary>
    /// 权限描述
    /// </summary>
    public string name;

    /// <summary>
    /// 职位限制
    /// </summary>
    public int limit_position;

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
    public int donate_money;

    /// <summary>
    /// 捐赠次数
    /// </summary>
    public int limit_num;

    /// <summary>
    /// Only a data holder; the limits are not checked here.
    /// </summary>
    public FamilyPower() { }

    public override string ToString()
    {
        return string.Format("id:{0}, name:{1}, limit_position:{2}, limit_level:{3}, limit_liveness:{4}, donate_money:{5},limit_num:{6}", id, name, limit_position, limit_level, limit_liveness, donate_money, limit_num);
    }

}
