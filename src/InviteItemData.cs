using Com.Zalsafen.Game.Data;

/// <summary>
/// 邀请物料数据
/// </summary>
public class InviteItemData
{
    /// <summary>
    /// 领奖最大下标
    /// </summary>
    public const int MAX_AWARDS_INDEX = 4;
    /// <summary>
    /// 用户ID
    /// </summary>
    public string userId;
    /// <summary>
    /// 下标
    /// </summary>
    public int index;
    /// <summary>
    /// 用户数据
    /// </summary>
    public UserData userData;
    /// <summary>
    /// 领奖下标：5个里面领了几个
    /// </summary>
    public int getAwardIndex;
}
