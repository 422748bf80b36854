using Com.Zalsafen.Common.UI;

/// <summary>
/// 奔跑排位的数据
/// </summary>
public class RaceWrapItemData : YxWrapItemData
{
    /// <summary>
    /// 用户数据
    /// </summary>
    public UserData userData;

    /// <summary>
    /// 用户排名
    /// </summary>
    public int rank;
    
    /// <summary>
    /// 用户记录(时间)
    /// </summary>
    public float record;

    /// <summary>
    /// The constructor fills userData so list items can be written to without a null check.
    /// </summary>
    public RaceWrapItemData()
    {
        userData = new UserData();
    }
}
