/*
 * Wrap-list data for one achievement type: a display name and a type index.
 */
using Com.Zalsafen.Common.UI;
using UnityEngine;

public class AchievementUITypeInfo : YxWrapItemData
{
    public string strName = string.Empty;
    public int nTypeIndex;
}
