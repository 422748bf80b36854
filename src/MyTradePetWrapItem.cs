/*
 * Wrap-list entry for a pet the player may put up for trade. SetData keeps the TradeData and shows
 * the pet's icon when it has pet data, and AddTradePet hands that same data to
 * TradeLogic.AddSoldItem.
 */
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Tool;
using UnityEngine;

public class MyTradePetWrapItem : YxWrapItemAttr
{

    public UITexture texHead;

    private TradeData mData;

    public override void SetData(YxWrapItemData data, int realIdx, int nIndex = 0)
    {
        mData = (TradeData)data;

        if (mData.petData != null)
        {
            texHead.mainTexture = UnityTools.GetResources<Texture>("icon/" + GameTool.GetPetIconSpriteName(mData.petData.m_PetType), true);
        }
    }

    public void AddTradePet()
    {

        this.GetLogic<TradeLogic>().AddSoldItem(mData);

    }
}
