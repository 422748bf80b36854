/// @ 接收礼物对话框
using System;
using UnityEngine;

using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Game.Manager;

public class GiftReceiveDialog : YxBaseUI
{
    //语言相关
    public GameObject btnThksBack;
    public GameObject btnFeedBack;
    public GameObject btnAgree;
    public GameObject btnRefuse;
    public GameObject btnSendGift;
    public UILabel labNickName, labLv, labItemName, labSendWord, labTime, lbLvHint;
	public UITexture itemIcon;
    public UITexture headIcon;

    public GameObject gameOAdd, objVisit;
    private GiftData giftData;
    private string sendWord;
    private StdItem stdItem;
    public UISprite sprLoverBg;

    private void Awake()
    {
        // The lover background starts hidden; Open switches it on only for the two wedding states.
        GameTool.SetActive(sprLoverBg.gameObject, false);
    }
    public void Open(GiftData data)
    {
        // A null gift leaves the dialog as it was, without activating it.
        if (data == null)
            return;

        GameTool.SetActive(this.gameObject, true);

        giftData = data;
        // stdItem may be null; in that case the icon load and the item-name label below are
        // skipped.
        stdItem = ItemMgr.i.GetStdItem(data.itemId);
        sendWord = data.GetContent();

        // The two invitation states need nothing extra here; only the two wedding states change
        // the background.
        switch (data.state)
        {
            case GiftState.FROM_INTER_TO_INVITE:
            case GiftState.FROM_INTER_TO_ACCEPT:
                break;
            case GiftState.WEDDING_LOVER_SEND:
            case GiftState.WEDDING_LOVER_IDIO:
                GameTool.SetActive(sprLoverBg.gameObject, true);
                break;
        }

        // There is no add-friend option for the player's own gifts or for a sender already in the
        // friend list.
        if (data.userData.userId == UserMgr.i.MyUserId || FrdMgr.i.ContainsFrd(data.userData.userId))
        {
            GameTool.SetActive(gameOAdd, false);
        }
        else
        {
            GameTool.SetActive(gameOAdd, true);
        }

        // ShowVisitBtn, given the sender's id, decides whether the visit control is active.
        GameTool.SetActive(objVisit, UserMgr.i.ShowVisitBtn(data.userData.userId));

        if (stdItem != null)
        {
            // The gift is passed as the load's parameter so that LoadCallback can log the icon
            // path if applying the texture throws.
            UnityTools.GetRes<Texture>(GameTool.GetIcon(data.itemId), new DownLoadCallBack(LoadCallback), data, true);
        }

        // Buttons, fonts and texts are set only after giftData and stdItem are stored, because all
        // three steps read them.
        ChekBtns();
        FreshLanguage();
        InitTxt();
        // A default head is shown first, and GetHeadImg replaces it once the sender's picture
        // arrives.
        GameTool.InitDefaultUserHeadImg(giftData.userData,headIcon);
        GameTool.GetHeadImg(giftData.userData, GetHeadImg);
    }

    private void LoadCallback(DownLoadData data)
    {
        try
        {
            itemIcon.mainTexture = data.obj as Texture;
        }
        catch (Exception ex)
        {
            DebugTool.LogError(ex.Message);
            DebugTool.LogError(GameTool.GetIcon((data.param as GiftData).itemId));
        }
    }




    public void GetHeadImg(Com.Zalsafen.Common.Data.DownLoadData data)
    {
        // The downloaded texture replaces the default head only when it is a Texture2D; any other
        // result keeps the default.
        if (data.obj != null)
        {
            if (data.obj is Texture2D)
            {
                this.headIcon.mainTexture = data.obj as Texture2D;
            }
        }
    }

    /// <summary>
    /// All buttons are hidden first, so only the set for the current state stays visible. The asks
    /// (InterLogic.SendAgree's 101 and 110) get agree/refuse, an accepted ask gets send-gift, every
    /// other state gets thank-back and send-back.
    /// </summary>
    private void ChekBtns()
    {
        HideBtns();
        DebugTool.Log("-----------------------------------------------------------------------" + "ChekBtns giftData.state: " + giftData.state);
        switch (giftData.state)
        {
            case GiftState.FROM_INTER_TO_INVITE:
            case GiftState.WEDDING_LOVER_SEND:
                GameTool.SetActive(btnAgree, true);
                GameTool.SetActive(btnRefuse, true);
                break;
            case GiftState.FROM_INTER_TO_ACCEPT:
                GameTool.SetActive(btnSendGift, true);
                break;
            default:
                GameTool.SetActive(btnThksBack, true);
                GameTool.SetActive(btnFeedBack, true);
                break;
        }
    }




    /// <summary>
    /// 刷新语言
    /// </summary>
    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(labLv, labNickName, labSendWord, labTime, labItemName, lbLvHint);
        GameTool.SetBtnFont(btnAgree, btnRefuse, btnSendGift, btnThksBack, btnFeedBack);
    }

    private void InitTxt()
    {
        GameTool.SetUILabelText(labLv, giftData.userData.m_nLv.ToString());
        GameTool.SetUILabelText(labNickName, giftData.userData.m_NickName);
        GameTool.SetUILabelText(labSendWord, sendWord);
        GameTool.SetUILabelText(labTime, giftData.DisplayPublishTime);
        // The item-name label is left unchanged when the item table has no entry for this id.
        if (stdItem != null) GameTool.SetUILabelText(labItemName, stdItem.name);

        GameTool.SetBtnText(btnAgree, LocalLang.AGREE);
        GameTool.SetBtnText(btnRefuse, LocalLang.REFUSE);
        GameTool.SetBtnText(btnSendGift, LocalLang.SEND_GIFT);
        GameTool.SetBtnText(btnThksBack, LocalLang.THKS_BACK);
        GameTool.SetBtnText(btnFeedBack, LocalLang.FEED_BACK);
        lbLvHint.text = "Lv";
    }

    private void HideBtns()
    {
        GameTool.SetActive(btnThksBack, false);
        GameTool.SetActive(btnFeedBack, false);
        GameTool.SetActive(btnAgree, false);
        GameTool.SetActive(btnRefuse, false);
        GameTool.SetActive(btnSendGift, false);
    }

    public void OnClose()
    {
        // Removes the whole GiftReceiveUI container, not just this dialog.
        UIParent.RemoveUI<GiftReceiveUI>();
    }

    public void OnClickThksBack()
    {
        // Switches the container to the thank-back dialog for the same gift.
        GiftReceiveUI.i.ShowThksBackDialog();
    }

    public void OnClickFeedBack()
    {
        // Like OnClickSendGift, this closes the container and opens the gift-sending UI aimed at
        // the sender.
        GiftReceiveUI.i.ShowSendGift();
    }

    public void OnClickAgree()
    {
        // The dto carries the whole GiftData so that InterLogic has the ask being answered.
        InterDto dto = GameTool.GetDto<InterDto>();
        dto.giftData = giftData;
        // The container closes right after the request is sent, without waiting for a reply.
        GetLogic<InterLogic>().SendAgree(dto);
        GiftReceiveUI.i.OnClose();
    }

    public void OnClickRefuse()
    {
        // msg is filled only for the two ask states; any other state reaches the confirm prompt
        // with an empty message.
        string msg = string.Empty;
        if (giftData.state == GiftState.FROM_INTER_TO_INVITE)
        {
            // paramArr must hold at least four entries here, because elements 2 and 3 fill the
            // localized text after the sender's nickname.
            msg = string.Format(LocalLang.REFUSE_LA, giftData.userData.m_NickName, giftData.paramArr[2], giftData.paramArr[3]);
        }
        else if (giftData.state == GiftState.WEDDING_LOVER_SEND)
        {
            msg = string.Format(LocalLang.REFUSE_QH, giftData.userData.m_NickName, giftData.paramArr[2], giftData.paramArr[3]);
        }
        TipMgr.i.Confirm(msg, CallBackRefuse);
    }
    /// <summary>
    /// Runs only when the player confirms the refusal prompt.
    /// </summary>
    private void CallBackRefuse(object param)
    {
        InterDto dto = GameTool.GetDto<InterDto>();
        dto.giftData = giftData;
        GetLogic<InterLogic>().SendRefuse(dto);
        GiftReceiveUI.i.OnClose();
    }

    public void OnClickSendGift()
    {
        GiftReceiveUI.i.ShowSendGift();
    }

    public void OnClickAddFrd()
    {
        // Hidden at once so the request cannot be sent twice from this dialog.
        GameTool.SetActive(gameOAdd, false);
        FrdDto dto = GameTool.GetDto<FrdDto>();
        dto.m_tUserId = giftData.userData.userId;
        GetLogic<FrdLogic>().AddFrd(dto);
    }

    public void OnClickVist()
    {
        // When CanVisitAndHint returns false, nothing is visited and the dialog stays open.
        if (UserMgr.i.CanVisitAndHint(giftData.userData.userId))
        {
            UserMgr.i.VisitByUserId(giftData.userData.userId);
            UIParent.RemoveUI<GiftReceiveUI>();
        }
    }
}
