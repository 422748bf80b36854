/*
 * Shows one chat bubble style as a selectable item and switches the player's bubble when it is
 * clicked. InitData draws the VIP badge, icon size, icon and offsets from a CfgBubbleItem, and
 * marks the item selected when its id matches the player's current bubble type. The static curSel
 * holds the item that last ran ToSel across all instances, and OnClickItem unselects that holder
 * before selecting itself and sending the new bubble id to ParkLogic.
 */
using System;
using Com.Zalsafen.Common.UI;
using UnityEngine;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Dto;

public class BubbleItem : YxWrapItemAttr
{
    public const string BG_SPR_NAME_NORMAL = "item_bg_normal";
    public const string BG_SPR_NAME_SEL = "item_bg_sel";

    public UISprite sprVip;
    public UISprite sprItem;
    public UISprite sprSel;
    public UISprite sprBg;
    private CfgBubbleItem data;
    /// <summary>
    /// Shared by every BubbleItem; null until some item runs ToSel.
    /// </summary>
    private static BubbleItem curSel;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
    }


    public override void SetData(YxWrapItemData data, int realIdx, int nIndex = 0)
    {
        if (data is CfgBubbleItem)
        {
            this.data = data as CfgBubbleItem;
            InitData(this.data);
        }
    }

    public void InitData(CfgBubbleItem cfgBubbleItem)
    {
        FreshLanguage();
        // A vip of 0 or less hides the badge; a vip of 3 shows the sprite "vip3".
        if (cfgBubbleItem.vip > 0)
        {
            GameTool.SetActive(sprVip.gameObject, true);
            sprVip.spriteName = "vip" + cfgBubbleItem.vip;
        }
        else
        {
            GameTool.SetActive(sprVip.gameObject, false);
        }
        this.data = cfgBubbleItem;
        // Sizes are rounded up, so an itemSize of 40.2 by 39.0 gives a 41 by 39 sprite.
        sprItem.width = Mathf.CeilToInt(cfgBubbleItem.itemSize.x);
        sprItem.height = Mathf.CeilToInt(cfgBubbleItem.itemSize.y);
        sprItem.spriteName = cfgBubbleItem.iconName;
        if (UserMgr.i.MyUserData.mChatBubbleType == cfgBubbleItem.id)
        {
            ToSel();
        }
        else
        {
            ToUnSel();
        }

        sprVip.transform.localPosition = cfgBubbleItem.vipOff;
        sprItem.transform.localPosition = cfgBubbleItem.off;
    }

    public void OnClickItem()
    {
		// Clicking the bubble already in use does nothing.
		if (UserMgr.i.MyUserData.mChatBubbleType == data.id)
		{
			return;
		}
        // A player whose VIP level is below the item's gets an alert naming the required level,
        // and nothing changes.
        if (UserMgr.i.MyUserData.VipLevel < data.vip)
        {
            TipMgr.i.Alert(String.Format(LocalLang.POOR_VIP_LEVEL_TO_USE, data.vip));
            return;
        }
        if (curSel != null)
        {
            curSel.ToUnSel();
        }
        // The local choice and highlight change before the request is sent, so they do not wait
        // for ParkLogic's reply.
        UserMgr.i.MyUserData.mChatBubbleType = data.id;
        ToSel();
        ParkDto dto = GameTool.GetDto<ParkDto>();
        dto.bubbleType = data.id;
        dto.userId = UserMgr.i.MyUserId;
        this.GetLogic<ParkLogic>().SetBubble(dto);
    }

    public void ToUnSel()
    {
        GameTool.SetActive(sprSel.gameObject, false);
        sprBg.spriteName = BG_SPR_NAME_NORMAL;
    }

    void ToSel()
    {
        curSel = this;
        GameTool.SetActive(sprSel.gameObject, true);
        sprBg.spriteName = BG_SPR_NAME_SEL;
    }
}
