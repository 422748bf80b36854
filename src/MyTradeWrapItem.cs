/*
 * One row of the player's trade wrap list, splitting a MyWrapTradeData into its upper and lower
 * MyTradeItem slots.
 */
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using UnityEngine;

public class MyTradeWrapItem : YxWrapItemAttr {

    public MyTradeItem myItemUp;

    public MyTradeItem myItemDown;

    private MyWrapTradeData mMyTradeData;

    public override void SetData(YxWrapItemData data, int realIdx, int nIndex = 0)
    {
        mMyTradeData = (MyWrapTradeData)data;

        // Entry 0 fills the upper slot and entry 1 the lower one. With a single entry, the lower
        // slot is not touched.
        if (mMyTradeData.myDataList != null && mMyTradeData.myDataList.Count >= 1)
        {
            myItemUp.SetData((TradeData)mMyTradeData.myDataList[0]);
        }
        if (mMyTradeData.myDataList != null && mMyTradeData.myDataList.Count >= 2)
        {
            myItemDown.SetData((TradeData)mMyTradeData.myDataList[1]);
        }
    }
}
