/*
 * Runs the purchase popup for one shop item. SetItemDetailPanelInfo stores the item and the
 * caller's confirm callback, checks free adoption slots for a pet purchase, and fills the icon,
 * currency sprite and texts through SetItemInfo and InitTxt. InitTxt chooses the price labels by
 * extreme VIP first, then normal VIP, then none. SetBtnCbkAndName can swap the confirm callback
 * for a jump to the bone shop when ShopMgr reports that the item cannot be bought. The arrows
 * change the quantity, OnClickOk passes it to the callback, and both OK and cancel reset the
 * labels in GC and remove the popup.
 */
using UnityEngine;
using System;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Plat;

/// <summary>
/// 商品弹出框
/// </summary>
public class ItemDetailUI : YxBaseUI
{
    public UITexture icon;
    public UISprite sprite_money;
    public UISprite bone_doubleSp;
    public UILabel label_ItemName;
    public UILabel label_ItemDes;
    public UILabel label_BuyCount;

    public UILabel label_PrePrice;
    public UILabel label_VipPrice;

    public UILabel label_count_name;
    public UILabel label_ConfirmBtn;
    public UILabel label_CancelBtn;

    /// <summary>
    /// Shown for users with any VIP level and hidden otherwise.
    /// </summary>
    public Transform VipTrans;
    public UISprite vipLv;
    public UILabel noticeLabel;

    /// <summary>
    /// Strike line over the original price. It is shown only when the user has a VIP level and
    /// vipOff equals 1, that is, when a discounted price is displayed.
    /// </summary>
    public UISprite spriteDiscountLine;

    /// <summary>
    /// Quantity arrows. They are hidden for BoneIncrease items and pet adoptions, whose quantity
    /// stays fixed.
    /// </summary>
    public GameObject goLeftArrow;
    public GameObject goRightArrow;
    /// <summary>
    /// 购买数量,默认为1
    /// </summary>
    int nCurrentBuyCount = 1;
    /// <summary>
    /// 点击确定之后调用的回调函数
    /// </summary>
    CallFunc On_Confirm_Btn;

    /// <summary>
    /// Only replaced when the item passed in is a ShopItem. AddBuyCount passes it by ref to
    /// BagMgr.i.BuyItem.
    /// </summary>
    private ShopItem itemData;
    /// <summary>
    /// When false, OnClickOk refuses with the no-space notice. Only the pet adoption-slot checks
    /// set it to false.
    /// </summary>
    bool IsCanBuy;
    /// <summary>
    /// 购买的是否为宠物，默认为false
    /// </summary>
    bool IsBuyPet;
    /// <summary>
    /// Falls back to looking up a live instance in the scene when no instance has been stored; nothing
    /// in this class assigns ins otherwise.
    /// </summary>
    static ItemDetailUI ins;
    public static ItemDetailUI i
    {
        get
        {
            if (null == ins)
            {
                ins = FindObjectOfType<ItemDetailUI>();
            }
            return ins;
        }
    }

    /// <summary>
    /// 设置物品详情面板信息
    /// </summary>
    /// <param name="item"></param>
    /// <param name="OkCallBack"></param>
    public void SetItemDetailPanelInfo(BaseItem item, CallFunc OkCallBack)
    {
        // Only a ShopItem replaces itemData. With any other item the previous itemData is kept,
        // and if none was ever set the method returns before touching the UI.
        if (item is ShopItem)
        {
            itemData = item as ShopItem;
        }

        if (itemData == null)
        {
            return;
        }

        // The caller's callback is stored first because SetBtnCbkAndName, reached through
        // SetItemInfo and InitTxt, may replace it.
        On_Confirm_Btn = OkCallBack;

        IsCanBuy = true;
        IsBuyPet = false;
        //判断是否为购买宠物
        if (itemData.Type == (int)ItemType.Pet && itemData.Sub == 1)
        {
            IsBuyPet = true;
            //判断能否购买
            int left = UserMgr.i.MyUserData.maxAdoptNumber - UserMgr.i.MyUserData.GetAllVisablePetDatas(true).Count;
            // Free slots are maxAdoptNumber minus the visible pets from
            // GetAllVisablePetDatas(true). For example, a maximum of 5 with 5 pets gives 0 slots,
            // so IsCanBuy becomes false.
            if (left <= 0)
            {
                IsCanBuy = false;
            }
        }
        // The VIP badge sprite name is "vip" plus the required level, and the badge is shown only
        // when the item has a VIP limit.
        vipLv.spriteName = "vip" + itemData.std.vip;
        vipLv.gameObject.SetActive(itemData.IsHaveVipLimit);
        SetItemInfo(itemData);
        // BoneIncrease items and pet adoptions (Pet, Sub 1) have their arrows hidden; AddBuyCount
        // and ReduceBuyCount also return early for the same cases.
        if(itemData.Type == (int)ItemType.BoneIncrease || (itemData.Type == (int)ItemType.Pet && itemData.Sub == 1))
        {
            GameTool.SetActive(false, goLeftArrow, goRightArrow);
        }
        else
        {
            GameTool.SetActive(true, goLeftArrow, goRightArrow);
        }
        
    }
    /// <summary>
    /// 增加购买数量
    /// </summary>
    public void AddBuyCount()
    {
        if (itemData.Type == (int)ItemType.BoneIncrease || (itemData.Type == (int)ItemType.Pet && itemData.Sub == 1))
        {
            return;
        }

        // The count is raised first and then checked; a failed check steps it back.
        nCurrentBuyCount++;
        if (!IsBuyPet)
        {
            // BagMgr.i.BuyItem is asked whether the new count still fits. Only BagIsFull undoes
            // the increment, and IsCanBuy is set to true whatever the result.
            BuyShopItemRetType result = BagMgr.i.BuyItem(ref itemData, nCurrentBuyCount);
            if (result == BuyShopItemRetType.BagIsFull)
            {
                nCurrentBuyCount--;
            }
            if (null != label_BuyCount)
            {
                label_BuyCount.text = nCurrentBuyCount.ToString();
            }
            IsCanBuy = true;
        }
        else
        {
            //判断能否购买
            int left = UserMgr.i.MyUserData.maxAdoptNumber - UserMgr.i.MyUserData.GetAllVisablePetDatas(true).Count;
            if (left < nCurrentBuyCount || left == 0)
            {
                NoticeUI.INote(LocalLang.BUP_PET_NOT_SPACE);
                if (left == 0)
                {
                    if (null != label_BuyCount)
                    {
                        label_BuyCount.text = "0";
                    }
                    nCurrentBuyCount = 0;
                }
                nCurrentBuyCount--;
                IsCanBuy = false;
            }
            else
            {
                if (null != label_BuyCount)
                {
                    label_BuyCount.text = nCurrentBuyCount.ToString();
                }
                IsCanBuy = true;
            }

        }

    }

    /// <summary>
    /// 减少购买数量
    /// </summary>
    public void ReduceBuyCount()
    {
        if (itemData.Type == (int)ItemType.BoneIncrease || (itemData.Type == (int)ItemType.Pet && itemData.Sub == 1))
        {
            return;
        }
        // Lowers the count by one but never below 1 for ordinary items. For example, 3 goes to 2,
        // 2 goes to 1, and 1 stays at 1.
        nCurrentBuyCount--;
        if (nCurrentBuyCount <= 1)
        {
            if(!IsBuyPet)
            {
                nCurrentBuyCount = 1;
            }
            else
            {
                nCurrentBuyCount = 0;
            }
            
        }
        if (null != label_BuyCount)
        {
            label_BuyCount.text = nCurrentBuyCount.ToString();
        }
    }


    /// <summary>
    /// Applies the fonts once when the popup starts; SetItemInfo does not reapply them.
    /// </summary>
    void Start()
    {
        FreshLanguage();
    }

    /// <summary>
    /// Runs the base refresh, then sets the font of every text label in one batch.
    /// </summary>
    public override void FreshLanguage()
    {
        base.FreshLanguage();

        GameTool.SetUILabelFont(new UILabel[] { label_ItemName, label_ItemDes, label_count_name, label_BuyCount,
            label_PrePrice, label_VipPrice,
            label_ConfirmBtn, label_CancelBtn ,noticeLabel
        });
    }

    /// <summary>
    /// Fills the name, description, count and price labels from itemData and the user's VIP levels,
    /// then the button texts. itemData must already be set, because it is dereferenced without a
    /// check.
    /// </summary>
    void InitTxt()
    {
        if (null != label_ItemName)
        {
            label_ItemName.text = itemData.std.name;
        }

        if (null != label_ItemDes)
        {
            label_ItemDes.text = itemData.std.des;
        }

        if (null != label_count_name)
        {
            label_count_name.text = CommonUtils.BuildString(LocalLang.COUNT, ":");
        }
        if (null != label_BuyCount)
        {
            label_BuyCount.text = nCurrentBuyCount.ToString();
            // For a pet adoption with no free slot, the count label reads 0 while nCurrentBuyCount
            // keeps its value.
            if(IsBuyPet)
            {
                int left = UserMgr.i.MyUserData.maxAdoptNumber - UserMgr.i.MyUserData.GetAllVisablePetDatas(true).Count;
                if (left == 0)
                {
                    label_BuyCount.text = "0";
                }
            }
        }
        // ExtremeVIP takes priority over VipLevel; the normal VIP level decides the labels only
        // when ExtremeVIP is 0.
        var vipLevel = UserMgr.i.MyUserData.ExtremeVIP;
        var normaVipLevel = UserMgr.i.MyUserData.VipLevel;
        // The strike line starts hidden and is switched on only by a branch that shows a
        // discounted price.
        spriteDiscountLine.gameObject.SetActive(false);
        if (vipLevel > 0)
        {
            if (null != VipTrans)
            {
                VipTrans.gameObject.SetActive(true);
            }
            if (null != label_PrePrice)
            {
                if (itemData.currencyType == CurrencyType.Cash)
                {
                    label_PrePrice.text = PrisaLin.cashTag + itemData.price.ToString();
                }
                else 
                {
                    label_PrePrice.text = itemData.price.ToString();
                }
            }
            // When vipOff is not 1, no discount is shown and the VIP label repeats the full price.
            if (itemData.vipOff != 1)
            {
                spriteDiscountLine.gameObject.SetActive(false);
                if (null != label_VipPrice)
                {
                    if (itemData.currencyType == CurrencyType.Cash)
                    {
                        label_VipPrice.text = PrisaLin.cashTag + itemData.price.ToString();
                    }
                    else 
                    {
                        label_VipPrice.text = itemData.price.ToString();
                    }
                }
            }
            else
            {
                // The discounted price uses ShopItem.extreamOff, indexed by the extreme VIP level
                // and rounded to the nearest integer. For example, a factor of 0.8 turns 55 into
                // 44.
                int curprice = Mathf.RoundToInt(itemData.price * ShopItem.extreamOff[vipLevel]);
                if (null != label_VipPrice)
                {
                    if (itemData.currencyType == CurrencyType.Cash)
                    {
                        label_VipPrice.text = PrisaLin.cashTag + curprice.ToString();
                    }
                    else 
                    {
                        label_VipPrice.text = curprice.ToString();
                    }
                }
                spriteDiscountLine.gameObject.SetActive(true);
            }
        }
        else if (normaVipLevel > 0)
        {
            if (null != VipTrans)
            {
                VipTrans.gameObject.SetActive(true);
            }
            if (null != label_PrePrice)
            {
                if (itemData.currencyType == CurrencyType.Cash)
                {
                    label_PrePrice.text = PrisaLin.cashTag + itemData.price.ToString();
                }
                else 
                {
                    label_PrePrice.text = itemData.price.ToString();
                }
                // The strike line is switched on here ahead of the vipOff check, which switches it
                // back off when there is no discount.
                spriteDiscountLine.gameObject.SetActive(true);
            }
            if (itemData.vipOff != 1)
            {
                spriteDiscountLine.gameObject.SetActive(false);
                if (null != label_VipPrice)
                {
                    if (itemData.currencyType == CurrencyType.Cash)
                    {
                        label_VipPrice.text = PrisaLin.cashTag + itemData.price.ToString();
                    }
                    else 
                    {
                        label_VipPrice.text = itemData.price.ToString();
                    }
                }
            }
            else
            {
                // The off of the VIP level, as priceAfterOff charges it: at VIP 3 (0.9) a price of
                // 55 gives 49.5, which rounds to 50 (Mathf.RoundToInt rounds halves to even).
                int curprice = Mathf.RoundToInt(itemData.price * ShopItem.off[normaVipLevel]);
                if (null != label_VipPrice)
                {
                    if (itemData.currencyType == CurrencyType.Cash)
                    {
                        label_VipPrice.text = PrisaLin.cashTag + curprice.ToString();
                    }
                    else 
                    {
                        label_VipPrice.text = curprice.ToString();
                    }
                }
                spriteDiscountLine.gameObject.SetActive(true);
            }
        }
        else
        {
            // Without any VIP level, the VIP row is hidden and only the original price is filled.
            if (null != VipTrans)
            {
                VipTrans.gameObject.SetActive(false);
            }
            if (null != label_PrePrice)
            {
                if (itemData.currencyType == CurrencyType.Cash)
                {
                    label_PrePrice.text = PrisaLin.cashTag + itemData.price.ToString();
                }
                else 
                {
                    label_PrePrice.text = itemData.price.ToString();
                }
            }
        }

        // The confirm text is set to BUY and may then be replaced by SetBtnCbkAndName, which can
        // also replace the confirm callback. Both happen only when label_ConfirmBtn exists.
        if (null != label_ConfirmBtn)
        {
            label_ConfirmBtn.text = LocalLang.BUY;
            SetBtnCbkAndName(label_ConfirmBtn,noticeLabel);
        }

        if (null != label_CancelBtn)
        {
            label_CancelBtn.text = LocalLang.CANCEL;
        }

    }

    /// <summary>
    /// 跳转到骨头购买
    /// </summary>
    void GotoShopBone(object param)
    {
        // Replacement confirm action. It opens ShopUI with the fixed arguments shown, then closes
        // this popup through the cancel path, so its labels are reset.
        ShopUI.OpenUI(0, 4, 0);
        OnClickCancle();
    }
    void SetBtnCbkAndName(UILabel label_Confirm, UILabel notice)
    {
        // Asks ShopMgr.i.CheckIfCanBuy about the current item. For PoorBone, PoorBuyCount,
        // PoorGold and PoorVip, the stored callback becomes GotoShopBone, so OK opens the shop
        // instead of buying, and the button reads VIP_PAY with a matching notice. Any other result
        // keeps the caller's callback and clears the notice.
        BuyShopItemRetType type = ShopMgr.i.CheckIfCanBuy(itemData);

        switch (type)
        {
            case BuyShopItemRetType.PoorBone:
                On_Confirm_Btn = null;
                On_Confirm_Btn = new CallFunc(GotoShopBone);
                label_Confirm.text = LocalLang.VIP.VIP_PAY;
                notice.text = LocalLang.POOR_BONE_TO_BUY;
                break;
            case BuyShopItemRetType.PoorBuyCount:
                On_Confirm_Btn = null;
                On_Confirm_Btn = new CallFunc(GotoShopBone);
                label_Confirm.text = LocalLang.VIP.VIP_PAY;
                notice.text = LocalLang.POOR_BUY_COUNT_TO_UPD;
                break;
            case BuyShopItemRetType.PoorGold:
                On_Confirm_Btn = null;
                On_Confirm_Btn = new CallFunc(GotoShopBone);
                label_Confirm.text = LocalLang.VIP.VIP_PAY;
                notice.text = LocalLang.POOR_GOLD_TO_BUY_TO_EXCHANGE;
                break;
            case BuyShopItemRetType.PoorVip:
                On_Confirm_Btn = null;
                On_Confirm_Btn = new CallFunc(GotoShopBone);
                label_Confirm.text = LocalLang.VIP.VIP_PAY;
                // The PoorVip notice is filled in with the item's required VIP level.
                notice.text = string.Format(LocalLang.POOR_VIP_LV_TO_UPD, itemData.std.vip);
                break;
            default:
                label_Confirm.text = LocalLang.BUY;
                notice.text = string.Empty;
                break;
        }
    }

    /// <summary>
    /// SetItemDetailPanelInfo passes itemData itself, so item and itemData are the same object
    /// here. The method loads the icon through GameTool.GetIcon, sets the currency sprite, toggles
    /// the double-bone badge, then fills the texts.
    /// </summary>
    private void SetItemInfo(ShopItem item)
    {
        if (null != icon)
        {
            UnityTools.GetRes<Texture>(GameTool.GetIcon(itemData.std.iconId), itemData.std.iconId, UnityTools.TextureCallBack, icon);
            icon.transform.localScale = new Vector3(itemData.std.scaleAlbumIcon * 1f, itemData.std.scaleAlbumIcon * 1f, 0);
        }
        if (null != sprite_money)
        {
            // Bone and BoneNotBind both map to "gutou". A currency not listed here leaves the
            // previous sprite in place.
            if (itemData.currencyType == CurrencyType.Money)
            {
                sprite_money.spriteName = "gold";
            }
            else if (itemData.currencyType == CurrencyType.Bone || itemData.currencyType == CurrencyType.BoneNotBind)
            {
                sprite_money.spriteName = "gutou";
            }
            else if (itemData.currencyType == CurrencyType.Cash)
            {
                sprite_money.spriteName = "cash";
            }
        }

        if(item.Type == (int)ItemType.BoneIncrease)
        {
            NGUITools.SetActive(bone_doubleSp.gameObject, BaseData.isBoneNDay);
        }
        else
        {
            NGUITools.SetActive(bone_doubleSp.gameObject, false);
        }
        InitTxt();
    }
    /// <summary>
    /// 点击确定按钮
    /// </summary>
    void OnClickOk()
    {
        // Only the pet-slot checks set IsCanBuy to false, so this refusal always shows the
        // no-space notice, and the popup stays open.
        if (!IsCanBuy)
        {
            NoticeUI.INote(LocalLang.BUP_PET_NOT_SPACE);
            return;
        }
        if (On_Confirm_Btn != null)
        {
            // The count is passed boxed as object. GoodsItemAttr.OkCallBack casts it back to int,
            // while GotoShopBone ignores it.
            On_Confirm_Btn(nCurrentBuyCount);
        }
        // During the bath guide step, the guide advances and both the guide UI and the shop are
        // closed before this popup.
        if (UserGuideMgr.i.IsDoingBath() && UserGuideMgr.i.IsGuideGoing)
        {
            UserGuideMgr.i.DoNextStep();
            if(null!=UserGuideUI.i)
            {
                UserGuideUI.i.CloseUI();
            }
            if(null!=ShopUI.i)
            {
                ShopUI.i.OnClickClose();
            }
        }
        OnClickCancle();
    }

    /// <summary>
    /// 点击取消按钮
    /// </summary>
    void OnClickCancle()
    {
        // GC runs before removal, so the next open starts with a count of 1 and blank texts.
        GC();
        UIParent.RemoveUI<ItemDetailUI>();
    }

    /// <summary>
    /// Resets the quantity to 1 and blanks the name, description, price, count and button labels.
    /// The count label reads "0" until InitTxt writes the new count.
    /// </summary>
    public override void GC()
    {
        nCurrentBuyCount = 1;
        label_ItemName.text = string.Empty;
        label_ItemDes.text = string.Empty;
        label_BuyCount.text = "0";

        label_VipPrice.text = string.Empty;

        label_count_name.text = string.Empty;
        label_ConfirmBtn.text = string.Empty;
        label_CancelBtn.text = string.Empty;

    }
}
