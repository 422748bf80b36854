/*
 * Shows one message board entry in a dialog. Open stores the entry and picks which action buttons
 * to show. That choice depends on whether the room and the sender are the viewer's own and on the
 * friend and black lists. Open then fills the labels and starts loading the sender's head image.
 * The button handlers act on the stored entry, closing the dialog and handing off to
 * NewsAndBoradUI or to friend logic, so Open must run before any of them.
 */
using UnityEngine;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Common.Data;

public class MsgViewDialog : YxBaseUI
{
    private MsgBoradData msgBoradData;
    public GameObject btns;
    public GameObject btnVisit;
    public GameObject btnReply;
    public GameObject btnBlacked;
    public GameObject btnAddFrd;

    public UILabel labContent;
    public UILabel lbTime;
    public UILabel lbName;
    public UILabel lbLvHint;
    public UILabel lbLvValue;
    public UITexture icon;

    /// <summary>
    /// A null entry returns early, leaving the dialog's earlier state and data in place.
    /// </summary>
    public void Open(MsgBoradData msgBoradData)
    {
        if (msgBoradData == null)
            return;
        this.msgBoradData = msgBoradData;
        GameTool.SetActive(gameObject, true);

        // The black-list button shows only in the viewer's own room and only for senders already
        // on the black list; anywhere else it is hidden.
        if (UserMgr.i.IsMyRoom)
        {
            GameTool.SetActive(btnBlacked, FrdMgr.i.ContainsBlack(msgBoradData.userData.userId));
        }
        else
            GameTool.SetActive(false, btnBlacked);

        // For the viewer's own messages the visit, reply and black-list buttons are all hidden,
        // overriding the previous step.
        if (msgBoradData.userData.userId == UserMgr.i.MyUserId)
        {
            GameTool.SetActive(false, btnVisit, btnReply, btnBlacked);
        }
        else
        {
            GameTool.SetActive(true, btnReply);
            GameTool.SetActive(btnVisit, UserMgr.i.ShowVisitBtn(msgBoradData.userData.userId));
        }

        //nickName也可能为空（战力排行榜导致），所以不能以nickName作为判断依据
        if (msgBoradData.userData.userId == UserMgr.i.MyUserId || FrdMgr.i.ContainsFrd(msgBoradData.userData.userId))
        {
            GameTool.SetActive(btnAddFrd, false);
        }
        else
        {
            GameTool.SetActive(btnAddFrd, true);
        }

        FreshLanguage();
        InitTxt();
        // The default head image is set first, so the icon is not empty while the download started
        // on the next line completes.
        GameTool.InitDefaultUserHeadImg(msgBoradData.userData, icon);
        GameTool.GetHeadImg(msgBoradData.userData, GetHeadImg);    
    }

    /// <summary>
    /// Download callback; the icon changes only when the result is a Texture2D, otherwise the
    /// default image set in Open stays.
    /// </summary>
    public void GetHeadImg(DownLoadData data)
    {
        if (data.obj != null && data.obj is Texture2D)
        {
            icon.mainTexture = data.obj as Texture2D;
        }
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetBtnFont(btnReply, btnBlacked);
        GameTool.SetUILabelFont(labContent, lbTime, lbName, lbLvHint, lbLvValue);
    }

    void InitTxt()
    {
        lbName.text = msgBoradData.userData.m_NickName;
        lbLvHint.text = "Lv";
        lbLvValue.text = msgBoradData.userData.m_nLv.ToString();

        GameTool.SetBtnText(btnReply, LocalLang.REPLY);
        GameTool.SetBtnText(btnBlacked, LocalLang.TO_BLACKED);
        GameTool.SetUILabelText(labContent, msgBoradData.Content);
        lbTime.text = msgBoradData.DisplayPublishTime;
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnClose()
    {
        GameTool.SetActive(gameObject, false);
    }

    /// <summary>
    /// CanVisitAndHint decides whether a visit is allowed; on success the whole board UI is closed
    /// as well.
    /// </summary>
    public void OnVisit()
    {
        if (UserMgr.i.CanVisitAndHint(msgBoradData.userData.userId))
        {
            UserMgr.i.VisitByUserId(msgBoradData.userData.userId);
            NewsAndBoradUI.i.OnClickClose();
        }   
    }

    public void OnReply()
    {
        OnClose();
        // The reply dialog is prefilled with the reply prefix, the sender's nickname and a
        // full-width colon.
        NewsAndBoradUI.i.OpenLeaveMsgDialog(LocalLang.REPLY + msgBoradData.userData.m_NickName + "：");
    }

    public void OnDel()
    {
        OnClose();
        NewsAndBoradUI.i.DelMsg(msgBoradData);
    }

    public void OnBlacked()
    {
        OnClose();
        NewsAndBoradUI.i.AddToBlackList(msgBoradData);
    }

    /// <summary>
    /// The add-friend button is hidden before the request is sent, so a second tap can't send it
    /// again.
    /// </summary>
    public void OnClickAddFrd()
    {
        GameTool.SetActive(btnAddFrd, false);
        FrdDto dto = GameTool.GetDto<FrdDto>();
        dto.m_tUserId = msgBoradData.userData.userId;
        GetLogic<FrdLogic>().AddFrd(dto);
    }
}
