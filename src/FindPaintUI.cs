/*
 * Shows one row per treasure-find level of a bag item and starts a find when a row is clicked. On
 * Awake, FindPaintUI reads its BagItem from the UI parameters and hands each of the item's find
 * levels to the FindAttr on the grid child with the same index. FindAttr.SetData fills in level,
 * cost, duration and harvest. OnClick checks power, gold and item expiry, spends one power point,
 * and sends the find request.
 */
using UnityEngine;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Manager;

public class FindAttr : YxBaseUI {

    [SerializeField]
    private UILabel findLevel;      // 寻宝级别
    [SerializeField]
    private UILabel findCost;       // 寻宝花费
    [SerializeField]
    private UILabel findHarvest;    // 寻宝所得

    private PaintFindProp mData;    // 数据

    private BagItem mItem;

    private float[] vipFindGoldAddRate ={ 1, 1.2f, 1.5f, 1.5f, 1.5f, 1.5f, 1.5f };   // vip额外寻宝加成

    /// <summary>
    /// Blocks repeat requests from this row. It is cleared only by SetData.
    /// </summary>
    private bool bIsClicked;

    public void SetData( BagItem item, PaintFindProp data ) {
        mItem = item;
        mData = data;

        // With null data the labels stay unset and bIsClicked keeps its value.
        if ( mData == null ) {
            return;
        }
        FreshLanguage();

        findLevel.text = LocalLang.FIND_LEVEL( mData.level );

        // Durations are split into hours and minutes. Example: 90 gives cost, 1 hour, 30 minutes;
        // 120 gives only 2 hours; 45 gives 45 minutes.
        if ( mData.minutes >= 60 ) {
            findCost.text = mData.cost + LocalLang.GOLD + "," + mData.minutes / 60 + LocalLang.HOUR;
            if ( mData.minutes % 60 > 0 ) {
                findCost.text += mData.minutes % 60 + LocalLang.MINITE;
            }
        } else {
            findCost.text = mData.cost + LocalLang.GOLD + "," + mData.minutes + LocalLang.MINITE;
        }

        findHarvest.text = mData.harvest + LocalLang.GOLD;

        bIsClicked = false;
    }

    public override void FreshLanguage() {
        base.FreshLanguage();
        GameTool.SetUILabelFont( new UILabel[] { findLevel } );
        GameTool.SetUILabelFont( new UILabel[] { findCost } );
        GameTool.SetUILabelFont( new UILabel[] { findHarvest } );
    }

    public void OnClick() {
        if ( bIsClicked ) {
            return;
        }

       
        // With less than one power point, the alert's button opens the power shop.
        if (UserMgr.i.MyUserData.Power <1)
        {
            TipMgr.i.Alert (LocalLang.HINT, LocalLang.TIP_POWER_NOT_ENOUGH,
                LocalLang.OKBTN, ShopMgr.i.OpenShopPower,null,TipLevel.TIP);
            return;
        }
        //银币检测
        if ( UserMgr.i.MyUserData.moneyData.Gold < mData.cost ) {
            TipMgr.i.Alert( LocalLang.POOR_GOLD );
            return;
        }

        //检测道具是否已经过期
        if ( mItem.isExpire ) {
            GameBridge.logicMgr.GetLogic<BagLogic>().ItemExpire( mItem );
            return;
        }

        // Power is reduced locally before the request is sent.
        UserMgr.i.MyUserData.Power+=-1;
        GameBridge.logicMgr.GetLogic<BagLogic>().ReqFindPaintItem( mItem, mData.level );
        bIsClicked = true;

    }
}

public class FindPaintUI : YxBaseUI {

    [SerializeField]
    private UILabel txtName;
    [SerializeField]
    private UILabel txtFindType;
    [SerializeField]
    private UILabel txtFind;
    [SerializeField]
    private UILabel txtFindCost;

    [SerializeField]
    private UIGrid attrGrid;

    private BagItem mItem;

    private bool isInit;

    void Awake() {
        mItem = ( BagItem )UIParent.GetUIParam<FindPaintUI>();
        FreshLanguage();
        InitTxt();

        if ( mItem == null ) {
            DebugTool.LogError( "未设置bagItem" );
            return;
        }
        // Rows are matched by index. A child without a FindAttr is skipped and keeps whatever it
        // showed before.
        for ( int i = 0; i < mItem.std.paintFindLevel.Length; i++ ) {
            PaintFindProp data = mItem.std.paintFindLevel[i];
            Transform child = attrGrid.transform.GetChild( i );
            if ( child == null ) {
                DebugTool.LogError( "没有找到子物体", i );
            } else {
                var attr = attrGrid.transform.GetChild( i ).GetComponent<FindAttr>();
                if ( attr != null ) {
                    attr.SetData( mItem, data );
                }
            }
        }
    }

    public override void FreshLanguage() {
        base.FreshLanguage();
        GameTool.SetUILabelFont( new UILabel[] { txtName, txtFindType, txtFind, txtFindCost } );
    }

    private void InitTxt() {
        GameTool.SetUILabelText( txtName, mItem.std.name );
        GameTool.SetUILabelText( txtFindType, LocalLang.FIND_TYPE );
        GameTool.SetUILabelText( txtFind, LocalLang.FIND );
        GameTool.SetUILabelText( txtFindCost, LocalLang.COST );
    }

    public void OnClickClose() {
        UIParent.RemoveUI<FindPaintUI>();
    }
}
