/*
 * Plain data holder that pairs a park player's user data with their pet's data, for use by the
 * list row.
 */
using UnityEngine;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.UI;

/// <summary>
/// 公园中玩家的数据
/// </summary>
public class ParkPlayerItemData : YxWrapItemData
{
    public UserData userData;

    public PetData petData;
}
