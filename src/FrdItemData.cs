/*
 * Holds one friend-list entry's data and a level comparison for sorting.
 */
using Com.Zalsafen.Common.UI; using Com.Zalsafen.Game.Manager; using UnityEngine;

public class FrdItemData : YxWrapItemData
{
    public int mUserId;//自己的ID
    /// <summary>
    /// Per its comment, 1 means already visited and 0 means the user cannot be visited.
    /// </summary>
    public int visit;//已拜访1 0不可拜访
    public UserData mUserData;//自己的数据，对应数据表好友表的大部分值
    public int mDistance;//自己的距离
    public int mPosX;//自己的X位置
    public int mPosY;//Y
    public bool mIsOnline;//自己是否在线
    public int mFrdType;//自己状态,是否在线和好友
    /// <summary>
    /// Marks the sentinel entry appended at the end of the friend tab, which renders as the invite
    /// button.
    /// </summary>
    public bool bIsLast;

    /// <summary>
    /// Sorts by level, highest first: levels 5 and 3 give -1, so 5 comes first. Non-FrdItemData
    /// items and missing user data also return -1.
    /// </summary>
    public static int CompareByLv(YxWrapItemData wrapdata1, YxWrapItemData wrapdata2)
    {
        FrdItemData data1 = wrapdata1 as FrdItemData;
        FrdItemData data2 = wrapdata2 as FrdItemData;
        if (data1 == null || data2 == null)
        {
            return -1;
        }

        if (data1.mUserData == null || data2.mUserData == null)
        {
            return -1;
        }

        if (data1.mUserData.m_nLv > data2.mUserData.m_nLv)
        {
            return -1;
        }
        else if (data1.mUserData.m_nLv == data2.mUserData.m_nLv)
        {
            return 0;
        }
        else if (data1.mUserData.m_nLv < data2.mUserData.m_nLv)
        {
            return 1;
        }

        return -1;
    }
}
