/*
 * Loads the shop catalogue from XML into several lookup tables and answers shop queries, purchase
 * checks and UI navigation. The xml setter turns each item node into a ShopItem and stores every
 * item by id in shopDict. It files only sellable items under their standard item's type and
 * sub-type, under their sale type and, when marked hot, in a hot list for their type. Queries
 * return the stored lists, or null when a key is missing. BuyItem checks expiry, VIP levels, buy
 * limits, funds and stock in that order, and only then hands the purchase to BagMgr. The setter
 * appends to the existing tables, so GC must run before a reload.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Game.Dto;
using Random = UnityEngine.Random;
using Com.Zalsafen.Common.Data;
namespace Com.Zalsafen.Game.Manager
{
    public class ShopMgr
    {
        /// <summary>
        /// Every parsed item keyed by item id, including items that are not for sale or that were
        /// filtered out of the other tables.
        /// </summary>
        private Dictionary<string, ShopItem> shopDict = new Dictionary<string, ShopItem>();

        /// <summary>
        /// Sellable items grouped by shop type, then by sub-type.
        /// </summary>
        private Dictionary<int, Dictionary<int, List<ShopItem>>> shopTypeSubDict = new Dictionary<int, Dictionary<int, List<ShopItem>>>();

        /// <summary>
        /// Sellable items grouped by sale type, then by shop type.
        /// </summary>
        private Dictionary<ShopItemSaleType, Dictionary<int, List<ShopItem>>> shopSaleTypeDict = new Dictionary<ShopItemSaleType, Dictionary<int, List<ShopItem>>>();
        
        /// <summary>
        /// Items whose hot value is 1, grouped by shop type.
        /// </summary>
        public Dictionary<int, List<ShopItem>> shopHotSaleDict = new Dictionary<int, List<ShopItem>>();

        /// <summary>
        /// 道具抢购次数记录字段
        /// </summary>
        public Dictionary<string, int> saledOutItemNumDict;

        public bool isAutoUse;

        /// <summary>
        /// Private constructor: instances come only from the i property.
        /// </summary>
        private ShopMgr()
        {
            saledOutItemNumDict = new Dictionary<string, int>();
        }

        private static ShopMgr _i;
        public static ShopMgr i
        {
            get
            {
                if (_i == null)
                {
                    _i = new ShopMgr();
                }
                return _i;
            }
        }

        /// <summary>
        /// Returns the cached list itself, or null if either the type or the sub-type has no items.
        /// </summary>
        public List<ShopItem> GetShopList(int type, int sub)
        {
            if (!shopTypeSubDict.ContainsKey(type))
            {
                return null;
            }
            if (!shopTypeSubDict[type].ContainsKey(sub))
            {
                return null;
            }
            return shopTypeSubDict[type][sub];
        }
		
		public List<ShopItem> GetHotItemList(int type)
        {
            if (shopHotSaleDict.ContainsKey(type))
            {
                return shopHotSaleDict[type];
            }
            return null;
        }

        /// <summary>
        /// The lookup order is the reverse of the parameter order: sale type first, then shop type.
        /// </summary>
        public List<ShopItem> GetShopList(int shopType, ShopItemSaleType saleType)
        {
            if (!shopSaleTypeDict.ContainsKey(saleType))
            {
                return null;
            }
            if (!shopSaleTypeDict[saleType].ContainsKey(shopType))
            {
                return null;
            }
            return shopSaleTypeDict[saleType][shopType];
        }

        /// <summary>
        /// 获得指定商品
        /// </summary>
        /// <param name="itemId">商品id</param>
        /// <returns>shopItem</returns>
        public ShopItem GetData(string itemId)
        {
            if (!shopDict.ContainsKey(itemId))
            {
                return null;
            }
            return shopDict[itemId];
        }

        public void OpenShopPower(object param)
        {
            i.GotoShop("20501001");
        }
        public void OpenShopBone(object param)
        {
            i.GotoShop("70100101");
        }
        public void OpenAdoptCard(object param)
        {
            i.GotoShop("60200001");
        }

        /// <summary>
        /// Looks up the standard item and casts it to object, so the overload below handles it.
        /// </summary>
        public void GotoShop(string itemId)
        {
            var std = ItemMgr.i.GetStdItem(itemId);
            GotoShop((object)std);
        }

        /// <summary>
        /// param must be a StdItem; the shop opens on that item's type and sub-type.
        /// </summary>
        public void GotoShop(object param)
        {
            var item = param as StdItem;
            var type = item.shopTypeSub.type;
            var sub = item.shopTypeSub.sub;
            ShopUI.OpenUI(0, type, sub);
        }

        /// <summary>
        /// Must run before xml is assigned again, because the setter adds to the lists without
        /// checking for items already in them.
        /// </summary>
        public void GC()
        {
            shopDict.Clear();
            shopTypeSubDict.Clear();
            shopSaleTypeDict.Clear();
            shopHotSaleDict.Clear();
            saledOutItemNumDict.Clear();
        }

        public string xml
        {
            set
            {
                // Each child node yields one ShopItem, built from its attributes in document
                // order.
                foreach (XmlNode item in XMLFactory.GetChildNodes(value))
                {
                    var shopItem = new ShopItem();
                    var nodeAttrParsed = false;
                    foreach (XmlAttribute node in item.Attributes)
                    {
                        var nodeValue = node.Value;
                        // Once item_id has been read and no standard item was found, every later
                        // attribute is skipped and the item is marked not for sale. Attributes
                        // that come before item_id are still parsed.
                        if (nodeAttrParsed && shopItem.std == null)
                        {
                            shopItem.isSale = false;
                            continue;
                        }
                        switch (node.Name)
                        {
                            //shop.xml
                            case "item_id":
                                shopItem.sId = node.Value;
                                // The final filter below relies on this lookup: items whose std,
                                // or whose std.shopTypeSub, is null are kept only in shopDict.
                                shopItem.std = ItemMgr.i.GetStdItem(shopItem.sId);
                                nodeAttrParsed = true;
                                break;
                            case "price":
                                shopItem.price = CommonUtils.ParseFloat(node.Value);
                                break;
                            case "currency_type":
                                shopItem.currencyType = (CurrencyType)uint.Parse(node.Value);
                                break;
                            case "sale":
                                // Any nonzero number counts as on sale.
                                shopItem.isSale = int.Parse(node.Value) != 0 ? true : false;
                                break;
                            case "sale_type":
                                shopItem.saleType = (ShopItemSaleType)int.Parse(node.Value);
                                break;

                            /*
                            如果没有限购数量的限制则 sale_limit=“0” 或者不填
                            如果需要限购，格式如下
                            例1   sale_limit=“5|”   保持原样，在竖线前面接数量
                            例2   有限购需求，而且已经确定了限购区间，则格式为 sale_limit=“5|2016/11/01_2016/12/01”
                                        在竖线前面接数量，在竖线后面接起始时间和结束时间，中间用下划线连接
                            */

                            case "sale_limit":
                                // "0" or an empty value means no purchase limit, and both times
                                // are set to the current local time.
                                if ("0" == node.Value || CommonUtils.IsEmpty(node.Value))
                                {
                                    shopItem.maxSaleCount = 0;
                                    shopItem.saleStartTime = System.DateTime.Now;
                                    shopItem.saleEndTime = System.DateTime.Now; ;
                                }
                                else
                                {
                                    // How the split works out: "5|" gives ["5", ""], so the count
                                    // is 5 and, because "" has no '_', both times are set to now.
                                    // "5" gives one part and only sets the count. A value with two
                                    // '|' gives three parts and falls to the default case.
                                    string[] valArr = node.Value.Split('|');
                                    switch (valArr.Length)
                                    {
                                        case 2:
                                            shopItem.maxSaleCount = int.Parse(valArr[0]);

                                            string[] timeArray = valArr[1].Split('_');
                                            if (timeArray.Length == 2)
                                            {
                                                shopItem.saleStartTime = DateTime.Parse(timeArray[0]);
                                                shopItem.saleEndTime = DateTime.Parse(timeArray[1]);
                                            }
                                            else
                                            {
                                                shopItem.saleStartTime = System.DateTime.Now;
                                                shopItem.saleEndTime = System.DateTime.Now; ;
                                            }
                                            break;
                                        case 1:
                                            // A single part that contains '_' is read only as a
                                            // start_end date range, and maxSaleCount keeps
                                            // whatever value it already had.
                                            if (valArr[0].Contains("_"))
                                            {
                                                string[] timeArray1 = valArr[0].Split('_');
                                                if (timeArray1.Length == 2)
                                                {
                                                    shopItem.saleStartTime = DateTime.Parse(timeArray1[0]);
                                                    shopItem.saleEndTime = DateTime.Parse(timeArray1[1]);
                                                }
                                                else
                                                {
                                                    shopItem.saleStartTime = System.DateTime.Now;
                                                    shopItem.saleEndTime = System.DateTime.Now; ;
                                                }
                                            }
                                            else
                                            {
                                                shopItem.maxSaleCount = int.Parse(valArr[0]);
                                            }
                                            break;
                                        default:
                                            shopItem.maxSaleCount = 0;
                                            shopItem.saleStartTime = System.DateTime.Now;
                                            shopItem.saleEndTime = System.DateTime.Now; ;
                                            break;
                                    }

                                }
                                break;
                            case "vip_max_buy_count":
                                if (CommonUtils.IsEmpty(node.Value))
                                {
                                    break;
                                }
                                // The format is vipLevel_maxCount pairs separated by commas:
                                // "3_5,6_10" maps VIP 3 to 5 and VIP 6 to 10. Pairs without
                                // exactly two parts are ignored, and a repeated level keeps its
                                // last value.
                                shopItem.vipLevelMaxBuyCount = new Dictionary<int, int>();
                                string[] valArr1 = node.Value.Split(',');
                                foreach (string v in valArr1)
                                {
                                    string[] kv = v.Split('_');
                                    if (kv.Length == 2)
                                    {
                                        int key = CommonUtils.ParseInt(kv[0]);
                                        int val = int.Parse(kv[1]);
                                        shopItem.vipLevelMaxBuyCount[key] = val;
                                    }
                                }
                                break;
                            case "hot":
                                shopItem.hot = CommonUtils.ParseInt(node.Value);
                                break;
                            case "vip_off":
                                shopItem.vipOff = CommonUtils.ParseInt(node.Value);
                                break;
                            default:
                                break;
                        }
                    }
                    // Stored here before any filtering, so GetData can find items that none of the
                    // lists contain.
                    shopDict[shopItem.sId] = shopItem;
                    if (!shopItem.isSale) { continue; }
                    if (shopItem.std == null || shopItem.std.shopTypeSub == null) { continue; }
                    // Cash items are kept only when the platform returned by PrisaLin.GetPlat()
                    // equals one of the '_'-separated tokens in std.emboitement.
                    if (shopItem.currencyType == CurrencyType.Cash)
                    {
                        var clientSupports = shopItem.std.emboitement.Split('_');
                        var found = false;
                        for (int i = 0; i < clientSupports.Length; i++)
                        {
                            if (PrisaLin.GetPlat() == clientSupports[i])
                            {
                                found = true;
                                break;
                            }
                        }
                        if (!found) { continue; }
                    }
                    if (null != shopItem.std && null != shopItem.std.shopTypeSub)
                    {
                        if (!shopTypeSubDict.ContainsKey(shopItem.std.shopTypeSub.type))
                        {
                            shopTypeSubDict[shopItem.std.shopTypeSub.type] = new Dictionary<int, List<ShopItem>>();
                        }
                        if (!shopTypeSubDict[shopItem.std.shopTypeSub.type].ContainsKey(shopItem.std.shopTypeSub.sub))
                        {
                            shopTypeSubDict[shopItem.std.shopTypeSub.type][shopItem.std.shopTypeSub.sub] = new List<ShopItem>();
                        }
                        shopTypeSubDict[shopItem.std.shopTypeSub.type][shopItem.std.shopTypeSub.sub].Add(shopItem);
                    }
                    // The sale-type lists are keyed by shop type only, not by sub-type.
                    if (!shopSaleTypeDict.ContainsKey(shopItem.saleType))
                    {
                        shopSaleTypeDict[shopItem.saleType] = new Dictionary<int, List<ShopItem>>();
                    }
                    if (!shopSaleTypeDict[shopItem.saleType].ContainsKey(shopItem.std.shopTypeSub.type))
                    {
                        shopSaleTypeDict[shopItem.saleType][shopItem.std.shopTypeSub.type] = new List<ShopItem>();
                    }
					// Hot items go into the hot list in addition to the type/sub-type and
					// sale-type lists.
					if (shopItem.hot == 1)
                    {
                        if (shopHotSaleDict.ContainsKey(shopItem.std.shopTypeSub.type))
                        {
							shopHotSaleDict[shopItem.std.shopTypeSub.type].Add(shopItem);
                        }
                        else
                        {
                            shopHotSaleDict[shopItem.std.shopTypeSub.type] = new List<ShopItem>();
                            shopHotSaleDict[shopItem.std.shopTypeSub.type].Add(shopItem);
                        }
                    }
                    shopSaleTypeDict[shopItem.saleType][shopItem.std.shopTypeSub.type].Add(shopItem);
                }
            }
        }

        /// <summary>
        /// The checks stop at the first failure, so the result names only the earliest unmet
        /// condition. Cost is priceAfterOff times buyCount: with a price of 10 and buyCount 3, the
        /// user needs 30. Bone items can be paid from Bone plus BindBone, BoneNotBind items only
        /// from Bone, and Gold items from Gold; other currencies get no balance check here.
        /// Sold-out is checked last, after funds.
        /// </summary>
        public BuyShopItemRetType BuyItem(ref ShopItem item, int vip, int extremeVIP, int buyCount)
        {
            if (item.IsOverdue)
            {
                return BuyShopItemRetType.Overdue;
            }
            if (!item.IsVipLevelMeetRequirements(vip))
            {
                return BuyShopItemRetType.PoorVip;
            }
            if (!item.IsExtremeVIPMeetRequirements(extremeVIP))
            {
                return BuyShopItemRetType.PoorExtremeVip;
            }
            if (!item.IsHaveEnoughBuyCount(vip, buyCount))
            {
                // At VIP 15 or above, the limit is reported as reached rather than as a limit that
                // a higher VIP level could raise.
                if (vip >= 15)
                {
                    return BuyShopItemRetType.ReachMaxCount;
                }
                return BuyShopItemRetType.PoorBuyCount;
            }
            if (item.currencyType == CurrencyType.Bone)
            {
                if (UserMgr.i.MyUserData.moneyData.Bone + UserMgr.i.MyUserData.moneyData.BindBone < item.priceAfterOff * buyCount)
                {
                    return BuyShopItemRetType.PoorBone;
                }
            }
            else if (item.currencyType == CurrencyType.Gold)
            {
                if (UserMgr.i.MyUserData.moneyData.Gold < item.priceAfterOff * buyCount)
                {
                    return BuyShopItemRetType.PoorGold;
                }
            }
            else if (item.currencyType == CurrencyType.BoneNotBind)
            {
                if (UserMgr.i.MyUserData.moneyData.Bone < item.priceAfterOff * buyCount)
                {
                    return BuyShopItemRetType.PoorBone;
                }
            }
            if (item.IsSaleOut)
            {
                return BuyShopItemRetType.SellOut;
            }
            // Reached only when every check passes; the result then comes from BagMgr.
            return DoBuyItem(ref item, buyCount);
        }

        private BuyShopItemRetType DoBuyItem(ref ShopItem item, int buyCount)
        {
            return BagMgr.i.BuyItem(ref item, buyCount);
        }

        /// <summary>
        /// Runs the same checks as BuyItem for a single unit without buying. UnKnown here means
        /// every check passed. BoneNotBind has no branch here.
        /// </summary>
        public BuyShopItemRetType CheckIfCanBuy(ShopItem item)
        {
            // Takes the VIP levels from the current user's data instead of from parameters.
            int vip = UserMgr.i.MyUserData.VipLevel;
            int extremeVIP = UserMgr.i.MyUserData.ExtremeVIP;
            int inputNum = 1;

            if (item.IsOverdue)
            {
                return BuyShopItemRetType.Overdue;
            }
            if (!item.IsVipLevelMeetRequirements(vip))
            {
                return BuyShopItemRetType.PoorVip;
            }
            if (!item.IsExtremeVIPMeetRequirements(extremeVIP))
            {
                return BuyShopItemRetType.PoorExtremeVip;
            }
            if (!item.IsHaveEnoughBuyCount(vip, inputNum))
            {
                if (vip >= 15)
                {
                    return BuyShopItemRetType.ReachMaxCount;
                }
                return BuyShopItemRetType.PoorBuyCount;
            }
            if (item.currencyType == CurrencyType.Bone)
            {
                if (UserMgr.i.MyUserData.moneyData.Bone + UserMgr.i.MyUserData.moneyData.BindBone < item.priceAfterOff * inputNum)
                {
                    return BuyShopItemRetType.PoorBone;
                }
            }
            else if (item.currencyType == CurrencyType.Gold)
            {
                if (UserMgr.i.MyUserData.moneyData.Gold < item.priceAfterOff * inputNum)
                {
                    return BuyShopItemRetType.PoorGold;
                }
            }
            if (item.IsSaleOut)
            {
                return BuyShopItemRetType.SellOut;
            }
            return BuyShopItemRetType.UnKnown;
        }


        public void OpenItemDetailUI(BaseItem item, CallFunc OkCallBack)
        {

            // The UI is added to the top layer before it is fetched, and it is filled in only if
            // the fetch finds it.
            UIParent.AddUIToLayer<ItemDetailUI>(UILayerDef.TopLayer);
            ItemDetailUI shopUI = UIParent.GetUI<ItemDetailUI>();
            if (null != shopUI)
            {
                shopUI.SetItemDetailPanelInfo(item, OkCallBack);
            }

        }

        /// <summary>
        /// Picks one random item id from each of sub-types 0 to 5 of shop type 1. Random.Range with
        /// int bounds excludes the upper bound, so any index in the list can be chosen. Empty
        /// sub-types are skipped, so the array can hold fewer than six ids.
        /// </summary>
        public string[] GetRandClothes()
        {
            var strList = new List<string>();
            for (var i = 0; i < 6; i++)
            {
                var list = GetShopList(1, i);
                if (list != null && list.Count > 0)
                {
                    var rand = Random.Range(0, list.Count);
                    strList.Add(list[rand].sId);
                }
            }
            return strList.ToArray();
        }

        /// <summary>
        /// On a successful ShopDto reply, this finds the bought item in the bag, uses it on the
        /// current pet, lowers its bag count and plays the pay sound. Failures and other reply
        /// types do nothing.
        /// </summary>
        private void BuyAndUseBuyCallBack(BaseDto dto)
        {
            if (dto.IsSuccess && dto is ShopDto)
            {
                var item = BagMgr.i.GetDataByItemId(((ShopDto)dto).itemId);
                Tool.GameBridge.logicMgr.GetLogic<BagLogic>().UseDisposableBagItem(item, PetAICtrl.i.CurrPetAI.mPetData);
                BagMgr.i.DecreaseItemNum(item);
                AudioFactory.i.PlaySound("Audio/Sound/pay", false);
            }
        }

    }
}
