/*
 * Shows one gift in the gift picker and checks VIP level when it is selected. Init loads the icon
 * asynchronously and sets the price, its currency sprite and the VIP badge. A click passes the
 * gift to GiftUI only if the player's VIP level is high enough.
 */
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Manager;
using UnityEngine;
using System;

public class GiftItem : YxBaseUI
{
    public UITexture icon;
    public GameObject goVip;
    public UISprite sprVip;

    public UISprite priceIcon;
    public UILabel priceTxt;

    private BagItem bagItem;

    private YxTweenDisplay nextDisplay;

    private bool hasGet;

    public void Init(BagItem bagItem)
    {

        this.bagItem = bagItem;
        // The texture arrives later through LoadCallback, so the icon stays unchanged until then.
        UnityTools.GetRes<Texture>(GameTool.GetIcon(bagItem.sId), LoadCallback, null, true);
        //如果是gutou
        if (bagItem.giftIsCash)
        {
            priceIcon.spriteName = "gutou";
        }
        else
        {
            priceIcon.spriteName = "gold";
        }
        FreshLanguage();
        priceTxt.text = bagItem.giftPrice.ToString();
        // Only gifts with a VIP requirement show the badge; for example, vip 3 uses the sprite
        // "vip3".
        if (bagItem.std.vip > 0)
        {
            GameTool.SetActive(goVip, true);
            sprVip.spriteName = "vip" + bagItem.std.vip;
        }
        else
        {
            GameTool.SetActive(goVip, false);
        }
    }

    private void LoadCallback(DownLoadData data)
    {
        try
        {
            // If the error path runs, it logs the message and the icon path that was requested.
            icon.mainTexture = data.obj as Texture;
        }
        catch (Exception e)
        {
            DebugTool.LogError(e.Message);
            DebugTool.LogError(GameTool.GetIcon(bagItem.sId));
        }
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(new UILabel[] { priceTxt });
    }

    public void OnClickIcon()
    {
        // For example, a player at VIP 2 who picks a vip 3 gift gets an alert built from 3, and
        // GiftUI is not told.
        if (UserMgr.i.MyUserData.VipLevel < bagItem.std.vip)
        {
            TipMgr.i.Alert(string.Format(LocalLang.POOR_VIP_LV_TO_UPD,bagItem.std.vip));
            return;
        }
        GiftUI.i.OnSelect(bagItem);
    }

    /// <summary>
    /// Finds the YxTweenDisplay on this object and shows its target transform if one is set.
    /// </summary>
    public void OnDisplay()
    {
        if (!hasGet)
        {
            nextDisplay = GetComponent<YxTweenDisplay>();
        }

        if (nextDisplay.mTrans != null)
        {
            GameTool.SetActive(nextDisplay.mTrans.gameObject, true);
        }
    }


}
