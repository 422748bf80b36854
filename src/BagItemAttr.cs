/*
 * Drives one cell of a wrapping bag grid. The wrap SetData records the real index and passes the
 * BagItem on. SetData(BagItem) then either shows the item and subscribes to its used and percent
 * events, or hides every part of the cell. InitItemUI fills the icon, the count and the progress
 * bar, and flags cells whose index passes the grid count for the current bag type. Clicking a
 * flagged cell or the last wrap entry offers a bag extension. Any other filled cell passes its
 * click to BagUI.
 */
using System;
using UnityEngine;


using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Tool;

using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;

using CommonUtil = Com.Zalsafen.Common.Tool.CommonUtils;
using UnityTools = Com.Zalsafen.Common.Tool.UnityTools;

/// <summary>
/// 物品列表的item属性
/// </summary>
public class BagItemAttr : YxWrapItemAttr
{
    /// <summary>
    /// Receives the clicks of filled cells.
    /// </summary>
    [SerializeField]
    private BagUI bagui;		//面板控制
    [SerializeField]
    private UISprite selectedbg;		//物品背景
    [SerializeField]
    private Transform tfUsed;			//使用图片
    [SerializeField]
    private UISprite sign;			//出售标签
    [SerializeField]
    private UIProgressBar progress;		//物品进度
    [SerializeField]
    private UITexture goodsTexture;		//物品图片
    [SerializeField]
    private UISprite bagBg;		//table_item背景
    [SerializeField]
    private UISprite partingLine;
    [SerializeField]
    private UILabel itemNum;//装备，宠物数量上限显示
    [SerializeField]
    private UISprite overSprite;
    [SerializeField]
    private UISprite addSprite;
    [SerializeField]
    private float longPressTime = 1.0f;
    [HideInInspector]
    public BagItem mData;
    public BagWrapItemData wrapData;
    public int RealIdx { get { return nRealIndex; } }
    public static OnSaleChangedDelegate onSaleChanged;
    /// <summary>
    /// Written only by InitItemUI, so an empty cell keeps the value from the last item it showed,
    /// or zero.
    /// </summary>
    private int nCurrentTypeGridCount = 0;  //当前类型背包 显示格子的数量
    private int nRealIndex;
    private bool _bSale;
    /// <summary>
    /// OnPressFunc resets this to false; OnClickItem forwards a click to the bag panel only while
    /// it is false.
    /// </summary>
    private bool longPress;		//按住背包中每一项 时间
    private float startTime;
    private BagItem extensionBagItem; // 扩展背包 物品

    
    

    /// <summary>
    /// Turning sale on for an empty cell is ignored and keeps the previous state; turning it off
    /// always applies.
    /// </summary>
    public bool IsSale//出售状态
    {
        get { return _bSale; }
        set //设置出售状态
        {
            //不能出售卡包为空的格子
            if (value && mData == null)
            {
                return;
            }
            NGUITools.SetActive(sign.gameObject, value);
            _bSale = value;
        }
    }
    public bool Selected//选中状态
    {
        set
        {
            selectedbg.spriteName = value ? "itemselected" : "itemBg";
        }
    }//被选中的状态    
    public bool Used //是否被使用
    {
        set
        {
            NGUITools.SetActive(tfUsed.gameObject, value);
        }
    }
    private void OnItemUsedPropertyChanged(bool val)
    {
        Used = val;
    }
    private void OnPercentChanged(float per)
    {
        progress.value = per;
    }
    //数据注销
    private void OnDestroy()
    {
        // Unsubscribes so the BagItem stops calling into a destroyed cell.
        if (mData != null)
        {
            mData.UsedPropertyChanged -= OnItemUsedPropertyChanged;
            mData.PercentChanged -= OnPercentChanged;
        }
    }
    /// <summary>
    /// 设置item属性
    /// </summary>
    /// <param name="data"></param>
	public override void SetData(YxWrapItemData data,int realIdx,int nIndex  = 0)
	{
        // Precondition: data must be a BagWrapItemData, otherwise wrapData is null and the next
        // call fails.
        this.wrapData = data as  BagWrapItemData;

        nRealIndex =  realIdx;

        SetData(wrapData.item);

        // Copies the sale mode of the BagUI registered with UIParent, so a refilled cell matches
        // the panel; an empty cell ignores true.
        this.IsSale = UIParent.GetUI<BagUI>().isSaleState;
    }
    //初始化背包
    public void SetData(BagItem data)
    {
        // Detaches from the previous item before switching, otherwise the old item would keep
        // driving this cell's icons. An nId of 0 counts as empty.
        if (mData != null && mData.nId != 0)
        {
            mData.UsedPropertyChanged -= OnItemUsedPropertyChanged;
            mData.PercentChanged -= OnPercentChanged;
        }
        if (data != null && data.nId != 0)
        {
            bagBg.transform.gameObject.SetActive(true);
            this.Selected = false;
            this.tfUsed.transform.gameObject.SetActive(true);
            this.sign.transform.gameObject.SetActive(true);
            this.progress.transform.gameObject.SetActive(true);
            this.goodsTexture.transform.gameObject.SetActive(true);
            base.name = data.sId + data.idx;
            mData = data;
            mData.UsedPropertyChanged += OnItemUsedPropertyChanged;
            mData.PercentChanged += OnPercentChanged;
            InitItemUI();
        }
        else
        {
            mData = null;
            this.bagBg.transform.gameObject.SetActive(false);
            this.Selected = false;
            this.tfUsed.transform.gameObject.SetActive(false);
            this.sign.transform.gameObject.SetActive(false);
            this.progress.transform.gameObject.SetActive(false);
            this.goodsTexture.transform.gameObject.SetActive(false);
            this.itemNum.gameObject.SetActive(false);
            this.overSprite.gameObject.SetActive(false);
            // An empty cell shows only the add sprite, and only when its wrap entry is the last
            // one.
            this.addSprite.gameObject.SetActive(wrapData.isLast);
        }
    }

    public void OnClickOverFlowItem()
    {

    }

    /// <summary>
    /// 初始化物品。
    /// 原来的逻辑分开到UpdItem里面
    /// </summary>
    private void InitItemUI()
    {

        BagItem tmpData = mData;
        StdItem std = tmpData.std;
        // Falls back to ItemMgr when the BagItem carries no std.
        if (std == null)
        {
            std = ItemMgr.i.GetStdItem(tmpData.sId);
        }
        //显示进度条
        NGUITools.SetActive(progress.gameObject, std.isBar);
        this.Selected = false;
        this.Used = tmpData.IsUsed;
        this.IsSale = false;

       
        // The count shows only for additive items above one: num 5 shows "5", num 1 hides the
        // label.
        if( tmpData.IsAdditive)
        {
            itemNum.text = tmpData.num.ToString();
            itemNum.gameObject.SetActive(tmpData.num > 1);
        }
        else
        {
            itemNum.gameObject.SetActive(false);
        }

        UpdItem(tmpData);
        bagBg.transform.gameObject.SetActive(true);
        addSprite.gameObject.SetActive(wrapData.isLast);

        UnityTools.GetRes<Texture>(GameTool.GetIcon(mData.std.iconId), mData.std.iconId, UnityTools.TextureCallBack, goodsTexture, true);
        //大小缩放
        goodsTexture.transform.localScale = new Vector3(mData.std.scaleAlbumIcon * 1f, mData.std.scaleAlbumIcon * 1f, 0);


        // The real index is zero-based, so with 20 grid cells indices 0 to 19 are normal and index
        // 20 gets the overflow sprite.
        nCurrentTypeGridCount = BagMgr.i.GetBagGrid((int)BagUI.gNowType, BagUI.gNowSub);//BagUI.gNowSub 子类型
        if (nRealIndex + 1 > nCurrentTypeGridCount)
        {
            overSprite.gameObject.SetActive(true);
        }
        else
        {
            overSprite.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 更新物品，进度条
    /// </summary>
    /// <param name="data">Data.</param>
    public void UpdItem(BagItem data)
    {
        StdItem stdItem = data.std;
        if (stdItem == null)
        {
            stdItem = Com.Zalsafen.Game.Manager.ItemMgr.i.GetStdItem(data.sId);
        }
        //是否有进度栏
        if (stdItem.isBar)
        {
            UpdItemBar(data);
        }
        else
        {
            UpdItemNum(data);
        }
    }

    public void ShowPartingLine(bool state)
    {
        if (state)
            NGUITools.SetActive(partingLine.gameObject, true);
        else
            NGUITools.SetActive(partingLine.gameObject, false);
    }
    //更新数量
    private void UpdItemNum(BagItem data)
    {
       
    }
    //进度条
    private void UpdItemBar(BagItem data)
    {
        progress.value = data.per;
    }
    /// <summary>
    /// 注销数据，deep release(解除)。
    /// </summary>
    private void GC()
    {
        // Clears the item reference, then destroys the GameObject immediately.
        mData = null;
        DestroyImmediate(this.gameObject); 
    }

    /// <summary>
    /// 物品列表事件绑定
    /// </summary>
    public void OnClickItem()//当包裹物品被点击时调用
    {
        // overflow item 
        if ((nRealIndex + 1 > nCurrentTypeGridCount && nCurrentTypeGridCount != 0)     //超出背包格子数量并且已经拥有的背包数量不为0,没有拥有的背包时显示格子为6个
            || wrapData.isLast)//isLast额外添加的开启背包item
        {
            // With a grid count of 20, index 20 counts as overflow; with a count of 0 only the
            // isLast entry does. HasExtendBagItem also caches the found item for ExtendBagOK.
            if (this.HasExtendBagItem())
            {
                TipMgr.i.Confirm(LocalLang.CONFIRM_EXTEND_BAG, ExtendBagOK);
            }
            else
            {
                // Without an owned extension item, the player confirms a purchase hint for that
                // id, and CallBackExtendBag buys the card.
                TipMgr.i.Confirm(GameTool.GetBuySomeMoneyHint("60500001"), CallBackExtendBag, "60500001");
            }
            return;
        }
        // Empty cells ignore the click.
        if (mData == null)//卖完了同种类背包物品
        {
            return;
        }

        if (!longPress)//没有长按
        {
            bagui.OnClickGoodsItem(this.gameObject);//调用包裹面板点击事件
            return;
        }
    }

    private void CallBackExtendBag(object param)
    {
        GameTool.GetLogic<BagLogic>().BuyExtendBagCard();
    }

    private bool HasExtendBagItem()
    {
        // Kept in a field because ExtendBagOK runs later, from the confirm callback, and needs the
        // same item.
        extensionBagItem = BagMgr.i.GetDataByItemId("60500001");
        return extensionBagItem != null;
    }
    private void ExtendBagOK(object param)
    {
        // Uses the item through BagLogic, then lowers its count in BagMgr.
        GameTool.GetLogic<BagLogic>().UseDisposableBagItem(extensionBagItem);
        BagMgr.i.DecreaseItemNum(extensionBagItem);
    }
    //点击背包格子长按事件
    private void OnPressFunc()
    {
        // Records the press time and clears the long-press flag; paint items move the camera to
        // the item when TradeUI.i is null.
        startTime = Time.time;
        longPress = false;
        if (mData != null && mData.Type == ItemType.Paint && TradeUI.i == null)
            GameHelper.GetPaintMgr().CameraToTarget(mData);
    }
    //松开背包格子长按事件
    private void OnReleaseFunc()
    {
    }
}
