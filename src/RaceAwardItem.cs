/// <summary>
/// 奔跑奖励者末端数据结构
/// </summary>
public class RaceAwardItem
{
    /// <summary>
    /// 奖励者ID
    /// </summary>
    public int id;

    /// <summary>
    /// 奖励金币数量
    /// </summary>
    public int gold;

    /// <summary>
    /// 奖励经验数量
    /// </summary>
    public int exp;
}
