/*
 * Renders one entry of the public notice list and handles that entry's buttons. SetData stores the
 * PublicNoticeData, loads the poster's head image, decides which buttons are visible and fills in
 * the texts. Clicking toggles the button panel, and opening one entry's panel first hides every
 * other entry's panel through PublicNoticeUI. Delete asks the user to confirm, then sends a
 * request whose reply refreshes PublicNoticeUI.
 */
using UnityEngine;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;

/**
 * 公共聊天记录
 */
public class PublicNoticeItem : YxWrapItemAttr {

    public UITexture icon;
    public UILabel labContent;
    public UILabel time;

    public GameObject objBtns;
    private PublicNoticeData noticeData;

    public GameObject btnView;
    public GameObject btnVisit;
    public GameObject btnDel;

    public UISprite spriteBg;


    public override void SetData(YxWrapItemData data, int realIdx, int nIndex = 0) {
        // Data of any other type is ignored, which leaves the previous content on screen.
        if (data == null || !(data is PublicNoticeData)) return;

        noticeData = (PublicNoticeData)data;

        // The default head is set first so that something shows while GetHeadImg downloads; the
        // callback swaps in the texture only when the download yields a Texture2D.
        GameTool.InitDefaultUserHeadImg(noticeData.userData, icon);
        GameTool.GetHeadImg(noticeData.userData, GetHeadImg, null);

        HideBtns();
        GameTool.SetActive(btnVisit, UserMgr.i.ShowVisitBtn(noticeData.userData.userId));
        GameTool.SetActive(btnDel, UserMgr.i.MyUserId == 10000);     //只有指定账号有权限删除
        FreshLanguage();
        InitTxt();
    }

    /**
     * 获取头像图片回调
     */
    public void GetHeadImg(DownLoadData data) {
        if (data.obj != null && data.obj is Texture2D)
            icon.mainTexture = data.obj as Texture2D;
    }

    public override void FreshLanguage() {
        base.FreshLanguage();
        GameTool.SetBtnFont(new GameObject[] { btnView, btnVisit, btnDel });
        GameTool.SetUILabelFont(new UILabel[] { labContent, time });
    }

    private void InitTxt() {
        GameTool.SetBtnText(btnView, LocalLang.VIEW);
        GameTool.SetBtnText(btnVisit, LocalLang.StreetUI.VISIT);
        GameTool.SetBtnText(btnDel, LocalLang.DEL);

        GameTool.SetUILabelText(labContent, GameTool.GetDisplayTxt(labContent, noticeData.Content));
        GameTool.SetUILabelText(time, noticeData.DisplayPublishTime);
    }

    /// <summary>
    /// Clicking an item whose panel is already open just closes it.
    /// </summary>
    public void OnClickItem() {
        if (GameTool.IsActive(objBtns)) {
            HideBtns();
            return;
        }

        PublicNoticeUI.i.HideAllBtns();
        GameTool.SetActive(objBtns, true);
    }

    public void OnClickVisit() {
        HideBtns();

        // The visit check uses noticeData.userId while the visit itself uses
        // noticeData.userData.userId; the notice screen closes only when the visit goes ahead.
        if (UserMgr.i.CanVisitAndHint(noticeData.userId)) {
            UserMgr.i.VisitByUserId(noticeData.userData.userId);
            UIParent.RemoveUI<PublicNoticeUI>();
        }
    }

    public void OnClickView() {
        HideBtns();
        TipMgr.i.Alert(noticeData.Content);
    }

    public void OnClickDel() {
        HideBtns();
        TipMgr.i.ConfirmWithNoTitle(string.Format(LocalLang.DEL_MESSAGE_CONFIRM, noticeData.userData.m_NickName), new CallFunc(CallBackDelMessage), null);
    }

    /// <summary>
    /// Runs only after the user confirms. The request carries the notice type and id plus the
    /// current largest id for that type, and FreshUI is passed as the callback for the reply.
    /// </summary>
    private void CallBackDelMessage(object param) {
        PublicNoticeDto dto = GameTool.GetDto<PublicNoticeDto>();
        dto.type = noticeData.type;
        dto.id = noticeData.id;
        dto.uiCallback = new ParamDtoDelegate(PublicNoticeUI.i.FreshUI);
        dto.curMaxId = PublicNoticeMgr.i.GetMaxId(noticeData.type);
        GetLogic<PublicNoticeLogic>().DelMessage(dto);
    }

    public void HideBtns() {
        GameTool.SetActive(objBtns, false);
    }
}
