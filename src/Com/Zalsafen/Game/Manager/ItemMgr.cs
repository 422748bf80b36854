/*
 * Builds and serves the static item tables. Three XML setters parse config text into dictionaries,
 * and the lookup methods return an entry, or null when the key is absent. The xml setter turns
 * each node into a StdItem. It decodes several attributes split by underscores, commas and hashes,
 * whose meaning depends on the item's type and sub-type. It then indexes the item both by string
 * id and by type then sub-type. Paint items fetch their find levels through GetPaintFindProp, so
 * paintFindXml must be set before xml or those entries stay null. No setter ever clears a table;
 * each one adds to or overwrites the tables of the one instance reached through i.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.UI;
using UnityEngine;
using Com.Zalsafen.Common.Net;

namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// 物品管理，背包相关逻辑写在BagMgr类中
    /// </summary>
    public class ItemMgr
    {
        /// <summary>
        /// Holds the single instance that the i property creates on first access.
        /// </summary>
        private static ItemMgr _i;

        /// <summary>
        /// itemType,subType,itemIds
        /// </summary>
        private Dictionary<int, Dictionary<int, List<StdItem>>> m_TypeSubItemDict = new Dictionary<int, Dictionary<int, List<StdItem>>>();

        /// <summary>
        /// Returns every item loaded under one type and sub-type pair. It returns null, not an
        /// empty list, when either key was never seen.
        /// </summary>
        public List<StdItem> GetItemLtByTypeSub(int type, int sub)
        {
            // Both levels must be checked, because a type can exist in the outer dictionary
            // without the requested sub-type.
            if (m_TypeSubItemDict.ContainsKey(type) && m_TypeSubItemDict[type].ContainsKey(sub))
            {
                // This is the stored list itself, so a caller that adds or removes entries changes
                // the index for every later lookup.
                return m_TypeSubItemDict[type][sub];
            }
            return null;
        } 
        /// <summary>
        /// 所有物品Id及其属性
        /// </summary>
        private Dictionary<string, StdItem> itemDict = new Dictionary<string, StdItem>();

        /// <summary>
        /// 所有物品Id及其属性
        /// </summary>
        public Dictionary<string, StdItem> ItemDict
        {
            // This exposes the live dictionary, so callers can read it and also change it
            // directly.
            get { return itemDict; }
        }

        /// <summary>
        /// 物品表中是否包含该物品
        /// </summary>
        /// <param name="itemId"></param>
        /// <returns></returns>
        public bool HasItem(string itemId)
        {
            // The lookup is exact and case-sensitive on the string id, the same key the xml setter
            // stores under.
            return itemDict.ContainsKey(itemId);
        }

        /// <summary>
        /// 获取一件物品
        /// </summary>
        /// <param name="itemId"></param>
        /// <returns></returns>
        public StdItem GetStdItem(string itemId)
        {
            // An empty id is rejected here, before the dictionary is touched.
            if (CommonUtils.IsEmpty(itemId))
            {
                return null;
            }

            // A missing id gives null rather than the exception the indexer would throw.
            if (!itemDict.ContainsKey(itemId))
            {
                return null;
            }
            return itemDict[itemId];
        }

        /// <summary>
        /// 物品描述
        /// </summary>
        private Dictionary<string, ItemDescription> itemDesDict = new Dictionary<string, ItemDescription>();      

        /// <summary>
        /// Returns the name and description entry loaded by itemDesXml, or null if that id had no
        /// description node.
        /// </summary>
        public ItemDescription GetItemDes(string itemId)
        {
            if (itemDesDict.ContainsKey(itemId))
            {
                return itemDesDict[itemId];
            }
            return null;
        }

        /// <summary>
        /// 照片查找类
        /// </summary>
        private Dictionary<int, PaintFindProp> paintFindDict = new Dictionary<int, PaintFindProp>();

        /// <summary>
        /// Returns the find-level entry loaded by paintFindXml, or null. Paint items call this
        /// while the xml setter parses their special_attr.
        /// </summary>
        public PaintFindProp GetPaintFindProp(int id)
        {
            if (paintFindDict.ContainsKey(id))
            {
                return paintFindDict[id];
            }
            return null;
        }

        /// <summary>
        /// The constructor is private, so the only instance is the one the i property creates.
        /// </summary>
        private ItemMgr()
        {
        }

        /// <summary>
        /// Creates the instance on first access and returns the same one on every later access.
        /// </summary>
        public static ItemMgr i
        {
            get
            {
                if (_i == null)
                    _i = new ItemMgr();

                return _i;
            }
        }

        /// <summary>
        /// 物品数据
        /// </summary>
        public string xml
        {
            // Each call parses one XML document and merges its items into itemDict and
            // m_TypeSubItemDict; items from earlier calls are kept.
            set
            {
                // Each child node of the document becomes one StdItem.
                XmlNodeList itemList = XMLFactory.GetChildNodes(value);
                foreach (XmlNode itemNode in itemList)
                {
                    StdItem item = new StdItem();
                    // Attributes are handled in the order they appear on the node. The fbx_id,
                    // emboitement and special_attr cases branch on item.Type and item.Sub as they
                    // stand when that attribute is reached.
                    foreach (XmlAttribute attribute in itemNode.Attributes)
                    {
                        switch (attribute.Name)
                        {
                            // Attribute names not listed in this switch are ignored.
                            case "item_id":
                                item.sId = attribute.Value;
                                // nId is parsed from the same item_id text with
                                // CommonUtils.ParseInt16, so the string id and the numeric id
                                // always come from one attribute.
                                item.nId = CommonUtils.ParseInt16(attribute.Value);
                                break;
                            case "max_num":
                                item.maxAddNum = CommonUtils.ParseInt(attribute.Value);
                                break;
                            case "buy_add_num":
                                item.buyAddNum = CommonUtils.ParseInt(attribute.Value);
                                break;
                            case "expire":
                                item.expire = CommonUtils.ParseInt(attribute.Value);
                                break;
                            case "is_tradeable":
                                // Only the value 1 makes the item tradeable; any other number
                                // leaves it false.
                                item.isTradeable = CommonUtils.ParseInt(attribute.Value) == 1;
                                break;
                            case "level":
                                item.level = CommonUtils.ParseInt(attribute.Value);
                                break;
                            case "vip":
                                item.vip = CommonUtils.ParseInt(attribute.Value);
                                break;
                            case "extreme_vip":
                                item.extremeVIP = CommonUtils.ParseInt(attribute.Value);
                                break;
                            case "icon_id":
                                item.iconId = attribute.Value;
                                break;

                            #region special

                            // For STREET_BUILD items the value may carry a scale after an
                            // underscore. For example, "A_2" gives fbxId "A" and an fbxScale
                            // parsed from "2". All other types keep the raw value.
                            case "fbx_id":
                                if (item.Type == (int)ItemTypes.STREET_BUILD)
                                {
                                    if (!CommonUtils.IsEmpty(attribute.Value))
                                    {
                                        string[] arr = attribute.Value.Split('_');
                                        item.fbxId = arr[0];
                                        // A value with no underscore sets only fbxId and leaves
                                        // fbxScale untouched. Any parts after the second are
                                        // ignored.
                                        if (arr.Length >= 2)
                                        {
                                            item.fbxScale = CommonUtils.ParseFloat(arr[1]);
                                        }                                        
                                    }
                                    else
                                    {
                                        // An empty value is stored as it is, without being split.
                                        item.fbxId = attribute.Value;
                                    }
                                    
                                }
                                else
                                {
                                    item.fbxId = attribute.Value;
                                }
                                break;
                            case "png_id":
                                item.pngId = attribute.Value;
                                break;
                            case "emboitement":
                                // The raw text is always kept in emboitement, and STREET_BUILD
                                // items also decode it below according to their sub-type.
                                item.emboitement = attribute.Value;

                                #region 装修相关

                                if (item.Type == (int)ItemTypes.STREET_BUILD)
                                {
                                    if (item.Sub == (int)StreetBuildDefaultType.TV)
                                    {
                                        if (!CommonUtils.IsEmpty(attribute.Value)) //数据数字ID之间用,分割
                                        {
                                            // For the TV sub-type the value is a comma-separated
                                            // list of item ids. For example, "3,7" gives the array
                                            // {"3","7"}.
                                            item.dftStreetItemIds = attribute.Value.Split(',');
                                        }
                                        
                                    }
                                    else if (item.Sub == (int)StreetBuildDefaultType.PHOTO_ALBUM)
                                    {
                                        if (!CommonUtils.IsEmpty(attribute.Value))   //10_381_136_0.3_0.8 特效Type_特效宽度_特效高度_FBX资源放大倍数_虫洞和照片特效放大倍数
                                        {
                                            // The photo album format has five underscore-separated
                                            // fields, in the order given in the comment above.
                                            string[] prd = attribute.Value.Split('_');
                                            // Any other field count leaves all five album fields
                                            // at their defaults.
                                            if(prd.Length == 5)
                                            {
                                                // The first field is parsed as an int, narrowed to a
                                                // byte, and then cast to PaintItemShakeType.
                                                item.shakeType = (PaintItemShakeType)(byte)CommonUtils.ParseInt(prd[0]);
                                                item.photoAlbumWidth = CommonUtils.ParseInt(prd[1]);
                                                item.photoAlbumHeight = CommonUtils.ParseInt(prd[2]);

                                                item.scaleAlbumFbx = CommonUtils.ParseFloat(prd[3]);
                                                item.scaleAlbumIcon = CommonUtils.ParseFloat(prd[4]);
                                            }                                            
                                        }
                                    }
                                    else if (item.Sub == (int)StreetBuildDefaultType.GREEN_CRYSTAL ||
                                        item.Sub == (int)StreetBuildDefaultType.BULE_CRYSTAL ||
                                        item.Sub == (int)StreetBuildDefaultType.RED_CRYSTAL)
                                    {
                                        // For the three crystal sub-types the value is
                                        // "maxZ_minZ", optionally followed by "#1" or "#2".
                                        if (!CommonUtils.IsEmpty(attribute.Value))    //可以看见自己背包、商城最大和最小Z位置 可选是否添加特效或贴图 格式maxZ_minZ#1(或2)
                                        {
                                            if (attribute.Value.Contains("#"))   //1:添加特效， 2：添加贴图
                                            {
                                                // The value contains a '#', so Split yields at least
                                                // two parts and values[1] is always present.
                                                string[] values = attribute.Value.Split('#');
                                                if (!CommonUtils.IsEmpty(values[0]))
                                                {
                                                    string[] arrMaxMin = values[0].Split('_');
                                                    // The Z bounds are set only when the part before the
                                                    // '#' has exactly two fields.
                                                    if (arrMaxMin.Length == 2)
                                                    {
                                                        item.maxZPosition = CommonUtils.ParseInt(arrMaxMin[0]);
                                                        item.minZPosition = CommonUtils.ParseInt(arrMaxMin[1]);
                                                    }
                                                }

                                                if (!CommonUtils.IsEmpty(values[1]))
                                                {
                                                    // For example, "300_100#1" gives maxZPosition 300
                                                    // and minZPosition 100, with hasAddedEffect true and
                                                    // hasAddedTexture false. "#2" gives the reverse, and
                                                    // any other number leaves both false.
                                                    item.hasAddedEffect = (CommonUtils.ParseInt(values[1]) == 1);
                                                    item.hasAddedTexture = (CommonUtils.ParseInt(values[1]) == 2);
                                                }
                                            }
                                            else
                                            {
                                                // Without a '#', the whole value is read as the two
                                                // Z bounds.
                                                string[] arrMaxMin = attribute.Value.Split('_');
                                                if (arrMaxMin.Length == 2)
                                                {
                                                    item.maxZPosition = CommonUtils.ParseInt(arrMaxMin[0]);
                                                    item.minZPosition = CommonUtils.ParseInt(arrMaxMin[1]);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Every other STREET_BUILD sub-type reads the whole value
                                        // as a single integer, PaintMaxTtlMoney.
                                        item.PaintMaxTtlMoney = CommonUtils.ParseInt(attribute.Value); //临时存储珍藏馆能获得的最大基础金币数
                                    }
                                }

                                #endregion

                                break;
                            case "special_attr":
                                // The layout of special_attr depends on the item type. Types not
                                // listed here ignore the attribute.
                                switch ((ItemTypes)item.Type)
                                {
                                    case ItemTypes.CONSUMABLES:
                                        // These consumable sub-types share a "x_type_value"
                                        // layout. The first field is never read.
                                        if (item.Sub == (int)ConsumablesSubs.FOOD_POT ||
                                          item.Sub == (int)ConsumablesSubs.WATER_POT ||
                                          item.Sub == (int)ConsumablesTypes.ATTR_ENHANCE ||
                                          item.Sub == (int)ConsumablesTypes.HAIR_DYE ||
                                          item.Sub == (int)ConsumablesTypes.BABY ||
                                          item.Sub == (int)ConsumablesTypes.WASH)
                                        //属性加成
                                        {
                                            string[] strs = attribute.Value.Split('_');
                                            if (strs.Length == 3)
                                            {
                                                // int.Parse throws on non-numeric text, so a bad
                                                // value here stops the whole parse, unlike the
                                                // CommonUtils parsers used elsewhere.
                                                item.attributeType = (AttributeType)int.Parse(strs[1]);
                                                // For example, "0_2_50" sets attributeType to
                                                // (AttributeType)2 and addAttributeValue to 50.
                                                item.addAttributeValue = int.Parse(strs[2]);
                                            }
                                            else
                                            {
                                                Debug.LogError("invalid Consumables special_attr string");
                                            }
                                        }
                                        else if (item.Sub == (int)ConsumablesTypes.ENERGY)
                                        {
                                            // For ENERGY items the whole value is the amount of
                                            // power added.
                                            item.powerAddVal = CommonUtils.ParseInt(attribute.Value);
                                        }
                                        else if (item.Sub == (int)ConsumablesTypes.BLESSING)
                                        {
                                            // The stored value is in ten-thousandths. For example,
                                            // 1500 becomes 0.15.
                                            item.blessingAddedPer = CommonUtils.ParseInt(attribute.Value)/10000f; //福音珠
                                        }
                                        break;
                                    case ItemTypes.CLOTH:
                                        // An empty value skips cloth parsing, so an empty string
                                        // never reaches the split below.
                                        if (attribute.Value != string.Empty)
                                        {
                                            // The layout is "season_style_quality_rarity",
                                            // optionally followed by a comma and '#'-separated
                                            // body parts to hide.
                                            string[] strs = attribute.Value.Split(',');
                                            if (strs.Length == 2)
                                            {
                                                // For example, "1_2_3_4,a#b" sets mHidenBodyPart to
                                                // {"a","b"}.
                                                item.mHidenBodyPart = strs[1].Split('#');
                                            }

                                            // When there is no comma, strs[0] is the whole value,
                                            // so the four fields are still read.
                                            strs = strs[0].Split('_');
                                            // Anything other than exactly four fields logs an
                                            // error with the item id and leaves these four fields
                                            // unset.
                                            if (strs.Length == 4)
                                            {
                                                item.mClothSeason = (ClothesSeason)CommonUtils.ParseInt(strs[0]);
                                                item.mClothStyle = (ClothesStyle)CommonUtils.ParseInt(strs[1]);
                                                item.mQuality = CommonUtils.ParseInt(strs[2]);
                                                item.mPrimaryRarity = CommonUtils.ParseInt(strs[3]);
                                            }
                                            else
                                            {
                                                DebugTool.LogError("[Struct.StdItem.ParseData] invalid Cloth special_attr string", item.sId);
                                            }
                                        }
                                        break;
                                    case ItemTypes.PAINT:
                                        // A paint value must have exactly seven
                                        // underscore-separated fields, or it is only logged.
                                        string[] strsPaint = attribute.Value.Split('_');
                                        if (strsPaint.Length == 7)
                                        {
                                            // The first field is a comma list whose first entry is
                                            // the canFind flag; the remaining entries are
                                            // find-level ids.
                                            string[] paintFindIds = strsPaint[0].Split(',');
                                            item.paintCanFind = CommonUtils.ParseInt(paintFindIds[0]) == 1;
                                            // For example, "1,3,5" gives paintCanFind true and a
                                            // two-slot array for the props with ids 3 and 5.
                                            item.paintFindLevel = new PaintFindProp[paintFindIds.Length - 1];
                                            for (int i = 1; i < paintFindIds.Length; i++)
                                            {
                                                // This lookup reads paintFindDict, so a slot stays
                                                // null if paintFindXml has not yet loaded that id.
                                                PaintFindProp prop = GetPaintFindProp(CommonUtils.ParseInt(paintFindIds[i]));
                                                item.paintFindLevel[i - 1] = prop;
                                            }

                                            item.paintIsRotatable = CommonUtils.ParseInt(strsPaint[1]) == 1;
                                            item.paintOccurScene = CommonUtils.ParseInt(strsPaint[2]);
                                            item.shakeType = (PaintItemShakeType)(byte) CommonUtils.ParseInt(strsPaint[3]);
                                            item.paintHeight = CommonUtils.ParseFloat(strsPaint[4]);
                                            // The sixth and seventh fields are each handed whole
                                            // to CommonUtils.ParseVector3, so they cannot contain
                                            // an underscore themselves.
                                            item.paintDefaultPosition = CommonUtils.ParseVector3(strsPaint[5]);
                                            item.paintDefaultRotation = CommonUtils.ParseVector3(strsPaint[6]);                                           
                                        }
                                        else
                                        {
                                            DebugTool.LogError(item.sId + "::  invalid Paint special_attr string:" + attribute.Value);
                                        }
                                        break;
                                    case ItemTypes.OTHER:
                                        // Only the PET sub-type of OTHER decodes the value, as
                                        // "dogType_dogSkin". Other sub-types ignore it.
                                        if (item.Sub == (int)OtherTypes.PET)
                                        {
                                            string[] strs = attribute.Value.Split('_');
                                            if (strs.Length == 2)
                                            {
                                                item.dogType = CommonUtils.ParseInt(strs[0]);
                                                item.dogSkin = strs[1];
                                            }
                                            else
                                            {
                                                DebugTool.LogError("invalid Other special_attr string");
                                            }
                                        }
                                        break;
                                    case ItemTypes.JEWEL_MIN:
                                        // JEWEL_MIN items store the raw value as their productId.
                                        item.productId = attribute.Value;
                                        break;
                                }
                                break;
                            case "bag_type_sub":                                
                                // The value is a comma list of "type_sub" pairs. For example,
                                // "1_2,3_4" gives two TypeSub entries.
                                List<TypeSub> typeSubs = new List<TypeSub>();
                                var arrTypeSubs = attribute.Value.Split(',');
                                for (int j = 0; j < arrTypeSubs.Length; j++)
                                {
                                    var arrTypeSub = arrTypeSubs[j].Split('_');
                                    // A pair without exactly two fields is skipped silently.
                                    if (arrTypeSub.Length == 2)
                                    {
                                        int type = CommonUtils.ParseInt(arrTypeSub[0]);
                                        int sub = CommonUtils.ParseInt(arrTypeSub[1]);
                                        TypeSub typeSub = new TypeSub(type, sub);
                                        typeSubs.Add(typeSub);                                        
                                    }
                                }
                                // The list is assigned even when it is empty, which replaces any
                                // earlier value.
                                item.bagTypeSub = typeSubs;
                                break;
                            case "shop_type_sub":
                                // The shopTypeSub field is set only when the value has exactly one
                                // underscore; otherwise it is left as it was.
                                var shopTypeSub = attribute.Value.Split('_');
                                if (shopTypeSub.Length == 2)
                                {
                                    int typeShop = CommonUtils.ParseInt(shopTypeSub[0]);
                                    int subShop = CommonUtils.ParseInt(shopTypeSub[1]);
                                    TypeSub typeSubShop = new TypeSub(typeShop, subShop);
                                    item.shopTypeSub = typeSubShop;
                                }
                                break;

                            #endregion
                        }
                    }
                    // The icon id falls back to the item id when no png_id was given.
                    if (CommonUtils.IsEmpty(item.pngId))//没有配置情况默认与id相同
                    {
                        item.pngId = item.sId;
                    }

                    // A repeated item_id replaces the earlier entry here. The type and sub-type
                    // index below still appends, so both objects end up in that list.
                    itemDict[item.sId] = item;
                    // This builds the two-level index type → sub → list, creating missing inner
                    // dictionaries and lists on first use.
                    if (m_TypeSubItemDict.ContainsKey(item.Type))
                    {
                        if (m_TypeSubItemDict[item.Type].ContainsKey(item.Sub))
                        {
                            m_TypeSubItemDict[item.Type][item.Sub].Add(item);
                        }
                        else
                        {
                            m_TypeSubItemDict[item.Type][item.Sub] = new List<StdItem>();
                            m_TypeSubItemDict[item.Type][item.Sub].Add(item);
                        }
                    }
                    else
                    {
                        // For a new type, both the inner dictionary and the first list are created
                        // before the item is added.
                        m_TypeSubItemDict[item.Type] = new Dictionary<int, List<StdItem>>();
                        m_TypeSubItemDict[item.Type][item.Sub] = new List<StdItem>();
                        m_TypeSubItemDict[item.Type][item.Sub].Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// 物品描述数据
        /// </summary>
        public string itemDesXml
        {
            set
            {
                // Each node becomes an ItemDescription keyed by its item_id attribute, and a later
                // node with the same id overwrites the earlier one.
                XmlNodeList itemList = XMLFactory.GetChildNodes(value);
                foreach (XmlNode itemNode in itemList)
                {
                    var item = new ItemDescription();
                    foreach (XmlAttribute attribute in itemNode.Attributes)
                    {
                        var attrValue = attribute.Value;
                        switch (attribute.Name)
                        {
                            case "item_id":
                                item.sId = attribute.Value;
                                break;
                            case "name":
                                item.name = attribute.Value;
                                break;
                            case "des":
                                item.des = attribute.Value;
                                break;
                        }
                    }
                    itemDesDict[item.sId] = item;
                }
            }

        }
        /// <summary>
        /// 照片查找数据
        /// </summary>
        public string paintFindXml
        {
            set
            {
                // Each node becomes a PaintFindProp keyed by id. This must run before the xml
                // setter so that paint items can resolve their find levels.
                XmlNodeList itemList = XMLFactory.GetChildNodes(value);
                foreach (XmlNode itemNode in itemList)
                {
                    var item = new PaintFindProp();
                    foreach (XmlAttribute attribute in itemNode.Attributes)
                    {
                        switch (attribute.Name)
                        {
                            case "id":
                                // The same id attribute also sets level, so a prop's level always
                                // equals its id.
                                item.id = CommonUtils.ParseInt(attribute.Value);
                                item.level = CommonUtils.ParseInt(attribute.Value);
                                break;
                            case "price":
                                item.cost = CommonUtils.ParseInt(attribute.Value);
                                break;
                            case "harvest":
                                item.harvest = CommonUtils.ParseInt(attribute.Value);
                                break;
                            case "minutes":
                                item.minutes = CommonUtils.ParseInt(attribute.Value);
                                break;                           
                        }
                    }
                    // A repeated id replaces the earlier prop. Items that were already parsed keep
                    // a reference to the old object.
                    paintFindDict[item.id] = item;
                }
            }
        }
        
    }
}
