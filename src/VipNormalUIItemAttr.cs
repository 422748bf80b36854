/*
 * Fills one row of a VIP list with its level sprite, privilege text and notice text, taken from a
 * VipUIWrapItemData.
 */
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Tool;
using UnityEngine;
using Com.Zalsafen.Game.Manager;

public class VipNormalUIItemAttr : YxWrapItemAttr
{
    #region 变量
    public UILabel noticeLabel;
    public UILabel privilegeLabel;   //特权
    public UISprite currentLvSprite;
    public UISprite nextLvSprite;
    public UISprite currentMiddleLvSprite;

    private VipUIWrapItemData mData;
    #endregion

    /// <summary>
    /// 设置属性数据 数据 一般都是显示的数据
    /// </summary>
    /// <param name="data"></param>
    public override void SetData(YxWrapItemData data, int realIdx, int nIndex = 0)
    {
        if (null == data)
        {
            return;
        }
        // Data of any other type leaves mData at its previous value, so the row is redrawn from
        // that earlier data.
        if (data is VipUIWrapItemData)
        {
            mData = data as VipUIWrapItemData;
        }
        FreshLanguage();
        // The sprite name is "vip" plus the level, so level 3 selects "vip3".
        currentLvSprite.spriteName = "vip" + mData.item.nLv;
        privilegeLabel.text = mData.item.strPrivilege;
        noticeLabel.text = LocalLang.VIP.VIP_PRIVILEGE;
        
    }
    public override void FreshLanguage()
    {
        GameTool.SetUILabelFont(noticeLabel);
        GameTool.SetUILabelFont(privilegeLabel);
        
    }
}
