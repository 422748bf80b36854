using UnityEngine;

/// <summary>
/// 公会等级，最初始等级为1
/// </summary>
public class FamilyLevel
{
    /// <summary>
    /// 公会ID
    /// </summary>
    public int id;

    /// <summary>
    /// 等级
    /// </summary>
    public string name;

    /// <summary>
    /// 允许最大成员总数
    /// </summary>
    public int total_num;

    /// <summary>
    /// 族长数量
    /// </summary>
    public int leader;

    /// <summary>
    /// 副族长数量
    /// </summary>
    public int sub_leader;

    /// <summary>
    /// 核心1数量
    /// </summary>
    public int mem_one;

    /// <summary>
    /// 核心2数量
    /// </summary>
    public int mem_two;

    /// <summary>
    /// 核心3数量
    /// </summary>
    public int mem_three;

    /// <summary>
    /// 普通成员数量
    /// </summary>
    public int mem_normal;

    /// <summary>
    /// 公会升级所需金额
    /// </summary>
    public int money;

    /// <summary>
    /// 公会升级所需活跃度
    /// </summary>
    public int liveness;

    /// <summary>
    /// 是否已满级
    /// </summary>
    private bool _isTop;

    public FamilyLevel() { }

    /// <summary>
    /// 是否已满级
    /// </summary>
    public int Top
    {
        set
        {
            // A later assignment overwrites the previous state.
            _isTop = value == 2;
        }
    }

    /// <summary>
    /// 是否已满级
    /// </summary>
    public bool IsTop
    {
        get
        {
            return _isTop;
        }
    }

    public override string ToString()
    {
        // Prints IsTop and not the raw value given to Top.
        return string.Format("id:{0}, name:{1}, total_num:{2}, leader:{3}, sub_leader:{4},mem_one:{5},mem_two:{6}, mem_three:{7},mem_normal:{8},money:{9}, liveness:{10},_isTop:{11}", id, name, total_num, leader, sub_leader, mem_one, mem_two,
            mem_three, mem_normal, 
            money, liveness,
            IsTop);
    }
}
