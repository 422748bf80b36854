/*
 * Shows one shop item as a grid cell and starts its purchase. SetData binds a ShopItem, switches
 * the sold-out, time-limit, count-limit, new, delisted, overdue, VIP and double-bone badges, and
 * fills the remaining-time or remaining-count label and the price. A click opens the detail popup
 * with OkCallBack as its confirm handler. OkCallBack either hands cash items to the platform
 * payment, or runs ShopMgr.i.BuyItem, deducts the local currency, raises curBuyCount and sends the
 * matching ShopLogic request. The reply lands in one of three callbacks, and FreshLeftCount
 * repeats most of the badge refresh after a regular item is bought.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Common.Plat;

/// <summary>
/// 商店物品控件
/// </summary>
public class GoodsItemAttr : YxBaseUI
{
    [SerializeField]
    private UITexture icon;

    [SerializeField]
    private UISprite overdueFlag;//物品过期标志

    [SerializeField]
    private UISprite saleOutFlag;//售完标志

    [SerializeField]
    private UISprite timeLimitFlag;//在售时限标志

    [SerializeField]
    private UISprite countLimitFlag;//限量标志

    [SerializeField]
    private UISprite newAddFlag;

    [SerializeField]
    private UISprite downShelfFlag;//商品下架

    [SerializeField]
    private UILabel leftLable;//再卖X天 或剩余X件

    /// <summary>
    /// Shown when the item carries a VIP restriction (IsHaveVipLimit).
    /// </summary>
    [SerializeField]
    private UISprite vipMask;

    [SerializeField]
    private UISprite currencyType;//骨头 或 金币

    [SerializeField]
    private UILabel priceLable;

    /// <summary>
    /// Shown only for BoneIncrease items while BaseData.isBoneNDay is set, and hidden for every
    /// other type.
    /// </summary>
    [SerializeField]
    private UISprite doubleBoneSp;
    /// <summary>
    /// Item bound by SetData. OkCallBack passes it by ref to ShopMgr.i.BuyItem, so that call can
    /// replace the instance this control and its request callbacks read afterwards.
    /// </summary>
    private ShopItem mData;

    /// <summary>
    /// A null item hides the whole control and stops, so every later step may assume mData is set.
    /// A non-null item reactivates the control, so a cell hidden by an earlier null can be bound
    /// again.
    /// </summary>
    public void SetData(ShopItem data)
    {
        mData = data;

        if (mData != null)
        {
            NGUITools.SetActive(gameObject, true);
        }
        else
        {
            NGUITools.SetActive(gameObject, false);
            return;
        }

        UnityTools.GetRes<Texture>("icon/" + mData.std.iconId, mData.std.iconId, UnityTools.TextureCallBack,icon);
        // The icon is scaled evenly in x and y by scaleAlbumIcon, and z is flattened to 0.
        icon.transform.localScale = new Vector3(mData.std.scaleAlbumIcon * 1f, mData.std.scaleAlbumIcon * 1f, 0);
        NGUITools.SetActive(saleOutFlag.gameObject, mData.IsSaleOut);
        NGUITools.SetActive(timeLimitFlag.gameObject, mData.IsTimeLimited);
        // The count-limit badge gives way to the sold-out flag, so a limited item with nothing
        // left shows only saleOutFlag.
        NGUITools.SetActive(countLimitFlag.gameObject, mData.IsSaleCountLimited && !mData.IsSaleOut);
        NGUITools.SetActive(newAddFlag.gameObject, mData.IsNewAdd);
        // The remaining label appears only for time-limited or count-limited items; the branches
        // below fill its text.
        NGUITools.SetActive(leftLable.gameObject, (mData.IsTimeLimited || mData.IsSaleCountLimited));
        // The delisted badge covers both expired and sold-out items.
        NGUITools.SetActive(downShelfFlag.gameObject, mData.IsOverdue || mData.IsSaleOut);
        NGUITools.SetActive(overdueFlag.gameObject, mData.IsOverdue);
        NGUITools.SetActive(vipMask.gameObject,mData.IsHaveVipLimit);
        if (mData.Type == (int)ItemType.BoneIncrease)
        {
            NGUITools.SetActive(doubleBoneSp.gameObject, BaseData.isBoneNDay);
        }
        else
        {
            NGUITools.SetActive(doubleBoneSp.gameObject, false);
        }
        // Fonts are applied to the two labels before their text is written.
        FreshLanguage();
        // A time limit takes priority over a count limit: an item that has both shows only the
        // remaining time.
        if (mData.IsTimeLimited)
        {
            // Remaining time is split into whole days and leftover hours, both truncated by the
            // int cast. For example, 53.5 hours before saleEndTime gives TotalDays 2.23 → 2 and
            // TotalHours 53.5 % 24 = 5.5 → 5.
            leftLable.text = string.Format(LocalLang.GOODS_TIMES_LEFT,
                                   (int)((mData.saleEndTime - BaseData.nowServerDateTime).TotalDays),
                                   (int)((mData.saleEndTime - BaseData.nowServerDateTime).TotalHours % 24));


            // An overdue item replaces the countdown text with the delisted message.
            if (mData.IsOverdue)
            {
                leftLable.text = LocalLang.DOWN_SHELF;
            }
        }
        else if (mData.IsSaleCountLimited)
        {
            leftLable.text = string.Format(LocalLang.GOODS_COUNT_LEFT, mData.leftCount);
            // A sold-out item keeps the label visible and shows the sold-out text instead of a
            // zero count.
            if (mData.IsSaleOut)
            {
                NGUITools.SetActive(leftLable.gameObject, true);
                leftLable.text = LocalLang.SALED_OUT;
            }
        }

        // The currency sprite is optional here. Money maps to "gold", Cash is then overridden to
        // "cash", and every other currency gets "gutou".
        if (null != currencyType)
        {
            currencyType.spriteName = mData.currencyType == CurrencyType.Money ? "gold" : "gutou";
            if (mData.currencyType == CurrencyType.Cash)
            {
                currencyType.spriteName = "cash";
            }
        }
        // Cash prices get the platform cash tag and CommonUtils formatting, while other currencies
        // show the plain number.
        if (mData.currencyType == CurrencyType.Cash)
        {
            priceLable.text = PrisaLin.cashTag + CommonUtils.Format(mData.price);
        }
        else
        {
            priceLable.text = mData.price.ToString();
        }
    }

    /// <summary>
    /// Applies the current font to the remaining-count and price labels; SetData calls it on every
    /// bind.
    /// </summary>
    public override void FreshLanguage()
    {
        GameTool.SetUILabelFont(new UILabel[] { leftLable });
        GameTool.SetUILabelFont(new UILabel[] { priceLable });
    }

    /// <summary>
    /// Multiplies the price by the user's OffVal and floors the result. For example, a price of 99
    /// with an OffVal of 0.8 gives 79.2, which floors to 79.
    /// </summary>
    string GetPrice(uint price)
    {
        int newPrice = Mathf.FloorToInt((float)price * UserMgr.i.MyUserData.OffVal);
        if (newPrice < 0)
        {
            newPrice = 1;
        }
        return newPrice.ToString();
    }
    /// <summary>
    /// Opens the detail popup with OkCallBack as its confirm handler. Then, if IsDoingBath is true
    /// and the guide is running, it advances the user guide one step.
    /// </summary>
    void OnClick()
    {
        DebugTool.Log("Click shop item");
        ShopMgr.i.OpenItemDetailUI(mData, new CallFunc(OkCallBack));
        if (UserGuideMgr.i.IsDoingBath()&&UserGuideMgr.i.IsGuideGoing)
        {
            UserGuideMgr.i.DoNextStep();
        }
    }

    /// <summary>
    /// 确定购买商品回调
    /// </summary>
    /// <param name="obj">Object.商品数量</param>
    void OkCallBack(object obj)
    {
        // Cash items skip every local check and deduction; the platform payment receives the
        // parameters from mData.GenPayParam() instead.
        if (mData.currencyType == CurrencyType.Cash)
        {
            PrisaLin.GetCurrentPlatform().DoPay(mData.GenPayParam());
            return;
        }

        // obj is the quantity chosen in the popup, cast to int, and BuyItem checks it against both
        // VIP levels. Every result other than Sucess returns before any currency is deducted; the
        // listed ones also show a notice first.
        BuyShopItemRetType ret = ShopMgr.i.BuyItem(ref mData, (int)UserMgr.i.MyUserData.VipLevel, (int)UserMgr.i.MyUserData.ExtremeVIP, (int)obj);
        switch (ret)
        {
            case BuyShopItemRetType.Overdue:
                NoticeUI.INote(LocalLang.GOOD_IS_OUT_OF_DATE);
                DebugTool.Log("商品已过期");
                return;
            case BuyShopItemRetType.PoorBone:
                NoticeUI.INote(LocalLang.POOR_BONE);
                DebugTool.Log("骨头不足");
                return;
            case BuyShopItemRetType.PoorBuyCount:
                NoticeUI.INote(LocalLang.NO_MORE_BUY_COUNT);
                DebugTool.Log("购买次数已用尽");
                return;
            case BuyShopItemRetType.PoorGold:
                NoticeUI.INote(LocalLang.POOR_GOLD);
                DebugTool.Log("金币不足");
                return;
            case BuyShopItemRetType.PoorVip:
                NoticeUI.INote(LocalLang.POOR_VIR_LEVEL);
                DebugTool.Log("VIP等级不足");
                return;
            case BuyShopItemRetType.ReachMaxCount:
                NoticeUI.INote(string.Format(LocalLang.REACH_MAX_VIP_BUY_COUNT, mData.std.name));
                DebugTool.Log("购买的物品次数已经达到最高VIP等级的购买上限");
                return;
            case BuyShopItemRetType.SellOut:
                NoticeUI.INote(string.Format(LocalLang.GOOD_IS_SOLD_OUT, mData.std.name));
                DebugTool.Log("商品已售完");
                return;
            case BuyShopItemRetType.Sucess:
                DebugTool.Log("购买成功");
                break;
            default:
                return;

        }

        // Bone and Money charge priceAfterOff per unit, while BoneNotBind charges the undiscounted
        // price from Bone only. Bone purchases spend bound bones first. For example, with 30
        // BindBone and a cost of 5 × 10 = 50, BindBone becomes -20, so Bone drops by 20 and
        // BindBone is reset to 0. When BindBone is already 0, the whole cost comes from Bone.
        if (mData.currencyType == CurrencyType.Bone)
        {
            if (UserMgr.i.MyUserData.moneyData.BindBone > 0)
            {
                UserMgr.i.MyUserData.moneyData.BindBone -= (int)mData.priceAfterOff * (int)obj;
                if (UserMgr.i.MyUserData.moneyData.BindBone < 0)
                {
                    UserMgr.i.MyUserData.moneyData.Bone += UserMgr.i.MyUserData.moneyData.BindBone;
                    UserMgr.i.MyUserData.moneyData.BindBone = 0;
                }
            }
            else
                UserMgr.i.MyUserData.moneyData.Bone -= (int)mData.priceAfterOff * (int)obj;
        }
        else if (mData.currencyType == CurrencyType.Money)
            UserMgr.i.MyUserData.moneyData.Gold -= (int)mData.priceAfterOff * (int)obj;
        else if (mData.currencyType == CurrencyType.BoneNotBind)
            UserMgr.i.MyUserData.moneyData.Bone -= (int)mData.price * (int)obj;


        #region 请求服务器，提交购买物品 成功返回 装载 /骨头兑换

        // The buy count is raised locally before the server request is sent, not in its reply.
        mData.curBuyCount += (int)obj;

        // Type Pet with Sub 1 is a pet adoption, Sub 255 is a bone-to-coin exchange, and
        // everything else is a regular item. Each request carries the item id, the quantity and
        // mData, and names its own reply handler.
        if (mData.Type == (int)ItemType.Pet && mData.Sub == 1)
        {
            //购买宠物
            ShopDto param = new ShopDto();
            param.itemId = mData.sId;
            param.count = (int)obj;
            param.uiCallback = BuyPetCallBack;
            param.uiCallbackParam = mData;
            GetLogic<ShopLogic>().DoBuyPets(param);
        }
        else if (mData.Type == (int)ItemType.Pet && mData.Sub == 255)
        {
            ShopDto param = new ShopDto();
            param.itemId = mData.sId;
            param.count = (int)obj;
            param.uiCallback = BoneToCoinCallback;
            param.uiCallbackParam = mData;
            GetLogic<ShopLogic>().DoBoneToCoin(param);
        }
        else
        {
            ShopDto param = new ShopDto();
            param.itemId = mData.sId;
            param.count = (int)obj;
            param.uiCallback = BuyItemCallBack;
            param.uiCallbackParam = mData;
            GetLogic<ShopLogic>().DoBuyShopItem(param);
        }

        #endregion

    }

    void BoneToCoinCallback(BaseDto dto)
    {
		
    }

    void BuyPetCallBack(BaseDto dto)
    {
        NoticeUI.INote(LocalLang.BUY_PET_SUCCESS);
        CallFunctions.PingPongData();
    }

    /// <summary>
    /// Refreshes the open bag and this cell's badges. Then, when auto-use is ticked, it may use the
    /// bought item straight from the bag.
    /// </summary>
    void BuyItemCallBack(BaseDto dto)
    {
        if (BagUI.IsOpen)
        {
            BagUI.FreshBagUI();
        }

        FreshLeftCount();

        //购物时如果同时勾选使用，则直接使用，无需放包
        if (ShopMgr.i.isAutoUse)
        {
            // The item id is read from the request that was sent (GetSend), and only the first bag
            // entry with that id is considered.
            string itemid = dto.resposeJSON.GetSend<string>("item_id");
            List<BagItem> lst = BagMgr.i.GetDataListByItemId(itemid);
            if (lst.Count > 0 && lst[0].Sub == 5)
            {
                // A Sub 5 item is not used while Power is at or above MaxPower; it stays in the
                // bag and a notice is shown.
                if (UserMgr.i.MyUserData.Power >= UserMgr.i.MyUserData.MaxPower)
                {
                    NoticeUI.INote(LocalLang.POWER_IS_FULL_CANT_USE);
                    return;
                }
                else
                {
                    BagMgr.i.SwitchItem(lst[0], Vector3.zero, null);
                }
            }
        }
    }

    /// <summary>
    /// Re-evaluates the badges, remaining label and currency sprite from mData without reloading
    /// the icon. It returns early if no item is bound or if any of the six widgets checked on the
    /// next line is missing.
    /// </summary>
    public void FreshLeftCount()
    {
        if (mData == null) return;

        if (null == saleOutFlag || null == timeLimitFlag || null == newAddFlag || null == leftLable || null == downShelfFlag || null == overdueFlag) return;

        NGUITools.SetActive(saleOutFlag.gameObject, mData.IsSaleOut);
        NGUITools.SetActive(timeLimitFlag.gameObject, mData.IsTimeLimited);
        NGUITools.SetActive(countLimitFlag.gameObject, mData.IsSaleCountLimited && !mData.IsSaleOut);
        NGUITools.SetActive(newAddFlag.gameObject, mData.IsNewAdd);
        NGUITools.SetActive(leftLable.gameObject, (mData.IsTimeLimited || mData.IsSaleCountLimited));
        NGUITools.SetActive(downShelfFlag.gameObject, mData.IsOverdue || mData.IsSaleOut);
        NGUITools.SetActive(overdueFlag.gameObject, mData.IsOverdue);

        if (mData.IsTimeLimited)
        {
            leftLable.text = string.Format(LocalLang.GOODS_TIMES_LEFT,
                                   (int)((mData.saleEndTime - BaseData.nowServerDateTime).TotalDays),
                                   (int)((mData.saleEndTime - BaseData.nowServerDateTime).TotalHours % 24));


            if (mData.IsOverdue)
            {
                leftLable.text = LocalLang.DOWN_SHELF;
            }
        }
        else if (mData.IsSaleCountLimited)
        {
            leftLable.text = string.Format(LocalLang.GOODS_COUNT_LEFT, mData.leftCount);
            if (mData.IsSaleOut)
            {
                // Here a sold-out, count-limited item hides the remaining label altogether.
                NGUITools.SetActive(leftLable.gameObject, false);
            }
        }
        currencyType.spriteName = mData.currencyType == CurrencyType.Money ? "gold" : "gutou";
        if (mData.currencyType == CurrencyType.Cash)
        {
            currencyType.spriteName = "cash";
        }
        priceLable.text = mData.price.ToString();
    }
}
