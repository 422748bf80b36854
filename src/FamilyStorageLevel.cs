using UnityEngine;

/// <summary>
/// 公会仓库等级数据
/// </summary>
public class FamilyStorageLevel
{
    public int id;
    public string name;
    /// <summary>
    /// 升级所需金额
    /// </summary>
    public int money;

    /// <summary>
    /// 公会等级限制
    /// </summary>
    public int familyLv;

    /// <summary>
    /// 可放的格子数
    /// </summary>
    public int cellNum;

    /// <summary>
    /// 是否已经满级
    /// </summary>
    public bool isTop;

    public FamilyStorageLevel() { }

    public override string ToString()
    {
        // Leaves out isTop.
        return string.Format("id:{0}, name:{1}, money:{2}, familyLv:{3}, cellNum:{4}", id, name, money, familyLv, cellNum);
    }
}
