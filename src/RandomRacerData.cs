using Com.Zalsafen.Common.Data;

/// <summary>
/// 奔跑比赛乱入者的数据(AI或者玩家),用于设置进入比赛设置乱入者的信息
/// </summary>
public class RandomRacerData
{
    /// <summary>
    /// 用户数据
    /// </summary>
    public UserData userData;

    /// <summary>
    /// 宠物数据
    /// </summary>
    public PetData petData;

    /// <summary>
    /// Both members are created up front so callers can set fields on them directly.
    /// </summary>
    public RandomRacerData()
    {
        userData = new UserData();
        petData = new PetData();
    }
}
