/*
 * Keeps the player's own bag and a small cache of other users' bags in memory, indexed several
 * ways, and turns bag actions into scene, dress, server and achievement calls. Server hashtables
 * come in through ParseDataAndAddItem or AddItem(Hashtable) and are parsed by ParseBagItem.
 * AddItem then files them. For the own user it puts one shared BagItem instance into myItemPool,
 * the Type, Type/Sub and bag type/sub lists and the key dictionary; other users' items go to a
 * per-user cache of at most ten entries. Worn, unexpired dress items are also tracked per user and
 * pet in userPetCloths, which SwitchItem, DressCallBack and DeleteItem keep in step. Dress changes
 * and sales pile up locally and reach the server only when SubmitChangeCloth or CommitSale is
 * called; the shared instance is reached through i and dropped by GC().
 */
using System;
using System.Text;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.UI;


namespace Com.Zalsafen.Game.Manager
{
    public class BagMgr
    {
        /// <summary>
        /// Category codes 0 to 5 in the order FEED, DRESS, PAINT, YARD, HOUSE, BONE; the methods
        /// below compare against the ItemTypes enum and integer literals rather than these
        /// constants.
        /// </summary>
        public const int FEED           = 0;
        public const int DRESS          = 1;
        public const int PAINT          = 2;
        public const int YARD           = 3;
        public const int HOUSE          = 4;
        public const int BONE           = 5;

        /// <summary>
        /// GIFT has the same value as HOUSE, so the two cannot be told apart once compared as plain
        /// ints.
        /// </summary>
        public const int GIFT           = 4;
        public const int PROP           = 6;
        public const double PERIOD_OF_VALIDITY = 36000d;
        /// <summary>
        /// Upper bound on how many other users' bags AddItem keeps in userBagItemDataPool before it
        /// evicts the entry that was created first.
        /// </summary>
        public const int MAX_CACHED_USER_BAG_DATA = 10;

        /// <summary>
        /// 背包增加 霸屏卡 等卡牌监听代理
        /// </summary>
        public static VoidIntDelegate BagGridNumberChanged;

        /// <summary>
        /// Raised at the end of DeleteItem for own-user items, after every own index has dropped
        /// the item, so listeners can redraw the bag from consistent data.
        /// </summary>
        public event VoidVoidDelegate FreshItem;
        public delegate void VoidListBagItemDelegate(List<BagItem> data);

        #region dress

        /// <summary>
        /// Raised by SubmitChangeCloth with the item ids put on and taken off, and only after a
        /// non-empty change string has been handed to BagLogic.
        /// </summary>
        public static event VoidDessClothDelegate dessDelegate;

        #endregion
        public delegate void SelectBathItemDelegate(BagItem item);
        /// <summary>
        /// Raised by UseConsumablesBagItem for BATH and BATHUP items instead of using them
        /// directly; with no subscriber, using such an item does nothing at all.
        /// </summary>
        public event SelectBathItemDelegate SelectBathItemEvt;

        /// <summary>
        /// Running total of slots above the default of 15, summed over the grids of one
        /// ParseBagGrid call; it is reset to zero right after being reported, so each call reports
        /// only its own table.
        /// </summary>
        int buyALLCnt = 0;
        /// <summary>
        /// Merges server bag capacities into bagGridDict, keyed by type and then sub, and reports
        /// the sum of slots above the default of 15 as the E_BAG_SLOTS achievement value. Each key
        /// must look like "type_sub", because a key without an underscore makes splitArr[1] throw.
        /// Example: {"1_0": 20, "2_3": 15} stores both grids and reports 5 + 0 = 5. Grids already
        /// stored but absent from this table are kept and are not counted. A null table returns
        /// before anything is reported.
        /// </summary>
        public void ParseBagGrid(Hashtable bagGridTable)
        {
            if(bagGridTable == null)
            {
                return;
            }
            IDictionaryEnumerator enumerator = bagGridTable.GetEnumerator();
            while (enumerator.MoveNext())
            {
                string key = (string)enumerator.Key;
                string [] splitArr = key.Split('_');
                int type = CommonUtils.ParseInt(splitArr[0]);
                int sub = CommonUtils.ParseInt(splitArr[1]);
                int value = CommonUtils.GetVal<int>(bagGridTable, key);
                if(!bagGridDict.ContainsKey(type))
                {
                    bagGridDict[type] = new Dictionary<int, int>();
                }
                bagGridDict[type][sub] = value;

                // Subtracting 15 matches GetBagGrid's default, so a grid at its default size adds
                // 0 and a grid smaller than 15 would lower the total.
                buyALLCnt += bagGridDict[type][sub] - 15;
            }

            // The final argument false is passed along with the summed value; TaskMgr and
            // AchievementMgr calls in this class pass true for single increments and false for
            // totals.
            AchievementMgr.i.UpdateAchievementProgress(ETaskActionType.E_BAG_SLOTS, buyALLCnt, false);
            buyALLCnt = 0;
        }

        /// <summary>
        /// Returns the slot count of one bag and falls back to 15 when the server never sent that
        /// type/sub, so IsHasSpace can still decide before ParseBagGrid has run.
        /// </summary>
        public int GetBagGrid(int type, int sub)
        {
            if(!bagGridDict.ContainsKey(type) || !bagGridDict[type].ContainsKey(sub))
            {
                return 15; // if not parse from server use default value;
            }
            return bagGridDict[type][sub];
        }

        static BagMgr _instance = null;
        /// <summary>
        /// Lazily creates the single shared instance on first access; after GC() the next access
        /// builds a fresh one with empty pools and indexes.
        /// </summary>
        public static BagMgr i
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new BagMgr();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Drops the shared instance so that pools, indexes, pending dress lists, sale records and
        /// bag grids are all discarded at once; this object is not cleared, so code still holding a
        /// reference to it keeps seeing the old data.
        /// </summary>
        public void GC()
        {
            BagMgr._instance = null; 
        }


        /// <summary>
        /// 增加限时装扮6星套装 背包限制代理集合
        /// </summary>
        System.Collections.Generic.Dictionary<int, int> limitClothesPartType = new System.Collections.Generic.Dictionary<int, int>();

        /// <summary>
        /// 背包容量数据 从服务器获取 type,sub
        /// </summary>
        private Dictionary<int, Dictionary<int, int>> bagGridDict = new Dictionary<int, Dictionary<int, int>>();
        /// <summary>
        /// Bags of other users keyed by user id, at most MAX_CACHED_USER_BAG_DATA entries; own
        /// items never go here, though DeleteItem checks it first for any item.
        /// </summary>
        private Dictionary<string, BagItemsTime> userBagItemDataPool;
        /// <summary>
        /// The own user's items; every other own-user index refers to the same instances, and the
        /// item-id searches scan this list in order.
        /// </summary>
        private List<BagItem> myItemPool;
        /// <summary>
        /// Own items grouped by the item's own Type and then Sub; GetItemsByTypeSub hands these
        /// lists out directly.
        /// </summary>
        Dictionary<int, Dictionary<int, List<BagItem>>> myItemsTypeSubDictList;
        /// <summary>
        /// Own items grouped by each bag type/sub the item's definition lists, so one item can sit
        /// in several bags; IsHasSpace compares these list lengths with GetBagGrid.
        /// </summary>
        Dictionary<int, Dictionary<int, List<BagItem>>> myItemsBagTypeSubDictList;
        /// <summary>
        /// Own items grouped by Type only, used by GetItemsByType, the paint lookup and
        /// IsHasItemByItemType.
        /// </summary>
        Dictionary<int, List<BagItem>> myItemsTypeList;
        /// <summary>
        /// Own items by key, the text sId_idx that ParseBagItem builds, giving constant-time lookup
        /// for GetItemByKey.
        /// </summary>
        Dictionary<string, BagItem> myItemKeyDict;
        /// <summary>
        /// Items sold locally during this session, keyed by item key; they stay here until
        /// CommitSale sends them and clears the dictionary.
        /// </summary>
        private Dictionary<string, BagItem> saleData = new Dictionary<string, BagItem>();
        /// <summary>
        /// Worn, unexpired dress items per user id and then per pet id, read when building pet
        /// outfit lists and strings.
        /// </summary>
        System.Collections.Generic.Dictionary<string, Dictionary<int, PetClothDatas>> userPetCloths = new System.Collections.Generic.Dictionary<string, Dictionary<int, PetClothDatas>>();

        /// <summary>
        /// Dress changes not yet sent to the server; DressCallBack removes an item from one list
        /// before adding it to the other, so an item is never pending in both.
        /// </summary>
        List<BagItem> putOnClothLs = new List<BagItem>();
        List<BagItem> takeOffClothLs = new List<BagItem>();

        /// <summary>
        /// One cached bag of another user with the same item indexes as the own bag. time is set
        /// once when the entry is created and never refreshed, so eviction removes the entry
        /// created first, not the one used least recently.
        /// </summary>
        internal class BagItemsTime
        {
            public DateTime time;
            public List<BagItem> items;
            public Dictionary<int, List<BagItem>> itemsTypeList;
            public Dictionary<string, BagItem> itemsDict;
            public BagItemsTime()
            {
                time = DateTime.Now;
                items = new List<BagItem>();
                itemsTypeList = new Dictionary<int, List<BagItem>>();
                itemsDict = new Dictionary<string, BagItem>();
            }
        }
        /// <summary>
        /// Private so only the i property creates instances; the rebuild call runs on an empty pool
        /// here, so in effect it only makes sure the index dictionaries exist.
        /// </summary>
        private BagMgr()
        {
            userBagItemDataPool = new Dictionary<string, BagItemsTime>();
            myItemPool = new List<BagItem>();
            myItemsTypeSubDictList = new Dictionary<int, Dictionary<int, List<BagItem>>>();
            myItemsBagTypeSubDictList = new Dictionary<int, Dictionary<int, List<BagItem>>>();
            myItemsTypeList = new Dictionary<int, List<BagItem>>();
            myItemKeyDict = new Dictionary<string, BagItem>();
            saleData = new Dictionary<string, BagItem>();
            UpdateAllMyVectorsDataFromItemsPool();
        }

        /// <summary>
        /// Rebuilds the own-user indexes from myItemPool. Each item is put into its Type/Sub list,
        /// into every bag type/sub list its definition names, into its Type list and into the key
        /// dictionary, and worn dress items are recorded in userPetCloths. Every item's std must be
        /// set, since std.bagTypeSub is read for each one. Expired worn dress items still create an
        /// empty PetClothDatas for their pet but are not added to it.
        /// </summary>
        void UpdateAllMyVectorsDataFromItemsPool()
        {
            
            if(myItemsTypeSubDictList != null)
            {
                myItemsTypeSubDictList.Clear();
            }else
            {
                myItemsTypeSubDictList = new Dictionary<int, Dictionary<int, List<BagItem>>>();
            }
            if(myItemsTypeList != null)
            { 
                myItemsTypeList.Clear();
            }else
            {
                myItemsTypeList = new Dictionary<int, List<BagItem>>();
            }
            if (myItemKeyDict != null)
            {
                myItemsTypeSubDictList.Clear();
            }
            else
            {
                myItemKeyDict = new Dictionary<string, BagItem>();
            }
            for (int i = 0; i < myItemPool.Count; i++)
            {
                BagItem item = myItemPool[i];
                if(!myItemsTypeSubDictList.ContainsKey(item.Type))
                {
                    myItemsTypeSubDictList[item.Type] = new Dictionary<int, List<BagItem>>();
                }
                if(!myItemsTypeSubDictList[item.Type].ContainsKey(item.Sub))
                {
                    myItemsTypeSubDictList[item.Type][item.Sub] = new List<BagItem>();
                }
                myItemsTypeSubDictList[item.Type][item.Sub].Add(item);
                // 多背包更新数据
                for (int j = 0; j < item.std.bagTypeSub.Count; j++)
                {
                    if (!myItemsBagTypeSubDictList.ContainsKey(item.std.bagTypeSub[j].type))
                    {
                        myItemsBagTypeSubDictList[item.std.bagTypeSub[j].type] = new Dictionary<int, List<BagItem>>();
                    }
                    if (!myItemsBagTypeSubDictList[item.std.bagTypeSub[j].type].ContainsKey(item.std.bagTypeSub[j].sub))
                    {
                        myItemsBagTypeSubDictList[item.std.bagTypeSub[j].type][item.std.bagTypeSub[j].sub] = new List<BagItem>();
                    }
                    myItemsBagTypeSubDictList[item.std.bagTypeSub[j].type][item.std.bagTypeSub[j].sub].Add(item);
                }
                if(!myItemsTypeList.ContainsKey(item.Type))
                {
                    myItemsTypeList[item.Type] = new List<BagItem>();
                }
                myItemsTypeList[item.Type].Add(item);

                myItemKeyDict[item.key] = item;

                #region petcloths
                // Only items marked used and of DRESS type are recorded, under the owner's uId and
                // the pet in petsId.
                if (item.IsUsed && item.Type == (int)ItemTypes.DRESS)
                {
                    if (!userPetCloths.ContainsKey(item.uId))
                    {
                        userPetCloths[item.uId] = new Dictionary<int, PetClothDatas>();
                    }
                    if(!userPetCloths[item.uId].ContainsKey(item.petsId))
                    {
                        userPetCloths[item.uId][item.petsId] = new PetClothDatas(item.petsId);
                    }
                    if (!item.isExpire)
                    {
                        userPetCloths[item.uId][item.petsId].AddCloth(item);
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// For the own user returns the live Type list, not a copy, so changes made by the caller
        /// change the index; null when no item of that type was ever added. For another user it
        /// returns that user's whole cached item list without filtering by typeIdx, or null when
        /// the user is not cached.
        /// </summary>
        public List<BagItem> GetItemsByType(string userId, int typeIdx)
        {
            if (userId == UserMgr.i.strMyUserId)
            {
                if (myItemsTypeList.ContainsKey(typeIdx))
                {
                    return myItemsTypeList[typeIdx];
                }
                else
                {
                    return null;
                }
            }
            else
            {
                List<BaseItem> retBaseItemList = new List<BaseItem>();
                if (!userBagItemDataPool.ContainsKey(userId))
                {
                    return null;
                }
                else
                {
                    return userBagItemDataPool[userId].items;
                }
            }
        }

        /// <summary>
        /// Returns a new list holding the pet's worn items, so the caller can change it without
        /// touching userPetCloths; an unknown user or pet gives an empty list.
        /// </summary>
        public List<BagItem> GetPetCloths(PetData pet)
        {
            List<BagItem> ret = new List<BagItem>();
            if (userPetCloths.ContainsKey(pet.m_UserId) && userPetCloths[pet.m_UserId].ContainsKey(pet.m_PetId))
            {
                List<BagItem> cls = userPetCloths[pet.m_UserId][pet.m_PetId].Cloths;
                for (int i = 0; i < cls.Count; i++)
                {
                    BagItem b = cls[i];
                    ret.Add(b);
                }
            }

            return ret;
        }

        /// <summary>
        /// Builds "id_expiry_id_expiry" from the pet's worn items, each expiry formatted as
        /// yyyy-MM-dd HH:mm:ss, then removes the trailing underscore. Two cloths A and B give
        /// "A_&lt;expiry of A&gt;_B_&lt;expiry of B&gt;"; an unknown pet or no cloths give an empty
        /// string.
        /// </summary>
        public string GetPetClothesStringUnderline(PetData pet)
        {
            StringBuilder sb = new StringBuilder();
            if (userPetCloths.ContainsKey(pet.m_UserId) && userPetCloths[pet.m_UserId].ContainsKey(pet.m_PetId))
            {
                List<BagItem> cls = userPetCloths[pet.m_UserId][pet.m_PetId].Cloths;
                for (int i = 0; i < cls.Count; i++)
                {
                    BagItem b = cls[i];
                    sb.Append(b.sId);
                    sb.Append("_");
                    sb.Append(CommonUtils.GetFormatDate(b.expireDay, "yyyy-MM-dd HH:mm:ss"));
                    sb.Append("_");
                }
            }
            if (sb.Length > 0)
                sb.Remove(sb.Length - 1, 1);

            return sb.ToString();
        }
        /// <summary>
        /// Same walk as the method above but without expiry dates: cloths A and B give "A_B", and
        /// nothing worn gives an empty string.
        /// </summary>
        public string GetPetClothesString(PetData pet)
        {
            StringBuilder sb = new StringBuilder();
            if (userPetCloths.ContainsKey(pet.m_UserId) && userPetCloths[pet.m_UserId].ContainsKey(pet.m_PetId))
            {
                List<BagItem> cls = userPetCloths[pet.m_UserId][pet.m_PetId].Cloths;
                for (int i = 0; i < cls.Count; i++)
                {
                    BagItem b = cls[i];
                    sb.Append(b.sId);
                    sb.Append("_");
                }
            }
            if (sb.Length > 0)
                sb.Remove(sb.Length - 1, 1);

            return sb.ToString();
        }

        /// <summary>
        /// For the own user returns the live list, or null when either the type or the sub is
        /// missing. For another user it returns null only when that user is not cached; otherwise
        /// it filters the user's Type list by std Type and Sub into a new list, which may be empty.
        /// </summary>
        public List<BagItem> GetItemsByTypeSub(string userId, int typeIdx, int subIdx)
        {
            Debug.Log("GetItemsByTypeSub:" + typeIdx + ":" + subIdx);
            if (userId == UserMgr.i.strMyUserId)
            {
                if (myItemsTypeSubDictList.ContainsKey(typeIdx))
                {
                    if (myItemsTypeSubDictList[typeIdx].ContainsKey(subIdx))
                    {
                        return myItemsTypeSubDictList[typeIdx][subIdx];
                    }
                    else
                    {
                        return null;//no sub
                    }
                }
                else
                {
                    return null;// no type,sub
                }
            }
            else
            {
                if (!userBagItemDataPool.ContainsKey(userId))
                {
                    return null;
                }
                List<BagItem> retListItems = new List<BagItem>();
                if (userBagItemDataPool.ContainsKey(userId) && userBagItemDataPool[userId].itemsTypeList.ContainsKey(typeIdx))
                {
                    List<BagItem> itemLs = userBagItemDataPool[userId].itemsTypeList[typeIdx];
                    for (int i = 0; i < itemLs.Count; i++)
                    {
                        BagItem item = itemLs[i];
                        if (item.std.Type == typeIdx && item.std.Sub == subIdx)
                        {
                            retListItems.Add(item);
                        }
                    }
                }
                return retListItems;
            }
        }


        /// <summary>
        /// 同上通过BagType & BagSubType 获取物品列表
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="bagType"></param>
        /// <param name="bagSub"></param>
        /// <returns></returns>
        public List<BagItem> GetItemsByBagTypeSub(string userId, int bagType, int bagSub)
        {
            Debug.Log("GetItemsByBagTypeSub:" + bagType + ":" + bagSub);
            // Unlike GetItemsByTypeSub this never returns null: a missing bag gives a new empty
            // list. The own user gets the live index list; another user's cached items are
            // scanned, and an item is added once for each bagTypeSub entry matching bagType and
            // bagSub.
            List<BagItem> retItemLs = new List<BagItem>();
            if (userId == UserMgr.i.strMyUserId)
            {
                if (myItemsBagTypeSubDictList.ContainsKey(bagType))
                {
                    if (myItemsBagTypeSubDictList[bagType].ContainsKey(bagSub))
                    {
                        return myItemsBagTypeSubDictList[bagType][bagSub];
                    }
                    else
                    {
                        return retItemLs;//no sub
                    }
                }
                else
                {
                    return retItemLs;// no type,sub
                }
            }
            else
            {
                if (!userBagItemDataPool.ContainsKey(userId))
                {
                    return retItemLs;
                }


                for (int i = 0; i < userBagItemDataPool[userId].items.Count; i++)
                {
                    BagItem item = userBagItemDataPool[userId].items[i];
                    for (int j = 0; j < item.std.bagTypeSub.Count; j++)
                    {
                        if (item.std.bagTypeSub[j].type == bagType && item.std.bagTypeSub[j].sub == bagSub)
                        {
                            retItemLs.Add(item);
                        }
                    }
                }
                return retItemLs;
            }
        }

        /// <summary>
        /// Searches only the own user's key dictionary; items of cached users need the two-argument
        /// overload. Null when the key is absent.
        /// </summary>
        public BagItem GetItemByKey(string key)
        {
            if (myItemKeyDict.ContainsKey(key))
            {
                return myItemKeyDict[key];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Joins itemId, "_" and idx with CommonUtils.BuildString; the lookup succeeds only when
        /// that gives the same sId_idx text ParseBagItem stores as the key.
        /// </summary>
        public BagItem GetItemByItemIdIdx(string itemId, ulong idx)
        {
            string key = CommonUtils.BuildString(itemId, "_", idx);
            return GetItemByKey(key);
        }

        /// <summary>
        /// Routes to the own key dictionary or to the cached user's itemsDict; null when that user
        /// is not cached or the key is absent.
        /// </summary>
        public BagItem GetItemByKey(string userId, string key)
        {
            if(userId == UserMgr.i.strMyUserId)
            {
                return GetItemByKey(key);
            }else
            {
                if (!userBagItemDataPool.ContainsKey(userId))
                {
                    return null;
                }
                if (userBagItemDataPool[userId].itemsDict.ContainsKey(key))
                {
                    return userBagItemDataPool[userId].itemsDict[key];
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// 获取某个物品
        /// </summary>
        /// <param name="itemId"></param>
        /// <returns></returns>
        public BagItem GetDataByItemId(string itemId)
        {
            // Linear scan returning the first own item with this item id in pool order; when
            // several instances share one id, the rest are ignored.
            for (int i = 0; i < myItemPool.Count; i++)
            {
                BagItem item = myItemPool[i];
                if (item.sId != itemId)
                    continue;

                return item;
            }
            return null;
        }

        /// <summary>
        /// Collects every own instance with this item id, in pool order, into a new list that may
        /// be empty; GetItemNumByItemId counts these for items that do not stack.
        /// </summary>
        public List<BagItem> GetDataListByItemId(string itemId)
        {
            List<BagItem> items = new List<BagItem>();
            for (int i = 0; i < myItemPool.Count; i++)
            {
                BagItem item = myItemPool[i];
                if(item.sId ==itemId)
                {
                    items.Add(item);
                }
            }
            return items;
        }
        /// <summary>
        /// 当前地点的涂鸦list
        /// </summary>
        /// <param name="loc"></param>
        /// <returns></returns>
        public List<BagItem> GetPaintItemByLocation(string userId, Location loc)
        {
            // Filters by location only. For the own user the PAINT list is searched, but for
            // another user every cached item with a matching location is returned whatever its
            // type. A list always comes back, empty when nothing matches or the user is not
            // cached.
            List<BagItem> ret = new List<BagItem>();

            if(userId== UserMgr.i.strMyUserId)
            {
                List<BagItem> paints;
                myItemsTypeList.TryGetValue((int)ItemTypes.PAINT, out paints);
                if (paints == null) return ret;

                for (int i = 0; i < paints.Count; i++)
                {
                    BagItem item = paints[i];
                    if (item.location == loc)
                    {
                        ret.Add(item);
                    }
                }
            }
            else
            {
                BagItemsTime userData;
                userBagItemDataPool.TryGetValue(userId, out userData);
                if (userData == null) return ret;

                for (int i = 0; i < userData.items.Count; i++)
                {
                    BagItem item = userData.items[i];
                    if (item.location == loc)
                    {
                        ret.Add(item);
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// 根据 psid 获取 该物品的数量
        /// </summary>
        /// <param name="itemId"></param>
        /// <returns></returns>
        public int GetItemNumByItemId(string itemId)
        {
            // Unknown ids count as 0. Gold and Bone are read from the money data rather than the
            // bag. A stackable definition (maxAddNum above 1) returns num of the first matching
            // instance; otherwise each instance counts as one, so three separate non-stacking
            // items of one id give 3.
            StdItem stdItem = ItemMgr.i.GetStdItem(itemId);
            if (null == stdItem)
            {
                return 0;
            }
            else
            {
                // 金币 收藏币需要特殊处理
                if (stdItem.Type == (int)ItemTypes.GIFT && stdItem.Sub == (int)ConsumablesSubs.MONEY)
                {
                    return UserMgr.i.MyUserData.moneyData.Gold;
                }
                else if (stdItem.Type == (int)ItemTypes.GIFT && stdItem.Sub == (int)ConsumablesSubs.COIN)
                {
                    return UserMgr.i.MyUserData.moneyData.Bone;
                }
                else if (stdItem.maxAddNum > 1)
                {
                    BagItem item = GetDataByItemId(itemId);
                    if (null != item)
                    {
                        return item.num;
                    }
                    else
                    {
                        return 0;
                    }
                }
                else
                {
                    List<BagItem> list = GetDataListByItemId(itemId);
                    return list.Count;
                }

            }
        }
        /// <summary>
        /// Space check for buyCount units of the shop item's id, delegating to the string overload.
        /// </summary>
        public bool IsHasSpace(ShopItem item,int buyCount)
        {
            return IsHasSpace(item.sId, buyCount);
        }
        /// <summary>
        /// 传统接口，保留
        /// 是否有购买某物品的空间 多背包 支持 
        /// </summary>
        /// <param name="itemId"></param>
        /// <returns></returns>
        public bool IsHasSpace(string itemId,int buyCount)
        {
            // A purchase fits only when every bag named in the definition's bagTypeSub has room,
            // since the results are combined with &=; an empty bagTypeSub gives true. itemId must
            // resolve to a StdItem, because maxAddNum and bagTypeSub are read from it without a
            // check.
            bool result = true;
            bool isItemCanAdd = false; // item can add to one grid

            StdItem item = ItemMgr.i.GetStdItem(itemId);
            if (item.maxAddNum > 1)
            {
                isItemCanAdd = true;
            }
            bool ContainsItem = true;
            // 根据背包 type.sub 信息 判断物品是否可以购买
            for (int i = 0; i < item.bagTypeSub.Count; i++)
            {
                // Counts are taken from the own bag type/sub lists, so an item listed under
                // several bags takes a slot in each of them.
                List<BagItem> items = GetItemsByBagTypeSub(UserMgr.i.strMyUserId, item.bagTypeSub[i].type, item.bagTypeSub[i].sub);
                if (null == items)
                {
                    ContainsItem &= result;
                    continue;
                }
                else if (isItemCanAdd)
                {// 物品可以增加信息 处理堆叠物品
                    // A stackable purchase needs no new slot when an unbound instance with the
                    // same id already sits in this bag, since it can join that stack; bound
                    // instances do not count.
                    bool releasedItem = false;
                    for (int j = 0; j < items.Count; j++)
                    {
                        BagItem bag = items[j];
                        if (bag.isBind == false && bag.sId == itemId)
                        {
                            // 非绑定物品
                            releasedItem = true;
                        }
                    }
                    if (releasedItem == true)
                    {
                        ContainsItem &= result;
                    }
                    else
                    {
                        // With no free stack, a stackable purchase needs exactly one slot whatever
                        // buyCount is: with a grid of 15, 14 items pass and 15 items fail.
                        ContainsItem &= items.Count + 1 <= BagMgr.i.GetBagGrid(item.bagTypeSub[i].type, item.bagTypeSub[i].sub);
                    }
                }
                else
                {// 物品可以增加信息 不处理物品
                    // Non-stacking items take one slot each: with a grid of 15 and 13 items,
                    // buying 2 passes (15 <= 15) and buying 3 fails (16 > 15).
                    ContainsItem &= items.Count + buyCount <= BagMgr.i.GetBagGrid(item.bagTypeSub[i].type, item.bagTypeSub[i].sub);
                }
            }
            return ContainsItem;
        }

        /// <summary>
        /// True when at least one own item has this item id, found through the same first-match
        /// scan as GetDataByItemId.
        /// </summary>
        public bool IsHasItem(string itemId)
        {
            BagItem item = GetDataByItemId(itemId);
            if (item == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks only that the Type key exists in myItemsTypeList, not that the list under it
        /// holds any items.
        /// </summary>
        public bool IsHasItemByItemType(int type)
        {
            return myItemsTypeList.ContainsKey(type);
        }

        /// <summary>
        /// 装备物品使用 增加空间待完成
        /// </summary>
        /// <param name="item"></param>
        public bool SwitchItem(BagItem item, Vector3 posi, CallFunc callback = null, object param = null)
        {
            // Uses a bag item according to its type. Returns false for a null or expired item, a
            // blocked dress action or a paint that could not be placed; every other path returns
            // true, including a pet that cannot dress, a dress item with no bound pet and types
            // not listed.
            if (item == null)
                return false;

            if (item.isExpire)
            {
                return false;
            }
            Debug.Log((ItemTypes)item.Type);

            switch ((ItemTypes)item.Type)
            {
                case ItemTypes.DRESS:
                    // Dress items need one of the player's pets in the current location before
                    // anything else is checked.
                    if (GlobalParameters.NoMyPetInCurLoc)
                    {
                        TipMgr.i.Alert(LocalLang.NO_MY_PET_CUR_SCENE);
                        return false;
                    }
                    List<BagItem> items = new List<BagItem>();
                    items.Add(item);
                    // An item already worn may only be handled on the currently selected pet; the
                    // pet it is on is then found through PetAICtrl by the key "uId_petsId".
                    if (item.IsUsed)
                    {
                        if (item.petsId != GlobalParameters.CurSelectedMyPetData.m_PetId)
                        {
                            NoticeUI.INote(LocalLang.DRESS_IS_USING);
                            Debug.LogError("item.petsId : " + item.petsId);
                            Debug.LogError("m_PetId : " + GlobalParameters.CurSelectedMyPetData.m_PetId);
                            return false;
                        }
                        
                        NNPetAI  bind = PetAICtrl.i.GetBind(item.uId + "_" + item.petsId);
                        if (bind != null)
                        {
                            GameObject thisPet = bind.gameObject;

                            // When the bound pet has no game object, the item is taken off in the
                            // local records only, with no dress event and no DressCallBack.
                            if (thisPet != null)
                            {
                                if(thisPet.GetComponent<NNPetAI>().mPetData.IsBomed)
                                {
                                    TipMgr.i.Alert(LocalLang.PET_CANNOT_DRESS);
                                }else
                                {
                                   // HandleDressEvent reports back through DressCallBack, which
                                   // records what was put on and taken off for the next
                                   // SubmitChangeCloth.
                                   PetDressMgr.i.HandleDressEvent(thisPet, items, DressCallBack, item);
                                   AudioFactory.i.PlaySound("Audio/Sound/on_cloth");
                                }
                            }
                            else
                            {
                                TakeOffCloth(item);
                                AudioFactory.i.PlaySound("Audio/Sound/back");
                            }
                        }
                    }
                    else
                    {
                        // An unworn item goes onto PetAICtrl.i.DressPet rather than onto a pet
                        // looked up by id; a pet whose IsBomed is set only shows an alert.
                        if(PetAICtrl.i.DressPet.mPetData.IsBomed)
                        {
                            TipMgr.i.Alert(LocalLang.PET_CANNOT_DRESS);
                        }else
                        {
                            PetDressMgr.i.HandleDressEvent(PetAICtrl.i.DressPet.gameObject, items, DressCallBack, item);
                            AudioFactory.i.PlaySound("Audio/Sound/on_cloth");
                        }
                    }
                    break;
                case ItemTypes.PROP:
                    UseConsumablesBagItem(item, posi);
                    break;
                // Only PAINT returns the placement result directly, so a failed Place reports
                // false to the caller, and callback and param are passed on only here.
                case ItemTypes.PAINT:
                    //放置涂鸦
                    bool Iscan = GameHelper.GetPaintMgr().Place(item, true, false, callback, param);
                    return Iscan;
                case ItemTypes.GIFT:
                    UseOtherBagItem(item, posi);
                    break;
            }
            return true;
        }

        /// <summary>
        /// Removes the item from the pet recorded in prePetId, not petsId, and then sets petsId to
        /// 0, the pet value SubmitChangeCloth later sends for taken-off items.
        /// </summary>
        void TakeOffCloth(BagItem item)
        {
            if (userPetCloths.ContainsKey(item.uId) && userPetCloths[item.uId].ContainsKey(item.prePetId))
            {
                userPetCloths[item.uId][item.prePetId].RemoveCloth(item);
            }

            item.petsId = 0;
        }
        /// <summary>
        /// Registers the item under its current petsId, creating the user and pet entries when
        /// missing; expired items still create the entries but are not added.
        /// </summary>
        void PutOnCloth(BagItem item)
        {
            if (!userPetCloths.ContainsKey(item.uId))
            {
                userPetCloths[item.uId] = new Dictionary<int, PetClothDatas>();
            }
            if (!userPetCloths[item.uId].ContainsKey(item.petsId))
            {
                userPetCloths[item.uId][item.petsId] = new PetClothDatas(item.petsId);
            }
            if (!item.isExpire)
            {
                userPetCloths[item.uId][item.petsId].AddCloth(item);
            }
        }

        /// <summary>
        /// Moves each put-on item out of the pending take-off list into the pending put-on list,
        /// and the reverse for taken-off items, so putting on and then taking off the same item
        /// before a submit leaves it only in takeOffClothLs. Put-on items are handled first, so an
        /// item present in both arguments ends up taken off.
        /// </summary>
        public void DressCallBack(List<BagItem> putOn, List<BagItem> takeOff)
        {
            for (int i = 0; i < putOn.Count; i++)
            {
                BagItem b = putOn[i];
                if (takeOffClothLs.Contains(b))
                {
                    takeOffClothLs.Remove(b);
                }
                if (!putOnClothLs.Contains(b))
                {
                    putOnClothLs.Add(b);
                }

                PutOnCloth(b);
            }
            for (int i = 0; i < takeOff.Count; i++)
            {
                BagItem b = takeOff[i];
                if (putOnClothLs.Contains(b))
                {
                    putOnClothLs.Remove(b);
                }
                if (!takeOffClothLs.Contains(b))
                {
                    takeOffClothLs.Add(b);
                }

                TakeOffCloth(b);
            }

            // DressCallBack满足任何换装，要检查是否所带装备里有时限装备
            if (UserMgr.i.curVisitUserId == UserMgr.i.MyUserId)
            {
                // Achievement progress is reported only while the visited user is the player; the
                // count below reads the current outfit of PetAICtrl.i.DressPet, and a null outfit
                // stops here after the task update.
                TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_DRESS_CLOTH, 1, true, string.Empty, false);
                
                Dictionary<int, ModelItem> itemsInfo = PetDressMgr.i.GetPetDressInfo(PetAICtrl.i.DressPet.gameObject);
                if (null == itemsInfo)
                {
                    return;
                }

                int clothesCount = 0;

                // Slots 8, 9 and 10 are never counted and slot 7 counts twice. With none of 8, 9
                // or 10 present and at least six slots, 6 is sent as an increment (last argument
                // true); otherwise the loop sums the non-null slots and sends the total with
                // false. Example: slots 1, 2, 3 and 7 give 1 + 1 + 1 + 2 = 5.
                if (!itemsInfo.ContainsKey(8) && !itemsInfo.ContainsKey(10) && !itemsInfo.ContainsKey(9) && itemsInfo.Count >= 6)
                {
                    AchievementMgr.i.UpdateAchievementProgress(ETaskActionType.E_WEAR_CLOTHES_NUM, 6, true);
                }
                else
                {
                    var enumerator = itemsInfo.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        int idx = enumerator.Current.Key;
                        // Null slot entries add nothing, so an empty slot present as a key does
                        // not raise the count.
                        if (null == itemsInfo[idx])
                        {
                            continue;
                        }
                        switch (idx)
                        {
                            case 8:
                                continue;
                            case 10:
                                continue;
                            case 9:
                                continue;
                            case 7:
                                clothesCount += 2;
                                break;
                            default:
                                clothesCount++;
                                break;
                        }
                    }

                    AchievementMgr.i.UpdateAchievementProgress(ETaskActionType.E_WEAR_CLOTHES_NUM, clothesCount, false);
                }
            }
        }

        /// <summary>
        /// 从背包扔到场景里; 扔到附近
        /// </summary>
        /// <param name="item"></param>
        public void DropItemToScene(BagItem item)
        {
            // Picks a point in front of the camera from screen point (512, 512) at a random depth
            // from GetRandom(120f, 150f), or 800 in the Park, then sets it to floor height plus 50
            // and scatters it before using the item there.
            float offsetZ = CommonUtils.GetRandom(120f, 150f);
            Vector3 screenPos = new Vector3(512f, 512f, offsetZ);
            if (GlobalParameters.CurLocation == Location.Park)
            {
                screenPos.z = 800;
            }
            Vector3 ret = GameUtils.GetWorldPosNearCamera(screenPos);
            ret.y = GlobalParameters.CurFloorPositionY + 50;

            if (GlobalParameters.CurLocation == Location.Park)
            {
                // UnityEngine.Random.Range with ints excludes its upper bound, so the x offset
                // runs from -10 to 9 in the Park and from -50 to 45 in steps of 5 elsewhere.
                ret.x += UnityEngine.Random.Range(-10, 10) * 1;
            }
            else
            {
                ret.x += UnityEngine.Random.Range(-10, 10) * 5;
            }
            ret.z += CommonUtils.GetRandomInt(-10, 0) * 10;

            // Goes through SwitchItem, so expiry and per-type rules apply exactly as for any other
            // use of the item.
            i.SwitchItem(item, ret);
        }

        /// <summary>
        /// 试穿服务器数据更新
        /// </summary>
        public void SubmitChangeCloth()
        {
            // 增加更换已经增加的物品和脱掉的物品记录
            // type, sub, itemsId, itemIdx
            string clothes = string.Empty;
            // Sends every pending dress change as one string of "sId_idx_petsId" entries joined by
            // commas, with petsId 0 for taken-off items. Example: item A with idx 3 put on pet 7
            // and item B with idx 1 taken off give "A_3_7,B_1_0". Nothing is sent when both
            // pending lists are empty.
            List<string> ls_put = new List<string>();
            List<string> ls_take = new List<string>();
            if (putOnClothLs.Count == 0 && takeOffClothLs.Count == 0)
            {
                return;
            }
            for (int i = 0; i < putOnClothLs.Count; i++)
            {
                BagItem b = putOnClothLs[i];
                clothes += (b.sId + "_" + b.idx + "_" + b.petsId + ",");
                ls_put.Add(b.sId);
            }
            for (int i = 0; i < takeOffClothLs.Count; i++)
            {
                BagItem b = takeOffClothLs[i];
                clothes += (b.sId + "_" + b.idx + "_" + 0 + ",");
                ls_take.Add(b.sId);
            }
            // Drops the trailing comma; the early return above guarantees at least one entry, so
            // the string is never empty at this point.
            clothes = clothes.Remove(clothes.Length - 1);
            // Pending lists are cleared before the request is made, so each change is included in
            // one submission only.
            putOnClothLs.Clear();
            takeOffClothLs.Clear();
            if (CommonUtils.IsEmpty(clothes) == false)
            {
                GameBridge.logicMgr.GetLogic<Game.Logic.BagLogic>().ChangeCloth(clothes);
                if (dessDelegate != null)
                {
                    dessDelegate(ls_put, ls_take);
                }
            }
        }

        /// <summary>
        /// 使用消耗品 穿在身上的暂时不处理 
        /// 时间同样限制
        /// </summary>
        /// <param name="item"></param>
        private void UseConsumablesBagItem(BagItem item, Vector3 worldPos)
        {
            // Dispatches a PROP item by its Sub. Items placed in the scene keep their count here;
            // items used through BagLogic are decremented locally right after the request, without
            // waiting for a reply; bath and battery items are only handed to their listeners.
            ConsumablesSubs consubs = (ConsumablesSubs)item.Sub;
            switch (consubs)
            {
                case ConsumablesSubs.FOOD_POT:
                case ConsumablesSubs.WATER_POT:
                case ConsumablesSubs.BALLOON:
                case ConsumablesSubs.LOVE_BALLOON:
                case ConsumablesSubs.GIFT:
                case ConsumablesSubs.BUBBLE:
                case ConsumablesSubs.CONFETTI:
                case ConsumablesSubs.BLESS_CARD:
                    // AddItemToScene creates nothing when num is 0 or less, but the guide and
                    // location updates below still run.
                    AddItemToScene(item, worldPos);
                    // 新手引导检测
                    if (UserGuideMgr.i.guideRecord.nCurrentGuideID == UserGuideMgr.eUserGuidType.BUY_COMFETTI ||
                        UserGuideMgr.i.guideRecord.nCurrentGuideID == UserGuideMgr.eUserGuidType.GIFT ||
                        UserGuideMgr.i.guideRecord.nCurrentGuideID == UserGuideMgr.eUserGuidType.BALLOON)
                    {
                        // The guide step advance and menu close are queued to the main thread
                        // through DispatchToMainThread rather than run inline.
                        GameBridge.yxClient.DispatchToMainThread(delegate (BaseDto a)
                        {
                            UserGuideMgr.i.DoNextStep();

                            if (null != MenuUI.i)
                            {
                                MenuUI.i.MenuClose();
                            }
                        }, null);
                    }
                    // Only the first placement of a bless card, while the item has no location
                    // yet, is reported to the server through SubmitPlace; every placement then
                    // sets location to the current scene.
                    if (item.location == Location.None)
                    {
                        item.location = GlobalParameters.CurLocation;
                        // 想宠物屋发送告诉狗狗即将过生日了
                        if (consubs == ConsumablesSubs.BLESS_CARD)
                        {
                            var temp = new List<BagItem>();
                            temp.Add(item);
                            GameBridge.logicMgr.GetLogic<Game.Logic.BagLogic>().SubmitPlace(temp);
                        }
                    }
                    item.location = GlobalParameters.CurLocation;
                    break;
                case ConsumablesSubs.BATHUP:
                    // 修改装扮页面
                    if (null != SelectBathItemEvt)
                    {
                        SelectBathItemEvt(item);
                    }
                    break;
                case ConsumablesSubs.BATH:
                    // 修改洗澡页面
                    if (null != SelectBathItemEvt)
                    {
                        SelectBathItemEvt(item);
                    }

                    break;
                case ConsumablesSubs.OTHER:
                    // 使用后扣减
                    GameBridge.logicMgr.GetLogic<Game.Logic.BagLogic>().UseDisposableBagItem(item);
                    DecreaseItemNum(item);

                    break;
                case ConsumablesSubs.CONFETTIPET:
                case ConsumablesSubs.LOVE_BALLOONPET:
                case ConsumablesSubs.BUBBLEPET:
                    // These subs need a currently selected pet AI; without one an alert is shown
                    // and the item is neither used nor decremented.
                    if (null == PetAICtrl.i.CurrPetAI)
                    {
                        TipMgr.i.Alert(LocalLang.NO_CHOOSE_PET);
                        return;
                    }
                    GameBridge.logicMgr.GetLogic<Game.Logic.BagLogic>().UseDisposableBagItem(item, PetAICtrl.i.CurrPetAI.mPetData);
                    DecreaseItemNum(item);
                    break;
                case ConsumablesSubs.FODDERPET:
                case ConsumablesSubs.BATHPET:
                case ConsumablesSubs.ANALGESIC:
                    // These subs require one of the player's pets in the current location and then
                    // use PetAICtrl.i.CurrPetAI as the target.
                    if (GlobalParameters.NoMyPetInCurLoc)
                    {
                        TipMgr.i.Alert(LocalLang.NO_MY_PET_CUR_SCENE);
                        return;
                    }
                    GameBridge.logicMgr.GetLogic<Game.Logic.BagLogic>().UseDisposableBagItem(item, PetAICtrl.i.CurrPetAI.mPetData);
                    DecreaseItemNum(item);
                    break;
                case ConsumablesSubs.MEWREFRIGERANT:
                    // Battery items are passed to RobotMgr's callback when one is set; otherwise
                    // nothing happens and the count is unchanged.
                    if(null != RobotMgr.i.switchBatteryCbk)
                    {
                        RobotMgr.i.switchBatteryCbk(item);
                    }
                    break;
                default:
                    // Any sub not listed above is used on the currently selected pet data and
                    // decremented by one.
                    GameBridge.logicMgr.GetLogic<Game.Logic.BagLogic>().UseDisposableBagItem(item, GlobalParameters.CurSelectedPetData);
                    DecreaseItemNum(item);
                    break;
            }
        }

        /// <summary>
        /// 使用礼包 包含 奖励 卡片 宠物窝皮肤
        /// </summary>
        /// <param name="item"></param>
        /// <param name="pos"></param>
        private void UseOtherBagItem(BagItem item, Vector3 pos)
        {
            // 领养卡过滤达到最大领养数量
            if (item.Type == (int)ItemTypes.GIFT && item.Sub == (int)GiftSubs.ADOPT_CARD
                && UserMgr.i.MyUserData.maxAdoptNumberForever >= GlobalParameters.ADOPT_CARD_MAX)
            {
                // Adoption cards are refused once maxAdoptNumberForever reaches ADOPT_CARD_MAX,
                // before any dialog is shown.
                NoticeUI.INote(LocalLang.CANT_USE_ADOPT_CARD);
                return;
            }

            // Every other item goes through a confirmation dialog; SureToUseOtherItem runs only
            // when the player confirms and receives the item as its parameter.
            TipMgr.i.Confirm(LocalLang.GAME_TIPS, string.Format(LocalLang.SURE_TO_USE_ITEM_NO_TARGET, item.std.name), LocalLang.CONFIRM, SureToUseOtherItem, item, LocalLang.CANCEL);
        }

        /// <summary>
        /// 使用礼包 包含 奖励 卡片 宠物窝皮肤
        /// 确定消息
        /// </summary>
        /// <param name="param"></param>
        private void SureToUseOtherItem(object param)
        {
            // param is the BagItem that UseOtherBagItem passed to the dialog.
            BagItem item = param as BagItem;
            // VIP cards are used only when VipLevel is above 0; other players get a notice whose
            // confirm has no action.
            if (item.Type == (int)ItemTypes.GIFT && item.Sub == (int)GiftSubs.VIP_CARD)
            {
                if (UserMgr.i.MyUserData.VipLevel > 0)
                {
                    GameBridge.logicMgr.GetLogic<Game.Logic.BagLogic>().UseDisposableBagItem(item, GlobalParameters.CurSelectedPetData);
                    DecreaseItemNum(item);
                }
                else
                {
                    TipMgr.i.Confirm(string.Empty, LocalLang.VIP.VIP_U_ARE_NOT_VIP, LocalLang.CONFIRM, null, item, LocalLang.CANCEL);
                }
            }
            // Because && binds tighter than ||, XIAONIU_CARD and Common_Prop_Use_Double_Jingyandan
            // match on Sub alone, while the other four cards also need the GIFT type. Any sub not
            // matched here or by the VIP check is confirmed without effect.
            if (item.Type == (int)ItemTypes.GIFT && (item.Sub == (int)GiftSubs.BAOPING_CARD
                                                    || item.Sub == (int)GiftSubs.ZHAOCAI_CARD ||
                                                    item.Sub == (int)GiftSubs.HOTBLOOD_CARD || item.Sub == (int)GiftSubs.ADOPT_CARD)
                                                    || item.Sub == (int)GiftSubs.XIAONIU_CARD
                                                    || item.Sub == (int)OtherSubs.Common_Prop_Use_Double_Jingyandan)
            {
                GameBridge.logicMgr.GetLogic<Game.Logic.BagLogic>().UseDisposableBagItem(item, GlobalParameters.CurSelectedPetData);
                DecreaseItemNum(item);
            }
        }

        /// <summary>
        /// 把物品投放到场景指定位置
        /// </summary>
        /// <param name="item"></param>
        /// <param name="worldPos"></param>
        public static void AddItemToScene(BagItem item, Vector3 worldPos)
        {
            // Creates the scene object only for a positive count; the bag count is not changed
            // here.
            if (item.num > 0)
            { // 物品数量不为 0
                ItemManager.CreateItem(item, worldPos);
            }
        }

        /// <summary>
        /// 出售背包物品
        /// </summary>
        /// <param name="key"></param>
        /// <param name="callBack"></param>
        /// <param name="param"></param>
        public void SaleItem(string key, SimpleCall callBack, object param)
        {
            // Only own items can be sold, because the key is looked up in myItemKeyDict; an
            // unknown key is logged and nothing happens.
            BagItem item = GetItemByKey(key);
            if (item == null)
            {
                Debug.LogError("invalid item Key: " + key);
                return;
            }

            // The price shown is always 10. The array order item, price, callBack, param is what
            // TipSaleItemCall reads back by index.
            int price = 10;
            object[] paramObj = new object[] { item, price, callBack, param };
            string confirmMsg = LocalLang.CONFIRM_TO_SALE;
            confirmMsg = string.Format(confirmMsg, price, item.std.name);
            TipMgr.i.Confirm(LocalLang.SALE_ITEM, confirmMsg, LocalLang.CONFIRM, TipSaleItemCall, paramObj, LocalLang.CANCEL);
        }

        /// <summary>
        /// 出售消息返回 首先判断
        /// </summary>
        /// <param name="param"></param>
        private void TipSaleItemCall(object param)
        {
            object[] para = param as object[];
            BagItem item = para[0] as BagItem;
            int num = (int)para[1];
            // 使用中且不在当前位置的涂鸦不出售
            if (!(item.isUse && item.Type == (int)ItemTypes.PAINT && item.location != GlobalParameters.CurLocation))
            {
                // Selling removes the item from every local index at once and records it for
                // CommitSale, which is when the server hears of it. A paint in use at another
                // location is kept, and the callback below runs in both cases.
                DeleteItem(item);
                SetSaleData(item.key, item);
            }

            SimpleCall callBack = para[2] as SimpleCall;
            object param2 = para[3];
            if (null != callBack)
            {
                callBack(param2);
            }
        }

        /// <summary>
        /// 背包中是否存在某物品信息
        /// </summary>
        /// <param name="destList"></param>
        /// <param name="sourceItem"></param>
        /// <returns></returns>
        private KeyValuePair<bool, int> HasBagItemInList(List<BagItem> destList, BagItem sourceItem)
        {
            // Matches on both idx and sId and returns (true, index) for the first match, or
            // (false, 0); callers must check Key before using the index, since 0 is also a valid
            // position.
            for (int i = 0; i < destList.Count; i++)
            {
                BagItem item = destList[i];
                if (item.idx == sourceItem.idx && item.sId == sourceItem.sId)
                {
                    return new KeyValuePair<bool, int>(true, i);
                }
                else
                {
                    continue;
                }
            }
            return new KeyValuePair<bool, int>(false, 0);
        }

        private KeyValuePair<bool, int> HasBagItemInList(List<BaseItem> destList, BagItem sourceItem)
        {
            // This overload matches on idx alone and skips entries that are not BagItem.
            for (int i = 0; i < destList.Count; i++)
            {
                if (destList[i] is BagItem)
                {
                    BagItem item = destList[i] as BagItem;
                    if (item.idx == sourceItem.idx)
                    {
                        return new KeyValuePair<bool, int>(true, i);
                    }
                }
                else
                {
                    continue;
                }
            }
            return new KeyValuePair<bool, int>(false, 0);
        }


        /// <summary>
        /// 当缓存多个背包数据时。 获取最先请求的数据 标识;
        /// </summary>
        /// <returns></returns>
        private string GetTheOldestBagDataUserId()
        {
            // Returns the user whose cache entry has the earliest creation time; an empty pool
            // gives string.Empty. Because the comparison is strict, ties keep the entry met first
            // in enumeration order.
            string retId = string.Empty;
            DateTime tmpTime = DateTime.Now;
            var enumerator = userBagItemDataPool.GetEnumerator();
            while (enumerator.MoveNext())
            {
                KeyValuePair<string, BagItemsTime> pair = enumerator.Current;
                if (retId == string.Empty)
                {
                    retId = pair.Key;
                    tmpTime = pair.Value.time;
                }
                else if (tmpTime > pair.Value.time)
                {
                    retId = pair.Key;
                    tmpTime = pair.Value.time;
                }
            }
            return retId;
        }
        /// <summary>
        /// 增加物品 用于浏览自己 已经 好友的背包信息
        /// </summary>
        /// <param name="item"></param>
        public void AddItem(BagItem item)
        {
            // Null items are ignored, so ParseBagItem's null for an unknown definition can be
            // passed straight in.
            if (item == null)
            {
                return;
            }
            // 将添加的物品装入背包 同时装入具体的type_sub处;
            if (item.uId == UserMgr.i.strMyUserId)
            {
                // Own items: each index receives the item unless an entry with the same idx and
                // sId is already there, in which case only that entry's num is overwritten and the
                // new object is dropped. All own indexes therefore share one instance per key,
                // which DeleteItem and UpdateItem depend on.
                if (null == myItemPool)
                {
                    myItemPool = new List<BagItem>();
                }
                if (null == myItemsTypeSubDictList)
                {
                    myItemsTypeSubDictList = new Dictionary<int, Dictionary<int, List<BagItem>>>();
                }
                if (null == myItemsTypeList)
                {
                    myItemsTypeList = new Dictionary<int, List<BagItem>>();
                }
                if (null == myItemKeyDict)
                {
                    myItemKeyDict = new Dictionary<string, BagItem>();
                }

                // 物品pool 中已存在 替换
                KeyValuePair<bool, int> item_from_pool = HasBagItemInList(myItemPool, item);
                // Example: the pool holds key A_5 with num 2 and a new A_5 arrives with num 6; the
                // pooled object's num becomes 6, it stays the indexed instance, and the key
                // dictionary is pointed at it rather than at the new object.
                if (item_from_pool.Key)
                {
                    myItemPool[item_from_pool.Value].num = item.num; //数量 替换不处理 保留
                }
                else
                {// 不存在 直接添加 不堆叠
                    myItemPool.Add(item);
                }
                // 物品带type subtype 
                if (!myItemsTypeSubDictList.ContainsKey(item.Type))
                {
                    myItemsTypeSubDictList[item.Type] = new Dictionary<int, List<BagItem>>();
                }
                if (!myItemsTypeSubDictList[item.Type].ContainsKey(item.Sub))
                {
                    myItemsTypeSubDictList[item.Type][item.Sub] = new List<BagItem>();
                }
                KeyValuePair<bool, int> tmp = HasBagItemInList(myItemsTypeSubDictList[item.Type][item.Sub], item);
                if (tmp.Key)
                {
                    myItemsTypeSubDictList[item.Type][item.Sub][tmp.Value].num = item.num;
                }
                else
                {
                    myItemsTypeSubDictList[item.Type][item.Sub].Add(item);
                }

                // 物品带 type 归类 无 sub 向家具分类合并用
                if (!myItemsTypeList.ContainsKey(item.Type))
                {
                    myItemsTypeList[item.Type] = new List<BagItem>();
                }
                tmp = HasBagItemInList(myItemsTypeList[item.Type], item);
                if (tmp.Key)
                {
                    myItemsTypeList[item.Type][tmp.Value].num = item.num;
                }
                else
                {
                    myItemsTypeList[item.Type].Add(item);
                }

                // 物品添加到 keyDict
                myItemKeyDict[item.key] = item_from_pool.Key ? myItemPool[item_from_pool.Value] : item;

                ////////////// 多背包分类增加
                for (int i = 0; i < item.std.bagTypeSub.Count; i++)
                {
                    // The item is filed under every bag type/sub its definition names, with the
                    // same replace-num-or-add rule, so IsHasSpace sees it in each of those bags.
                    if (!myItemsBagTypeSubDictList.ContainsKey(item.std.bagTypeSub[i].type))
                    {
                        myItemsBagTypeSubDictList[item.std.bagTypeSub[i].type] = new Dictionary<int, List<BagItem>>();
                    }
                    if (!myItemsBagTypeSubDictList[item.std.bagTypeSub[i].type].ContainsKey(item.std.bagTypeSub[i].sub))
                    {
                        myItemsBagTypeSubDictList[item.std.bagTypeSub[i].type][item.std.bagTypeSub[i].sub] = new List<BagItem>();
                    }
                    tmp = HasBagItemInList(myItemsBagTypeSubDictList[item.std.bagTypeSub[i].type][item.std.bagTypeSub[i].sub], item);
                    if (tmp.Key)
                    {
                        myItemsBagTypeSubDictList[item.std.bagTypeSub[i].type][item.std.bagTypeSub[i].sub][tmp.Value].num = item.num;
                    }
                    else
                    {
                        myItemsBagTypeSubDictList[item.std.bagTypeSub[i].type][item.std.bagTypeSub[i].sub].Add(item);
                    }
                }
            }
            else
            {
                if (null == userBagItemDataPool)
                {
                    userBagItemDataPool = new Dictionary<string, BagItemsTime>();
                }

                if (!userBagItemDataPool.ContainsKey(item.uId))
                {
                    // With ten other users cached, adding an eleventh removes the one whose entry
                    // was created first before the new entry is made.
                    if (userBagItemDataPool.Count >= MAX_CACHED_USER_BAG_DATA)
                    {
                        // 最先请求 从 map 中移除
                        string removeId = GetTheOldestBagDataUserId();
                        userBagItemDataPool.Remove(removeId);
                    }
                    userBagItemDataPool[item.uId] = new BagItemsTime();
                }
                KeyValuePair<bool, int> item_from_user = HasBagItemInList(userBagItemDataPool[item.uId].items, item);
                // An already cached item only gets its num replaced; a new one is added to items,
                // its Type list and the key dictionary together, so the three stay in step.
                if (item_from_user.Key)
                {
                    userBagItemDataPool[item.uId].items[item_from_user.Value].num = item.num; //数量 替换不处理 保留
                }
                else
                {// 不存在 直接添加 不堆叠
                    userBagItemDataPool[item.uId].items.Add(item);
                    // 物品带 type 归类 无 sub 向家具分类合并用
                    if (!userBagItemDataPool[item.uId].itemsTypeList.ContainsKey(item.Type))
                    {
                        userBagItemDataPool[item.uId].itemsTypeList[item.Type] = new List<BagItem>();
                    }
                    userBagItemDataPool[item.uId].itemsTypeList[item.Type].Add(item);
                    // 物品添加到 keyDict
                    userBagItemDataPool[item.uId].itemsDict[item.key] = item;
                }
            }

            #region petcloths
            // Runs for own and other users alike, so worn dress items of visited users' pets are
            // tracked too; expired ones only create the pet entry.
            if (item.IsUsed && item.Type == (int)ItemTypes.DRESS)
            {
                if (!userPetCloths.ContainsKey(item.uId))
                {
                    userPetCloths[item.uId] = new Dictionary<int, PetClothDatas>();
                }
                if (!userPetCloths[item.uId].ContainsKey(item.petsId))
                {
                    userPetCloths[item.uId][item.petsId] = new PetClothDatas(item.petsId);
                }
                if (!item.isExpire)
                {
                    userPetCloths[item.uId][item.petsId].AddCloth(item);
                }
            }
            #endregion
        }

        /// <summary>
        /// 增加物品
        /// </summary>
        /// <param name="items"></param>
        public void AddItem(List<BagItem> items)
        {
            // A null list is ignored; each item goes through the single-item AddItem in list
            // order.
            if (items == null)
            {
                return;
            }
            for (int i = 0; i < items.Count; i++)
            {
                BagItem item = items[i];
                AddItem(item);
            }
        }

        /// <summary>
        /// Re-parses the server fields into the existing BagItem in place, found by the key item_id
        /// plus "_" plus idx, so every index keeps the same object; items not already held are
        /// ignored, never added.
        /// </summary>
        public void UpdateItem(Hashtable itemTable, string userId)
        {
            string strItemId = CommonUtils.GetVal<string>(itemTable, "item_id");
            int idx = CommonUtils.GetVal<int>(itemTable, "idx");
            string strKey = strItemId + "_" + idx;
            BagItem currItem = BagMgr.i.GetItemByKey(userId, strKey);
            if (null == currItem)
            {
                return;
            }
            BagMgr.i.ParseBagItem(currItem, itemTable, userId);
        }

        /// <summary>
        /// 更新很少，用添加的逻辑来做更新
        /// </summary>
        /// <param name="newItem"></param>
        public void UpdateItem(BagItem newItem, string userId)
        {
            // Only own items can be updated: values are copied onto the indexed instance with
            // CopyTo so references held elsewhere stay valid, a missing key does nothing, and any
            // other user id throws SystemException.
            if (userId == UserMgr.i.strMyUserId)
            {
                BagItem currItem = GetItemByKey(newItem.key);
                if (null == currItem)
                {
                    // 物品不存在目前不加入逻辑
                    return;
                }
                newItem.CopyTo(currItem);
            }
            else
            {
                throw new System.SystemException("update other user bagitem not supported!");
            }
        }

        /// <summary>
        /// 使用后扣减1
        /// </summary>
        /// <param name="item"></param>
        public void DecreaseItemNum(BagItem item)
        {
            // Shorthand for decreasing the count by one.
            DecreaseItemNum(item, 1);
        }

        /// <summary>
        /// 使用后扣减val 会产生同步效果 体力值的变化
        /// </summary>
        /// <param name="item"></param>
        public void DecreaseItemNum(BagItem item, int val)
        {
            // A null item is ignored.
            if (item == null)
            {
                return;
            }
 
            // Example: num 3 with val 1 leaves 2; num 1 with val 1 reaches 0 and the item is
            // removed from every index. No request is made here; the count changes only locally.
            item.num -= val;
            if (item.num <= 0)
            {
                Debug.LogError("cant Decrease item num : item.num = " + item.num + "  delete it!");
                // 数量小于零 则需要删除该物品
                DeleteItem(item);
            }
        }

        public void DeleteItem(BagItem item)
        {
            // Removes an item from its user's cached bag and then, for own items, from every own
            // index, the worn-cloth record and the scene, finally raising FreshItem. uId, key,
            // Type, Sub and std must be set on the item, since all are read directly.
            Debug.Log("[BagMgr.DeleteItem] itemId : " + item.sId);
            if (userBagItemDataPool.ContainsKey(item.uId))
            { // 基本篮中移除
                if (userBagItemDataPool[item.uId].items.Contains(item))
                {
                    userBagItemDataPool[item.uId].items.Remove(item);
                }
                // 物品带 type 归类 无 sub
                if (userBagItemDataPool[item.uId].itemsTypeList.ContainsKey(item.Type) &&
                        userBagItemDataPool[item.uId].itemsTypeList[item.Type].Contains(item))
                {
                    userBagItemDataPool[item.uId].itemsTypeList[item.Type].Remove(item);
                }
                // 从 keyDict 移除
                if (userBagItemDataPool[item.uId].itemsDict.ContainsKey(item.key))
                {
                    userBagItemDataPool[item.uId].itemsDict.Remove(item.key);
                }
            }

            // Swaps in the pooled instance with the same key, so a caller holding a different
            // object for the same item still removes the instance the lists actually hold.
            for (int i = 0; i < myItemPool.Count; i++)
            {
                if (item.key == myItemPool[i].key)
                {
                    item = myItemPool[i];
                    break;
                }
            }
            // 进行真实的背包删除操作 移除其每个分类存在 如果有穿在身上也需要拿掉
            if (item.uId == UserMgr.i.strMyUserId)
            {
                if (myItemPool.Contains(item))
                {
                    myItemPool.Remove(item);
                }
                else
                {
                    // Missing entries are only logged as warnings; deletion carries on with the
                    // remaining indexes.
                    Debug.LogWarning(string.Format("myItemPool dont contains [{0}]", item.key));
                }
                if (myItemsTypeSubDictList.ContainsKey(item.Type))
                {
                    if (myItemsTypeSubDictList[item.Type].ContainsKey(item.Sub))
                    {
                        if (myItemsTypeSubDictList[item.Type][item.Sub].Contains(item))
                        {
                            myItemsTypeSubDictList[item.Type][item.Sub].Remove(item);
                        }
                        else
                        {
                            Debug.LogWarning(string.Format("myItemsTypeSubDictList[{0}][{1}] List don't contains [{2}]",
                                                CommonUtils.ToString(item.Type, 16), CommonUtils.ToString(item.Sub, 16), item.key));
                        }
                    }
                    else
                    {
                        Debug.LogWarning(string.Format("myItemsTypeSubDictList[{0}] don't contains [{1}]",
                                                            CommonUtils.ToString(item.Type, 16), CommonUtils.ToString(item.Sub, 16)));
                    }
                }
                else
                {
                    Debug.LogWarning(string.Format("myItemsTypeSubDictList don't contains [{0}]", CommonUtils.ToString(item.Type, 16)));
                }
                if (myItemKeyDict.ContainsKey(item.key))
                {
                    myItemKeyDict.Remove(item.key);
                }
                else
                {
                    Debug.LogWarning(string.Format("myItemKeyDict don't contains [{0}]", item.key));
                }


                ///////////// 多背包 物品 数据处理
                for (int i = 0; i < item.std.bagTypeSub.Count; i++)
                {
                    // The same bag type/sub walk as in AddItem, so the item leaves every bag it
                    // was counted in.
                    if (myItemsBagTypeSubDictList.ContainsKey(item.std.bagTypeSub[i].type))
                    {
                        if (myItemsBagTypeSubDictList[item.std.bagTypeSub[i].type].ContainsKey(item.std.bagTypeSub[i].sub))
                        {
                            if (myItemsBagTypeSubDictList[item.std.bagTypeSub[i].type][item.std.bagTypeSub[i].sub].Contains(item))
                            {
                                myItemsBagTypeSubDictList[item.std.bagTypeSub[i].type][item.std.bagTypeSub[i].sub].Remove(item);
                            }
                            else
                            {
                                Debug.LogWarning(string.Format("myItemsBagTypeSubDictList[{0}][{1}] don't contains [{2}]",
                                                   item.std.bagTypeSub[i].type, item.std.bagTypeSub[i].sub, item.key));
                            }
                        }
                        else
                        {
                            Debug.LogWarning(string.Format("myItemsBagTypeSubDictList[{0}] don't contains [{1}]",
                                                                item.std.bagTypeSub[i].type, 16, item.std.bagTypeSub[i].sub));
                        }
                    }
                    else
                    {
                        Debug.LogWarning(string.Format("myItemsBagTypeSubDictList don't contains [{0}]", item.std.bagTypeSub[i].type, 16));
                    }
                }

                // A worn dress item is removed from its pet's record and, when that pet is bound
                // in the scene under the player's id, passed to HandleDressEvent with no callback
                // so the pet's look is updated.
                if (item.IsUsed && item.Type == (int)ItemTypes.DRESS 
                    && userPetCloths.ContainsKey(item.uId) 
                    && userPetCloths[item.uId].ContainsKey(item.petsId)
                    &&userPetCloths[item.uId][item.petsId].Cloths.Contains(item))
                {
                    userPetCloths[item.uId][item.petsId].RemoveCloth(item);

                    // 判断是否有此pet 有则穿上
                    NNPetAI bind = PetAICtrl.i.GetBind(UserMgr.i.MyUserId + "_" + item.petsId);
                    if (null != bind)
                    {
                        List<BagItem> items = new List<BagItem>();
                        items.Add(item);
                        PetDressMgr.i.HandleDressEvent(bind.gameObject, items, null, null);
                    }
                }

                //// 穿在身上的脱下 生效 每次删除数量 小于
                if (item.IsUsed)
                {
                    Debug.Log("ItemManager.RecoverItem(item);");
                    // Any item still marked used is also taken back from the scene through
                    // ItemManager.RecoverItem.
                    ItemManager.RecoverItem(item, true);
                }

                Debug.Log("BagMgr.DeleteItem End!");
                if (null != FreshItem)
                {
                    FreshItem();
                }
            }
        }

        /// <summary>
        /// Only validates a purchase: a null shop item or an empty id gives UnKnown, missing space
        /// alerts the player and gives BagIsFull, and otherwise Sucess. Nothing is added to the bag
        /// and shopItem is never reassigned despite ref.
        /// </summary>
        public BuyShopItemRetType BuyItem(ref ShopItem shopItem, int buyCount)
        {
            if (shopItem == null)
            {
                return BuyShopItemRetType.UnKnown;
            }
            if (CommonUtils.IsEmpty(shopItem.sId))
            {
                return BuyShopItemRetType.UnKnown;
            }
            if (!IsHasSpace(shopItem, buyCount))
            {
                TipMgr.i.Alert(LocalLang.BAG_NO_MORE_SPACE);
                return BuyShopItemRetType.BagIsFull;
            }
            else
            {
                return BuyShopItemRetType.Sucess;// sucess
            }
        }
        /// <summary>
        /// Purchase side effects, called by ParseDataAndAddItem before the item is added; that
        /// order lets GetItemByKey below still return the count held before the purchase.
        /// </summary>
        void ExecuteIsBuyItem(BagItem item)
        {
            if (item.std != null)
            {
                #region 第一次购买家具
                if (item.std.Type == 4)
                {
                    // 第一次购买家具
                    AchievementMgr.i.UpdateAchievementProgress(ETaskActionType.E_BUY_FURNITURE_NUM, 1, true);
                }
                #endregion
                #region 修改装扮刷牙装扮
                // Buying BATH or BATHUP items hands them to an open BatheUI on the main thread;
                // inside the bath guide a BATHUP purchase also sets the guide step to 7 first.
                if (item.std.Type == 2)
                {
                    if (item.std.Sub == (int)ConsumablesSubs.BATH)
                    {
                        if (UserGuideMgr.i.IsDoingBath() && UserGuideMgr.i.IsGuideGoing)
                        {
                            GameBridge.yxClient.DispatchToMainThread(
                                delegate (BaseDto a)
                                {
                                    if ((null != UIParent.GetUI<BatheUI>()))
                                    {
                                        UIParent.GetUI<BatheUI>().isAddHairBrush = true;
                                        UIParent.GetUI<BatheUI>().OnSelectBathItem(item);
                                    }
                                }, null);// 牙刷
                        }
                        else
                        {
                            GameBridge.yxClient.DispatchToMainThread(
                                delegate (BaseDto a)
                                {
                                    if ((null != UIParent.GetUI<BatheUI>()))
                                    {
                                        UIParent.GetUI<BatheUI>().isAddHairBrush = true;
                                        UIParent.GetUI<BatheUI>().OnSelectBathItem(item);
                                    }
                                }, null);// 牙刷
                        }
                    }
                    if ((item.std.Sub == (int)ConsumablesSubs.BATHUP))
                    {
                        if (UserGuideMgr.i.IsDoingBath() && UserGuideMgr.i.IsGuideGoing)
                        {
                            UserGuideMgr.i.guideRecord.nCurrentGuideStep = 7;
                            GameBridge.yxClient.DispatchToMainThread(
                                delegate (BaseDto a)
                                {
                                    if ((null != UIParent.GetUI<BatheUI>()))
                                    {
                                        UIParent.GetUI<BatheUI>().isAddShampoo = true;
                                        UIParent.GetUI<BatheUI>().OnSelectBathItem(item);
                                    }
                                }, null);// 洗发水
                        }
                        else
                        {
                            GameBridge.yxClient.DispatchToMainThread(
                                delegate (BaseDto a)
                                {
                                    if ((null != UIParent.GetUI<BatheUI>()))
                                    {
                                        UIParent.GetUI<BatheUI>().isAddShampoo = true;
                                        UIParent.GetUI<BatheUI>().OnSelectBathItem(item);
                                    }
                                }, null);// 洗发水
                        }
                    }
                }
                #endregion
            }

            #region 购买商品
            // Stackable items report the amount gained: with 3 held and the server now reporting
            // 8, progress rises by 5, and a first purchase counts its whole num. Non-stacking
            // items count 1 each.
            if (item.std.maxAddNum > 1)
            {
                // 购买商品
                BagItem tmp = GetItemByKey(item.key);
                TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_BUY_GOODS, item.num - (null == tmp ? 0 : tmp.num), true, item.sId);
            }
            else
            { // 装扮 气泡类一个个的买
                TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_BUY_GOODS, 1, true, item.sId);
            }
            #endregion
            #region 服装
            // Dress purchases add one to the owned counts; limited dress outside the EYE, NECK and
            // FLOWER subs also records its Sub in limitClothesPartType, whose size feeds
            // E_HAVE_SIX_LIMIT_CLOTHES.
            if (item.std.Type == (int)ItemTypes.DRESS)
            {
                // 拥有任何新装扮+
                AchievementMgr.i.UpdateAchievementProgress(ETaskActionType.E_HAVE_CLOTHES_NUM, 1, true);
                if (item.std.mClothRank == ClothesLevel.Limited)
                {
                    AchievementMgr.i.UpdateAchievementProgress(ETaskActionType.E_HAVE_LIMIT_CLOTHES, 1, true);
                    if (item.std.Sub != (int)ClothesSubs.EYE && item.std.Sub != (int)ClothesSubs.NECK && item.std.Sub != (int)ClothesSubs.FLOWER)
                    {
                        limitClothesPartType[item.std.Sub] = item.std.Sub;
                    }
                }
            }
            #endregion
            #region 提示购买成功
            // The success notice is skipped only for OTHER items bought while ShopMgr auto-use is
            // on.
            if (!ShopMgr.i.isAutoUse || item.std.Sub != (int)ConsumablesSubs.OTHER)
            {
                // 购买成功
                NoticeUI.INote(string.Format(LocalLang.BUY_SUCESS, item.std.name));
            }
            #endregion
        }

        /// <summary>
        /// Parses a table of item hashtables for one user and adds each through AddItem. For other
        /// users the worn-cloth record and cached bag are cleared first, so the table replaces
        /// them; own items are merged into the existing pools instead. The flags add purchase side
        /// effects, a VIP package popup or a prize popup per item, each popup queued to the main
        /// thread.
        /// </summary>
        public void ParseDataAndAddItem(Hashtable table, string userId, bool isBuy = false, bool isSVipGiftPackage = false, bool isStreetCase = false)
        {
            Debug.Log("[BagMgr.ParseDataAndAddItem] Parse [" + userId + "] bag data begin!");
            if (table == null)
            { // 背包中没有该物品
                Debug.Log("[BagMgr.ParseDataAndAddItem] table == null ");
                return;
            }
            int clothesNum = 0;
            int limitClothesNum = 0;
            if (userPetCloths.ContainsKey(userId) && userId != UserMgr.i.strMyUserId)
            {
                userPetCloths[userId].Clear();
            }
            if (userBagItemDataPool.ContainsKey(userId))
            {
                userBagItemDataPool.Remove(userId);
            }
            Debug.LogError("[BagMgr.ParseDataAndAddItem] Parse [" + userId + "] bag data end! total item count is:" + table.Count);

            IDictionaryEnumerator enumerator = table.GetEnumerator();
            while (enumerator.MoveNext())
            {
                string key = enumerator.Key as string;
                Hashtable itemTable = CommonUtils.GetVal<Hashtable>(table, key);
                // Entries whose item_id has no definition come back null and are skipped before
                // any flag handling.
                BagItem item = ParseBagItem(itemTable, userId);
                if (item == null) continue;
                if (isBuy)
                {
                    ExecuteIsBuyItem(item);
                }
                if (isSVipGiftPackage)
                {
                    GameBridge.yxClient.DispatchToMainThread(delegate (BaseDto a)
                    {
                        if (null == VipUI.i)
                        {
                            return;
                        }
                        VipUI.i.OpenOpenPkgUI(item);
                    }, null);
                }
                if (isStreetCase)
                {
                    GameBridge.yxClient.DispatchToMainThread(delegate (BaseDto a)
                    {
                        if (item.std.maxAddNum > 1)
                        {
                            // On the main thread this runs at once, before AddItem: the bag holds
                            // the count from before, or nothing for a first one.
                            BagItem bagItem = GetItemByKey(item.key);
                            int held = bagItem == null ? 0 : bagItem.num;
                            // A difference of zero or less still shows a prize of 1; with 2 held
                            // and 5 received the popup shows 3.
                            if (item.num - held <= 0)
                            {
                                UserUpgradeUI.OpenUI(E_UPGRADE_UI_TYPE.E_GOT_PRIZE, item, string.Empty, 1);
                            }
                            else
                            {
                                UserUpgradeUI.OpenUI(E_UPGRADE_UI_TYPE.E_GOT_PRIZE, item, string.Empty, item.num - held);
                            }
                        }
                        else
                        {
                            UserUpgradeUI.OpenUI(E_UPGRADE_UI_TYPE.E_GOT_PRIZE, item, string.Empty, 1);
                        }
                    }, null);
                }
                // 系统用户的过期物品延长有效期
                if (userId != UserMgr.i.strMyUserId && userId == "10000" && item.isExpire)
                {
                    // Expired items of the user id "10000" get a new expiry three days ahead and
                    // ttlMoney 0, and this runs before the isExpire test below.
                    item.expireDay = DateTime.Now.AddDays(3d);
                    item.ttlMoney = 0;
                }
                #region 特殊处理
                // Expired items of other users are skipped entirely; own expired items are still
                // added, and an expired ADD_ACTIVE_CHANGEYARD paint has its location set to
                // Location.None.
                if (item.isExpire)
                {
                    if (userId != UserMgr.i.strMyUserId)
                    {
                        continue;
                    }
                    if (item.std.Type == (int)ItemTypes.PAINT)
                    {
                        switch ((PaintSubs)item.std.Sub)
                        {
                            case PaintSubs.ADD_ACTIVE_CHANGEYARD:
                                // 把这个到期的道具移出Location    新增 到期不从场景移除 到期不允许放置时再从场景移除
                                // 由于此处的过期的物品数量至少有一个，所以标示为None
                                item.location = Location.None;
                                break;
                            default:
                                break;
                        }
                    }
                }
                #endregion
                AddItem(item);

                // Counts are taken only while the visited user is the player, whatever userId is
                // being parsed.
                if (UserMgr.i.curVisitUserId == UserMgr.i.MyUserId)
                {
                    if (item.std.Type == (int)ItemTypes.DRESS)
                    {
                        clothesNum++;
                        if (item.std.mClothRank == ClothesLevel.Limited)
                        {
                            limitClothesNum++;
                            if (item.std.Sub != (int)ClothesSubs.EYE && item.std.Sub != (int)ClothesSubs.NECK && item.std.Sub != (int)ClothesSubs.FLOWER)
                            {
                                limitClothesPartType[item.std.Sub] = item.std.Sub;
                            }
                        }
                    }
                    if (item.IsHousePaintItem && item.IsUsed)
                    {
                        GameHelper.GetPaintMgr().AddStreetUsedItem(item);
                    }
                }
            }
            Debug.LogError("[BagMgr.ParseDataAndAddItem] Parse [" + userId + "] bag data end! total item count is:" + table.Count);
            if (UserMgr.i.curVisitUserId == UserMgr.i.MyUserId)
            {
                // A full load sends absolute clothes totals (last argument false); purchases skip
                // these two because ExecuteIsBuyItem already sent increments. limitClothesPartType
                // is never cleared here, so the six-part value is the number of distinct subs
                // recorded since this instance was created.
                if (!isBuy)
                {
                    AchievementMgr.i.UpdateAchievementProgress(ETaskActionType.E_HAVE_CLOTHES_NUM, clothesNum, false);
                    AchievementMgr.i.UpdateAchievementProgress(ETaskActionType.E_HAVE_LIMIT_CLOTHES, limitClothesNum, false);
                }
                AchievementMgr.i.UpdateAchievementProgress(ETaskActionType.E_HAVE_SIX_LIMIT_CLOTHES, limitClothesPartType.Count, false);
            }
            Debug.LogError("[BagMgr.ParseDataAndAddItem] Parse [" + userId + "] bag data end! total item count is:" + table.Count);
        }

        /// <summary>
        /// Parses with an empty fallback user id, so the table should carry user_id; when the
        /// definition is unknown the parse gives null, AddItem ignores it and null is returned.
        /// </summary>
        public BagItem AddItem(Hashtable table)
        {
            BagItem item = ParseBagItem(table);
            AddItem(item);
            return item;
        }

        /// <summary>
        /// Parses into a new BagItem through the overload below.
        /// </summary>
        public BagItem ParseBagItem(Hashtable table, string userId = "")
        {
            BagItem item = new BagItem();
            return ParseBagItem(item, table, userId);
        }
        /// <summary>
        /// Fills ret from the server fields and returns it, or null when item_id has no StdItem
        /// definition, in which case only sId and std have been set. A missing user_id falls back
        /// to userId, and the key is always sId + "_" + idx.
        /// </summary>
        public BagItem ParseBagItem(BagItem ret, Hashtable table, string userId = "")
        {
            string strItemId = CommonUtils.GetVal<string>(table, "item_id");
            ret.sId = strItemId;
            ret.std = ItemMgr.i.GetStdItem(strItemId);
            if (null == ret.std)
            {
                return null;
            }
            ret.expireDays = (uint)(ret.std.expire);
            ret.uId = CommonUtils.GetVal<string>(table, "user_id"); // 拥有物品的用户id
            if (CommonUtils.IsEmpty(ret.uId))
            {
                ret.uId = userId;
            }
            ret.isMy = ret.uId == UserMgr.i.strMyUserId;

            ret.petsId = CommonUtils.GetVal<int>(table, "pets_id");
            ret.idx = CommonUtils.GetVal<ulong>(table, "idx");
            string strExpire = CommonUtils.GetVal<string>(table, "expire");
            ret.expireDay = CommonUtils.DateParse(strExpire); // 有效期  
            ret.bind = CommonUtils.GetVal<int>(table, "bind");
            ret.num = CommonUtils.GetVal<int>(table, "num");
            ret.ttlMoney = CommonUtils.GetVal<int>(table, "ttl_money");
            
            ret.paintItemLocalPosition = CommonUtils.GetVal<Vector3>(table, "pos");
            ret.paintItemLocalEulerAngles = CommonUtils.GetVal<Vector3>(table, "angle");

            ret.location = (Location)(CommonUtils.GetVal<int>(table, "location"));
            // An own item reported at BathRoom is treated as not placed anywhere.
            if (ret.isMy && ret.location == Location.BathRoom)
            {
                //洗澡服道具
                ret.location = Location.None;
            }

            ret.findId = CommonUtils.GetVal<int>(table, "find_id");
            string findEndTimeString = CommonUtils.GetVal<string>(table, "find_end_time");
            ret.findEndTime = CommonUtils.DateParse(findEndTimeString);
            ret.findUserId = CommonUtils.GetVal<string>(table, "find_user_id");
            ret.find_nick_name = CommonUtils.GetVal<string>(table, "find_nick_name");
            // The nickname arrives Base64-encoded and the album path URL-encoded; both are decoded
            // before being stored.
            ret.find_nick_name = CommonUtils.Base64Decode(ret.find_nick_name);
            ret.photoAlbumImgPath = CommonUtils.GetVal<string>(table, "album_img_path");
            ret.photoAlbumImgPath = CommonUtils.URLDecode(ret.photoAlbumImgPath);
            ret.photoVer = CommonUtils.GetVal<int>(table, "album_img_ver");

            ret.createDateTime  = CommonUtils.GetVal<System.DateTime>(table,"gmt_create");

            ret.key = ret.sId + "_" + ret.idx;
            // per is a remaining fraction that depends on Type; any type not listed leaves it
            // unchanged.
            switch (ret.Type)
            {
                case (int)ItemTypes.DRESS:
                    // Example: 15 days left of 30 gives 0.5. The division is done in float, so
                    // expireDays 0 gives infinity or NaN rather than an exception.
                    ret.per = (float)((ret.expireDay.Subtract(BaseData.nowServerDateTime)).TotalDays) / ret.expireDays;
                    break;
                case (int)ItemTypes.PAINT:
                    // For paint, per is the smaller of the time left and the money left. Example:
                    // 24 of 30 days (0.8) and ttlMoney 40 of 100 (0.6) give 0.6. integralPer is
                    // computed before the zero test; being float, a zero PaintMaxTtlMoney gives
                    // infinity or NaN, which the branch then ignores.
                    float timePer = (float)((ret.expireDay.Subtract(BaseData.nowServerDateTime)).TotalDays) / ret.expireDays;
                    float integralPer = (float)(ret.std.PaintMaxTtlMoney - ret.ttlMoney) / ret.std.PaintMaxTtlMoney;
                    if (ret.std.PaintMaxTtlMoney == 0)//表示该物品不限制使用积分数 则根据时间结算
                    {
                        ret.per = timePer;
                    }
                    else
                    {
                        ret.per = timePer < integralPer ? timePer : integralPer;
                    }
                    break;
                case (int)ItemTypes.PROP:
                    // Example: num 3 with buyAddNum 10 gives 0.3.
                    ret.per = (float)ret.num / ret.std.buyAddNum;
                    break;
            }
            if (ret.sId == "60400001")
            {
                Debug.LogError("1123123:DateTime.MinValue::" + DateTime.MinValue + "   ret.expireDay::" + ret.expireDay);
            }
            return ret;
        }


        /// <summary>
        /// 记录商品卖出的数量
        /// 由于展示在背包中的商品有可能是抽象化后的数量
        /// </summary>
        /// <param name="key"></param>
        /// <param name="item"></param>
        private void SetSaleData(string key, BagItem item)
        {
            // Selling the same key again overwrites the entry, so each item is listed once in the
            // commit.
            saleData[key] = item;
        }
        /// <summary>
        /// 自己的背包界面关闭的时候 提交本次会话出售的物品清单
        /// </summary>
        public void CommitSale()
        {
            // Sends every item sold since the last commit in one DeleteItem request, skips the
            // request when nothing was sold, and always clears the record.
            List<BagItem> toDeleteList = new List<BagItem>();
            Dictionary<string, BagItem>.Enumerator enumerator = saleData.GetEnumerator();
            while (enumerator.MoveNext())
            {
                string key = enumerator.Current.Key;
                toDeleteList.Add(saleData[key]);
            }
            if (toDeleteList.Count > 0)
            {
                GameBridge.logicMgr.GetLogic<Game.Logic.BagLogic>().DeleteItem(toDeleteList);
            }
            saleData.Clear();
        }

        public BagItem GetBagItemBySub(List<BagItem> list, PaintSubs wantedSub)
        {
            // Null or empty input gives null.
            if (list == null || list.Count == 0) return null;
            int count = list.Count;

            List<BagItem> tmpItems = new List<BagItem>();
            for (int i = 0; i < count; i++)
            {
                BagItem bi = list[i];
                if (bi.Sub == (int)wantedSub)
                {
                    tmpItems.Add(bi);
                }
            }

            int len = tmpItems.Count;
            if (len == 0) return null;
            // Picks one of the items whose Sub equals wantedSub through
            // CommonUtils.GetRandomInt(0, len); null when none match.
            int randIndex = CommonUtils.GetRandomInt(0, len);
            return tmpItems[randIndex];
        }
    }

}
