/*
 * Holds one achievement row for the wrapped list: its id, config item, progress data and reward
 * item, plus an ordering check and a debug string.
 */
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Data;

public class AchieveUIItemWrapData : YxWrapItemData
{
    public int nID;
    public AchievementItem item;
    public AchievementData data;
    public StdItem rewardStdItem;

    /// <summary>
    /// Returns 1 when dest or its data is null, -1 when dest is claimed (nStatus 1) or has reached
    /// its target, 1 when only this row has, and 0 otherwise.
    /// </summary>
    public int CompareTo(AchieveUIItemWrapData dest)
    {
        if (dest == null)
            return 1;
        if (dest.data == null) 
            return 1;

        if (dest.data.nStatus == 1)
            return -1;
        if (dest.data.nProgress >= dest.item.nTargetNum)
            return -1;

        if (data.nProgress >= item.nTargetNum)
            return 1;   

        return 0;
    }

    public override string ToString()
    {
        return item.strName + "nstatus" + data.nStatus + "nprogress" + data.nProgress + "targetNum" + item.nTargetNum;
    }
}
