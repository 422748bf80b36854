/// <summary>
/// AI比赛分布(用于AI比赛匹配)
/// </summary>
public class AIDistribution
{
    /// <summary>
    /// 分布ID
    /// </summary>
    public int id;

    /// <summary>
    /// 形态
    /// </summary>
    public string ai;
}
