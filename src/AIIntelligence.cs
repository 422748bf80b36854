using Com.Zalsafen.Common.Data;

/// <summary>
/// AI智商数据
/// </summary>
public class AIIntelligence
{
    /// <summary>
    /// AI智能ID
    /// </summary>
    public int id;
    
    /// <summary>
    /// 主动规避几率
    /// </summary>
    public int avoidProbality;
    
    /// <summary>
    /// 主动加速几率
    /// </summary>
    public int addedProbality;
}
