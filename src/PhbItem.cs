/*
 * One row of a ranking list, reused by the wrap content. SetData fills its labels from PhbData,
 * hides its action buttons, sets the visit and gift button text and alternates the background
 * sprite. Tapping the row toggles its buttons after hiding those of every other row, and the
 * buttons visit the user or open the gift UI.
 */
using UnityEngine;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Manager;

public class PhbItem : YxWrapItemAttr
{
    public new UILabel[] labs;
    public GameObject btns;
    public GameObject btnVisit;
    public GameObject btnGift;

    PhbData phbData;
    public UISprite bg;

    override public void SetData(YxWrapItemData data, int realIdx, int nIndex = 0)
    {
        FreshLanguage();
        phbData = data as PhbData;
        for (int i = 0; i < labs.Length; i++)
        {
            // Label i shows GetValues()[i], so GetValues must return at least as many entries as
            // there are labels.
            labs[i].text = phbData.GetValues()[i];
        }
        GameTool.SetActive(false, btns);
        GameTool.SetActive(btnVisit, UserMgr.i.ShowVisitBtn(phbData.userId));
        GameTool.SetBtnText(btnVisit, LocalLang.StreetUI.VISIT);
        GameTool.SetBtnText(btnGift, LocalLang.SEND_GIFT);
        // Even real indices use sprite "31" and odd ones use "32", which stripes the rows.
        bg.spriteName = realIdx % 2 == 0 ? "31" : "32";
    }

    public void OnClickItem()
    {
        // The viewer's own row never shows buttons.
        if (phbData.userId == UserMgr.i.MyUserId)
            return;
        // Before opening, every row's buttons are hidden so only one row shows them; the toggle
        // then shows this row's.
        if (!GameTool.IsActive(btns))
            PhbUI.i.HideBtns();
        GameTool.SetActive(!GameTool.IsActive(btns), btns);
    }

    public void OnClickVisit()
    {
        if (UserMgr.i.CanVisitAndHint(phbData.userId))
        {
            UserMgr.i.VisitByUserId(phbData.userId);
            PhbUI.i.OnClose();
        }
    }

    public void OnClickSendGift()
    {
        PhbUI.i.OnClose();
        // The ranking entry is copied into a UserData, which is what the gift UI takes.
        UserData data = new UserData();
        data.m_NickName = phbData.nickName;
        data.userId = phbData.userId;
        data.m_nLv = phbData.level;
        data.nPlate = phbData.platId;
        GiftUI.Open(Com.Zalsafen.Game.Manager.GiftType.HOME, data);
    }

    public void HideBtns()
    {
        GameTool.SetActive(false, btns);
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(labs);
        GameTool.SetBtnFont(btnVisit, btnGift);
    }
}
