/*
 * Row of the message-board scroll list. SetData takes a recycled MsgBoradData and stores the row's
 * real list index in it. It then fills the text, hides the action strip and starts an asynchronous
 * head-image load for the author. Tapping a row toggles its button strip, and opening it first
 * closes every other row's strip through NewsAndBoradUI. Each action button hides the strip before
 * passing the entry to NewsAndBoradUI.
 */
using UnityEngine;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Common.Tool;


public class MsgBoradItem : YxWrapItemAttr {
    public UITexture icon;
    public UILabel content;
    public UILabel time;
    public GameObject btns;
    public GameObject btnView;
    public GameObject btnReply;
    public GameObject btnDel;
    public UISprite spriteBg;

    private MsgBoradData msgBoradData;

    /// <summary>
    /// Null data or data of another type returns early, leaving the row showing whatever it held
    /// before.
    /// </summary>
    public override void SetData(YxWrapItemData data, int realIdx, int nIndex = 0) {
        if (data == null || !(data is MsgBoradData))
            return;

        msgBoradData = (MsgBoradData)data;
        msgBoradData.realIndex = realIdx;
        FreshLanguage();
        InitTxt();
        HideBtns();
        // The default head is set before the download so a recycled row does not keep the previous
        // entry's picture; GetHeadImg replaces it when the image arrives.
        GameTool.InitDefaultUserHeadImg(msgBoradData.userData, icon);
        GameTool.GetHeadImg(msgBoradData.userData, GetHeadImg, null);
        // Backgrounds alternate by real index: 0 and 2 get male_bg, 1 and 3 get female_bg.
        if (realIdx % 2 == 0) {
            spriteBg.spriteName = "male_bg";
        }else {
            spriteBg.spriteName = "female_bg";
        }
    }

    /// <summary>
    /// Download callback; a result that is not a Texture2D leaves the current icon in place.
    /// </summary>
    public void GetHeadImg(DownLoadData data) {
        if (data.obj != null && data.obj is Texture2D)
            icon.mainTexture = data.obj as Texture2D;
    }

    public override void FreshLanguage() {
        base.FreshLanguage();
        GameTool.SetUILabelFont(content, time);
        GameTool.SetBtnFont(btnView, btnReply, btnDel);
    }

    private void InitTxt() {
        GameTool.SetUILabelText(content, GameTool.GetDisplayTxt(content, msgBoradData.Content));
        GameTool.SetUILabelText(time, msgBoradData.DisplayPublishTime);
        GameTool.SetBtnText(btnView, LocalLang.VIEW);
        GameTool.SetBtnText(btnReply, LocalLang.REPLY);
        GameTool.SetBtnText(btnDel, LocalLang.DEL);
    }

    /// <summary>
    /// View is always shown. Reply is hidden on the user's own entries, and Delete appears only
    /// when the current room is the user's own.
    /// </summary>
    private void CheckBtns() {
        GameTool.SetActive(true, btns, btnView);
        if (msgBoradData.userData.userId == UserMgr.i.MyUserId) {
            GameTool.SetActive(btnReply, false);
        }else {
            GameTool.SetActive(btnReply, true);
        }
        if (UserMgr.i.IsMyRoom) {
            GameTool.SetActive(btnDel, true);
        }else {
            GameTool.SetActive(false, btnDel);
        }
    }

    public void OnClickItem() {
        if (GameTool.IsActive(btns)) {
            HideBtns();
            return;
        }
        NewsAndBoradUI.i.HideAllBtns();
        CheckBtns();
    }

    public void HideBtns() {
        GameTool.SetActive(btns, false);
    }

    public void OnClickView() {
        HideBtns();
        NewsAndBoradUI.i.OpenViewDialog(msgBoradData);
    }

    public void OnBlacked() {
        HideBtns();
        NewsAndBoradUI.i.AddToBlackList(msgBoradData);
    }

    public void OnDel() {
        HideBtns();
        NewsAndBoradUI.i.DelMsg(msgBoradData);
    }

    public void OnReply() {
        HideBtns();
        // The reply hint is the localized REPLY text, then the author's nickname, then a
        // full-width colon.
        NewsAndBoradUI.i.OpenLeaveMsgDialog(LocalLang.REPLY + msgBoradData.userData.m_NickName + "：");
    }

}
