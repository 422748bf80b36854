/*
 * Defines the wrap-list entry types for the shop screen: a category tab, a sub-tab, and one grid
 * cell that holds several ShopItems. Both tab types have a static Compare that orders by typeIndex
 * or subIndex, which can be passed to List.Sort, with null entries sorting first.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Tool;

public class ShopUITypeInfo : YxWrapItemData
{
    public int typeIndex;
    public int shopType;
    public string des;
    public string spriteName;
    /// <summary>
    /// Nulls sort before any entry and equal indices compare as 0. For example, indices 2 and 5
    /// give -1, and 5 and 2 give 1.
    /// </summary>
    public static int Compare(ShopUITypeInfo x, ShopUITypeInfo y)
    {
        if (x == null && y == null)
        {
            return 0;
        }
        if (x == null && y != null)
        {
            return -1;
        }
        if (x != null && y == null)
        {
            return 1;
        }

        if (x.typeIndex < y.typeIndex)
        {
            return -1;
        }
        else if (x.typeIndex == y.typeIndex)
        {
            return 0;
        }
        else
        {
            return 1;
        }
    }
}
public class ShopUISubInfo : YxWrapItemData
{
    public int subIndex;

    public string des;
    public string spriteName;
    public static int Compare(ShopUISubInfo x, ShopUISubInfo y)
    {
        if (x == null && y == null)
        {
            return 0;
        }
        if (x == null && y != null)
        {
            return -1;
        }
        if (x != null && y == null)
        {
            return 1;
        }

        if (x.subIndex < y.subIndex)
        {
            return -1;
        }
        else if (x.subIndex == y.subIndex)
        {
            return 0;
        }
        else
        {
            return 1;
        }
    }
}
public class ShopUIItemWrapData : YxWrapItemData
{
    /// <summary>
    /// 存储同一个格子的所有数据
    /// </summary>
    public List<ShopItem> mShopItems;
    /// <summary>
    /// Copies the given list into a new one, so later changes to ls do not affect this cell. A null
    /// ls makes AddRange throw.
    /// </summary>
    public ShopUIItemWrapData(List<ShopItem> ls)
    {
        mShopItems = new List<ShopItem>();
        mShopItems.AddRange(ls);
    }
}
