/*
 * Renders one notice row in a wrap list: SetData copies the content and formatted time into labels
 * and stripes the background by row index.
 */
using UnityEngine;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.Data;

public class FamilyNoticeItem : YxWrapItemAttr
{
    private const string BG_SPR_NAME_NORMAL = "select_bg5";
    private const string BG_SPR_NAME_SELECT = "select_bg1";

    public UILabel lbContent;
    public UILabel lbTime;
    public UISprite sprBg;

    private FamilyNoticeData noticeData;

    public override void SetData(YxWrapItemData data, int realIdx, int nIndex = 0)
    {
        // Data of any other type is ignored, which leaves the row's previous text in place.
        if (data is FamilyNoticeData)
        {
            this.noticeData = (FamilyNoticeData)data;
            GameTool.SetUILabelText(lbContent, noticeData.content);
            lbTime.text = noticeData.DisplayTime;
            // Even realIdx (0, 2, ...) uses select_bg5 and odd uses select_bg1, so neighbouring
            // rows alternate.
            sprBg.spriteName = realIdx % 2 == 0 ? BG_SPR_NAME_NORMAL : BG_SPR_NAME_SELECT;
        }
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
    }

    void Start()
    {
        FreshLanguage();
        GameTool.SetUILabelFont(lbContent, lbTime);
    }
}
