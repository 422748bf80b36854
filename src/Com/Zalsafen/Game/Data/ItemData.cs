/*
 * Defines client-side item models for a Unity game. BagItem holds one owned item's instance state
 * on top of its shared definition in std, ShopItem adds sale rules, VIP discounts and payment
 * parameters, and several small classes carry resource, host, task and trade records. BagItem's
 * members are linked: assigning num can recompute per, and assigning location or petsId re-derives
 * IsUsed. per and IsUsed raise their change events on the main thread through GameBridge.yxClient,
 * but only for items whose uId matches the current user and only once the client has entered the
 * game. ArrayDataCombiner rebuilds a float array sent in parts, and TaskData converts to and from
 * a Hashtable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;

public class BagItem : BaseItem
{
    /// <summary>
    /// Instance index; the paint paths use it both directly and as the bucket idx / 20000.
    /// </summary>
    public ulong idx = 0;
    public string key = null;
    /// <summary>
    /// Holds the pet id that was in place when petsId was last set to 0.
    /// </summary>
    public int prePetId = -1;
    /// <summary>
    /// A nonzero value marks a Type 1 item as in use; write it through petsId so IsUsed is
    /// re-derived.
    /// </summary>
    private int _petsId = 0;
    public bool isUse = false;
    public bool isInScene = false;
    public System.DateTime createDateTime;
    public System.DateTime expireDay;
    private int _find_id;//寻宝item时,找宝ID
    public System.DateTime findEndTime;//寻宝item时，找宝的结束时间
    public string findUserId;//寻宝结束, 允许领取奖励的玩家gid
    public string find_nick_name;//寻宝的发起玩家名字
    public int ttlMoney;
    public uint expireDays;
    public int bind = 0;//绑定
    /// <summary>
    /// 类型
    /// </summary>
    public int typeIdx;

    /// <summary>
    /// 子类型
    /// </summary>
    public int subIdx;
    public bool isMy = true;//是否是自己的道具
    /// <summary>
    /// Compared with UserMgr.i.strMyUserId to decide whether change events fire and how a Type 1
    /// item's IsUsed is judged.
    /// </summary>
    public string uId = string.Empty;
    
    public event VoidBoolDelegate UsedPropertyChanged;
    /// <summary>
    /// Cache of the last derived state; the IsUsed getter overwrites it on every read, and the
    /// setter compares against it to detect a change.
    /// </summary>
    private bool _isUsed = false;

    /// <summary>
    /// 油漆道具的本地坐标
    /// </summary>
    public Vector3 paintItemLocalPosition;
    /// <summary>
    /// 油漆道具的旋转角度
    /// </summary>
    public Vector3 paintItemLocalEulerAngles;
    /// <summary>
    /// 油漆道具的装饰方式
    /// </summary>
    private Location _location = Location.None;
    /// <summary>
    /// 油漆道具变形的类型
    /// </summary>
    public PaintItemDisplaceType displaceType = PaintItemDisplaceType.Normal;

    public string photoAlbumImgPath;
    private string _photoAlbumImgName;

    /// <summary>
    /// Built lazily as key + ".jpg" on first read and then reused, so a later change to key does
    /// not change the name.
    /// </summary>
    public string photoAlbumImgName
    {
        get
        {
            if (CommonUtils.IsEmpty(_photoAlbumImgName))
            {
                _photoAlbumImgName = key + ".jpg";
            }
            return _photoAlbumImgName;
        }
    }

    /// <summary>
    /// 油漆道具的图片版本
    /// </summary>
    /// <value>The version.</value>
    public int photoVer = 0;
    /// <summary>
    /// -1 until num is assigned.
    /// </summary>
    private int _num = -1;

    /// <summary>
    /// 是否可叠加
    /// </summary>
    public bool IsAdditive
    {
        // True when the definition allows more than one unit per stack (std.maxAddNum > 1).
        get
        {
            return std.maxAddNum > 1;
        }
    }

/// <summary>
/// 数量
/// </summary>
/// <value>The num.</value>
public int num
{
    get
    {
        return _num;
    }
    // For a non-stacking item whose definition has buyAddNum > 1, num is turned into a fraction of
    // that amount; for example buyAddNum 10 and num 4 give per 0.4. Integer division is avoided by
    // casting both to float.
    set
    {
        _num = value;
        if (!IsAdditive && 1 < std.buyAddNum)
        {
            per = (float)_num / (float)std.buyAddNum;
        }
    }
}

    /// <summary>
    /// Public backing field; writing it directly skips the PercentChanged event that per raises.
    /// </summary>
    public float _per = 1;

    public float per
    {
        get
        {
            return _per;
        }
        set
        {
            _per = value;
            // Only items owned by the current user notify listeners.
            if (this.uId != UserMgr.i.strMyUserId) return;
            if (!GameBridge.yxClient.IsEnterGame) return;
            // The handler runs later on the main thread and reads _per then, so it sees the latest
            // value rather than the one assigned here.
            GameBridge.yxClient.DispatchToMainThread((p) =>
            {
                if (PercentChanged != null)
                    PercentChanged(_per);
            }, null);

        }
    }
    public event VoidFloatDelegate PercentChanged;

    public bool isExpire
    {
        get
        {
            var flag = false;
            // An item with a lifetime (std.expire > 0) expires once the server clock reaches
            // expireDay.
            if (std.expire > 0 && expireDay <= BaseData.nowServerDateTime)
                flag = true;
            // A Type 4 item with a spending cap also counts as expired once ttlMoney reaches
            // std.PaintMaxTtlMoney; for example cap 500 and ttlMoney 500 gives true.
            if (Type == 4 && std.PaintMaxTtlMoney > 0)
                flag = flag || !(ttlMoney < std.PaintMaxTtlMoney);
            return flag;
        }
    }

    public bool PaintIsInFind
    {
        get
        {
            return std.paintCanFind && findId != 0;
        }
    }

    public bool PaintIsFindFinished
    {
        get
        {
            // Same as PaintIsInFind, plus the server clock has reached findEndTime.
            return std.paintCanFind && findId != 0 && BaseData.nowServerDateTime >= findEndTime;
        }
    }

    public int findId
    {
        get
        {
            return _find_id;
        }
        set
        {
            _find_id = value;
        }
    }

    public int petsId
    {
        get
        {
            return _petsId;
        }

        set
        {
            // Clearing the pet keeps the old id in prePetId before zeroing; either branch then
            // assigns IsUsed, whose setter re-derives the state and may raise UsedPropertyChanged.
            if (value == 0)
            {
                this.prePetId = _petsId;
                _petsId = value;
                this.IsUsed = false;
            }
            else
            {
                _petsId = value;
                this.IsUsed = true;
            }
        }
    }

    public bool isTradeable
    {
        get
        {
            return std.isTradeable && !isBind;
        }
    }
    public bool isBind
    {
        get
        {
            return bind == 1;
        }
    }
    public bool IsUsed
    {
        get
        {
            // Type 4 and Type 2 items are in use when placed (location not None).
            if (this.Type == 4 || this.Type == 2)
            {
                _isUsed = (this.location != Location.None);
            }
            else if (this.Type == 1)
            {
                // A Type 1 item needs a pet id; for the current user's own item that pet must also
                // exist in MyUserData, while for another user's item a nonzero id is enough.
                _isUsed = this.petsId != 0 && (this.uId != UserMgr.i.strMyUserId || UserMgr.i.MyUserData.HasPets(this.petsId));
            }
            else
            {
                _isUsed = false;
            }
            return _isUsed;
        }
        set
        {
            // The assigned value is not used: the state is re-derived from Type, location and
            // petsId, and the event fires only when it differs from the cached _isUsed.
            bool newIsUsed = false;
            if (this.Type == 4 || this.Type == 2)
            {
                newIsUsed = (this.location != Location.None);
            }
            else if (this.Type == 1)
            {
                // Unlike the getter, this branch does not check whether the current user still has
                // the pet.
                newIsUsed = this.petsId != 0;
            }
            else
            {
                newIsUsed = false;
            }

            if (_isUsed != newIsUsed)
            {
                _isUsed = newIsUsed;
                // Copied into a local so the deferred main-thread callback reports the value
                // computed at this point.
                bool _used = _isUsed ? true : false;
                if (this.uId != UserMgr.i.strMyUserId) return;
                if (!GameBridge.yxClient.IsEnterGame) return;
                GameBridge.yxClient.DispatchToMainThread((p) =>
                {
                    if (UsedPropertyChanged != null)
                        UsedPropertyChanged(_used);
                }, null);
            }
        }
    }

    /// <summary>
    /// 是否是不可重叠的装饰品，比如厨房背景、凳子、仓库背景等。
    /// 
    /// 说明，该对象的 [装饰方式] 需设置成 [地板桌面式]
    /// </summary>
    public bool IsMutexPaintItem
    {
        get
        {
            bool isPaint = this.Type == 4;
            // Type 4 items whose Sub is one of these codes count as mutually exclusive; adding a
            // new such category means extending this list.
            bool isMutexSub = this.Sub == 13 || this.Sub == 36 || this.Sub == 7 || this.Sub == 9 || this.Sub == 10 || this.Sub == 8
            || this.Sub == 34 || this.Sub == 35 || this.Sub == 33 || this.Sub == 32 || this.Sub == 45 || this.Sub == 46 || this.Sub == 47
            || this.Sub == 21 || this.Sub == 22 || this.Sub == 24 || this.Sub == 25 || this.Sub == 26 || this.Sub == 23
            || this.Sub == 37 // 过道摆放装饰
            || this.Sub == 38 //楼梯背景装饰
            ;
            return isPaint && isMutexSub;
        }
    }
    public bool IsHousePaintItem
    {
        get
        {
            bool isPaint = this.Type == 4;
            // Sub codes shared with the mutex list, plus 39, which appears only here.
            bool isHouseSub = this.Sub == 21 || this.Sub == 22 || this.Sub == 23 || this.Sub == 24 || this.Sub == 25 || this.Sub == 26 || this.Sub == 37 || this.Sub == 38 || this.Sub == 39;
            return isPaint && isHouseSub;
        }
    }

    /// <summary>
    /// 油漆道具播放动画的表现张数。最多支持9张图
    /// </summary>
    /// <value>The item shake type.</value>
    public PaintItemShakeType ItemShakeType
    {
        get
        {
            return std.shakeType;
        }
    }

    /// <summary>
    /// 属性装饰方式
    /// </summary>
    /// <value>The location.</value>
    public Location location
    {
        get
        {
            return _location;
        }
        set
        {
                _location = value;
            // Assigning true only triggers re-derivation; with Location.None the item becomes
            // unused.
            IsUsed = true;
        }
    }

    /// <summary>
    /// Compares position, rotation and placement mode against an earlier snapshot, such as one
    /// taken with Clone.
    /// </summary>
    public bool IsDisplayAttrChanged(BagItem orgItem)
    {
        return this.paintItemLocalPosition != orgItem.paintItemLocalPosition
            || this.paintItemLocalEulerAngles != orgItem.paintItemLocalEulerAngles
            || this.location != orgItem.location;
    }

    public void ResetPaintDisplayAttr()
    {
        // Goes through the location setter, so IsUsed is re-derived to false and listeners may be
        // notified.
        this.location = Location.None;
    }

    public string PaintLogicInfo
    {
        get
        {
            string content = string.Empty;
            content += this.key + ":: ";
            content += this.location + "\t";
            content += "[position]:" + this.paintItemLocalPosition + "\t";
            content += "[rotation]:" + paintItemLocalEulerAngles;
            return content;
        }
    }

    /// <summary>
    /// Produces an independent copy: private state is assigned directly so no IsUsed event fires,
    /// and the gift arrays are copied into new arrays rather than shared.
    /// </summary>
    public BagItem Clone()
    {
        var ret = new BagItem();
        ret.sId = this.sId;
        ret.idx = this.idx;
        ret.key = this.key;
        ret.isMy = this.isMy;
        ret.uId = this.uId;
        ret._petsId = this._petsId;
        ret.isUse = this.isUse;
        ret.isInScene = this.isInScene;
        // num goes through its setter and may set per, which the next line then overwrites with
        // the source's value.
        ret.num = this.num;
        ret.per = this.per;
        ret.expireDay = this.expireDay;
        ret._find_id = this._find_id;
        ret.findEndTime = this.findEndTime;
        ret.findUserId = this.findUserId;
        ret.find_nick_name = this.find_nick_name;
        ret.ttlMoney = this.ttlMoney;
        ret.expireDays = this.expireDays;
        ret._isUsed = this._isUsed;
        ret.paintItemLocalPosition = this.paintItemLocalPosition;
        ret.paintItemLocalEulerAngles = this.paintItemLocalEulerAngles;
        ret._location = this._location;
        ret.displaceType = this.displaceType;
        ret.giftPrice = this.giftPrice;
        ret.giftIsCash = this.giftIsCash;
        ret.giftTops = null;
        if (this.giftTops != null) {
            ret.giftTops = new string[this.giftTops.Length];
            this.giftTops.CopyTo(ret.giftTops, 0);
        }
        ret.giftBtms = null;
        if (this.giftBtms != null) {
            ret.giftBtms = new string[this.giftBtms.Length];
            this.giftBtms.CopyTo(ret.giftBtms, 0);
        }
        ret.giftCon = this.giftCon;
        ret.giftConOnly = this.giftConOnly;
        ret.giftLvl = this.giftLvl;
        ret.isGift = this.isGift;
        return ret;
    }

    /// <summary>
    /// Copies the same fields as Clone into an existing instance; uId is assigned before num and
    /// per, so any PercentChanged check on the target uses the new owner.
    /// </summary>
    public void CopyTo(BagItem to)
    {
        if (to == null) to = new BagItem();
        to.sId = this.sId;
        to.idx = this.idx;
        to.key = this.key;
        to.isMy = this.isMy;
        to.uId = this.uId;
        to._petsId = this._petsId;
        to.isUse = this.isUse;
        to.isInScene = this.isInScene;
        to.num = this.num;
        to.per = this.per;
        to.expireDay = this.expireDay;
        to._find_id = this._find_id;
        to.findEndTime = this.findEndTime;
        to.findUserId = this.findUserId;
        to.find_nick_name = this.find_nick_name;
        to.ttlMoney = this.ttlMoney;
        to.expireDays = this.expireDays;
        to._isUsed = this._isUsed;
        to.paintItemLocalPosition = this.paintItemLocalPosition;
        to.paintItemLocalEulerAngles = this.paintItemLocalEulerAngles;
        to._location = this._location;
        to.displaceType = this.displaceType;
        to.giftPrice = this.giftPrice;
        to.giftIsCash = this.giftIsCash;
        to.giftTops = null;
        if (this.giftTops != null) {
            to.giftTops = new string[this.giftTops.Length];
            this.giftTops.CopyTo(to.giftTops, 0);
        }
        to.giftBtms = null;
        if (this.giftBtms != null) {
            to.giftBtms = new string[this.giftBtms.Length];
            this.giftBtms.CopyTo(to.giftBtms, 0);
        }
        to.giftCon = this.giftCon;
        to.giftConOnly = this.giftConOnly;
        to.giftLvl = this.giftLvl;
        to.isGift = this.isGift;
    }


    public string PaintConcatPath
    {
        get
        {
            // Placeholders 0, 1, 2, 3 and 5 are used; for example key "k", sId 12, idx 45000,
            // photoVer 3 give paint/12/2/45000/3/k.jpg.
            _concatPath = string.Format ("paint/{1}/{2}/{3}/{5}/{0}.jpg", this.key, 
                this.sId, this.idx / 20000, this.idx, this.uId, this.photoVer);
            return _concatPath;
        }
    }
    public string NextVerPaintConcatPath
    {
        get
        {
            // Same layout as PaintConcatPath but with photoVer + 1, giving the path a newer image
            // version will use.
            return string.Format("paint/{1}/{2}/{3}/{5}/{0}.jpg", this.key,
                this.sId, this.idx / 20000, this.idx, this.uId, this.photoVer + 1);
        }
    }
    public string PaintDefaultPicPath
    {
        get
        {
            _defaultPath = "ItemRes/Paint/Textures/00000000";
            return _defaultPath;
        }
    }
    private string _concatPath = string.Empty;
    public string PaintConcatDirPath
    {
        get
        {
            // Computed on first read and then reused; later changes to photoVer, uId, sId or idx
            // do not change the cached path.
            if (string.IsNullOrEmpty(_concatDirPath))
            {
                // Versions below 10000 use a per-user folder; higher versions use the sId / bucket
                // / idx / version folder.
                if (this.photoVer < 10000)
                {
                    _concatDirPath = string.Format("paint/{0}", this.uId);
                }else
                {
                    _concatDirPath = string.Format("paint/{0}/{1}/{2}/{3}",
                    this.sId, this.idx / 20000, this.idx, this.photoVer);
                }
            }
            return _concatDirPath;
        }
    }
    
    private string _defaultPath = string.Empty;
    
    private string _concatDirPath = string.Empty;

    /// <summary>
    /// Gift fields are copied by Clone and CopyTo, with the two string arrays duplicated.
    /// </summary>
    public int giftPrice;
    public bool giftIsCash;
    public string[] giftTops;
    public string[] giftBtms;
    public int giftCon;
    public int giftConOnly;
    public int giftLvl;
    public bool isGift;
}
public class ShopItem : BaseItem
{
    /// <summary>
    /// Values that hot and vipOff are compared against for true.
    /// </summary>
    public const int HOT_YES = 1;
    public const int VIP_OFF_YES = 1;

    public ShopItemSaleType saleType;
    public System.DateTime saleStartTime;
    public System.DateTime saleEndTime;
    public int maxSaleCount;
    /// <summary>
    /// key vip等级，value 购买上限
    /// </summary>
    public System.Collections.Generic.Dictionary<int, int> vipLevelMaxBuyCount;
    /// <summary>
    /// 是否上架
    /// </summary>
    public bool isSale;
    /// <summary>
    /// 当前购买数量
    /// </summary>
    public int curBuyCount;
    /// <summary>
    /// 货币种类
    /// </summary>
    public CurrencyType currencyType;
    /// <summary>
    /// 原始价格
    /// </summary>
    public float price;
    /// <summary>
    /// 是否热销商品
    /// </summary>
    public int hot;
    /// <summary>
    /// 是否vip折扣商品（通常是珍藏款）
    /// </summary>
    public int vipOff;

    public uint leftCount
    {
        get
        {
            BagIdxData data = BagIdxMgr.i.GetBagIdxData(this.sId);
            if (data != null)
            {
                // Remaining stock is the definition's cap minus the shared sale count from
                // BagIdxMgr; with no record it reports 0.
                return (uint)(this.maxSaleCount - data.nowSaleCnt);
            }
            else
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// Discount tables indexed by VIP level (off) and extreme VIP level (extreamOff), each with
    /// seven entries for levels 0 to 6; index 0 is full price.
    /// </summary>
    public static float[] off = new float[] { 1, 0.95f, 0.95f, 0.9f, 0.9f, 0.9f, 0.9f };
    public static float[] extreamOff = new float[] { 1, 0.9f, 0.9f, 0.85f, 0.85f, 0.8f, 0.7f };
    public static float normalVipOff = 0.95f;

    /// <summary>
    /// 打折后的价格
    /// </summary>
    /// <value>The price after off.</value>
    public float priceAfterOff
    {
        get
        {
            if (vipOff == 1)
            {
                // Extreme VIP takes priority over the normal level; only vipOff == 1 items are
                // discounted.
                if (UserMgr.i.MyUserData.VipLevel > 0 && UserMgr.i.MyUserData.ExtremeVIP <= 0)
                {
                    // Rounded to a whole number; for example price 100 at VipLevel 3 gives 100 *
                    // 0.9 = 90, and ExtremeVIP 6 gives 70.
                    return (uint)Mathf.RoundToInt(price * off[UserMgr.i.MyUserData.VipLevel]);
                }
                else if (UserMgr.i.MyUserData.ExtremeVIP > 0)
                {
                    return (uint)Mathf.RoundToInt(price * extreamOff[UserMgr.i.MyUserData.ExtremeVIP]);
                }
                else
                {
                    return price;
                }
            }
            else
            {
                return price;
            }
        }
    }

    /// <summary>
    /// 是否售罄
    /// </summary>
    /// <value><c>true</c> if this instance is sale out; otherwise, <c>false</c>.</value>
    public bool IsSaleOut
    {
        get
        {
            // Sold out needs zero stock and a sale type whose set bits all lie within LimitCount,
            // so a type that combines LimitCount with another flag does not qualify.
            return this.leftCount == 0 && this.saleType != ShopItemSaleType.None && this.saleType == (this.saleType & ShopItemSaleType.LimitCount);
        }
    }

    public bool IsTimeLimited
    {
        get
        {
            // Same bitmask test as IsSaleOut, applied to LimitTime.
            return this.saleType != ShopItemSaleType.None && this.saleType == (this.saleType & ShopItemSaleType.LimitTime);
        }
    }

    public bool IsSaleCountLimited
    {
        get
        {
            return this.saleType != ShopItemSaleType.None && this.saleType == (this.saleType & ShopItemSaleType.LimitCount);
        }
    }

    /// <summary>
    /// 是否过期
    /// </summary>
    /// <value><c>true</c> if this instance is overdue; otherwise, <c>false</c>.</value>
    public bool IsOverdue
    {
        get
        {
            // Compares against the device's local clock, not the server time used by
            // BagItem.isExpire.
            return
                this.saleType != ShopItemSaleType.None
                && this.saleType == (this.saleType & ShopItemSaleType.LimitTime)
                && DateTime.Now > this.saleEndTime;
        }
    }

    /// <summary>
    /// 是否是新添加商品
    /// </summary>
    /// <value><c>true</c> if this instance is new add; otherwise, <c>false</c>.</value>
    public bool IsNewAdd
    {
        get
        {
            // Only an exact New value qualifies, not New combined with other flags.
            return this.saleType != ShopItemSaleType.None && this.saleType == ShopItemSaleType.New;
        }
    }

    /// <summary>
    /// 是否有vip限制
    /// </summary>
    /// <value><c>true</c> if this instance is have vip limit; otherwise, <c>false</c>.</value>
    public bool IsHaveVipLimit
    {
        get
        {
            return this.std.vip > 0;
        }
    }

    /// <summary>
    /// vip等级是否满足要求
    /// </summary>
    /// <returns><c>true</c> if this instance is vip level meet requirements the specified vip; otherwise, <c>false</c>.</returns>
    /// <param name="vip">Vip.</param>
    public bool IsVipLevelMeetRequirements(int vip)
    {
        return vip >= this.std.vip;
    }

    public bool IsExtremeVIPMeetRequirements(int extremeVIP)
    {
        return extremeVIP >= this.std.extremeVIP;
    }

    /// <summary>
    /// 购买数量是否还足够
    /// </summary>
    /// <returns><c>true</c> if this instance is have enough buy count the specified vip buyCount; otherwise, <c>false</c>.</returns>
    /// <param name="vip">Vip.</param>
    /// <param name="buyCount">Buy count.</param>
    public bool IsHaveEnoughBuyCount(int vip, int buyCount)
    {
        if (this.IsTimeLimited || this.IsSaleCountLimited)
        {
            // A limited item with no per-level cap table, or no entry for this VIP level, cannot
            // be bought.
            if (vipLevelMaxBuyCount == null || vipLevelMaxBuyCount.Count == 0) return false;
            if (!vipLevelMaxBuyCount.ContainsKey(vip)) return false;
            // This returns true when curBuyCount + buyCount does not exceed the cap.
            return this.curBuyCount + buyCount <= vipLevelMaxBuyCount[vip];
        }
        else
        {
            return true;
        }
    }

    public NativePayParam GenPayParam()
    {
        var ret = new NativePayParam();
        ret.userid = UserMgr.i.strMyUserId;
        ret.productId = this.std.productId;
        ret.itemId = this.sId;
        ret.itemName = this.std.name;
        ret.itemPrice = this.price;
        ret.priceAfterOff = this.priceAfterOff;
        ret.itemDesc = this.std.des;
        ret.userName = UserMgr.i.MyUserData.m_NickName;
        // A non-positive curBuyCount is sent as a purchase of one unit.
        ret.count = this.curBuyCount <= 0 ? 1 : this.curBuyCount;
        ret.isCash = this.currencyType == CurrencyType.Cash;
        return ret;
    }

}

/// <summary>
/// Describes one loadable resource with local and network relative URLs, a version, a load level
/// and a platform code.
/// </summary>
public class ResourceNode
{
    public string name;
    public string path;
    public string tag;
    public int type;
    public int ver;
    public string native_relative_url;
    public string net_relative_url;
    public int load_lvl;
    public int plat;
}
public class ArrayDataCombiner
{

    /// <summary>
    /// Stored only; neither length is checked against the data actually received.
    /// </summary>
    public int dataTotalLen = 0;
    public int dataArrayLen = 0;

    private float[] data;
    private bool[] dataSetFlag;

    public ArrayDataCombiner(int dataLen, int arrayLen)
    {
        this.dataTotalLen = dataLen;
        this.dataArrayLen = arrayLen;
        // Starts empty and grows as parts arrive.
        data = new float[0];
        dataSetFlag = new bool[arrayLen];
    }

    public float[] Data
    {
        get
        {
            return data;
        }
    }

    public bool IsIntegrity
    {
        get
        {
            bool result = true;
            // True only when every slot from 0 to arrayLen - 1 has been marked; an
            // ArrayDataCombiner built with arrayLen 0 is complete at once.
            for (int i = 0; i < dataSetFlag.Length; i++)
            {
                bool flag = dataSetFlag[i];
                result &= flag;
            }
            return result;
        }
    }

    public bool SetDataPart(int index, float[] part)
    {
        // An index outside 0 to arrayLen - 1 throws IndexOutOfRangeException before any data is
        // appended.
        dataSetFlag[index] = true;
        // Parts are appended in the order calls arrive, not placed by index, and each call copies
        // the whole array; for example parts [1,2] then [3] give [1,2,3] regardless of their
        // indexes.
        float[] newData = new float[data.Length + part.Length];
        System.Array.Copy(data, 0, newData, 0, data.Length);
        System.Array.Copy(part, 0, newData, data.Length, part.Length);
        data = newData;
        return IsIntegrity;
    }

}
/// <summary>
/// An ip and port pair.
/// </summary>
public class HostInfo
{
    public string ip;
    public int port;
}
/// <summary>
/// Pairs an id with a world-space Vector3 position.
/// </summary>
public class ShitData
{
    public int shitId;
    public Vector3 pos;
}
namespace Com.Zalsafen.Game.Data
{
    public class TaskData : Com.Zalsafen.Common.Data.BaseData
    {
        public int id;			//任务id
        public int nTaskProgress = 0; //对应的进度值

        /// <summary>
        /// Reads the id and progress from the keys "id" and "val"; a null table leaves both fields
        /// unchanged.
        /// </summary>
        public void Parse(Hashtable table)
        {
            if (table == null)
                return;

            id = CommonUtils.GetVal<int>(table, "id");
            nTaskProgress = CommonUtils.GetVal<int>(table, "val");
        }
        /// <summary>
        /// Writes the same two keys that Parse reads, so the table round-trips.
        /// </summary>
        public Hashtable ToLocalTable()
        {
            // { "id": id, "val": val }
            Hashtable resultTable = new Hashtable();
            resultTable["id"] = id;
            resultTable["val"] = nTaskProgress;
            return resultTable;
        }
    }
}

/// <summary>
/// One trade listing, carrying a pet, an item or user data with a price, price type and time limit.
/// </summary>
public class TradeData : YxWrapItemData
{
    public long id;
    public int type;
    public string expire;
    public PetData petData;
    public BagItem item;
    public UserData userData;
    public int price;
    public int priceType;
    public string itemDes;
    public int timeLimit;
}

/// <summary>
/// Wrapper that groups the current user's list entries.
/// </summary>
public class MyWrapTradeData : YxWrapItemData
{
    public List<YxWrapItemData> myDataList = new List<YxWrapItemData>();
}
