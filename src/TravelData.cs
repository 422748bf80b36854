/*
 * Data holders for a travel feature: board spaces with position, rotation and an optional event,
 * shop offers and event entries filled from server hashtables, and country records. Only the shop
 * and event constructors parse input, and each reads fixed keys through CommonUtils.GetVal.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Common.Tool;
public class TravelSpaceItem
{
    public Vector3 vPos;
    public int nId;
    public int nType;
    public Vector3 fRotateAngle;
    public Vector3 fBeforeRotateAngle;
}

public class TravelSpaceData
{
    public TravelSpaceItem item;
    public TravelEventItemData eventData;
    public int nIdx;
    public string itemId;
    /// <summary>
    /// Returns 0 for a space with no event, and otherwise the event's type.
    /// </summary>
    public int nEventType
    {
        get
        {
            if (eventData == null)
            {
                return 0;
            }
            return eventData.type;
        }
    }
}
public class TravelShopItem : YxWrapItemData
{
    public int itemIdx;
    public string strItemId;
    public int nPrice;
    public float fDiscount;
    public int currencyType;
}
public class TravelShopData
{
    public int shopIdx;
    public List<TravelShopItem> itemLt = new List<TravelShopItem>();
    public TravelShopData()
    {
    }
    /// <summary>
    /// Each key is a slot index, parsed into itemIdx; an entry whose value yields no table is
    /// skipped. Offers follow the Hashtable's enumeration order, which is not sorted by index.
    /// </summary>
    public TravelShopData(Hashtable table)
    {
        foreach (string curShopIdx in table.Keys)
        {
            Hashtable shopIdx = CommonUtils.GetVal<Hashtable>(table, curShopIdx);
            if (shopIdx == null)
            {
                continue;
            }
            TravelShopItem item = new TravelShopItem();
            item.currencyType = CommonUtils.GetVal<int>(shopIdx, "currency_type");
            item.fDiscount = CommonUtils.GetVal<float>(shopIdx, "discount");
            item.itemIdx = CommonUtils.ParseInt(curShopIdx);
            item.strItemId = CommonUtils.GetVal<string>(shopIdx, "item_id");
            item.nPrice = CommonUtils.GetVal<int>(shopIdx, "price");
            itemLt.Add(item);
        }


    }
}
public class TravelEventItemData
{
    public int nCheckIndex;// 大宝箱，小宝箱，大奖个数
    public int type;
    public int sub_type;
    public int nCount;
    public string item_id;
    public int eventId;
    public double m_msgTime;
    public TravelEventItemData()
    {
    }
    /// <summary>
    /// A null table leaves every field at its default; m_msgTime is never set by this constructor.
    /// </summary>
    public TravelEventItemData(Hashtable table)
    {
        if (table == null)
        {
            return;
        }
        type = CommonUtils.GetVal<int>(table, "type");
        sub_type = CommonUtils.GetVal<int>(table, "sub_type");
        nCheckIndex = CommonUtils.GetVal<int>(table, "check_index");
        nCount = CommonUtils.GetVal<int>(table, "num");
        item_id = CommonUtils.GetVal<string>(table, "item_id");
        eventId = CommonUtils.GetVal<int>(table, "event_id");
    }
}
public class TravelCountryData : YxWrapItemData
{
    public int nMapId;
    public int nSortId;
    public int nUnlockType;
    public int nNeedTicketNum;
    public int nNeedBoneNum;
    public int nEndPosIndex;
    public string strSpecial;
    public string strUnLockCondition;
    public string strName;
    public string strSpriteName;
    public string strTicketId;
    public Vector3 petPhotoPos;
    public List<TravelCombineItemData> combineItemDataLt = new List<TravelCombineItemData>();
}
