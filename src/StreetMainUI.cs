/*
 * Runs the street screen's main controls: a two-part menu that slides in and out, a plate search
 * panel, tooltips on hover, and buttons that open other screens or return home. The menu and the
 * search panel each keep a UIState, and input is acted on only in settled states. Opening or
 * closing sets a transitional state, and the tween's finish callback settles it. A search checks
 * the typed plate and passes it, or a random one, to StreetMgr. When that sends a server request
 * the search state becomes Waiting until FindFinish is called. Awake caches the input component
 * that FreshLanguage, InitUI and searches all use, so it must run before them.
 */
using UnityEngine;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Const;
using Com.Zalsafen.Game.Dto;

public class StreetMainUI : YxBaseUI
{
    /// <summary>
    /// The right menu group slides down from 650 units above its rest position, and the left group
    /// slides in from 400 units to the right, both over fDuraMenu seconds.
    /// </summary>
    private static Vector3 vMenuStart = new Vector3(0f, 650f, 0f);
    private static Vector3 vMenuEnd = new Vector3(0f, 0f, 0f);
    private static Vector3 vLeftMenuStart = new Vector3(400, 0f, 0f);
    private static Vector3 vLeftMenuEnd = new Vector3(0f, 0f, 0f);

    public GameObject m_BtnMenu;
    public GameObject m_BtnParent;
    public GameObject m_BtnLeftParent;
    public GameObject m_BtnNotice;
    public GameObject m_BtnRace;
    public GameObject m_BtnRank;
    public GameObject m_BtnBeauty;
    public GameObject m_BtnLottery;
    public GameObject m_BtnFamily;
    public GameObject m_BtnTravel;

    public GameObject m_gFind;
    public GameObject m_BtnCloseFind;
    public GameObject m_BtnFind;
    public GameObject m_BtnRand;
    public GameObject m_InputFind;
    /// <summary>
    /// Cached in Awake from m_InputFind; the font refresh, default text and search all read it.
    /// </summary>
    UIInput mInput;
    public UISprite m_BtnFindBg;
    public GameObject m_BtnBackHome;
    /// <summary>
    /// Looked up from m_gFind on the first DoOpenFind call and reused after that.
    /// </summary>
    TweenPosition findTweenPosition;
    const float fDuraMenu = 0.4f;
    const float fDuraFind = 0.2f;

    /// <summary>
    /// State of the slide menu; hidden from the inspector but public so other code can read it.
    /// </summary>
    [HideInInspector]
    public UIState m_MenuState = UIState.Close;
    [HideInInspector]
    public UIState m_FindState = UIState.Close;

    /// <summary>
    /// Only a search that is waiting for a server reply is released to Open; in any other state the
    /// call does nothing.
    /// </summary>
    public void FindFinish()
    {
        if (m_FindState == UIState.Waiting)
        {
            m_FindState = UIState.Open;
        }
    }

    /// <summary>
    /// Runs before Start, so mInput is ready for Start's FreshLanguage call.
    /// </summary>
    void Awake()
    {
        mInput = m_InputFind.GetComponent<UIInput>();
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetInputFont(mInput);

    }

    void Start()
    {
        FreshLanguage();
        // The find background starts hidden; DoOpenFind shows it on open and hides it on close.
        m_BtnFindBg.gameObject.SetActive(false);
    }

    /// <summary>
    /// Puts both menu groups at their closed positions and hides the random button, which
    /// OnFindTweenFinish shows again once the search panel is fully open.
    /// </summary>
    public void InitUI()
    {
        mInput.defaultText = LocalLang.StreetUI.TIP_FINDINPUT;
        // Only the positions are reset here; m_MenuState keeps its value.
        m_BtnParent.transform.localPosition = vMenuStart;
        m_BtnLeftParent.transform.localPosition = vLeftMenuStart;
        UnityTools.SetActive(false, m_BtnRand);
        UnityTools.SetActive(true, m_BtnParent);
        UnityTools.SetActive(true, m_BtnLeftParent);
    }

    /// <summary>
    /// Picks a localized tooltip for the hovered button; some calls pass an extra number, 60 for
    /// the menu and 40 for find and back home.
    /// </summary>
    void OnMouseOver(GameObject obj)
    {
        Transform trans = obj.transform;
        if (obj == m_BtnMenu)
        {
            ToolTip.i.SetTextL(LocalLang.StreetUI.TIP_MENU, trans,60);
        }
        else if (obj == m_BtnNotice)
        {
            ToolTip.i.SetTextB(LocalLang.StreetUI.TIP_NOTICE, trans);
        }
        else if (obj == m_BtnRace)
        {
            ToolTip.i.SetTextL(LocalLang.StreetUI.TIP_RACE, trans);
        }
        else if (obj == m_BtnRank)
        {
            ToolTip.i.SetTextB(LocalLang.StreetUI.TIP_RANK, trans);
        }
        else if (obj == m_BtnBeauty)
        {
            ToolTip.i.SetTextL(LocalLang.StreetUI.TIP_BEAUTY, trans);
        }
        else if (obj == m_BtnLottery)
        {
            ToolTip.i.SetTextL(LocalLang.StreetUI.TIP_LOTTERY, trans);
        }
        else if (obj == m_BtnFamily)
        {
            ToolTip.i.SetTextB(LocalLang.StreetUI.TIP_FAMILY, trans);
        }
        else if (obj == m_BtnTravel)
        {
            ToolTip.i.SetTextL(LocalLang.PET_TRAVEL, trans);
        }
        else if (obj == m_BtnFind)
        {
            // The find tooltip differs between the closed and open panel, and none is shown while
            // opening, closing or waiting.
            if (m_FindState == UIState.Close)
            {
                ToolTip.i.SetTextR(LocalLang.StreetUI.TIP_FIND, trans,40);
            }
            else if (m_FindState == UIState.Open)
            {
                ToolTip.i.SetTextB(LocalLang.StreetUI.TIP_FIND, trans);
            }
        }
        else if (obj == m_BtnRand)
        {
            // The random button gets a tooltip only while the search panel is open.
            if (m_FindState == UIState.Open)
            {
                ToolTip.i.SetTextB(LocalLang.StreetUI.TIP_FINDRAND, trans);
            }
        }
        else if (obj == m_BtnBackHome)
        {
            ToolTip.i.SetTextR(LocalLang.MainUI.TIP_BACK_HOME, trans,40);
        }
    }

    void OnMouseOut(GameObject obj)
    {
        ToolTip.i.Hide();
    }

    /// <summary>
    /// Plays the click sound, then acts on the pressed button; the menu, find and close-find
    /// buttons do nothing while their panel is in a transitional state.
    /// </summary>
    void OnBtnClick(GameObject obj)
    {
        AudioFactory.i.PlayBtnClickOk();
        if (obj == m_BtnMenu)
        {
            // Clicks during Opening or Closing are dropped, so a tween cannot be restarted
            // halfway.
            if (m_MenuState == UIState.Close)
            {
                DoOpenMenu(true);
            }
            else if (m_MenuState == UIState.Open)
            {
                DoOpenMenu(false);
            }
        }
        else if (obj == m_BtnNotice)
        {
            GotoNotice();
        }
        else if (obj == m_BtnRace)
        {
            // A currently selected pet that is conceiving cannot enter a race; a notice is shown
            // instead.
            if (GlobalParameters.CurSelectedMyPetData.IsConceive)
            {
                NoticeUI.INote(LocalLang.CONCEIVE_PET_CANNOT_DO_SPORTS);
                return;
            }
            GotoRace();
        }
        else if (obj == m_BtnRank)
        {
            GotoRank();
        }
        else if (obj == m_BtnBeauty)
        {
            GotoBeauty();
        }
        else if (obj == m_BtnLottery)
        {
            // Lottery needs level 12; at level 11 the alert is formatted with 12 and nothing
            // opens.
            if (UserMgr.i.MyUserData.m_nLv < 12)
            {
                TipMgr.i.Alert(string.Format(LocalLang.ShowTime.MLXC_NO_ENOUGH_LEVEL, 12));
                return;
            }
            GotoLottery();
        }
        else if (obj == m_BtnFamily)
        {
            GotoFamily();
        }
        else if (obj == m_BtnTravel)
        {
            GotoTravel();
        }
        else if (obj == m_BtnCloseFind)
        {
            // Closing is allowed from Waiting too, so a search still waiting on the server can be
            // dismissed.
            if (m_FindState == UIState.Open || m_FindState == UIState.Waiting)
            {
                DoOpenFind(false);
            }
        }
        else if (obj == m_BtnFind)
        {
            // The same button opens the panel when closed and runs the search on the typed text
            // when open.
            if (m_FindState == UIState.Close)
            {
                DoOpenFind(true);
            }
            else if (m_FindState == UIState.Open)
            {
                DoFind(mInput.value);
            }
        }
        else if (obj == m_BtnRand)
        {
            DoRand();
        }
        else if (obj == m_BtnBackHome)
        {
            DoBackHome();
        }
    }

    /// <summary>
    /// Completion callback of the right menu group's tween; the left group's tween has no callback,
    /// so only this one advances the state.
    /// </summary>
    public void OnMenuTweenFinish()
    {
        if (m_MenuState == UIState.Closing)
        {
            m_MenuState = UIState.Close;
            // The five menu buttons are hidden only after the closing slide ends, so they stay
            // visible while they move out.
            UnityTools.SetActive(false, new GameObject[] { m_BtnNotice, m_BtnRace, m_BtnRank, m_BtnBeauty, m_BtnLottery });
        }
        else if (m_MenuState == UIState.Opening)
        {
            m_MenuState = UIState.Open;
        }
    }
    /// <summary>
    /// Settles the search panel state after its tween; the random button appears only once the
    /// panel is fully open.
    /// </summary>
    public void OnFindTweenFinish()
    {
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

    /// <summary>
    /// Opening always restarts both slides from the closed positions and shows the menu buttons
    /// first, so they are visible during the slide.
    /// </summary>
    public void DoOpenMenu(bool bOpen)
    {
        if (bOpen)
        {
            m_MenuState = UIState.Opening;
            UnityTools.SetActive(true, new GameObject[] { m_BtnNotice, m_BtnRace, m_BtnRank, m_BtnBeauty,m_BtnLottery });
            YXTweenTool.SetTweenPosition(m_BtnLeftParent, fDuraMenu, vLeftMenuStart, vLeftMenuEnd, null);
            YXTweenTool.SetTweenPosition(m_BtnParent, fDuraMenu, vMenuStart, vMenuEnd, OnMenuTweenFinish);
        }
        else if (m_MenuState != UIState.Close && m_MenuState != UIState.Closing)
        {
            // Closing runs the same slides in reverse, from rest back to the start positions.
            m_MenuState = UIState.Closing;
            YXTweenTool.SetTweenPosition(m_BtnLeftParent, fDuraMenu, vLeftMenuEnd, vLeftMenuStart, null);
            YXTweenTool.SetTweenPosition(m_BtnParent, fDuraMenu, vMenuEnd, vMenuStart, OnMenuTweenFinish);
        }
    }

    public void DoOpenFind(bool bOpen)
    {
        // Without a TweenPosition on m_gFind the state and background still change, but the panel
        // does not move.
        if (findTweenPosition == null)
        {
            findTweenPosition = m_gFind.GetComponent<TweenPosition>();
        }
        if (bOpen)
        {
            m_FindState = UIState.Opening;   
            // A missing tween also means nothing calls OnFindTweenFinish from the tween, so the
            // state stays Opening or Closing.
            if (findTweenPosition != null) 
            { 
                findTweenPosition.PlayForward();
            }
            m_BtnFindBg.gameObject.SetActive(true);
        }
        else if (m_FindState != UIState.Close && m_FindState != UIState.Closing)
        {
            m_FindState = UIState.Closing;
            // The random button is hidden at once when closing starts, before the panel moves.
            UnityTools.SetActive(false, m_BtnRand);
            if (findTweenPosition != null)
            {
                findTweenPosition.PlayReverse();
            }
            m_BtnFindBg.gameObject.SetActive(false);
        }
    }

    void GotoNotice()
    {
        DebugTool.Log("GotoNotice");
        PublicNoticeUI.OpenUI();
    }

    void GotoRace()
    {
        DebugTool.Log("GotoRace");
        UIParent.AddUIToLayer<SportChooseUI>(UILayerDef.BottomLayer, false, null, null);
    }

    void GotoRank()
    {
        DebugTool.Log("GotoRank");
        PhbUI.OpenUI();
    }

    void GotoBeauty()
    {
        DebugTool.Log("GotoBeauty");
        BeautyScene.OpenScene();
    }

    void GotoLottery()
    {
        DebugTool.Log("GotoLottery");
		ShowTimeScene.OpenScene();
    }

    void GotoFamily()
    {
        FamilyListUI.OpenUI();
    }

    void GotoTravel()
    {
        TravelUI.OpenUI();
    }

    /// <summary>
    /// Checks the typed plate in order: empty, then non-digit, then the range from StreetMgr's
    /// minimum to maximum, both ends allowed.
    /// </summary>
    void DoFind(string text)
    {
        DebugTool.Log("DoFind");
        // Leading and trailing spaces are removed first, so " 0123 " becomes "0123" and parses to
        // 123.
        string strInfo = text.Trim();
        DebugTool.Log("门牌__" + strInfo);
        // 应检查门牌是否符合规格
        if (CommonUtils.IsEmpty(strInfo))
        {
            // Empty after trimming gets its own alert, separate from the non-digit case.
            DebugTool.Log("为空");
            TipMgr.i.Alert(LocalLang.Street.STREET_TIP1);
            return;
        }
        else if (!CommonUtils.IsNumberOnly(strInfo))
        {
            DebugTool.Log("有非数字");
            TipMgr.i.Alert(LocalLang.Street.STREET_TIP2);
            return;
        }
        // The text is digits only at this point, so parsing is reached only with digit strings.
        int nPlate = int.Parse(strInfo);
        // Below-minimum and above-maximum plates show the same alert, formatted with the typed
        // plate.
        if (nPlate < StreetMgr.i.m_nMinPlate)
        {
            DebugTool.Log("小于最小门牌 ", StreetMgr.i.m_nMinPlate);
            TipMgr.i.Alert(string.Format(LocalLang.Street.STREET_TIP3, nPlate));
            return;
        }
        else if (nPlate > StreetMgr.i.m_nMaxPlate)
        {
            DebugTool.Log("大于最大门牌 ", StreetMgr.i.m_nMaxPlate);
            TipMgr.i.Alert(string.Format(LocalLang.Street.STREET_TIP3, nPlate));
            return;
        }
        DebugTool.Log("门牌合法 ", nPlate);

        // 门牌合法直接跳转
        DoRealFind(nPlate);
    }

    void DoRand()
    {
        // Unity's integer Random.Range leaves out the upper bound, so the random plate runs from
        // the minimum to one below the maximum.
        int nPlate = Random.Range(StreetMgr.i.m_nMinPlate, StreetMgr.i.m_nMaxPlate);
        DebugTool.Log("DoRand ", nPlate);
        DoRealFind(nPlate);
    }

    /// <summary>
    /// Used by both the typed and the random search.
    /// </summary>
    void DoRealFind(int nPlate)
    {
        // 发送查询请求
        bool bSend = StreetMgr.i.FindRQ(nPlate);
        // A true result from FindRQ means a request was sent: the search enters Waiting and the
        // wait UI shows until FindFinish releases it. Otherwise StreetMgr jumps straight to the
        // plate.
        if (bSend)
        {
            DebugTool.Log("无数据，需要发送查询请求，并等待收到数据解析完毕");
            m_FindState = UIState.Waiting;
            UIParent.GetUI<WaitUI>().SetShow(true);
        }
        else
        {
            DebugTool.Log("本地有数据，不需要发送查询请求，直接跳转");
            StreetMgr.i.FindDirect(nPlate);
        }
        // Runs on both paths, whether a request was sent or the jump was direct.
        StreetScene.i.m_ZoneUnit.DoMoveOnlyBg(1000f);
    }

    /// <summary>
    /// 回到自己的家
    /// </summary>
    void DoBackHome()
    {
        // Passes the return home on to the street UI's handler.
        StreetUI.i.OnBackHome();
    }

    bool PlateIsValid(int nPlate)
    {
        // True for plates inside the minimum and maximum, both ends included, the same bounds
        // DoFind checks.
        return !(nPlate < StreetMgr.i.m_nMinPlate || nPlate > StreetMgr.i.m_nMaxPlate);
    }
}
