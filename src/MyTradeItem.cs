/*
 * One slot of the player's own trade listings. SetData clears the slot through SetEmpty, then
 * fills the name, price, currency flag and icon from a TradeData. It marks the slot overdue when
 * the listing's expiry is before server time. AddItem routes a click: an empty slot opens the
 * add-item panel unless the listing limit is reached, and a filled slot opens the choice panel for
 * its data.
 */
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;
using UnityEngine;
using Com.Zalsafen.Game.Manager;

public class MyTradeItem : YxBaseUI {

    public GameObject objOverdue; //过期标志

    public GameObject objCross;       //挤一个X上去

    public UILabel lblItemName;

    public UILabel lblItemPrice;    //物品价格

    public UILabel lblOverdue;      //物品过期

    public UISprite sprMoneyFlag;       //物品价格的货币图标

    public UITexture texIcon;           //物品图标

    private TradeData mData;

    /// <summary>
    /// Starts true, and SetData and SetEmpty keep it in step with whether mData holds a listing.
    /// </summary>
    private bool isEmpty = true;    //我的交易所当前的对象是否为空

    public bool isOverdue = false;  //我的交易所当前的对象是否过期

    public bool IsEmpty
    {
        get { return isEmpty; }
    }

    public bool IsOverdue
    {
        get { return isOverdue; }
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(new UILabel[] { lblItemName, lblItemPrice, lblOverdue  });
    }

    void Awake()
    {

        InitUI();

        FreshLanguage();
    }

    void InitUI()
    {
        mData = null;

        lblOverdue.text = LocalLang.TRADE.TRADE_OVERDUE;

        objCross.SetActive(true);

        lblItemName.text = string.Empty;

        lblItemPrice.text = string.Empty;

        sprMoneyFlag.gameObject.SetActive(false);

        objOverdue.SetActive(false);
    }

    /// <summary>
    /// Null data leaves the slot in the empty state set by SetEmpty. When both item and petData are
    /// present, the pet block runs second, so its name and icon replace the item's.
    /// </summary>
    public void SetData(TradeData data)
    {
        SetEmpty();

        if (data == null)
        {
            mData = data;

            isEmpty = true;

            return;
        }

        mData = data;

        isEmpty = false;

        // Price type 1 shows the coin flag and 2 the bone flag. Any other value keeps the sprite
        // name already on the flag, which is still shown.
        if (mData.priceType == 1)
        {
            sprMoneyFlag.spriteName = "flag_coin";
        }
        else if (mData.priceType == 2)
        {
            sprMoneyFlag.spriteName = "flag_bone";
        }
        sprMoneyFlag.gameObject.SetActive(true);

        objCross.SetActive(false);

        if (lblItemPrice != null)
        {
            lblItemPrice.text = data.price.ToString();
        }

        if (data.item != null)
        {
            ItemDescription description = ItemMgr.i.GetItemDes(data.item.sId);
            if (lblItemName != null)
            {
                lblItemName.text = description.name;
            }
            texIcon.mainTexture = UnityTools.GetResources<Texture>("icon/" + mData.item.sId, true);
        }

        if (data.petData != null)
        {
            if (lblItemName != null)
            {
                lblItemName.text = data.petData.m_NickName;
            }
            texIcon.mainTexture = UnityTools.GetResources<Texture>("icon/" + GameTool.GetPetIconSpriteName(mData.petData.m_PetType), true);
        }

        // The slot is overdue only when the parsed expiry is earlier than the current server time,
        // so equal times count as not overdue.
        if (CommonUtils.DateParse(mData.expire) < BaseData.nowServerDateTime)
        {
            isOverdue = true;

            SetItemOverdue();
        }
    }

    public void SetItemOverdue()
    {
        objOverdue.SetActive(true);
    }

    /// <summary>
    /// Resets every field and widget so a reused slot shows nothing of its previous listing,
    /// including the overdue mark.
    /// </summary>
    public void SetEmpty()
    {
        mData = null;

        isEmpty = true;

        isOverdue = false;

        objCross.SetActive(true);

        lblItemName.text = string.Empty;

        lblItemPrice.text = string.Empty;

        texIcon.mainTexture = null;

        sprMoneyFlag.gameObject.SetActive(false);

        objOverdue.SetActive(false);
    }

    public void AddItem()
    {
        AudioFactory.i.PlayBtnClickOk();

        if (IsEmpty)
        {
            // The check is >=, so with a maximum of 5 and 5 listings already placed, the notice
            // shows and no panel opens.
            if (GameBridge.logicMgr.GetLogic<TradeLogic>().GetMyCurrentItemNum() >= GameBridge.logicMgr.GetLogic<TradeLogic>().GetMyMaxItemNum())
            {
                NoticeUI.INote(LocalLang.TRADE.TRADE_ARRIVE_MAX_ITEM_NUM);

                return;
            }

            DebugTool.Log("AddItem");

            GameBridge.logicMgr.GetLogic<TradeLogic>().OpenAddItemPanel();
        }

        if (IsOverdue)
        {
            DebugTool.Log("Choose !");

            GameBridge.logicMgr.GetLogic<TradeLogic>().ShowChoicePanel(mData);
        }


        // Overdue and current listings both lead to the choice panel, because SetData only sets
        // isOverdue on a filled slot.
        if (!IsEmpty && !IsOverdue)
        {
            GameBridge.logicMgr.GetLogic<TradeLogic>().ShowChoicePanel(mData);
        }

    }
}
