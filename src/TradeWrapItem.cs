/*
 * Fills one trade listing row from a TradeData record and handles its two clicks. SetData shows
 * seller, price and currency flag, a remaining-time label, and either an item icon with an
 * optional fill bar or a pet icon with its mixed-degree text. A click on the buy button opens a
 * confirmation whose callback, BuyCallFunc, checks the player's gold or bone balance and, for
 * pets, adoption room, then passes the record to TradeLogic.BuyItem. A click on the row itself
 * hands the same record to TradeLogic.ShowTradeDes, so both paths need SetData to have set mData
 * first.
 */
using System;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;
using Debug = System.Diagnostics.Debug;

public class TradeWrapItem
    : YxWrapItemAttr
{
    public GameObject btnBuy;
    public GameObject petDes;
    public UILabel lblPetDes;
    public UILabel lblBtnBuy;

    public UILabel userName;

    public UILabel userPlate;

    public UILabel expireTime;

    public UILabel price;

    public UILabel itemDes;

    public UISprite flagMoney;

    public UITexture texIcon;

    public GameObject itemLastNum;
    public UISprite sprLastNum;

    /// <summary>
    /// Record shown by SetData; BuyItem, ShowItemDes and BuyCallFunc all read it, so none of them
    /// works before SetData has run.
    /// </summary>
    TradeData mData;
    /// <summary>
    /// Fixed bar height in pixels; sprMaxX is the bar width at a full fill of 1.
    /// </summary>
    int sprY = 14;
    public int sprMaxX = 138;

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        // Applies the current language's font to every text label in the row, including the buy
        // button and pet text.
        GameTool.SetUILabelFont(new UILabel[]
                                    {
                                        lblPetDes,
                                        lblBtnBuy,
                                        userName,userPlate,
                                        expireTime,
                                        price,
                                        itemDes
                                    });
    }

    void Start()
    {
        FreshLanguage();
        InitUIText();
    }

    void InitUIText()
    {
        lblBtnBuy.text = LocalLang.BUY;
    }

    public override void SetData(YxWrapItemData data, int realIdx, int nIndex = 0)
    {
        mData = (TradeData) data;

        // Seller name and plate keep their previous text when the record has no user data.
        if (mData.userData != null)
        {
            userName.text = mData.userData.m_NickName;
            userPlate.text = mData.userData.nPlate.ToString();
        }

        price.text =mData.price.ToString();
        itemDes.text = mData.itemDes;
        // 1 means gold and 2 means bone, matching the balance checks in BuyCallFunc; any other
        // value keeps whatever sprite the flag already had.
        if (mData.priceType == 1)
        {
            flagMoney.spriteName = "flag_coin";
        }
        else if (mData.priceType == 2)
        {
            flagMoney.spriteName = "flag_bone";
        }

        // Remaining time is expiry minus current server time, shown as whole total hours, a colon,
        // then the minute part without padding: 90 minutes gives "1:30", 2 h 5 min gives "2:5", 26
        // h gives "26:0", and an expired listing gives "0:0".
        TimeSpan nowSpan = CommonUtils.DateParse(mData.expire) - CommonUtils.DateParse(BaseData.nowServerTime);
        string timeStr = string.Empty;
        if (nowSpan.TotalHours >= 1)
        {
            timeStr += ((int) (nowSpan.TotalHours)).ToString();
        }
        else
        {
            timeStr += "0";
        }

        timeStr += ":";
        
        if (nowSpan.Minutes > 0)
        {
            timeStr += (nowSpan.Minutes).ToString();
        }
        else
        {
            timeStr += "0";
        }

        expireTime.text = timeStr;


        // Hidden first so the bar appears only for items whose std.isBar is set.
        itemLastNum.SetActive(false);
        if (mData.item != null)
        {
            texIcon.mainTexture = UnityTools.GetResources<Texture>("icon/" + mData.item.sId, true);
            petDes.SetActive(false);
            // Bar width is sprMaxX times per clamped to 0..1, then truncated: per 0.5 gives 69 by
            // 14. Below 0.05, about 7 pixels, the fill sprite is hidden while its container stays
            // visible.
            if (mData.item.std.isBar)
            {
                float nPer = mData.item.per;
                nPer = Mathf.Clamp01(nPer);
                itemLastNum.SetActive(true);
                if (nPer < 0.05f)
                {
                    sprLastNum.gameObject.SetActive(false);
                }
                else
                {
                    sprLastNum.gameObject.SetActive(true);
                    float nXDown = (sprMaxX*nPer);
                    int nx = (int) nXDown;
                    sprLastNum.SetDimensions(nx, sprY);
                }
            }
        }

        // Checked after the item branch, so a record carrying both an item and a pet ends up with
        // the pet icon; with neither, the icon is left as it was.
        if (mData.petData != null)
        {
            texIcon.mainTexture = UnityTools.GetResources<Texture>("icon/" + GameTool.GetPetIconSpriteName(mData.petData.m_PetType), true);
            lblPetDes.text = LocalLang.MIXED_DEGREE + ":" + mData.petData.hunXue;
            petDes.SetActive(true);
        }
    }

    /// <summary>
    /// Shared click handler: the buy button asks for confirmation, a click on the row root shows
    /// details, and any other sender only plays the click sound.
    /// </summary>
    public void OnBtnClick(GameObject obj)
    {
        AudioFactory.i.PlayBtnClickOk();

        if (obj == btnBuy)
        {
            BuyItem();
        }
        else if (obj == gameObject)
        {
            ShowItemDes();
        }
    }

    public void BuyItem()
    {
        DebugTool.Log("BuyItem");
        TipMgr.i.Confirm(LocalLang.TRADE.TRADE_CONFIRM_BUY, BuyCallFunc);
    }

    public void ShowItemDes()
    {
        DebugTool.Log("ShowItemDes");
        GameBridge.logicMgr.GetLogic<TradeLogic>().ShowTradeDes(mData);
    }

    /// <summary>
    /// Confirmation callback; param is not used. A failed check shows a notice and returns before
    /// TradeLogic.BuyItem, and a priceType other than 1 or 2 skips the balance check.
    /// </summary>
    public  void BuyCallFunc(object param)
    {
        if (mData.item != null)
        {
            int nPrice = mData.price;
            if (mData.priceType == 1)
            {
                if (UserMgr.i.MyUserData.moneyData.Gold < nPrice)
                {
                    NoticeUI.INote(LocalLang.TRADE.TRADE_NO_ENOUGH_GOLD_BUY);
                    return;
                }
            }
            else if (mData.priceType == 2)
            {
                if (UserMgr.i.MyUserData.moneyData.Bone < nPrice)
                {
                    NoticeUI.INote(LocalLang.TRADE.TRADE_NO_ENOUGH_BONE_BUY);
                    return;
                }
            }
           
        }

        if (mData.petData != null)
        {
            int nPrice = mData.price;
            if (mData.priceType == 1)
            {
                if (UserMgr.i.MyUserData.moneyData.Gold < nPrice)
                {
                    NoticeUI.INote(LocalLang.TRADE.TRADE_NO_ENOUGH_GOLD_BUY);
                    return;
                }
            }
            else if (mData.priceType == 2)
            {
                if (UserMgr.i.MyUserData.moneyData.Bone < nPrice)
                {
                    NoticeUI.INote(LocalLang.TRADE.TRADE_NO_ENOUGH_BONE_BUY);
                    return;
                }
            }

            // Free adoption slots are maxAdoptNumber minus the visible pets counted by
            // GetAllVisablePetDatas(true): with 5 slots and 5 pets nCap is 0 and the purchase is
            // refused, unless the pet's m_UserId is the player's own id.
            int nCap = (UserMgr.i.MyUserData.maxAdoptNumber - UserMgr.i.MyUserData.GetAllVisablePetDatas(true).Count);
            bool is_ain_pe = false;
            if (mData.petData.m_UserId == UserMgr.i.MyUserData.strUserId)
            {
                is_ain_pe = true;
            }

            if (nCap <= 0&&!is_ain_pe)
            {
                NoticeUI.INote(LocalLang.TRADE.TRADE_NO_ENOUGH_PETS_CAPACITY);
                return;
            }
        }

        GameBridge.logicMgr.GetLogic<TradeLogic>().BuyItem(mData);
    }
}
