/*
 * List row for one VIP tier. SetData takes the row's VipUIWrapItemData and reapplies label fonts.
 * It then fills the level label with "SVIP" plus the tier level, a notice built from the
 * LocalLang.NEED_VIP_N_LV format with that level, and the privilege text. Null data returns early,
 * and data of another type leaves the previous mData in place.
 */
using UnityEngine;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;

public class VipUIWrapItemAttr : YxWrapItemAttr
{
    public UISprite bg;
    public UILabel noticeLabel;
    public UILabel privilegeLabel;
    public UILabel needLvLabel;
    private VipUIWrapItemData mData;

    public override void SetData(YxWrapItemData data, int realIdx, int nIndex = 0)
    {

        if (null == data)
        {
            return;
        }
        if (data is VipUIWrapItemData)
        {
            mData = data as VipUIWrapItemData;
        }

        FreshLanguage();

        int currentLv = UserMgr.i.MyUserData.ExtremeVIP;

        needLvLabel.text = "SVIP" + mData.item.nLv;
        noticeLabel.text = string.Format(LocalLang.NEED_VIP_N_LV, mData.item.nLv);
        privilegeLabel.text = mData.item.strPrivilege;
    }
    public override void FreshLanguage()
    {
        GameTool.SetUILabelFont(noticeLabel);
        GameTool.SetUILabelFont(privilegeLabel, needLvLabel);
    }
}
