/*
 * Runs the pet beauty contest screen. It opens over the main UI, shows the rank, rule, sign-up and
 * vote-info panels, and slides a find bar in and out. Button clicks arrive in OnBtnClick, which
 * either toggles panels locally or builds a BeautyDto and sends it through BeautyLogic with
 * BeautyUICallBack as the reply handler. BeautyUICallBack switches on the reply's cmd and reads
 * the data BeautyMgr holds to refresh lists, the scene zone and the find result. The find bar is a
 * small state machine in m_FindState, moved by DoOpenFind, tween completion, DoRealFind and
 * FindFinish.
 */
using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;

public class BeautyUI : YxBaseUI
{
	public GameObject mBtnRegister;
	public GameObject mBtnRule;
	public GameObject mBtnRank;
    public GameObject m_BtnVoteInfo;
	public GameObject m_gBeautyInfo;
	public GameObject mBtnReturn;

	private BeautyInfoAttr mBeautyInfoAttr;

    /// <summary>
    /// Gate for the scroll-to-end paging in ToEndUpdateCallBack; InitUI and ShowRank set it back to
    /// true.
    /// </summary>
    [HideInInspector]
    public bool isCanToEndUpdate = true;
	 
    //查找
    private const float fDuraFind = 0.2f;
	/// <summary>
	/// Find bar root; DoOpenFind tweens its local position between vFindStart and vFindEnd over
	/// fDuraFind seconds.
	/// </summary>
	public GameObject m_gFind;
	public GameObject m_BtnCloseFind;
	public GameObject m_BtnFind;
	public GameObject m_BtnRand;
	public GameObject m_InputFind;

    /// <summary>
    /// Find bar state, one of Close, Opening, Open, Waiting and Closing. InitUI does not reset it,
    /// so it starts at Close only through this initializer.
    /// </summary>
    [HideInInspector]
    public UIState m_FindState = UIState.Close;

	private UIInput mInput;

    public GameObject rankPanel;
    public GameObject tipsPanel;

    public GameObject btnCloseRank;
    public GameObject btnTipsLeft;
    public GameObject btnTipsRight;
    public GameObject btnCloseTips;

    public UILabel lblTopicTips;
    public UILabel lblRankNO;
    public UILabel lblSignUpNO;
    public UILabel lblUserName;
    public UILabel lblTickets;
    public UILabel lblTips;
    public UILabel lblBtnTipsLeft;
    public UILabel lblBtnTipsRigth;

    public GameObject rulePanel;
    public GameObject btnRuleOK;

    public UILabel lblRule;
    public UILabel lblRuleText;
    public UILabel lblBtnOK;

    public GameObject applyPanel;
    public GameObject btnApplyClose;
    public GameObject btnApplyOK;
    public UILabel lblBtnApplyOK;
    public UILabel lblApplyTop;
    public UILabel lblApplyMiddle;

    //---------------投票信息start------------------
    public GameObject voteInfoPanel;
    public YxUIWrapContent voteInfoContent;
    public GameObject voteInfoBtnClose;
    public GameObject tabMyVoteInfo;
    public GameObject tabOthersVoteInfo;
    /// <summary>
    /// The one vote row whose visit button is shown; ClickVoteWrapItem and HideVoteWrapItem keep at
    /// most one such row.
    /// </summary>
    private BeatyVoteWrapItem voteWrapItem;
    //---------------投票信息end------------------ 

    public YxUIWrapContent wrapContent;
    /// <summary>
    /// Highlighted rank row; SelectItem, HideSelectItem and ShowRank keep at most one row in the
    /// selected state.
    /// </summary>
    private BeautyWrapItem selectedItem;

    public YxUIWrapContent petWrapContent;
    /// <summary>
    /// Pet picked in the sign-up panel; null means none, and btnApplyOK refuses to go on while it
    /// is null.
    /// </summary>
    private BeautyPetWrapItem selectedPetItem;
    /// <summary>
    /// Minimum pet level to sign up, checked against the selected pet before the bone check.
    /// </summary>
    private const int NEED_LEVEL = 20;
    /// <summary>
    /// Amount of TotalBone the user must hold to sign up, also formatted into the confirm text.
    /// </summary>
    private const int NEED_TIME = 20;
    /// <summary>
    /// Rank page size: case "2" rounds m_nMaxNo down to a multiple of it, and CheckData reloads any
    /// page holding fewer entries.
    /// </summary>
    private const int NUM = 20;
    /// <summary>
    /// Last number handed to DoRealFind; case "1" of BeautyUICallBack jumps to it, clamped to
    /// m_nMaxNo.
    /// </summary>
    private int findId = 0;

    /// <summary>
    /// Single live instance, set in Awake and cleared by GC; static helpers and the search and
    /// paging paths reach the screen through i.
    /// </summary>
    private static BeautyUI _i;
    public static BeautyUI i
	{
		get
		{
			return _i;
		}
	}

    /// <summary>
    /// Adds the screen on the bottom layer, deactivates the bag UI if it is up, hides MenuUI and
    /// leaves MainUI showing only its user part; GC undoes the MainUI part.
    /// </summary>
    public static void OpenUI()
    {
        UIParent.AddUIToLayer<BeautyUI>(UILayerDef.BottomLayer, false, null, null);

        //如果与背包个性化面板冲突 则处理
        if (BagUI.i != null) BagUI.Unact();

        UIParent.HideUI<MenuUI>();

        //最底层 MainUI 处理特殊显示
        UIParent.GetUI<MainUI>().JustShowUserUI();
    }

    /// <summary>
    /// Does nothing when no instance exists, so calls after the first do nothing; _i is cleared
    /// before RemoveUI, so i already reads null while removal runs.
    /// </summary>
    public static void GC()
    {
        if (BeautyUI.i != null)
        {
            UIParent.GetUI<MainUI>().RevealMainUI();
            _i = null;
            UIParent.RemoveUI<BeautyUI>();
        }
    }

    /// <summary>
    /// Find bar endpoints: closed at x -330, open at x 10, both at y -20.
    /// </summary>
    static Vector3 vFindStart = new Vector3(-330, -20, 0);
    static Vector3 vFindEnd = new Vector3(10, -20, 0);
    /// <summary>
    /// Completes a search: moves Waiting back to Open and leaves every other state unchanged.
    /// </summary>
    public void FindFinish()
    {
        if (m_FindState == UIState.Waiting)
        {
            m_FindState = UIState.Open;
        }
    }

    /// <summary>
    /// Awake runs before Start, so _i and the cached components exist before InitUI runs and before
    /// other objects look the screen up; it also hooks end-of-list paging to the rank list.
    /// </summary>
    private void Awake()
    {
        _i = this;
        mBeautyInfoAttr = m_gBeautyInfo.GetComponent<BeautyInfoAttr>();
        mInput = m_InputFind.GetComponent<UIInput>();

        wrapContent.gotoEndFreshDelegate = ToEndUpdateCallBack;
    }

	// Use this for initialization
	void Start () 
    {
		InitUI();
	}

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        // Fonts are set on every label before InitText writes their strings.
        GameTool.SetUILabelFont(lblTopicTips, lblRankNO, lblSignUpNO, lblUserName, lblTickets, lblTips, lblBtnTipsLeft, lblBtnTipsRigth, lblRule, lblRuleText, lblBtnOK, lblBtnApplyOK, lblApplyTop, lblApplyMiddle);
        GameTool.SetInputFont(mInput);

    }

	/// <summary>
	/// Resets the screen: parks the find bar at its closed position with the random button hidden,
	/// closes the rank, sign-up and vote panels, and drops the selections and the last search
	/// number.
	/// </summary>
	void InitUI()
    {
        m_gFind.transform.localPosition = vFindStart;
        UnityTools.SetActive(false, m_BtnRand);

        rankPanel.SetActive(false);
        isCanToEndUpdate = true;
     
        findId = 0;
        selectedItem = null;
        applyPanel.SetActive(false);
        selectedPetItem = null;
        voteInfoPanel.SetActive(false);

        InitText();
	}

    void InitText()
    {
        // Fonts are refreshed first, then each label and the search hint get their Beauty strings.
        FreshLanguage();

        mInput.defaultText = LocalLang.Beauty.BEAUTY_INPUT;
        lblTopicTips.text = LocalLang.Beauty.BEAUTY_RANK_INFO;
        lblRankNO.text = LocalLang.Beauty.BEAUTY_RANK;
        lblSignUpNO.text = LocalLang.Beauty.BEAUTY_SIGN_NO;
        lblUserName.text = LocalLang.Beauty.BEAUTY_USER;
        lblTickets.text = LocalLang.Beauty.BEAUTY_TICKETS;
        lblTips.text = LocalLang.Beauty.BEAUTY_TIPS;
        lblBtnTipsLeft.text = LocalLang.Beauty.BEAUTY_BTN_CANCEL;
        lblBtnTipsRigth.text = LocalLang.Beauty.BEAUTY_BTN_OK;
        lblRule.text = LocalLang.Beauty.BEAUTY_RULE;
        lblRuleText.text = LocalLang.Beauty.BEAUTY_RULE_TEXT;
        lblBtnOK.text = LocalLang.Beauty.BEAUTY_BTN_OK;
        lblBtnApplyOK.text = LocalLang.Beauty.BEAUTY_BTN_OK;
        lblApplyTop.text = LocalLang.Beauty.BEAUTY_CHOOSE_PET;
        lblApplyMiddle.text = LocalLang.Beauty.BEAUTY_CHOOSE_RULE;
    }

    /// <summary>
    /// Clicking the row already selected does nothing; otherwise the old row's button state is
    /// cleared before the new one is set, so only one row shows it.
    /// </summary>
    public void SelectItem(BeautyWrapItem item)
    {
        if (item == selectedItem) return;

        if (selectedItem != null)
        {
            selectedItem.SetBtnState(false);
        }
        item.SetBtnState(true);
        selectedItem = item;
    }

    public void HideSelectItem()
    {
        if (selectedItem != null)
        {
            selectedItem.SetBtnState(false);
            selectedItem = null;
        }
    }

    /// <summary>
    /// Closes the rank panel and searches for the row's sign-up number, the same path the find bar
    /// uses.
    /// </summary>
    public void CheckItem(BeautyData item)
    {
        rankPanel.SetActive(false);
        int requestId = item.m_nApplyNO;
        DoRealFind(requestId);
    }

    /// <summary>
    /// Places the info panel from a horizontal offset; otherwise it follows the same flow as the
    /// Vector3 overload.
    /// </summary>
    public void ShowBeautyInfo(int no, BeautyData data,float offsetX)
    {

        // Stored before validation, so BeautyMgr records even a number below 1 that then hides the
        // panel.
        BeautyMgr.i.M_nCurrNo = no;
        if (no < 1)
        {
            HideBeautyInfo();
            return;
        }

        if (data == null)
        {
            HideBeautyInfo();
            return;
        }

        if (!mBeautyInfoAttr.m_isShow)
        {
            mBeautyInfoAttr.SetShow(true);
        }

        SetScreenPos(offsetX);
        
        // Data is only reloaded when the panel shows a different number, so repeated calls for the
        // same entry just move the panel.
        if (mBeautyInfoAttr.GetCurrNo() != no)
        {
            mBeautyInfoAttr.SetData(data, no);
        }
    }

    /// <summary>
    /// Same as the offset overload, except the panel goes straight to the given local position.
    /// </summary>
    public void ShowBeautyInfo(int no, BeautyData data, Vector3 vec)
    {

        BeautyMgr.i.M_nCurrNo = no;
        if (no < 1)
        {
            HideBeautyInfo();
            return;
        }

        if (data == null)
        {
            HideBeautyInfo();
            return;
        }

        if (!mBeautyInfoAttr.m_isShow)
        {
            mBeautyInfoAttr.SetShow(true);
        }

        m_gBeautyInfo.transform.localPosition = vec;

        if (mBeautyInfoAttr.GetCurrNo() != no)
        {
            mBeautyInfoAttr.SetData(data, no);
        }
    }

    public void HideBeautyInfo()
    {
        mBeautyInfoAttr.SetShow(false);
    }

    //按照Item的位置自动计算调整美化信息面板弹出时，面板X坐标值
    float GetScreenPosX(float offsetX)
    {
        // Example: offsetX 300 gives x = -512 + 300 = -212; SetScreenPos pairs it with y 60.
        return -512  + offsetX;
    }

    void SetScreenPos(float offsetX)
    {
        Vector3 tmpVec = new Vector3(GetScreenPosX(offsetX), 60, 0);
        m_gBeautyInfo.transform.localPosition = tmpVec;
    }

	/// <summary>
	/// Register, rule, rank and vote-info buttons get SetTextL at -40. The find button gets
	/// SetTextR at 40 while Close, SetTextB at -40 while Open, and nothing in other states. The
	/// random button shows its tip only while Open.
	/// </summary>
	public void OnMouseOver(GameObject obj)
	{
        Transform parentTraObj = obj.transform;
        if (obj == mBtnRegister)
        {
            ToolTip.i.SetTextL(LocalLang.Beauty.BEAUTY_USER_PARTICIPATE, parentTraObj, -40);
        }
        else if (obj == mBtnRule)
        {
            ToolTip.i.SetTextL(LocalLang.Beauty.BEAUTY_USER_RULE, parentTraObj, -40);
        }
        else if (obj == mBtnRank)
        {
            ToolTip.i.SetTextL(LocalLang.Beauty.BEAUTY_USER_RANK, parentTraObj, -40);
        }
        else if (obj == m_BtnVoteInfo)
        {
            ToolTip.i.SetTextL(LocalLang.BEAUTY_BTN_VOTE_INFO, parentTraObj, -40);
        }
        else if (obj == m_BtnFind)
        {
            if (m_FindState == UIState.Close)
            {
                ToolTip.i.SetTextR(LocalLang.StreetUI.TIP_FIND, parentTraObj, 40);
            }
            else if (m_FindState == UIState.Open)
            {
                ToolTip.i.SetTextB(LocalLang.StreetUI.TIP_FIND, parentTraObj, -40);
            }
        }
        else if (obj == m_BtnRand)
        {
            if (m_FindState == UIState.Open)
            {
                ToolTip.i.SetTextB(LocalLang.StreetUI.TIP_FINDRAND, parentTraObj, -40);
            }
        }
	}

	public void OnMouseOut(GameObject obj)
	{
        // One handler for every control: the tooltip is hidden whichever object the pointer
        // leaves.
        ToolTip.i.Hide();
	}

	public void OnBtnClick(GameObject obj)
	{

        // The click sound plays before dispatch for every control, including the info panel, which
        // has no action.
        AudioFactory.i.PlayBtnClickOk();
        if (obj == m_gBeautyInfo)
        {
        }
		else if (obj == mBtnRegister)
		{
            // Sign-up is gated twice: the server date must be a register day, then the user must
            // not have joined. Only then is the pet list built.
            if (!InRegisterTime())
            {
                NoticeUI.INote(LocalLang.Beauty.BEAUTY_NOT_REGISTER_TIME);
                return;
            }
            if (BeautyMgr.i.HasParticipateBeauty)
            {
                TipMgr.i.Alert(LocalLang.Beauty.BEAUTY_HAS_PARTICIPATE);
                return;
            }
			DoRegister();
		}

		else if (obj == mBtnRule)
		{
            // Rule, rank and vote-info panels close each other, and the sign-up panel closes with
            // them.
            ShowRule(true);
            ShowRank(false);
            applyPanel.SetActive(false);
		}
		else if (obj == mBtnRank)
		{
            ShowRank(true);
            ShowRule(false);
            applyPanel.SetActive(false);
		}
        else if (obj == m_BtnVoteInfo)
        {
            ShowRank(false);
            ShowRule(false);
            applyPanel.SetActive(false);
            voteInfoPanel.SetActive(true);
            SendGetVoteInfoMsg();
        }
		else if (obj == m_BtnCloseFind)
		{
            // Closing is allowed during the open tween and while a search is pending, not only
            // when the bar is fully open.
            if (m_FindState == UIState.Open || m_FindState == UIState.Waiting || m_FindState == UIState.Opening)
            {
                DoOpenFind(false);
            }
		}
		else if (obj == m_BtnFind)
		{
            // The same button opens the bar while it is closed or closing, and runs a search on
            // the typed text once it is opening or open; in Waiting it does nothing.
            if (m_FindState == UIState.Close || m_FindState == UIState.Closing)
            {
                DoOpenFind(true);
            }
            else if (m_FindState == UIState.Opening || m_FindState == UIState.Open)
            {
                DoFind(mInput.value);
            }
		}
		else if (obj == m_BtnRand)
		{
            DoRand();
		}
		else if (obj == btnCloseRank)
		{
            rankPanel.SetActive(false);
		}
        else if (obj == btnRuleOK)
        {
            ShowRule(false);
        }
        else if (obj == btnApplyClose)
        {
            applyPanel.SetActive(false);
        }
        else if (obj == btnApplyOK)
        {
            // Checks run in order: a pet must be chosen, it must reach NEED_LEVEL, and the user
            // must hold NEED_TIME TotalBone. Only then does the confirm dialog appear, whose
            // accept calls PreSignUpMsg.
            if (selectedPetItem != null)
            {
                if (selectedPetItem.mData.m_petdata.level < NEED_LEVEL)
                {
                    TipMgr.i.Alert(string.Format(LocalLang.Beauty.BEAUTY_NO_ENOUGH_LEVEL,NEED_LEVEL));
                    return;
                }
                else if (UserMgr.i.MyUserData.moneyData.TotalBone < NEED_TIME)
                {
                    TipMgr.i.Alert(string.Format(LocalLang.Beauty.BEAUTY_NO_ENOUGH_BONE,NEED_TIME));
                    return;
                }

                //开启报名操作确认
                TipMgr.i.Confirm(string.Format(LocalLang.Beauty.BEAUTY_APPLY_TIPS_2,NEED_TIME), PreSignUpMsg);
            }
            else
            {
                TipMgr.i.Alert(LocalLang.Beauty.BEAUTY_PLEASE_CHOOSE_PET);
                return;
            }
        }
		else if (obj == mBtnReturn)
		{
			// BeautyMgr exits first, then the street start plate is set to the user's own plate
			// before the scene switches to Street.
			BeautyMgr.i.Exit();
			StreetMgr.i.m_StartPlate = UserMgr.i.MyUserData.nPlate;
			StateManager.GetInstance().SetState(StateManager.SceneState.Street);
		}
        else if (obj == voteInfoBtnClose)
        {
            voteInfoPanel.SetActive(false);
        }
        else if (obj == tabMyVoteInfo)
        {
            // The two tabs swap sprite names to mark the active one, and the shown vote row is
            // cleared before the list is replaced.
            tabMyVoteInfo.GetComponent<UISprite>().spriteName = "new_12";
            tabOthersVoteInfo.GetComponent<UISprite>().spriteName = "new_11";
            HideVoteWrapItem();

            voteInfoContent.ItemList = BeautyMgr.i.GetVoteInfoList();
        }
        else if (obj == tabOthersVoteInfo)
        {
            tabMyVoteInfo.GetComponent<UISprite>().spriteName = "new_11";
            tabOthersVoteInfo.GetComponent<UISprite>().spriteName = "new_12";
            HideVoteWrapItem();

            voteInfoContent.ItemList = BeautyMgr.i.GetBeVotedInfoList();
        }
	}

    ///查找Panel动画结束回调
    public void OnFindTweenFinish()
    {
        // Runs when either find tween ends. Closing becomes Close; Opening becomes Open and shows
        // the random button. Any other state is left alone, so a tween ending after a search has
        // moved the bar to Waiting changes nothing.
        if (m_FindState == UIState.Closing)
        {
            m_FindState = UIState.Close;
        }
        else if (m_FindState == UIState.Opening)
        {
            m_FindState = UIState.Open;

            UnityTools.SetActive(true, m_BtnRand);
        }
    }

    ///打开关闭查找条件
    public void DoOpenFind(bool bOpen)
    {
        // Opening restarts the tween from vFindStart even if the bar was partway through closing.
        // Closing is skipped when already Close or Closing, and it hides the random button before
        // moving back.
        if (bOpen)
        {
            m_FindState = UIState.Opening;

            YXTweenTool.SetTweenPosition(m_gFind, fDuraFind, vFindStart, vFindEnd, OnFindTweenFinish);
        }
        else
        {
            if (m_FindState != UIState.Close && m_FindState != UIState.Closing)
            {
                m_FindState = UIState.Closing;

                UnityTools.SetActive(false, m_BtnRand);

                YXTweenTool.SetTweenPosition(m_gFind, fDuraFind, vFindEnd, vFindStart, OnFindTweenFinish);
            }
        }
    }

    /// <summary>
    /// Builds the sign-up list from the user's visible pets. Each becomes a BeautyData holding the
    /// pet and a new HomeInfoData; the head texture comes from the pet's type, or from the default
    /// type when the type id is unknown.
    /// </summary>
    public void DoRegister()
    {
        DebugTool.Log("DoRegister");
        ShowRank(false);
        ShowRule(false);
        List<YxWrapItemData> petList = new List<YxWrapItemData>();
        List<PetData> data = UserMgr.i.MyUserData.GetAllVisablePetDatas(false);
        for (int i = 0; i < data.Count;i++ )
        {
            BeautyData temp = new BeautyData();
            temp.m_petdata = data[i];
            temp.m_data = new HomeInfoData();

            PetTypeData pd = null;
            if (PetTypeCfgMgr.i.HasId(temp.m_petdata.m_PetType))
            {
                pd = PetTypeCfgMgr.i.GetDataById(temp.m_petdata.m_PetType);
            }
            else
            {
                pd = PetTypeCfgMgr.i.GetDataById(PetTypeCfgMgr.DftTypeId);
            }
            temp.m_data.m_strPetHead = pd.m_strHeadTex;
            petList.Add(temp);
        }
        petWrapContent.ItemList = petList;
        applyPanel.SetActive(true);

        // Any earlier pick is cleared each time the panel opens, so a new sign-up starts with no
        // pet chosen.
        if (selectedPetItem != null)
        {
            selectedPetItem.SetFlagState(false);
            selectedPetItem = null;
        }
    }

    /// <summary>
    /// Toggles the pick: clicking the chosen pet unselects it, clicking another moves the flag to
    /// it, and clicking with nothing chosen selects it.
    /// </summary>
    public void ChoosePet(BeautyPetWrapItem pet)
    {
        if (selectedPetItem != null)
        {
            selectedPetItem.SetFlagState(false);
            if (selectedPetItem != pet)
            {
                selectedPetItem = null;
                selectedPetItem = pet;
                selectedPetItem.SetFlagState(true);
            }
            else
            {
                selectedPetItem = null;
            }
        }
        else
        {
            selectedPetItem = pet;
            selectedPetItem.SetFlagState(true);
        }
    }
    
    public void ShowRule(bool bShow)
    {
        rulePanel.SetActive(bShow);
    }

    /// <summary>
    /// Hiding returns at once. Showing resets the list position if a list exists, requests the
    /// first page from index 0 when the list is missing or empty, re-enables paging and clears the
    /// selected row.
    /// </summary>
    public void ShowRank(bool bShow)
    {
        DebugTool.Log("ShowRank");
        rankPanel.SetActive(bShow);
        if (bShow == false)
        {
            return;
        }
        if (bShow && wrapContent.ItemList != null)
        {
            wrapContent.ResetPostion();
        }
        if (wrapContent.ItemList == null || wrapContent.ItemList.Count == 0)
        {
            i.SendGetRankInfoMsg(0);
        }
        
        if (bShow)
        {
            isCanToEndUpdate = true;
            if (selectedItem != null)
            {
                selectedItem.SetBtnState(false);
                selectedItem = null;
            }
        }
    }

    /// <summary>
    /// Hooked in Awake as the rank list's end-of-list delegate. It asks for the next page starting
    /// at the current count, so with 40 rows loaded it requests index 40. It does nothing once the
    /// contest is finished or paging is off.
    /// </summary>
    public void ToEndUpdateCallBack()
    {
        if (!BeautyMgr.i.BeautyIsFinished && isCanToEndUpdate)
        {
            DebugTool.LogError("向下刷新回调！");
            SendGetRankInfoMsg(wrapContent.ItemList.Count);
        }
    }

    /// <summary>
    /// Validates typed input in order: empty after trimming, any non-digit, then a number below 1.
    /// Each failure shows its own alert and stops.
    /// </summary>
    public void DoFind(string text)
    {
        DebugTool.Log("DoFind");
        var txt = text.Trim();
        DebugTool.Log("报名号__", txt);
        if (CommonUtils.IsEmpty(txt))
        {
            DebugTool.Log("为空");
            TipMgr.i.Alert(LocalLang.Street.STREET_TIP1);
            return;
        }
        if (!CommonUtils.IsNumberOnly(txt))
        {
            DebugTool.Log("有非数字");
            TipMgr.i.Alert(LocalLang.Street.STREET_TIP2);
            return;
        }
        var no = int.Parse(txt);
        if (no < 1)
        {
            DebugTool.Log(string.Format("小于最小报名号 {0}", 1));
            TipMgr.i.Alert(string.Format(LocalLang.Street.STREET_TIP3, no));
            return;
        }
        DebugTool.Log(string.Format("报名号合法: {0} ",no));
        // findId is cleared here and then set again by DoRealFind to the parsed number.
        findId = 0;
        DoRealFind(no);
    }
    public void DoRand()
    {
        // Unity's integer Random.Range excludes the upper bound, so the drawn number lies from
        // m_nMinNo up to m_nMaxNo minus one.
        var no = UnityEngine.Random.Range(BeautyMgr.i.m_nMinNo, BeautyMgr.i.m_nMaxNo);
        DebugTool.Log(string.Format("DoRand {0}", no));
        DoRealFind(no);
    }
    /// <summary>
    /// When BeautyMgr reports that a request is needed, the bar moves to Waiting and the wait
    /// overlay appears until case "1" of BeautyUICallBack hides it; otherwise BeautyMgr jumps to
    /// the number at once.
    /// </summary>
    public void DoRealFind(int no)
    {
        findId = no;
        var bRQ = BeautyMgr.i.FindRQ(no);
        if (bRQ)
        {
            DebugTool.Log("无数据，需要发送查询请求，并等待收到数据解析完毕");
            m_FindState = UIState.Waiting;
            UIParent.GetUI<WaitUI>().SetShow(true);
        }
        else
        {
            DebugTool.Log("本地有数据，不需要发送查询请求，直接跳转");
            BeautyMgr.i.FindDirect(no);
        }
    }

    /// <summary>
    /// Unlike the close button, this does not close the bar during the open tween.
    /// </summary>
    public void CloseFindBtn()
    {
        if (m_FindState == UIState.Open || m_FindState == UIState.Waiting)
        {
            DoOpenFind(false);
        }
    }

    /// <summary>
    /// Confirm callback: it relies on selectedPetItem still being set when the dialog is accepted,
    /// and closes the sign-up panel after sending.
    /// </summary>
    public void PreSignUpMsg(object param)
    {
        SendSignUpMsg(selectedPetItem.mData.m_petdata);
        applyPanel.SetActive(false);
    }

    /// <summary>
    /// Registration is open only when the server date falls on a Thursday or a Friday; the device
    /// clock is not consulted.
    /// </summary>
    private bool InRegisterTime()
    {
        System.DateTime dt = BaseData.nowServerDateTime ;
        if (dt.DayOfWeek == System.DayOfWeek.Thursday || dt.DayOfWeek == System.DayOfWeek.Friday)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Clicking the shown row again does nothing; otherwise the old row's visit button is hidden
    /// and the new one's is shown.
    /// </summary>
    public void ClickVoteWrapItem(BeatyVoteWrapItem item)
    {
        if (voteWrapItem != null && voteWrapItem == item)
        {
            return;
        }

        if (voteWrapItem != null)
        {
            voteWrapItem.ShowBtnVisit(false);
        }
        voteWrapItem = item;
        voteWrapItem.ShowBtnVisit(true);
    }

    public void HideVoteWrapItem()
    {
        if (voteWrapItem != null)
        {
            voteWrapItem.ShowBtnVisit(false);
            voteWrapItem = null;
        }
    }




    /// <summary>
    /// 发送选美报名消息
    /// </summary>
    public void SendSignUpMsg(PetData petData)
    {
        // Sends the user id, the pet id and the pet's clothes string; the reply is handled by
        // BeautyUICallBack.
        DebugTool.Log("发送选美报名消息!");

        BeautyDto dto = GameTool.GetDto<BeautyDto>();
        dto.userId = UserMgr.i.MyUserId;
        dto.petId = petData.m_PetId;
        dto.clothes = BagMgr.i.GetPetClothesString(petData);
        dto.uiCallback = BeautyUICallBack;

        GetLogic<BeautyLogic>().SendBeautyApplyMsg(dto);


    }

    /// <summary>
    /// 发送选美请求数据消息
    /// </summary>
    public void SendGetMsg(int id)
    {
        // Case "2" of BeautyUICallBack calls this with m_nMaxNo rounded down to a multiple of NUM.
        DebugTool.LogError("发送选美请求数据消息 id : ", id);

        BeautyDto dto = GameTool.GetDto<BeautyDto>();
        //取得某个ID的信息及前后指定范围的信息
        dto.requestIdx = id;
        dto.uiCallback = BeautyUICallBack;

        GetLogic<BeautyLogic>().SendBeautyGetMsg(dto);
    }

    /// <summary>
    /// 发送请求排行数据消息
    /// </summary>
    public void SendGetRankInfoMsg(int id)
    {
        DebugTool.Log("发送请求排行数据消息 ! ");

        //请求排行数据
        BeautyDto dto = GameTool.GetDto<BeautyDto>();
        // The current highest number travels with the start index, so paging is judged against
        // BeautyMgr's latest m_nMaxNo.
        dto.maxId = BeautyMgr.i.m_nMaxNo;
        dto.requestIdx = id;
        dto.uiCallback = BeautyUICallBack;
        GetLogic<BeautyLogic>().SendGetRankInfoMsg(dto);
    }

    /// <summary>
    /// 发送请求投票信息消息
    /// </summary>
    public void SendGetVoteInfoMsg()
    {

        DebugTool.Log("发送请求投票信息消息 ! ");

        // Only the user id is sent; a successful reply opens the others tab through case "5".
        BeautyDto dto = GameTool.GetDto<BeautyDto>();
        dto.userId = UserMgr.i.MyUserId;
        dto.uiCallback = BeautyUICallBack;
        GetLogic<BeautyLogic>().SendGetVoteInfoMsg(dto);
    }

    /// <summary>
    /// Every request built in this class names this method as its callback. The cmd string picks
    /// the branch, and an unknown cmd does nothing.
    /// </summary>
    public void BeautyUICallBack(BaseDto dto)
    {
        BeautyDto _dto = dto.ParseDto<BeautyDto>();

        switch (_dto.cmd)
        {
            case "4": //请求排行数据响应
                UpdateList(BeautyMgr.i.lst);
                break;
            case "3": //投票响应

                if (dto.IsSuccess)
                {
                    NoticeUI.INote(LocalLang.Beauty.BEAUTY_SUCCESS_VOTE);
                    TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_BEAUTY_VOTE_NUM, 1);
                }

                BeautyScene.i.UpdateZone();

                // The rank list is rebuilt only when BeautyMgr flags it, and the flag is cleared
                // right after so a later vote reply does not rebuild it again.
                if (BeautyMgr.i.IsNeedUpdateList)
                {
                    UpdateList(BeautyMgr.i.lst);
                    BeautyMgr.i.IsNeedUpdateList = false;
                }

                mBeautyInfoAttr.SetShow(false);

                // Coins drop only on a successful vote; the zone update runs for any "3"
                // response.
                if (dto.IsSuccess)
                {
                    GameHelper.GetPropManager().CreatPickedCoin(0, 2, 4, BeautyMgr.i.GetCoinParent(),CoinSource.Beauty);
                }
               
                break;
            case "1": //获取某个ID的报名信息（单个宠物信息）	
                //查找指定报名号

                BeautyScene.i.UpdateZone();
                // The wait overlay shown by DoRealFind is hidden for every reply of this kind. The
                // result is only acted on while BeautyMgr is in its find state, which is cleared
                // at the end either way.
                UIParent.GetUI<WaitUI>().SetShow(false);
                if (BeautyMgr.i.isInFindState)
                { 
                    if (BeautyMgr.i.isFindFail)
                    {
                        // 报名信息查询超出启承地图保存最大数量，提示“玩家没有报名”
                        TipMgr.i.Alert(LocalLang.Beauty.BEAUTY_EXCEED_MAX_NO);
                        // The bar goes back to Open, and the miss is cleared so that the next find
                        // is judged on its own answer.
                        BeautyMgr.i.FindFail();
                        BeautyMgr.i.isFindFail = false;
                    }
                    else
                    {
                        // A search past the highest number is clamped: with findId 120 and
                        // m_nMaxNo 95, it jumps to 95.
                        if (BeautyMgr.i.m_nMaxNo >= findId)
                        {
                            BeautyMgr.i.FindDirect(findId);
                        }
                        else
                        {
                            BeautyMgr.i.FindDirect(BeautyMgr.i.m_nMaxNo);
                        }
                        if (BeautyMgr.i.isNeedCheckData)
                        {
                            // CheckData then reloads, in the background, any incomplete page up to
                            // m_nMaxNo.
                            StartCoroutine(CheckData(BeautyMgr.i.m_nMaxNo));
                        }
                    }
                    BeautyMgr.i.isInFindState = false;
                }
                break;
            case "2": //报名响应(报名请求)
                // If the user has already joined, the whole reply is ignored, including the page
                // request below.
                if (BeautyMgr.i.HasParticipateBeauty)
                {
                    return;
                }
                if (dto.IsSuccess)
                {
                    TipMgr.i.Alert(LocalLang.Beauty.BEAUTY_SUCCESS_SIGN_UP);
                }
                // Integer division rounds down to a page start: m_nMaxNo 47 gives 47 / 20 * 20 =
                // 40. The page holding the newest entry is requested, and its start is recorded
                // once in requestedIdList.
                int id = BeautyMgr.i.m_nMaxNo / NUM * NUM;
              DebugTool.LogError("requestId  : ", id);
                SendGetMsg(id);
                if (!BeautyMgr.i.requestedIdList.Contains(id))
                {
                    BeautyMgr.i.requestedIdList.Add(id);
                }
                break;

            case "5": //获取投票信息

                // Reuses the tab click, so the sprites, the cleared row and the received list are
                // all set in one place.
                if (dto.IsSuccess)
                {
                    OnBtnClick(tabOthersVoteInfo);
                }

                break;

        }
    }

    /// <summary>
    /// Swaps in the new list. Then, for 9 or more items, it moves relative to the index read before
    /// the swap: index 0 is passed as 0, and any other index n as n + 1, so 5 becomes 6.
    /// </summary>
    public void UpdateList(List<YxWrapItemData> list)
    {
        int tmpId = wrapContent.NowIdx; 
        wrapContent.ItemList = list;
        int index = tmpId;
        if (list.Count >= 9)
        {
            if (index == 0)
            {
                wrapContent.MoveRelative(index);
            }
            else
            {
                wrapContent.MoveRelative(index + 1);
            }
        }
    }

    /// <summary>
    /// Walks pages 1 to no / 20; for no 65 that is pages 1, 2 and 3. A page missing from mDict or
    /// holding fewer than NUM entries is reloaded, with a one-second wait after each reload; full
    /// pages are skipped without waiting.
    /// </summary>
    IEnumerator CheckData(int no)
    {
        int i = 1;
        while (i < no / 20 + 1)
        {
            if (!BeautyMgr.i.mDict.ContainsKey(i) || BeautyMgr.i.mDict[i].Count < NUM)
            {
                BeautyMgr.i.LoadBeautyData(i);
                yield return new WaitForSeconds(1);
            }
            i++;
        }
        // Cleared once every page has been checked, so case "1" stops starting this walk.
        BeautyMgr.i.isNeedCheckData = false;
    }
}
