/*
 * Drives the game's main on-screen HUD, including the destination ("go to") menu, the buff bar,
 * the robot buttons, the settings menu and the many shortcut buttons. Awake builds a table of
 * reachable destinations for each location, sets initial button visibility and subscribes
 * OnSceneChanged to the global location-change event. Start and FreshRobotUI show the
 * double-experience and robot states, then arm one-shot timers that hand the expiry back to the
 * main thread. On each location change, the destination slots are refilled and SetShowInStreet
 * shows or hides the lobby button set. The instance is published through the static i from Awake
 * until OnDestroy.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Common.Net;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Data;

/// <summary>
/// 主界面基类
/// </summary>
public class MainUI : YxBaseUI
{
    public UserUI userUI;//玩家信息主界面
    public PetsUI petsUI;//宠物信息主界面

    public GameObject m_powerObj = null; //喂养精力值的bar

    /// <summary>
    /// The goto button's sprite. SetGotiSprite changes its spriteName with the location, and
    /// getOptionBtn exposes its GameObject to other code.
    /// </summary>
    [SerializeField]
    private UISprite gotoBtn;

    /// <summary>
    /// Hidden while the settings menu is open. Its normalSprite follows the task notice sprite,
    /// switching between "renwushu_01" and "renwushu".
    /// </summary>
    [SerializeField]
    private UIButton taskBtn;//任务

    /// <summary>
    /// A spriteName of "renwushu_01" marks an unseen new task. OnClickTask switches it back to
    /// "renwushu".
    /// </summary>
    [SerializeField]
    private UISprite spriteTaskNotice;

    //去向按钮界面
    [SerializeField]
    private UIButton gotoButton;

    [SerializeField]
    private UISprite screenCollider; //监听屏幕的来获去向的选择

    /// <summary>
    /// Its width is recomputed by Hunli and DoubleExp from how many buff icons are on. The width it
    /// has in Awake is cached in buffBgWidth as the base for those sums.
    /// </summary>
    public UISprite buffsBg;//右上角buff的底图

    public GameObject buffNode;//右上角buff

    //主界面上的五星好评按钮
    public GameObject mBtnStar5;
    //语音按钮
    public GameObject mBtnAudio;
    //婚礼按钮
    public GameObject mBtnHunli;
    //喂养机器人按钮
    public GameObject mBtnWeiyang;
    //守护机器人按钮
    public GameObject mBtnShouhu;
	//双倍经验按钮
	public GameObject mBtnDoubleExp;
    //右上角设置按钮
    public GameObject mBtnOption;
    //活动主界面按钮
    public GameObject mBtnActivity;
    //自由交易市场按钮
    public GameObject mBtnMarket;
    //绑定账户按钮
    public GameObject mBtnBinAccount;

    public GameObject objMainUI;
    public GameObject objPetsUI;
    public GameObject objUserUI;
    public GameObject btnGoOut;
    public GameObject btnTask;
    public GameObject LeftTopAnchor;
    public GameObject btnHelp;
    public GameObject btnPackage;

    /// <summary>
    /// Repositioned after every buff toggle so the icons that are still active close up.
    /// </summary>
    public UIGrid buffGrid;

    /// <summary>
    /// Tweens played forward to open the destination menu and in reverse to close it, together with
    /// gotoElementsTweenAlpha.
    /// </summary>
    [SerializeField]
    private TweenPosition[] gotoElementsTweenPos;
    [SerializeField]
    private TweenAlpha[] gotoElementsTweenAlpha;
    /// <summary>
    /// Destination slots. Slot i shows entry i of the current location's list in gotoDestDic.
    /// </summary>
    [SerializeField]
    private GotoElementAttr[] gotoElementsAttrs;

    /// <summary>
    /// Tweens played forward to open the settings items and in reverse to close them.
    /// OnOptionTweenFinish deactivates their objects once they are closed.
    /// </summary>
    [SerializeField]
    private TweenPosition[] optionElementTweenPos; //右上角设置菜单
    /// <summary>
    /// Slides the buff bar. Its target x is reset to the background width minus 35 whenever the
    /// width changes.
    /// </summary>
    [SerializeField]
    private TweenPosition buffsTweenPos; //右上角buff菜单

    public UISprite findPetsLeft;//寻找宠物按钮
    public UISprite findPetsRight;//寻找宠物按钮
    /// <summary>
    /// The location before the current change. OnSceneChanged uses it to decide whether to tear
    /// down the Travel UI or call ExitStreet. It is updated only for locations that have an entry
    /// in gotoDestDic.
    /// </summary>
    private Location mCurrSpace = Location.Lobby;

    public GameObject hideWhenMenuOpen;//菜单打开时隐藏的东西
    /// <summary>
    /// Other code can reach the goto button through MainUI.i.getOptionBtn, for example to
    /// reactivate it after leaving Travel.
    /// </summary>
    public GameObject getOptionBtn { get { return gotoBtn.gameObject; } }
    public GameObject btnWater;//浇水按钮
    /// <summary>
    /// 获取ui
    /// </summary>
    public static void OpenUI()
    {
    }
    //自定义buff图标菜单
    public UISprite rightMenuArrow;
    public UISprite feedRobotBg;
    public UISprite guardRobotBg;

    /// <summary>
    /// Both positions are captured once in Awake, before any toggling, and are only stored here.
    /// </summary>
    public Vector3 vHunliPos;
    public Vector3 vDoubleExpPos;

    /// <summary>
    /// Maps each location to its ordered destinations, and the list order is the slot order. A
    /// location without a key, such as Beauty or CharmShowTime, leaves the menu unchanged in
    /// OnSceneChanged.
    /// </summary>
    private Dictionary<Location, List<GotoElementData>> gotoDestDic = new Dictionary<Location, List<GotoElementData>>();
    /// <summary>
    /// The 320 is only a default. Awake overwrites it with the serialized background width before
    /// any width is computed.
    /// </summary>
    private float buffBgWidth = 320f;

    private void Awake()
    {
        // Assigned first so MainUI.i is already valid for anything reached during the rest of
        // Awake.
        ins = this;
        buffBgWidth = buffsBg.width;

        vHunliPos = mBtnHunli.transform.localPosition;
        vDoubleExpPos = mBtnDoubleExp.transform.localPosition;

        // Each location gets its own list. For example, Lobby offers three slots: Yard, Street and
        // Lobby2, in that order.
        gotoDestDic[Location.Lobby] = new List<GotoElementData>();
        gotoDestDic[Location.Lobby].Add(new GotoElementData("gotoYard", Location.Yard));
        gotoDestDic[Location.Lobby].Add(new GotoElementData("gotoStreet", Location.Street));
        gotoDestDic[Location.Lobby].Add(new GotoElementData("upstair", Location.Lobby2));

        gotoDestDic[Location.Lobby2] = new List<GotoElementData>();
        gotoDestDic[Location.Lobby2].Add(new GotoElementData("downstair", Location.Lobby));
        gotoDestDic[Location.Lobby2].Add(new GotoElementData("gotoStreet", Location.Street));
        gotoDestDic[Location.Lobby2].Add(new GotoElementData("gotoYard", Location.Yard));

        gotoDestDic[Location.BedRoom] = new List<GotoElementData>();
        gotoDestDic[Location.BedRoom].Add(new GotoElementData("upstair", Location.Lobby2));
        gotoDestDic[Location.BedRoom].Add(new GotoElementData("gotoStreet", Location.Street));

        gotoDestDic[Location.BathRoom] = new List<GotoElementData>();
        gotoDestDic[Location.BathRoom].Add(new GotoElementData("gotoYard", Location.Yard));
        gotoDestDic[Location.BathRoom].Add(new GotoElementData("gotoStreet", Location.Street));

        gotoDestDic[Location.Yard] = new List<GotoElementData>();
        gotoDestDic[Location.Yard].Add(new GotoElementData("gotoLobby", Location.Lobby));
        gotoDestDic[Location.Yard].Add(new GotoElementData("gotoStreet", Location.Street));

        gotoDestDic[Location.Street] = new List<GotoElementData>();
        gotoDestDic[Location.Street].Add(new GotoElementData("gotoLobby", Location.Lobby));
        gotoDestDic[Location.Street].Add(new GotoElementData("gotoPark", Location.Park));

        gotoDestDic[Location.Park] = new List<GotoElementData>();
        gotoDestDic[Location.Park].Add(new GotoElementData("gotoStreet", Location.Street));

        //学生街相关
        gotoDestDic[Location.Travel] = new List<GotoElementData>();
        gotoDestDic[Location.Travel].Add(new GotoElementData("gotoStreet", Location.Street));

        // This is a static event, so the subscription is removed in OnDestroy. Without that, the
        // event would keep calling a destroyed HUD.
        GlobalParameters.ChangeLocationEvent += OnSceneChanged;

        // With a House present, the current location picks the list. GlobalParameters.CurLocation
        // must be a key of gotoDestDic here, or the indexer throws KeyNotFoundException.
        if (House.i != null)
        {
            SetGotoElementsAttrs(gotoDestDic[GlobalParameters.CurLocation]);
            SetGoToSprite(GlobalParameters.CurLocation);
        }
        else 
        {
            SetGotoElementsAttrs(gotoDestDic[Location.Lobby]);
            SetGoToSprite(Location.Lobby);
        }
        
        // SetGotoElementsAttrs has just activated the slots, so they are all hidden again here.
        // OnClickGoTo reactivates the ones that hold data when the menu opens.
        for (int i = 0; i < gotoElementsAttrs.Length; ++i)
        {
            GotoElementAttr attr = gotoElementsAttrs[i];
            attr.gameObject.SetActive(false);
        }
        //宠物UI的设置
        GameTool.SetActive(petsUI.gameObject, false);

        // The bind-account button shows only while the account is not bound yet.
        GameTool.SetActive(mBtnBinAccount, !LoadMgr.i.bIsHaveBind);
        GameTool.SetActive(btnWater, false);

        //五星好评
        bool bShowStar5 = BaseData.isStar5
            && UserMgr.i.continueLoginDays >= 3   //连续登陆第三天开始
            && !UserMgr.i.MyUserData.isStar5;      //还没点过五星好评按钮
        // The five-star button needs the server feature flag, at least 3 consecutive login days,
        // and the player not having pressed it before.
        GameTool.SetActive(mBtnStar5, bShowStar5);

        // The activity button shows only inside the spring event window, which includes both end
        // times.
        if (BaseData.nowServerDateTime >= CommonUtils.DateParse(BaseData.actSpringStartTime)
                                              &&
                                              BaseData.nowServerDateTime <= CommonUtils.DateParse(BaseData.actSpringEndTime))
        {
            mBtnActivity.SetActive(true);
        }
        else
        {
            mBtnActivity.SetActive(false);
        }

        mBtnMarket.SetActive(showMarket);

        mBtnAudio.SetActive(true);
    }

    /// <summary>
    /// Asks for confirmation. OK leads to OnClickStar5OK, and Cancel leads to OnClickStar5Cancel.
    /// </summary>
    public void OnClickStar5()
    {
        TipMgr.i.Confirm(LocalLang.HINT,
                         LocalLang.STAR_5,
                         LocalLang.OKBTN,
                         OnClickStar5OK,
                         null, 
						 LocalLang.CANCEL,
                         OnClickStar5Cancel,
                         null,TipLevel.TIP);
    }

    /// <summary>
    /// Opens the store page chosen by platform, reports the click to the server, then hides the
    /// button. Setting MyUserData.isStar5 keeps the button hidden when SetShowInStreet recomputes
    /// its visibility later.
    /// </summary>
    private void OnClickStar5OK(object param)
    {
        if (PrisaLin.IsIPhone)
        {
            Application.OpenURL(GameBridge.yxClient.yxCfgData.marketURLIPhone);
        }
        else
        {
            Application.OpenURL(GameBridge.yxClient.yxCfgData.marketURL);
        }

        //发送点击信息
        UserDto dto = GameTool.GetDto<UserDto>();

        GameBridge.logicMgr.GetLogic<UserLogic>().SendStar5(dto);
        GameTool.SetActive(false, mBtnStar5);
        UserMgr.i.MyUserData.isStar5 = true;
    }

    /// <summary>
    /// Does nothing, so the button stays and the prompt can be opened again.
    /// </summary>
    private void OnClickStar5Cancel(object param)
    {

    }

    /// <summary>
    /// Chooses the goto button icon for a location. Lobby, Lobby2, Travel, Beauty and CharmShowTime
    /// share "gotoLobby". A location with no case, such as BedRoom or BathRoom, keeps the icon it
    /// already had.
    /// </summary>
    private void SetGoToSprite(Location loc)
    {
        switch (loc)
        {
            case Location.Lobby2:
            case Location.Lobby:
            case Location.Travel:
                SetGotiSprite("gotoLobby");
                break;
            case Location.Beauty:
                SetGotiSprite("gotoLobby");
                break;
            case Location.Yard:
                SetGotiSprite("gotoYard");
                break;
            case Location.Street:
                SetGotiSprite("gotoStreet");
                break;
            case Location.Park:
                SetGotiSprite("gotoPark");
                break;
            case Location.CharmShowTime:
                SetGotiSprite("gotoLobby");
                break;
        }
    }

    /// <summary>
    /// Gives all four button states the same sprite, so hover, press and disable do not swap the
    /// icon back to an older one.
    /// </summary>
    private void SetGotiSprite(string strSprite)
    {
        gotoBtn.spriteName = strSprite;
        gotoButton.normalSprite = strSprite;
        gotoButton.hoverSprite = strSprite;
        gotoButton.pressedSprite = strSprite;
        gotoButton.disabledSprite = strSprite;
    }

    // Use this for initialization
    void Start()
    {
        //限时双倍倒计时定时器
        if (UserMgr.i.MyUserData.doubleExpEndTime > BaseData.nowServerDateTime)
        {
            DoubleExp(true);

            // This value is positive here, because the end time has already been checked to be
            // later than the server time.
            System.TimeSpan ts = UserMgr.i.MyUserData.doubleExpEndTime.Subtract(BaseData.nowServerDateTime);
            // The timer counts milliseconds, runs once started and calls back on another thread;
            // a card used again meanwhile (a later end) keeps the badge.
            System.DateTime end = UserMgr.i.MyUserData.doubleExpEndTime;
            // A Timers.Timer interval must fit an int of milliseconds. Capping at int.MaxValue
            // (about 24.8 days) keeps a far-off end time from throwing.
            System.Timers.Timer tm = new System.Timers.Timer(System.Math.Min(ts.TotalMilliseconds, int.MaxValue));
            tm.Elapsed += (object sender, System.Timers.ElapsedEventArgs e) =>
                {
                    // Closing the timer in its first callback makes it fire only once, even though
                    // the timer would otherwise repeat.
                    tm.Close();

                    // Compares the end time now against the captured one. For example, if the
                    // captured end is 12:00 and a renewal moves it to 13:00, the check is true and
                    // the badge stays. With no renewal the two are equal, the check is false, and
                    // the badge is removed.
                    GameBridge.yxClient.DispatchToMainThread(delegate(object a) { DoubleExp(UserMgr.i.MyUserData.doubleExpEndTime > end); });
                };
            tm.Start();
        }
        else
        {
            DoubleExp(false);
        }

        //喂养机器人
        if (UserMgr.i.MyUserData.careRobotEndTime > BaseData.nowServerDateTime)
        {
            // Works the same way as the double-experience block. The robot shows as on now, and
            // its timer turns it off at expiry unless the end time has moved later.
            CareRobot(true);

            System.TimeSpan ts = UserMgr.i.MyUserData.careRobotEndTime.Subtract(BaseData.nowServerDateTime);
            // The timer counts milliseconds, runs once started and calls back on another thread;
            // a robot charged again meanwhile (a later end) stays on.
            System.DateTime end = UserMgr.i.MyUserData.careRobotEndTime;
            System.Timers.Timer tm = new System.Timers.Timer(System.Math.Min(ts.TotalMilliseconds, int.MaxValue));
            tm.Elapsed += (object sender, System.Timers.ElapsedEventArgs e) =>
            {
                tm.Close();

                GameBridge.yxClient.DispatchToMainThread(delegate(object a) { CareRobot(UserMgr.i.MyUserData.careRobotEndTime > end); });
            };
            tm.Start();
        }
        else
        {
            CareRobot(false);
        }

        //守护机器人
        if (UserMgr.i.MyUserData.guardRobotEndTime > BaseData.nowServerDateTime)
        {
            GuardRobot(true);

            System.DateTime end = UserMgr.i.MyUserData.guardRobotEndTime;
            // Computes the remaining time inline. The end time is still later than the server time
            // here, so the interval is positive.
            System.Timers.Timer tm = new System.Timers.Timer(System.Math.Min(end.Subtract(BaseData.nowServerDateTime).TotalMilliseconds, int.MaxValue));
            tm.Elapsed += (object sender, System.Timers.ElapsedEventArgs e) =>
            {
                tm.Close();

                GameBridge.yxClient.DispatchToMainThread(delegate(object a) { GuardRobot(UserMgr.i.MyUserData.guardRobotEndTime > end); });
            };
            tm.Start();
        }
        else
        {
            GuardRobot(false);
        }

        // Runs after DoubleExp because each of the two methods reads the other button's activeSelf
        // when sizing the buff bar.
        Hunli(false);

        // Shows the new-task marker from TaskMgr's current state.
        SetTaskNotice(TaskMgr.i.IsHaveNewTask);
    }

    /// <summary>
    /// Undoes both things Awake set up, so MainUI.i returns null after the HUD is gone.
    /// </summary>
    void OnDestroy()
    {
        GlobalParameters.ChangeLocationEvent -= OnSceneChanged;
        ins = null;
    }

    /// <summary>
    /// Repeats the robot part of Start for use after a robot's end time changes. Each call arms new
    /// timers. Earlier timers still fire, but each one compares against its own captured end.
    /// </summary>
    public void FreshRobotUI()
    {
        if (UserMgr.i.MyUserData.careRobotEndTime > BaseData.nowServerDateTime)
        {
            CareRobot(true);

            System.TimeSpan ts = UserMgr.i.MyUserData.careRobotEndTime.Subtract(BaseData.nowServerDateTime);
            // The timer counts milliseconds, runs once started and calls back on another thread;
            // a robot charged again meanwhile (a later end) stays on.
            System.DateTime end = UserMgr.i.MyUserData.careRobotEndTime;
            System.Timers.Timer tm = new System.Timers.Timer(System.Math.Min(ts.TotalMilliseconds, int.MaxValue));
            tm.Elapsed += (object sender, System.Timers.ElapsedEventArgs e) =>
            {
                tm.Close();

                GameBridge.yxClient.DispatchToMainThread(delegate(object a) { CareRobot(UserMgr.i.MyUserData.careRobotEndTime > end); });
            };
            tm.Start();
        }
        else
        {
            CareRobot(false);
        }

        //守护机器人
        if (UserMgr.i.MyUserData.guardRobotEndTime > BaseData.nowServerDateTime)
        {
            GuardRobot(true);

            System.DateTime end = UserMgr.i.MyUserData.guardRobotEndTime;
            System.Timers.Timer tm = new System.Timers.Timer(System.Math.Min(end.Subtract(BaseData.nowServerDateTime).TotalMilliseconds, int.MaxValue));
            tm.Elapsed += (object sender, System.Timers.ElapsedEventArgs e) =>
            {
                tm.Close();

                GameBridge.yxClient.DispatchToMainThread(delegate(object a) { GuardRobot(UserMgr.i.MyUserData.guardRobotEndTime > end); });
            };
            tm.Start();
        }
        else
        {
            GuardRobot(false);
        }
    }

    /// <summary>
    /// Written by DoubleExp and OnEnable.
    /// </summary>
    private bool isDoubleExp = false;
    /// <summary>
    /// In Unity, OnEnable runs before Start, and again every time the HUD is re-enabled. If
    /// MyUserData is null, the previous value of isDoubleExp is kept.
    /// </summary>
    void OnEnable()
    {
        if (UserMgr.i.MyUserData != null)
        {
            isDoubleExp = UserMgr.i.MyUserData.doubleExpEndTime > BaseData.nowServerDateTime;
        }

        mBtnDoubleExp.gameObject.SetActive(isDoubleExp);
        // The parent is toggled too, so the whole double-experience slot appears or disappears.
        mBtnDoubleExp.gameObject.transform.parent.gameObject.SetActive(isDoubleExp);
    }

    /// <summary>
    /// Passing true (the menu closed) shows the objects, and passing false hides them.
    /// </summary>
    public void OnMenuUI(bool isClose)
    {
        GameTool.SetActive(hideWhenMenuOpen, isClose);
    }

    /// <summary>
    /// The find-pet arrows and the pets panel are hidden on every location change, even for a
    /// location without a key.
    /// </summary>
    private void OnSceneChanged(Location space)
    {
        SetLeftFindPetsSprite(false);
        SetRightFindPetsSprite(false);
        GameTool.SetActive(petsUI.gameObject, false);
        DebugTool.LogError("--------------------------MainUI OnSceneChanged " + space);

        if (gotoDestDic.ContainsKey(space))
        {
            DebugTool.LogError("--------------------------MainUI OnSceneChanged " + space);
            SetGotoElementsAttrs(gotoDestDic[space]);
            // Closes an open destination menu, so the new slot contents do not stay expanded.
            GotoBtnReset();
            SetGoToSprite(space);

            // The destination is checked first. Only when it is neither Street, Park nor Travel
            // does the previous location decide whether the lobby buttons are restored.
            if (space == Location.Street)
            {
                EnterStreet();

                // Going from Travel back to Street shows the goto button again and closes the
                // Travel notice, main and background UIs.
                if (mCurrSpace == Location.Travel)
                {
                    if (null != MainUI.i)
                    {
                        MainUI.i.getOptionBtn.gameObject.SetActive(true);
                    }
                    if (null != TravelNoticeUI.i)
                    {
                        UIParent.RemoveUI<TravelNoticeUI>();
                    }
                    TravelMainUI.CloseUI();
                    TravelBlackBackgroundUI.CloseUI();
                }
            }
            else if (space == Location.Park)
            {
                OnEnterPark();
            }
            else if (space == Location.Travel)
            {
                OnEnterTravel();
            }
            else if (mCurrSpace == Location.Street || mCurrSpace == Location.Travel)
            {
                ExitStreet();
            }

            mCurrSpace = space;
        }
    }

    /// <summary>
    /// Sizes the buff background from the two icons, reading the double-experience state from its
    /// activeSelf. The cast happens before the integer maths. With a base of 320: both on gives
    /// 335, one on gives 320*3/4+15 = 255, and none on gives 320*2/4+15 = 175.
    /// </summary>
    public void Hunli(bool on)
    {
        mBtnHunli.transform.parent.gameObject.SetActive(on);
        mBtnHunli.transform.gameObject.SetActive(on);

        if (on && mBtnDoubleExp.activeSelf)
        {
            buffsBg.width = (int)buffBgWidth + 15;
        }
        else if ((!on && mBtnDoubleExp.activeSelf) || (on && !mBtnDoubleExp.activeSelf))
        {
            buffsBg.width = (int)buffBgWidth * 3 / 4 + 15;
        }
        else
        {
            buffsBg.width = (int)buffBgWidth * 2 / 4 + 15;
        }

        // Moves the slide target to the new width minus 35. For example, a width of 255 gives 220.
        buffsTweenPos.to.Set(buffsBg.width - 35, buffsTweenPos.to.y, buffsTweenPos.to.z);
        // Places the arrow at the negated right edge less 13. For example, a background x of 0 and
        // a width of 255 give -242.
        rightMenuArrow.transform.localPosition = new Vector3(-(buffsBg.transform.localPosition.x + buffsBg.width - 13), rightMenuArrow.transform.localPosition.y, 0);

        buffGrid.Reposition();
    }

    /// <summary>
    /// Uses the same width rules as Hunli, with the roles swapped. It also records the state in
    /// isDoubleExp.
    /// </summary>
    public void DoubleExp(bool on)
    {
        isDoubleExp = on;
        mBtnDoubleExp.transform.parent.gameObject.SetActive(on);
        mBtnDoubleExp.transform.gameObject.SetActive(on);

        if (on && mBtnHunli.activeSelf)
        {
            buffsBg.width = (int)buffBgWidth + 15;
        }
        else if ((!on && mBtnHunli.activeSelf) || (on && !mBtnHunli.activeSelf))
        {
            buffsBg.width = (int)buffBgWidth * 3 / 4 + 15;
        }
        else
        {
            buffsBg.width = (int)buffBgWidth * 2 / 4 + 15;
        }

        buffsTweenPos.to.Set(buffsBg.width - 35, buffsTweenPos.to.y, buffsTweenPos.to.z);
        rightMenuArrow.transform.localPosition = new Vector3(-(buffsBg.transform.localPosition.x + buffsBg.width - 13), rightMenuArrow.transform.localPosition.y, 0);

        buffGrid.Reposition();
    }

    /// <summary>
    /// Keeps the feed robot button visible in both states, and only swaps its sprites and the
    /// background between the on and off looks.
    /// </summary>
    public void CareRobot(bool on)
    {
        mBtnWeiyang.SetActive(true);

        if (on)
        {
            UIButton condition = mBtnWeiyang.GetComponent<UIButton>();
            condition.normalSprite = "31";
            condition.disabledSprite = "31";
            condition.hoverSprite = "31";
            condition.pressedSprite = "31";

            feedRobotBg.spriteName = "feedRobotBg";
        }
        else
        {
            UIButton condition = mBtnWeiyang.GetComponent<UIButton>();
            condition.normalSprite = "31_1";
            condition.disabledSprite = "31_1";
            condition.hoverSprite = "31_1";
            condition.pressedSprite = "31_1";

            feedRobotBg.spriteName = "rightIconBg";
        }
    }

    /// <summary>
    /// Swaps the guard robot button's four sprites and its background between the on and off looks.
    /// </summary>
    public void GuardRobot(bool on)
    {
        mBtnWeiyang.SetActive(true);

        if (on)
        {
            UIButton condition = mBtnShouhu.GetComponent<UIButton>();
            condition.normalSprite = "30";
            condition.disabledSprite = "30";
            condition.hoverSprite = "30";
            condition.pressedSprite = "30";

            guardRobotBg.spriteName = "guardRobotBg";
        }
        else
        {
            UIButton condition = mBtnShouhu.GetComponent<UIButton>();
            condition.normalSprite = "30_1";
            condition.disabledSprite = "30_1";
            condition.hoverSprite = "30_1";
            condition.pressedSprite = "30_1";

            guardRobotBg.spriteName = "rightIconBg";
        }
    }

    /// <summary>
    /// Set in Awake and cleared in OnDestroy.
    /// </summary>
    private static MainUI ins;

    /// <summary>
    /// Returns null before Awake and after OnDestroy, so callers check for null, as OnSceneChanged
    /// does.
    /// </summary>
    public static MainUI i
    {
        get
        {
            return ins;
        }
    }

    /// <summary>
    /// Fills slot i with datas[i]. Slots past the end of the list are hidden and given null data,
    /// and entries beyond the slot count are dropped. For example, Park's single entry with three
    /// slots leaves slots 1 and 2 empty. Returns early when there are no slots. The list must not
    /// be null otherwise.
    /// </summary>
    public void SetGotoElementsAttrs(List<GotoElementData> datas)
    {
        if (gotoElementsAttrs == null ||
            gotoElementsAttrs.Length == 0)
        {
            return;
        }

        for (int i = 0; i < gotoElementsAttrs.Length; ++i)
        {
            gotoElementsAttrs[i].gameObject.SetActive(true);
            if (i >= datas.Count)
            {
                gotoElementsAttrs[i].gameObject.SetActive(false);
                gotoElementsAttrs[i].SetData(null);
            }
            else
            {
                gotoElementsAttrs[i].SetData(datas[i]);
            }
        }
    }

    private bool inOptionState = false;
    /// <summary>
    /// Each click flips the state. Opening hides the goto and task buttons, then activates and
    /// plays the option tweens forward. Closing plays them in reverse.
    /// </summary>
    private void OnClickOption()
    {

        DebugTool.Log("点击设置按钮");
        inOptionState = !inOptionState;

        if (inOptionState)
        {
            //屏蔽去向按钮
            gotoBtn.gameObject.SetActive(false);
            taskBtn.gameObject.SetActive(false);
            //按钮向展开方向移动
            foreach (TweenPosition tween in optionElementTweenPos)
            {
                tween.gameObject.SetActive(true);
                tween.PlayForward();
            }
            AudioFactory.i.PlaySound("Audio/Sound/open_bag", false);
        }
        else
        {
            //按钮向收回方向移动
            foreach (TweenPosition tween in optionElementTweenPos)
            {
                tween.PlayReverse();

            }
            AudioFactory.i.PlaySound("Audio/Sound/close_bag", false);
        }
        // The cleanup runs 0.2 s later, whichever way the menu was toggled.
        Invoke("OnOptionTweenFinish", 0.2f);
    }

    /// <summary>
    /// Restores the goto and task buttons and deactivates the option items, but only if the menu is
    /// still closed. A menu reopened within 0.2 s is left alone.
    /// </summary>
    private void OnOptionTweenFinish()
    {
        if (!inOptionState)
        {
            gotoBtn.gameObject.SetActive(true);
            taskBtn.gameObject.SetActive(true);
            foreach (TweenPosition tween in optionElementTweenPos)
            {
                tween.gameObject.SetActive(false);

            }
        }
    }

    /// <summary>
    /// 是否正向
    /// </summary>
    bool isReverse = false;
    /// <summary>
    /// isReverse flips on each click. When it becomes true the buff tween plays forward, and when
    /// it becomes false the tween plays in reverse.
    /// </summary>
    private void OnClickBuffBg()
    {
        isReverse = !isReverse;
        if (isReverse)
        {
            buffsTweenPos.PlayForward();
        }
        else
        {
            buffsTweenPos.PlayReverse();
        }

        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);
    }


    /// <summary>
    /// 点击任务按钮
    /// </summary>
    private void OnClickTask()
    {
        DebugTool.Log("点击任务按钮");
        TaskUI ui = UIParent.GetUI<TaskUI>();
        // Opens the task window only if one is not already open.
        if (null == ui)
        {
            TaskUI.OpenUI();
        }

        //任务提示图标
        if ("renwushu_01" == spriteTaskNotice.spriteName)
        {
            spriteTaskNotice.spriteName = "renwushu";
			taskBtn.normalSprite = "renwushu";
        }

        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);
    }

    /// <summary>
    /// 点击帮助引导
    /// </summary>
    private void OnClickHelp()
    {
        // Confirming leads to ClickHelpOK, which opens the FAQ URL from config.
        TipMgr.i.ConfirmWithCancel(LocalLang.OPEN_HELP, ClickHelpOK, null);
    }

    /// <summary>
    /// 点击礼包
    /// </summary>
    private void OnClickPackage()
    {
        GiftPackageUI.OpenUI();
    }

    private void ClickHelpOK(object param)
    {
        Application.OpenURL(YxCfgMgr.i.yxCfgData.faqURL);
    }

    /// <summary>
	/// 点击成就按钮
	/// </summary>
	private void OnClickAchievement()
    {
		AchievementUI.OpenUI(false);
        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);
	}

    /// <summary>
    /// 点击设置按钮
    /// </summary>
    public void OnClickSetting()
    {
        SettingUI.OpenUI();
        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);
    }

    /// <summary>
    /// 点击VIP按钮
    /// </summary>
    public void OnClickVip()
    {
        VipUI.OpenUI(E_VIP_TYPE.E_SUPER_VIP, false, false, null);
        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);
    }

    /// <summary>
    /// 打开仓库界面
    /// </summary>
    private void OnClickStorage()
    {
        StorageUI.OpenUI(false);
        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);
    }

    /// <summary>
    /// 打开领养宠物界面
    /// </summary>
    private void OnClickAdoptPet()
    {
        AdoptUI.OpenUI(false);
        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);
    }

    /// <summary>
    /// Shows or hides the marker and keeps the marker sprite and the task button's normal sprite in
    /// step.
    /// </summary>
    public void SetTaskNotice(bool isVisible)
    {
        spriteTaskNotice.gameObject.SetActive(isVisible);
        if (isVisible)
        {
            spriteTaskNotice.spriteName = "renwushu_01";
            taskBtn.normalSprite = "renwushu_01";
        }
        else
        {
            spriteTaskNotice.spriteName = "renwushu";
            taskBtn.normalSprite = "renwushu";
        }
    }

    private bool isInGotoState = false;
    private int weiyCnt;
    /// <summary>
    /// Each click flips the menu. Opening activates only the slots with data, which Awake and
    /// SetGotoElementsAttrs left hidden, then plays the position and alpha tweens forward.
    /// </summary>
    public void OnClickGoTo()
    {
        isInGotoState = !isInGotoState;

        if (isInGotoState)
        {
            for (int i = 0; i < gotoElementsAttrs.Length; ++i)
            {
                GotoElementAttr attr = gotoElementsAttrs[i];
                if (!attr.IsNoneAttr) 
                {
                    attr.gameObject.SetActive(true);
                }
                
            }
            DebugTool.Log("点击去向按钮");

            //按钮向展开方向移动
            foreach (TweenPosition tween in gotoElementsTweenPos)
            {
                tween.PlayForward();
            }

            foreach (TweenAlpha tween in gotoElementsTweenAlpha)
            {
                tween.PlayForward();
            }
        }
        else
        {
            GotoBtnReset();
        }

        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);
    }

    /// <summary>
    /// Forces the closed state even when the menu was not open. OnSceneChanged relies on this to
    /// collapse the menu on every location change.
    /// </summary>
    public void GotoBtnReset()
    {
        isInGotoState = false;
        DebugTool.Log("重置去向按钮");
        //按钮向收回方向移动
        foreach (TweenPosition tween in gotoElementsTweenPos)
        {
            tween.PlayReverse();
        }
        foreach (TweenAlpha tween in gotoElementsTweenAlpha)
        {
            tween.PlayReverse();
        }

        Invoke("OnResetComplish", 0.2f);
    }

    private void OnResetComplish()
    {
    }

    /// <summary>
    /// 点击双倍经验
    /// </summary>
    private void OnClickDoubleExp()
    {
        DebugTool.Log("点击双倍经验");
        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);
    }

    private void OnClickHunLi()
    {
        DebugTool.Log("点击婚礼");
    }

    private void OnClickShouHuJiQiRen()
    {
        DebugTool.Log("点击守护机器人");
        // The string chooses which robot page RobotUI shows. Feed robot passes "feed_robot" below.
        RobotUI.OpenUI("defend_robot");
        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);
    }

    private void OnClickWeiYangJiQiRen()
    {
        DebugTool.Log("点击喂养机器人");
        RobotUI.OpenUI("feed_robot");
        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);
    }

    /// <summary>
    /// 点击商城按钮
    /// </summary>
    private void OnClickShop()
    {
		DebugTool.Log("点击商城");
		UIParent.AddUIToLayer<ShopUI>(UILayerDef.MiddleLayer);

		AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);
    }

    public void OnClickAudio()
    {
        DebugTool.Log("点击语音");
        DebugTool.Log("OpenListen");
        Global.i.CallFlyOpen(null);
    }

    public void OnClickBind()
    {
        BindAccountUI.OpenUI(null);
        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);
    }

    public void OnClickActivity()
    {
        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);
        ActivityUI.OpenUI();
    }
    public void OnClickMarket()
    {
        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);
        TradeUI.OpenUI();
    }

    private void OpenPractice(System.Object param)
    {
        if (param == null)
        {
            return;
        }
        if (param is PetData)
        {
            if (PracticeUI.i == null)
            {
                PracticeUI.OpenUI();
            }
            if (PracticeUI.i != null)
            {
                PracticeUI.i.OpenSelectUI((param as PetData));
            }
        }
    }

    /// <summary>
    /// Closes the speak window if it is open, tells the native side to stop speech, then restores
    /// music through a coroutine on this component. The coroutine stops if this object is disabled
    /// or destroyed.
    /// </summary>
    public void OnReleaseSoundOpen()
    {
        if (SoundSpeakUI.i != null)
        {
            SoundSpeakUI.i.OnClose();
        }

        PrisaLin.CallNativeJSON("closeSpeeck", null);
        StartCoroutine(Global.i.RecoverMusic());
    }

    public void EnterStreet()
    {
        SetShowInStreet(false);
    }

    public void ExitStreet()
    {
		SetShowInStreet(true);
    }

    /// <summary>
    /// Must call SetShowInStreet first, because it turns btnWater off. The park-specific buttons
    /// are then set on top of that.
    /// </summary>
    public void OnEnterPark()
    {
        SetShowInStreet(false);

        mBtnAudio.SetActive(false);
        mBtnBinAccount.SetActive(!LoadMgr.i.bIsHaveBind);
        mBtnActivity.SetActive(false);
        btnWater.SetActive(true);

        GameTool.SetActive(mBtnStar5, false);
    }
    /// <summary>
    /// Also hides the task button, which SetShowInStreet has just turned back on.
    /// </summary>
    public void OnEnterTravel()
    {
        SetShowInStreet(false);

        mBtnAudio.SetActive(false);
        mBtnBinAccount.SetActive(false);
        mBtnActivity.SetActive(false);
        btnWater.SetActive(false);
        btnTask.SetActive(false);

        GameTool.SetActive(mBtnStar5, false);
    }
    public void OnExitPark()
    {
        SetShowInStreet(true);
    }

    public void OnExitTravel()
    {
    }

    //这里对市场入口进行屏蔽渠道控制
    bool showMarket
    {
        get
        {
            bool showMarket = false;
            string strPlat = PrisaLin.GetPlat();
            switch (strPlat)
            {
                case "202":
                case "203":
                case "204":
                case "205":

                case "502":
                case "503":
                case "504":
                case "505":

                case "602":
                case "603":
                case "604":
                case "605":
                    showMarket = true;
                    break;
                default:
                    break;
            }
            return showMarket;
        }
    }

    /// <summary>
    /// With true, restores the lobby button set. With false, hides it and closes an open MenuUI.
    /// The task button is turned on and the water button off in both cases. The market also needs
    /// showMarket, the activity button the spring window, the package button showGiftPackage, and
    /// the bind button an unbound account. The five-star button ignores bShow, so the park and
    /// travel entries hide it afterwards.
    /// </summary>
    private void SetShowInStreet(bool bShow)
    {
        taskBtn.gameObject.SetActive(true);
        mBtnAudio.SetActive(bShow);
        mBtnHunli.SetActive(bShow);
        mBtnWeiyang.SetActive(bShow);
        mBtnShouhu.SetActive(bShow);
        mBtnDoubleExp.SetActive(bShow);
        mBtnOption.SetActive(bShow);
        buffNode.SetActive(bShow);
        mBtnMarket.SetActive(bShow && showMarket);
        if (BaseData.nowServerDateTime >= CommonUtils.DateParse(BaseData.actSpringStartTime)
                       &&
                       BaseData.nowServerDateTime <= CommonUtils.DateParse(BaseData.actSpringEndTime))
        {
            mBtnActivity.SetActive(bShow);
        }
        else
        {
            mBtnActivity.SetActive(false);
        }
        if (!bShow && null != UIParent.GetUI<MenuUI>())
        {
            UIParent.GetUI<MenuUI>().MenuClose();
        }

        if (bShow)
        {
            GameTool.SetActive(mBtnBinAccount, !LoadMgr.i.bIsHaveBind);
        }
        else
        {
            mBtnBinAccount.SetActive(bShow);
        }

        btnWater.SetActive(false);

        btnHelp.SetActive(bShow);
        btnPackage.SetActive(bShow && UserMgr.i.MyUserData.showGiftPackage);

        //五星好评
        bool bShowStar5 = BaseData.isStar5
            && (UserMgr.i.continueLoginDays >= 3) //连续登陆第三天开始
            && (!UserMgr.i.MyUserData.isStar5);      //还没点过五星好评按钮
        GameTool.SetActive(mBtnStar5, bShowStar5);

    }

    /// <summary>
    /// Shows the gift package button according to the user data alone, without checking the
    /// location.
    /// </summary>
    public void EnterGame()
    {
        btnPackage.SetActive(UserMgr.i.MyUserData.showGiftPackage);
    }

    public void HideBindBtn()
    {
        GameTool.SetActive(mBtnBinAccount, false);
    }

	/// <summary>
	/// Shows the user panel and hides the main HUD root.
	/// </summary>
	public void JustShowUserUI()
	{
		if(null != userUI)
		{
			objUserUI.SetActive(true);
		}

		if(null != objMainUI)
		{
			objMainUI.SetActive(false);
		}
	}

	/// <summary>
	/// Shows both the user panel and the main HUD root.
	/// </summary>
	public void RevealMainUI()
	{
		if(null != userUI)
		{
			objUserUI.SetActive(true);
		}
		
		if(null != objMainUI)
		{
			objMainUI.SetActive(true);
		}
	}

    /// <summary>
    /// Does nothing when the sprite is missing or already in the requested state.
    /// </summary>
    public void SetLeftFindPetsSprite(bool bActive)
    {
        if (null == findPetsLeft)
        {
            return;
        }

        if (findPetsLeft.gameObject.activeSelf == bActive)
        {
            return;
        }

        findPetsLeft.gameObject.SetActive(bActive);
    }
    public void SetRightFindPetsSprite(bool bActive)
    {
        if (null == findPetsRight)
        {
            return;
        }

        if (findPetsRight.gameObject.activeSelf == bActive)
        {
            return;
        }
        findPetsRight.gameObject.SetActive(bActive);
    }

    /// <summary>
    /// Does nothing when no pet is current. Otherwise it hides both arrows and pans the house
    /// camera to the pet's x. The right-hand button does exactly the same.
    /// </summary>
    public void OnClickLeftFindPetsBtn()
    {
        if (null == PetAICtrl.i.CurrPetAI)
        {
            return;
        }

        findPetsRight.gameObject.SetActive(false);
        findPetsLeft.gameObject.SetActive(false);
        House.i.ActCamera.GetComponent<HouseCamera>().MoveX2(PetAICtrl.i.CurrPetAI.transform.position.x);
        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);
    }

    public void OnClickRightFindPetsBtn()
    {
        if (null == PetAICtrl.i.CurrPetAI)
        {
            return;
        }
        findPetsRight.gameObject.SetActive(false);
        findPetsLeft.gameObject.SetActive(false);
        House.i.ActCamera.GetComponent<HouseCamera>().MoveX2(PetAICtrl.i.CurrPetAI.transform.position.x);
        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);
    }

    /// <summary>
    /// Outside the park, Park.ins is null and the button simply hides itself. Inside, it reads item
    /// 3's cost and asks for confirmation, which leads to CallBackToWash.
    /// </summary>
    public void OnClickWater()
    {
        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);
        if (null == Park.ins)
        {
            btnWater.SetActive(false);
            return;
        }

        ParkInterProp prop = ParkMgr.i.GetParkInterProp(3);

        if (prop == null)
        {
            return;
        }
        TipMgr.i.ConfirmWithNoTitle(string.Format(LocalLang.WASH_BOME_STATE_HINT, prop.cost),
                                     CallBackToWash,
                                     null);
    }

    /// <summary>
    /// Uses the player as both the actor and the target of item 3. The item is looked up again
    /// because it may be gone by now. The request is sent only when DecreaseUserMoney returns true.
    /// </summary>
    private void CallBackToWash(System.Object param)
    {
        ParkDto dto = new ParkDto();
        dto.userId = UserMgr.i.MyUserId;
        dto.tUserId = UserMgr.i.MyUserId;
        dto.itemId = 3;

        ParkInterProp prop = ParkMgr.i.GetParkInterProp(3);
        if (prop == null)
        {
            return;
        }

        if (ParkInterUI.DecreaseUserMoney(prop))
        {
            GameBridge.logicMgr.GetLogic<ParkLogic>().UseInterItem(dto);
        }
    }
}
