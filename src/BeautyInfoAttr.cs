/*
 * Fills and runs the detail panel for one beauty-contest entry, as the comment on the line below
 * shows. SetData copies a BeautyData entry into the labels and the gender and pet sprites. It
 * shows a default user head, then swaps in the downloaded head image, and remembers the entry's
 * sign-up number. OnBtnClick sends button presses to DoVisit, to the voting checks, or to closing
 * the panel. Voting runs in a fixed order: the server-time window, the level check, then a ticket
 * or a bone cost. After that comes a Confirm dialog, whose callback PreVote leads to DoVote and
 * the vote message.
 */
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using System;
using UnityEngine;


public class BeautyInfoAttr : YxBaseUI
{
    public UILabel m_lblFamily;//family
    public UILabel m_lblName;//user name
    public UILabel m_lblLv;//level
    public UILabel m_lblCare;//care
    public UILabel m_lblPopular;//popular
    public UILabel m_lblPlate;//plate number

    public GameObject m_BtnVote;
    public GameObject m_BtnVisit;
    public UILabel lblVisit;
    public UILabel lblVote;

    public UITexture m_texUserHead;//user head
    public UISprite m_texPetHead;//pet icon
    public UISprite m_spBg;
    public UISprite m_spGender;

    private GameObject m_gBg;

    //当前界面展示的data
    private HomeInfoData m_data;
    /// <summary>
    /// Sign-up number of the entry on show. SetData writes it, GetCurrNo returns it, and DoVote
    /// sends it as signUpId.
    /// </summary>
    private int m_nNo = 0;
    /// <summary>
    /// Starts true so that the first SetShow(false) really hides the panel, because SetShow ignores
    /// calls that match the current state.
    /// </summary>
    private bool isShow = true;
    // Use this for initialization
    void Start()
    {
        FreshLanguage();
        InitUI();
    }
    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(new UILabel[]
		{
			m_lblFamily,m_lblName,m_lblLv,m_lblCare,m_lblPopular,m_lblPlate,
			lblVisit,lblVote
		}
		);
    }

    public void InitUI()
    {
        // The background's GameObject is cached here because OnBtnClick compares the clicked
        // object against it to close the panel. Clicks are only recognised this way after InitUI
        // has run.
        m_gBg = m_spBg.gameObject;
        lblVisit.text = LocalLang.Beauty.BEAUTY_VISIT;
        lblVote.text = LocalLang.Beauty.BEAUTY_VOTE;
    }

    public void OnBtnClick(GameObject obj)
    {
        AudioFactory.i.PlayBtnClickOk();
        if (obj == m_BtnVisit)
        {
            DoVisit();
        }
        else if (obj == m_BtnVote)
        {
            //should response in current beauty
            if (!InVoteTime())
            {
                NoticeUI.INote(LocalLang.Beauty.BEAUTY_NOT_VOTE_TIME);
                return;
            }

            // Voting needs level 15 or higher. The same literal fills the alert text.
            if (UserMgr.i.MyUserData.m_nLv < 15)
            {
                TipMgr.i.Alert(string.Format(LocalLang.Beauty.BEAUTY_NO_ENOUGH_VOTE_LEVEL, 15));
                return;
            }

            // If the bag holds this item, the ticket path is taken and no bone cost is checked.
            // The flag rides through Confirm to PreVote as its boxed parameter.
            bool hasTicket = BagMgr.i.IsHasItem("60700001");
            if (hasTicket)
            {
                TipMgr.i.Confirm(LocalLang.Beauty.BEAUTY_VOTE_TIPS_1, PreVote, hasTicket);
            }
            else
            {
                int d = UserMgr.i.MyUserData.btyCnt;
                DebugTool.Log("Beauty Vote Bone : " + d);
                // Integer division steps the cost up by one every ten votes. A btyCnt of 1 costs
                // 2, 10 costs 2, 11 costs 3 and 21 costs 4. A btyCnt of 0 also costs 2, because
                // -1/10 truncates to 0.
                int cost = 2 + (d-1)/10;


                if (UserMgr.i.MyUserData.moneyData.Bone < cost)
                {
                    TipMgr.i.Alert(string.Format(LocalLang.Beauty.BEAUTY_NO_ENOUGH_VOTE_BONE, cost));
                }
                else
                {
                    TipMgr.i.Confirm(string.Format(LocalLang.Beauty.BEAUTY_VOTE_TIPS_2, cost), PreVote, hasTicket);
                }
            }
        }
        else if (obj == m_gBg)
        {
            SetShow(false);
        }
    }

    public bool m_isShow
    {
        get { return isShow; }
    }

    public void SetShow(bool bShow)
    {
        // Repeated calls with the same value return here, so the GameObject is only toggled when
        // the state really changes.
        if (isShow == bShow)
        {
            return;
        }
        isShow = bShow;
        UnityTools.SetActive(bShow, gameObject);
    }

    public int GetCurrNo()
    {
        return m_nNo;
    }

    public void SetData(BeautyData bdata, int no)
    {
        FreshLanguage();
        HomeInfoData info = bdata.m_data;
        DebugTool.Log(m_nNo + "->" + no);
        m_data = info;
        m_nNo = no;
        m_lblFamily.text = m_data.m_strFamName;
        m_lblName.text = m_data.m_strUserName;
        m_lblLv.text = m_data.m_nLv.ToString();
        m_lblCare.text = m_data.m_nCare.ToString();
        m_lblPopular.text = m_data.m_nPopular.ToString();
        m_lblPlate.text = m_data.m_nPlate.ToString();
        // A true m_bGender selects "gender_b"; false selects "gender_g".
        m_spGender.spriteName = m_data.m_bGender ? "gender_b" : "gender_g";
        // The default head is set first so a picture shows straight away. GetHeadCallback replaces
        // it when the download finishes.
        GameTool.InitDefaultUserHeadImg(m_data.m_userdata, m_texUserHead);
        GameTool.GetHeadImg(m_data.m_userdata, GetHeadCallback);

        m_texPetHead.spriteName = GameTool.GetPetIconSpriteName(bdata.m_petdata);

        int currId = m_data.m_userdata.userId;
        if (currId == UserMgr.i.MyUserId)
        {
            DebugTool.Log("是自己的狗" + UserMgr.i.MyUserId);
        }
        SetShow(true);
    }

    private void GetHeadCallback(DownLoadData data)
    {
        // A download with no object leaves the default head in place.
        if (data.obj == null)
            return;
        m_texUserHead.mainTexture = data.obj as Texture;
    }

    public void DoVisit()
    {
        DebugTool.Log("Do Visit");
        UserDto dto = GameTool.GetDto<UserDto>();
        // Entries are matched to the player by plate number. If the plates match, the player's own
        // house opens: the lobby if already inside, otherwise the house scene. Only other players'
        // entries send a Visit request keyed by user id.
        if (m_data.m_userdata.nPlate == UserMgr.i.MyUserData.nPlate)
        {
            if (House.i != null && House.i.IsInHouse)
            {
                House.i.EnterFloor1Lobby();
            }
            else
            {
                House.OpenScene();
            }
        }
        else
        {
            DebugTool.Log("visitId : " + m_data.m_userdata.userId);
            DebugTool.Log("myId : " + UserMgr.i.MyUserData.nPlate);
            dto.visitId = m_data.m_userdata.userId;
            dto.isVisitByUserId = true;
            dto.uiCallback = House.FreshUI;
            GameBridge.logicMgr.GetLogic<UserLogic>().Visit(dto);
        }
    }

    public void PreVote(object param)
    {
        // The object comes from TipMgr.Confirm, which passes back the bool given as its third
        // argument in OnBtnClick.
        bool hasTicket = (bool)param;
        DoVote(hasTicket);
    }

    public void DoVote(bool hasTicket)
    {
        DebugTool.Log("Do Vote");
        BeautyDto dto = GameTool.GetDto<BeautyDto>();
        BagItem tick = null;
        if (hasTicket)
        {
            // The ticket is looked up again at vote time. If it has gone by now, the vote is sent
            // without itemId and itemIdx.
            tick = BagMgr.i.GetDataByItemId("60700001");
            if (tick != null)
            {
                dto.itemId = tick.sId;
                dto.itemIdx = tick.idx.ToString();
            }
        }
        dto.signUpId = m_nNo;
        // int.Parse throws on a user id string that isn't numeric, and in that case no message is
        // sent.
        dto.votedUserId = int.Parse(m_data.m_strUserId);
        dto.uiCallback = BeautyUI.i.BeautyUICallBack;
		GameBridge.logicMgr.GetLogic<BeautyLogic>().SendBeautyVoteMsg(dto);
        // The ticket is removed from the local bag straight after sending, without waiting for the
        // server's reply.
        if (hasTicket && tick != null)
        {
            BagMgr.i.DeleteItem(tick);
        }
    }
    /// <summary>
    /// 验证是否在投票时间内
    /// </summary>
    /// <returns></returns>
    private bool InVoteTime()
    {
        // Voting is open all of Thursday, Friday and Saturday, and on Sunday until 22:00, all by
        // server time. For example, Sunday 21:59 passes and Sunday 22:00 fails.
        DateTime t = BaseData.nowServerDateTime;
        if (t.DayOfWeek == DayOfWeek.Thursday || t.DayOfWeek == DayOfWeek.Friday || t.DayOfWeek == DayOfWeek.Saturday)
        {
            return true;
        }
        if (t.DayOfWeek == DayOfWeek.Sunday && t.Hour < 22)
        {
            return true;
        }
        return false;
    }
}
