/*
 * Binds one activity entry to a list row, showing its cached display text and formatted time with
 * alternating row backgrounds.
 */
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Tool;

using UnityEngine;

/// <summary>
/// 动态item
/// </summary>
public class FamilyDynamicItem : YxWrapItemAttr
{
    /// <summary>
    /// 正常的类型
    /// </summary>
    private const string BG_SPR_NAME_NORMAL = "select_bg5";

    /// <summary>
    /// 选中的类型
    /// </summary>
    private const string BG_SPR_NAME_SELECT = "select_bg1";

    public UILabel lbContent;

    public UILabel lbTime;

    public UISprite sprBg;

    private FamilyDynamicData dynamicData;

    public override void SetData(YxWrapItemData data, int realIdx, int nIndex = 0)
    {
        // Data of any other type is ignored, and the row keeps whatever it showed before.
        if (data is FamilyDynamicData)
        {
            this.dynamicData = (FamilyDynamicData)data;
            this.lbContent.text = this.dynamicData.GetDisplayContent;
            this.lbTime.text = this.dynamicData.DisplayTime;
            // Even rows use the normal sprite and odd rows the select sprite, e.g. realIdx 4 gets
            // select_bg5.
            this.sprBg.spriteName = realIdx % 2 == 0 ? BG_SPR_NAME_NORMAL : BG_SPR_NAME_SELECT;
        }
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
    }

    private void Start()
    {
        FreshLanguage();
        GameTool.SetUILabelFont(this.lbContent, this.lbTime);
    }
}
