/*
 * Boots and runs the client from one persistent object. Awake registers the singleton, keeps it
 * across scene loads, reads early language text, sets up the YxClient network client and registers
 * its event handlers and action types, then requests the last known location. Start shows the
 * loading screen, applies the saved audio settings and starts the pet-care coroutine and a
 * 0.1-second network tick. A one-minute timer sends ping-pong data, refreshes the location and
 * resets daily counters when the server day changes. GC tears everything down and reloads the
 * Global scene, and NativeCallBack passes JSON from native code on to the platform manager.
 */
using UnityEngine;
using System;
using System.Collections;
using Com.Zalsafen.Common;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Enum;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Action;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;


/// <summary>
/// Overrides GC from YxBaseUI. Other code reaches the running instance through the static i, not
/// through scene lookups.
/// </summary>
public class Global : YxBaseUI
{
    /// <summary>
    /// None of these three fields is assigned in this class; GC destroys whatever they hold.
    /// </summary>
    public ImmortalObjects immortal = null;
    public UIParent uiParent = null;
    public PetAICtrl petAICtrl = null;

    public Font[] fontArr;
    public Font dftFont;

    /// <summary>
    /// Holds the last accepted fix. While latitude or longitude is still 0, PingPong1Min treats it
    /// as having no fix and asks again more often.
    /// </summary>
    public LocationInfo locationInfo;
    public Material expireMat;		// 到期遮罩

    // 获取图片
    [HideInInspector]
    public Texture picBlcakTt;

    /// <summary>
    /// Counts PingPong1Min ticks. Its value modulo 2, 5 and 10 decides which periodic work runs on
    /// a given tick.
    /// </summary>
    private long pingPongCnt = 0;	// 每分钟定时器跳动计时
    private float waitTime = 60f;	// 后台挂机不发请求意向时为60秒，前台挂机为60秒
    /// <summary>
    /// Frame counter used by LateUpdate to run the off-screen pet check once every 36 frames while
    /// in a lobby or the yard.
    /// </summary>
    private int camCheckCnt = 0;

    /// <summary>
    /// Mirrors OnApplicationFocus. When false, PingPong1Min only does its work on every tenth tick.
    /// </summary>
    public bool focus = true;

    /// <summary>
    /// Stays null until Awake runs, so Global.i must not be read before this object has woken.
    /// </summary>
    private static Global _i = null;
    public static Global i { get { return _i; } }

    public void Awake()
    {
        // Assigned first so that any call later in Awake that reads Global.i finds this instance.
        _i = this;

        // Keeps this object alive through scene loads, including the reload of the Global scene at
        // the end of GC.
        DontDestroyOnLoad(this);
        // The scene switcher that StateManager.GetInstance() hands out lives on this object.
        gameObject.AddComponent<StateManager>();
        // The scene's keeper of the current camera and the item tiers; it re-parents itself under this.
        Instantiate(Resources.Load("GlobalParameters"));
        // The wait overlay that the screens find under the UI root, hidden until a wait.
        WaitUI.i.SetShow(false);

        // Runs before the DebugTool.Log calls below.
        DebugTool.Init();

        bool isDebug = false;

        // The client is created in non-debug mode and published on GameBridge, where BindEvents,
        // FixedNetUpdate and OnApplicationQuit read it.
        YxClient yxClient = new YxClient(isDebug);
        GameBridge.yxClient = yxClient;

        SysSettings();

        // Sets the language and platform code that LangFolder reads, so it must run before
        // ParsePreXML.
        InitLanAndFont();

        // Loads only the language's cfg and txt text, which are needed before the full ParseXML
        // load.
        ParsePreXML();

        // All config fields are filled in before yxClient.Init receives yxCfgData.
        YxCfgMgr.i.yxCfgData.systemLanguage = Application.systemLanguage;
        DebugTool.Log(Application.systemLanguage);

        YxCfgMgr.i.yxCfgData.globalGameObjectName = "Global";
        // This name matches the public NativeCallBack method below, which receives JSON strings
        // from native code.
        YxCfgMgr.i.yxCfgData.globalNativeCallbackName = "NativeCallBack";
        YxCfgMgr.i.yxCfgData.global = transform;
        yxClient.Init(YxCfgMgr.i.yxCfgData);

        // Listeners and actions are registered after Init, once the client is configured.
        BindEvents();
        BindActions();

        // 添加一个account文件
        FileMgr.i.AddFile("account", PrisaLin.rwPath + "account");

        // 发送init请求。

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // On iOS the platform manager is started with an empty id and no arguments; other
            // platforms skip this call.
            string[] args = new string[] { };
            PlatformMgr.GetInstance().Init(string.Empty, args);
        }

        // The first tick comes after 1 second, then one every 60 seconds. The method is named by
        // string, so renaming PingPong1Min would silently stop the timer.
        InvokeRepeating("PingPong1Min", 1, 60f);

        DebugTool.Log("[Global.Awake] systemInfo : " + PrisaLin.GetSystemInfo());

        // The request completes through LastLocationCall, which may run after Awake has returned.
        PrisaLin.GetLastLocation(LastLocationCall, null);

        // 添加游戏内的回调函数。
        GameBridge.actionMgr.doProcessEnd = CallFunctions.DoProcessEnd;

        // 获取黑色1像素。
        Color col = new Color(0f, 0f, 0, 1);
        // The 1-pixel black texture is kept in picBlcakTt, which is hidden from the inspector.
        picBlcakTt = GameTool.Bld1PxTt(col);
    }

    /// <summary>
    /// Makes sure the speaking UI is open, mutes music and sound effects, then asks native code to
    /// start its "OpenListener" with the given save path, which may be null. RecoverMusic is the
    /// matching way to bring the audio back.
    /// </summary>
    public void CallFlyOpen(string savePath = null)
    {
        if (SoundSpeakUI.i == null)
        {
            SoundSpeakUI.Open();
        }
        CloseAudio();
        PrisaLin.CallFlyTeckNative("OpenListener", savePath);
    }

    /// <summary>
    /// Has to be started with StartCoroutine. After a half-second wait on scaled time it re-reads
    /// the saved audio settings instead of restoring earlier flags.
    /// </summary>
    public IEnumerator RecoverMusic()
    {
        yield return new WaitForSeconds(0.5f);
        InitAudioFactory();
    }

    public void InitAudioFactory()
    {
        // A missing preference counts as 1, which means on. Any stored value above 0 turns the
        // flag on, so 0 or a negative value turns it off.
        int isPlaySound = UnityTools.HasPlayerPrefs("IsPlaySound") ? UnityTools.GetPlayerPrefsInt("IsPlaySound") : 1;
        int isPlayEffect = UnityTools.HasPlayerPrefs("IsPlayEffect") ? UnityTools.GetPlayerPrefsInt("IsPlayEffect") : 1;

        // The IsPlaySound key drives the music flag and IsPlayEffect drives the sound-effect flag.
        bool isMusicPlay = isPlaySound > 0 ? true : false;
        bool IsSoundPlay = isPlayEffect > 0 ? true : false;

        AudioFactory.m_bSoundPlay = IsSoundPlay;
        AudioFactory.m_bMusicPlay = isMusicPlay;
    }

    /// <summary>
    /// Clears only the runtime flags and leaves PlayerPrefs untouched, so InitAudioFactory later
    /// restores what the player had chosen.
    /// </summary>
    public void CloseAudio()
    {
        AudioFactory.m_bSoundPlay = false;
        AudioFactory.m_bMusicPlay = false;
    }

    // 拿最后经纬度回调函数。
    private void LastLocationCall(LocationInfo info, object param)
    {
        DebugTool.Log("[Global.LastLocationCall] info lat:" + info.latitude + ", lng:" + info.longitude);
        // A fix with either coordinate exactly 0 is dropped and the earlier locationInfo is kept.
        // For example, latitude 31.2 with longitude 0 is ignored.
        if (info.latitude == 0.0f || info.longitude == 0.0f)
        {
            return;
        }

        locationInfo = info;
        // The weather lookup is requested only for an accepted fix.
        WeatherMgr.i.RequestWoeid(locationInfo.latitude, locationInfo.longitude);
    }

    /// <summary>
    /// Runs after every Awake, so the client, config text and audio factory are already in place
    /// here.
    /// </summary>
    public void Start()
    {
        InitUI();
        InitAudioFactory();
        AudioFactory.i.PlayMusic("Audio/Music/loading");

        // The coroutine runs on this component and ends when this component is destroyed.
        StartCoroutine(PetCareMgr.i.UpdateEverySec());

        // The network tick starts at once and then runs every 0.1 seconds, about every fifth frame
        // at 50 fps.
        InvokeRepeating("FixedNetUpdate", 0.0f, 0.1f);
    }

    void OnApplicationQuit()
    {
        DebugTool.Log("[Global.OnApplicationQuit] start .");
        // Closes the socket so the connection ends when the app quits.
        GameBridge.yxClient.socketManager.DisConnect();
    }

    /// <summary>
    /// The parameter hides the field of the same name, hence this.focus. Out of focus the frame
    /// rate drops to 1, while runInBackground set in SysSettings keeps the app running.
    /// </summary>
    private void OnApplicationFocus(bool focus)
    {
        DebugTool.LogError("[Global.OnApplicationFocus] focus : ", focus);
        this.focus = focus;
        if (focus)
        {
            Application.targetFrameRate = 50;
        }
        else
        {
            Application.targetFrameRate = 1;
        }
    }

    private void InitUI()
    {
        // The loading screen goes on the top layer before the loading music starts.
        UIParent.AddUIToLayer<LoadUI>(UILayerDef.TopLayer);
    }

    private void TestSocket()
    {
        GameBridge.yxClient.socketManager.Connect("192.168.1.189", 9933);
    }

    /// <summary>
    /// When focused, every tick goes on. When unfocused, only ticks where the count is a multiple
    /// of 10 go on, about every ten minutes. For example, unfocused ticks 23 and 29 return early
    /// and tick 30 goes on.
    /// </summary>
    private void PingPong1Min()
    {
        DebugTool.LogError("[Global.PingPong1Min] time : ", Time.realtimeSinceStartup);
        pingPongCnt++;

        if (focus)
            waitTime = 60f;
        else if (pingPongCnt % 10 != 0)
            return;


        // The location is refreshed only on the street and only in focus. With no fix yet it asks
        // on every even tick, for example tick 4; with a fix it asks only on multiples of 10, for
        // example tick 20.
        if (GlobalParameters.CurLocation == Location.Street && focus)
        {
            if (pingPongCnt % 2 == 0 && (locationInfo.latitude == 0.0f || locationInfo.longitude == 0.0f))
            {
                PrisaLin.GetLastLocation(LastLocationCall, null);

            }
            else if (pingPongCnt % 10 == 0)
            {
                PrisaLin.GetLastLocation(LastLocationCall, null);
            }

        }

        // 判断有没有进入过游戏
        if (!GameBridge.yxClient.IsEnterGame)
            return;

        // 发送PingPong数据
        CallFunctions.PingPongData();

        // Power rises on every fifth tick that gets this far: about every 5 minutes in focus. Out
        // of focus, only multiples of 10 get here, so it rises every 10 minutes.
        if (pingPongCnt % 5 == 0)
        {
            UserMgr.i.MyUserData.Power++;

            // 如果日期不同
            if (BaseData.preChkDayServerDateTime.DayOfYear != BaseData.nowServerDateTime.DayOfYear)
            {
                // 清空每天的数据
                UserMgr.i.MyUserData.StrokeCoins = 400;
                // Each daily counter is set to 0, while StrokeCoins above goes back to 400 rather
                // than 0.
                UserMgr.i.MyUserData.nIsOpenedVipPackage = 0;
                UserMgr.i.MyUserData.loginAwardsTimes = 0;
                UserMgr.i.MyUserData.vipDailyMLXC = 0;
                UserMgr.i.MyUserData.vipDailyYGDF = 0;
                UserMgr.i.MyUserData.nIsGotVipEnergy = 0;
                UserMgr.i.MyUserData.QuestionMarkCnt = 0;
                UserMgr.i.MyUserData.TreasureCaseCnt = 0;

                // The monthly login reward record is cleared only when the month also changed.
                if (BaseData.preChkDayServerDateTime.Month != BaseData.nowServerDateTime.Month)
                {
                    // 清除月登录领取表
                    UserMgr.i.MyUserData.monthLoginDaysReward = string.Empty;
                }

                // 重新赋值
                BaseData.preChkDayServerDateTime = BaseData.nowServerDateTime;
            }
        }
    }

    /// <summary>
    /// The log file hook is installed only in debug builds. The screen can rotate between the two
    /// landscape sides but never into portrait.
    /// </summary>
    private void SysSettings()
    {
        if (DebugTool.isDebugBuild)
        {
            // HandleLog receives every message Unity logs from then on.
            Application.RegisterLogCallback(new Application.LogCallback(HandleLog));
        }
        // Lets the app keep running when it loses focus; OnApplicationFocus then lowers the frame
        // rate instead of pausing.
        Application.runInBackground = true;
        Application.targetFrameRate = 50;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
    }

    /// <summary>
    /// Warnings, errors, asserts and exceptions get their stack trace appended. Plain Log messages
    /// are written without one, into the read-write path.
    /// </summary>
    private void HandleLog(string log, string trace, LogType type)
    {
        if (type != LogType.Log)
        {
            log = log + "\n\n" + trace;
        }
        Debuger.WriteLog(PrisaLin.rwPath, type, log);
    }

    /// <summary>
    /// Registers each string key with the Action class GameBridge.actionMgr is to use for it. It
    /// runs in Awake after yxClient.Init.
    /// </summary>
    private void BindActions()
    {
        GameBridge.actionMgr.AddAction("login", typeof(LoginAction));
        GameBridge.actionMgr.AddAction("user", typeof(UserAction));
        GameBridge.actionMgr.AddAction("ping_pong", typeof(PingPongAction));
        GameBridge.actionMgr.AddAction("pets", typeof(PetAction));
        GameBridge.actionMgr.AddAction("practice", typeof(PracticeAction));
        GameBridge.actionMgr.AddAction("inter", typeof(InterAction));
        GameBridge.actionMgr.AddAction("shop", typeof(ShopAction));
        GameBridge.actionMgr.AddAction("bag", typeof(BagAction));
        GameBridge.actionMgr.AddAction("bag_idx", typeof(BagIdxAction));
        GameBridge.actionMgr.AddAction("park", typeof(ParkAction));
        GameBridge.actionMgr.AddAction("street", typeof(StreetAction));
        GameBridge.actionMgr.AddAction("frd", typeof(FrdAction));


        GameBridge.actionMgr.AddAction("chat", typeof(ChatAction));

        GameBridge.actionMgr.AddAction("charm", typeof(CharmAction));
        GameBridge.actionMgr.AddAction("minigame", typeof(MiniGameAction));
        GameBridge.actionMgr.AddAction("gift", typeof(GiftAction));
        GameBridge.actionMgr.AddAction("gg", typeof(PublicNoticeAction));
        GameBridge.actionMgr.AddAction("msg_board", typeof(MsgBoradAction));
        GameBridge.actionMgr.AddAction("msg", typeof(FreshNewsAction));
        GameBridge.actionMgr.AddAction("bty", typeof(BeautyAction));
        GameBridge.actionMgr.AddAction("race", typeof(RaceAction));
        GameBridge.actionMgr.AddAction("baby", typeof(BabyAction));
        GameBridge.actionMgr.AddAction("login_reward", typeof(LoginAwardsAction));
        GameBridge.actionMgr.AddAction("task", typeof(TaskAction));
        GameBridge.actionMgr.AddAction("achieve", typeof(AchievementAction));
        GameBridge.actionMgr.AddAction("find", typeof(FindPwdAction));

        GameBridge.actionMgr.AddAction("phb", typeof(PhbAction));
        GameBridge.actionMgr.AddAction("magical_chest", typeof(MagicalChestAction));
        GameBridge.actionMgr.AddAction("weather", typeof(WeatherAction));
        GameBridge.actionMgr.AddAction("shit", typeof(ShitAction));
        GameBridge.actionMgr.AddAction("trade", typeof(TradeAction));
        GameBridge.actionMgr.AddAction("travel", typeof(TravelAction));
        GameBridge.actionMgr.AddAction("family", typeof(FamilyAction));
        GameBridge.actionMgr.AddAction("activity", typeof(ActivityAction));
    }

    /// <summary>
    /// Routes each YxClient event type to a static handler in CallFunctions, so these handlers are
    /// live from Awake on.
    /// </summary>
    private void BindEvents()
    {
        GameBridge.yxClient.AddEventListener(YxEventType.TIME_WRONG, CallFunctions.TimeWrong);
        GameBridge.yxClient.AddEventListener(YxEventType.HAND_SHAKE, CallFunctions.HandShake);
        GameBridge.yxClient.AddEventListener(YxEventType.HAND_SHAKE_NATIVE, CallFunctions.HandShakeNative);
        GameBridge.yxClient.AddEventListener(YxEventType.VER_UPDATE, CallFunctions.UpdateVer);
        GameBridge.yxClient.AddEventListener(YxEventType.VER_UPDATE_MUST, CallFunctions.UpdateVerMust);
        GameBridge.yxClient.AddEventListener(YxEventType.STOP_SERVER, CallFunctions.StopServer);
        GameBridge.yxClient.AddEventListener(YxEventType.LOGIN_ANOTHER, CallFunctions.LoginAnother);
        GameBridge.yxClient.AddEventListener(YxEventType.LOADED_ROOT_ALL, CallFunctions.LoadedRoot);
        GameBridge.yxClient.AddEventListener(YxEventType.LOADED_ROOT_ONE_RES, CallFunctions.LoadedRootOneRes);
        GameBridge.yxClient.AddEventListener(YxEventType.LOADED_UPD_RES, CallFunctions.LoadUpdRes);
        GameBridge.yxClient.AddEventListener(YxEventType.PAY_SUCCESS, CallFunctions.PaySuccess);

        // 神策网页SDK加载成功
        GameBridge.yxClient.AddEventListener(YxEventType.SMART_EVENT, CallFunctions.SmartEventCall);

        // http服务器回调
        GameBridge.yxClient.AddEventListener(YxEventType.HTTP_RESPONSE, CallFunctions.HttpResponse);

        // 渠道SDK登录成功和账号切换
        GameBridge.yxClient.AddEventListener(YxEventType.PLAT_LOGIN_CALLLBACK, CallFunctions.PlatLoginCallBack);
        GameBridge.yxClient.AddEventListener(YxEventType.PLAT_SWITCH_ACCOUNT_CALLLBACK, CallFunctions.PlatSwitchAccountCallBack);

        // 网页被多次打开
        GameBridge.yxClient.AddEventListener(YxEventType.WEB_MULT_CLIENT, CallFunctions.WebMultClient);
    }

    private void Test()
    {
    }

    /// <summary>
    /// Sets up the language first if none is set yet. The enum member's name, lower-cased, forms
    /// the folder in the xml/lan/&lt;folder&gt;/ paths.
    /// </summary>
    private string LangFolder
    {
        get
        {
            if (PrisaLin.GetLang() == PlatfromLanguageType.Null)
            {
                PrisaLin.InitLangAndPlatCode();
            }
            return PrisaLin.GetLang().ToString().ToLower();
        }
    }

    private void InitLanAndFont()
    {
        PrisaLin.InitLangAndPlatCode();
    }

    /// <summary>
    /// Loads only the language's cfg and txt text, early in Awake. ParseXML loads the same two
    /// again along with everything else.
    /// </summary>
    public void ParsePreXML()
    {
        DebugTool.Log("xml/lan/", LangFolder, "/cfg");
        // 读取Xml
        YxCfgMgr.i.xml = UnityTools.GetResources<string>("xml/lan/" + LangFolder + "/cfg", true);
        // 语言文件
        LangMgr.xml = UnityTools.GetResources<string>("xml/lan/" + LangFolder + "/txt", true);
    }

    /// <summary>
    /// Gives each manager its raw config text. Paths under xml/lan/&lt;folder&gt;/ change with the
    /// current language, and all other paths are shared by every language.
    /// </summary>
    public void ParseXML()
    {
        DebugTool.Log("xml/lan/" + LangFolder + "/cfg");
        // 读取Xml
        YxCfgMgr.i.xml = UnityTools.GetResources<string>("xml/lan/" + LangFolder + "/cfg", true);
        // 语言文件
        LangMgr.xml = UnityTools.GetResources<string>("xml/lan/" + LangFolder + "/txt", true);

        // 道具数据
        ItemMgr.i.paintFindXml = UnityTools.GetResources<string>("xml/cfg_paint_find", true);
        ItemMgr.i.xml = UnityTools.GetResources<string>("xml/cfg_item", true);
        ItemMgr.i.itemDesXml = UnityTools.GetResources<string>("xml/lan/" + LangFolder + "/cfg_item_des", true);
        // 商店数据
        ShopMgr.i.xml = UnityTools.GetResources<string>("xml/cfg_shop", true);
        // 练习所数据
        PracticeMgr.i.Xml = UnityTools.GetResources<string>("xml/lan/" + LangFolder + "/cfg_practice", true);
        // 交互数据
        InterMgr.i.Xml = UnityTools.GetResources<string>("xml/cfg_inter", true);
        // 小游戏
        MiniGameMgr.xml = UnityTools.GetResources<string>("xml/miniGames", true);
        MiniGameMgr.travelXml = UnityTools.GetResources<string>("xml/travelMiniGames", true);
        MiniGameMgr.storyXml = UnityTools.GetResources<string>("xml/miniStory", true);
        MiniGameMgr.processXml = UnityTools.GetResources<string>("xml/lan/" + LangFolder + "/miniStoryProcess", true);
        MiniGameMgr.optionXml = UnityTools.GetResources<string>("xml/lan/" + LangFolder + "/miniStoryOption", true);
        MiniGameMgr.consumeXml = UnityTools.GetResources<string>("xml/lan/" + LangFolder + "/miniStoryConsume", true);
        // 焰火
        FireworksMgr.fireworkXml = UnityTools.GetResources<string>("xml/park_firework_cfg", true);
        FireworksMgr.fireworkEffectXml = UnityTools.GetResources<string>("xml/lan/" + LangFolder + "/park_firework_view_cfg", true);
        // 市场
        TradeMgr.xml = UnityTools.GetResources<string>("xml/marketFee", true);
        // 梦想乡
        PetPrimpMgr.cfgXml = UnityTools.GetResources<string>("xml/lan/" + LangFolder + "/cfg_mlxc", true);
        // 活动
        ActivityMgr.xml = UnityTools.GetResources<string>("xml/activity", true);
        // 竞速
        RaceMgr.Xml = UnityTools.GetResources<string>("xml/race", true);
        RaceMgr.xmlAward = UnityTools.GetResources<string>("xml/race_award", true);

        // 礼品
        GiftMgr.i.Xml = UnityTools.GetResources<string>("xml/cfg_gift", true);

        // 宠物品种读取
        PetTypeCfgMgr.xml = UnityTools.GetResources<string>("xml/cfg_pettype", true);
        // 宠物部件读取
        PetPartCfgMgr.xml = UnityTools.GetResources<string>("xml/cfg_petpart", true);

        // 任务
        TaskMgr.i.xml = UnityTools.GetResources<string>("xml/lan/" + LangFolder + "/cfg_task", true);
        // 成就
        AchievementMgr.i.xml = UnityTools.GetResources<string>("xml/lan/" + LangFolder + "/cfg_achieve", true);
        // 新手指引
        UserGuideMgr.i.xml = UnityTools.GetResources<string>("xml/lan/" + LangFolder + "/cfg_userGuide", true);
        FacePrototypeTable.i.xml = UnityTools.GetResources<string>("xml/faceCfg", true);
        ParkLobbyHousePrototypeTable.i.xml = UnityTools.GetResources<string>("xml/lan/" + LangFolder + "/parkLobbyHouseCfg", true);
        ParkFacilityCfg.i.xml = UnityTools.GetResources<string>("xml/facilityCfg", true);

        // Vip礼包
        VipMgr.i.xml = UnityTools.GetResources<string>("xml/lan/" + LangFolder + "/cfg_Vip", true);
        // 特殊属性效果表
        PetEffectMgr.xml = UnityTools.GetResources<string>("xml/cfg_pet_effects", true);
        // 宠物潜力表
        PetGrowMgr.xml = UnityTools.GetResources<string>("xml/cfg_petgrow", true);
        // 省市地址表
        AdressCfg.Instance.xml = UnityTools.GetResources<string>("xml/adress_cfg", true);
        // 首登夺宝
        LoginAwardsMgr.i.xml = UnityTools.GetResources<string>("xml/cfg_login_awards", true);
        // 连续登录奖励配置文件
        LoginAwardsMgr.i.XmlContinueAwards = UnityTools.GetResources<string>("xml/cfg_login_continue_awards", true);
        // 充值活动
        LoginAwardsMgr.i.chargeXML = UnityTools.GetResources<string>("xml/lan/" + LangFolder + "/cfg_charge_awards", true);
        // 邀请有礼
        LoginAwardsMgr.i.inviteXML = UnityTools.GetResources<string>("xml/cfg_invite_awards", true);
        LoginAwardsMgr.i.superInviteXML = UnityTools.GetResources<string>("xml/cfg_super_invite_awards", true);
        // 乐园公告等
        ParkMgr.i.parkInterXml = UnityTools.GetResources<string>("xml/lan/" + LangFolder + "/park_cfg", true);

        // nai动画文件
        NAIAnimMgr.i.xml = UnityTools.GetResources<string>("xml/nai/cfg_naianimation", true);

        // nai动作文件
        NAIActionMgr.i.xml = UnityTools.GetResources<string>("xml/nai/cfg_naiaction", true);
        NAIActionMgr.i.crossXML = UnityTools.GetResources<string>("xml/nai/cfg_naiaction_cross", true);

        // nai每个动作的配置文件
        NAIBehaviorMgr.i.xml = UnityTools.GetResources<string>("xml/nai/cfg_naibehavior", true);

        // nai状态文件
        NAIStateMgr.i.xml = UnityTools.GetResources<string>("xml/nai/cfg_naistate", true);

        //nai
        NAIMgr.i.xml = UnityTools.GetResources<string>("xml/nai/cfg_nai", true);

        BubbleMgr.i.Xml = UnityTools.GetResources<string>("xml/cfg_bubble", true);

        FamilyMgr.i.XmlFamilyLevel = UnityTools.GetResources<string>("xml/lan/" + LangFolder + "/cfg_family_level", true);
        FamilyMgr.i.XmlFamilyPosition = UnityTools.GetResources<string>("xml/lan/" + LangFolder + "/cfg_family_position", true);
        FamilyMgr.i.XmlFamilyPower = UnityTools.GetResources<string>("xml/lan/" + LangFolder + "/cfg_family_power", true);
        FamilyMgr.i.XmlFamilyStorageLevel = UnityTools.GetResources<string>("xml/lan/" + LangFolder + "/cfg_family_storage_level", true);

        // 祝福宠物祝福类型配置阅读(language)
        PetDonateMgr.blessingStageXml = UnityTools.GetResources<string>("xml/lan/" + LangFolder + "/donate_blessing_stage", true);
        PetDonateMgr.blessingTypeXml = UnityTools.GetResources<string>("xml/lan/" + LangFolder + "/donate_blessing_type", true);
        PetDonateMgr.jobXml = UnityTools.GetResources<string>("xml/donate_job", true);
        PetDonateMgr.blessingCompoundFeeXml = UnityTools.GetResources<string>("xml/donate_fee", true);
        PetDonateMgr.jobBlessingXml = UnityTools.GetResources<string>("xml/lan/" + LangFolder + "/donate_job_blessing", true);

        // 旅行
        TravelMgr.i.XmlMapPositionCfg = UnityTools.GetResources<string>("xml/TravelScenePos", true);
        TravelMgr.i.XmlCountryCfg = UnityTools.GetResources<string>("xml/lan/" + LangFolder + "/cfg_travel_country", true);
        TravelMgr.i.XmlTravelItemCfg = UnityTools.GetResources<string>("xml/cfg_travel_item", true);
        TravelMgr.i.XmlScenePaintCfg = UnityTools.GetResources<string>("xml/TravelScenePaintCfg", true);
        TravelMgr.i.XmlTravelCombineItemCfg = UnityTools.GetResources<string>("xml/cfg_travel_combine", true);
        TravelMgr.i.XmlTravelMarkEventCfg = UnityTools.GetResources<string>("xml/lan/" + LangFolder + "/cfg_travel_mark_event_cfg", true);
    }

    /// <summary>
    /// An exception from either call is logged as a warning and not rethrown. If TipMgr throws,
    /// ItemManager.Update is skipped for that frame.
    /// </summary>
    public void Update()
    {
        try
        {
            TipMgr.i.Update();
            ItemManager.Update();
        }
        catch (Exception ex)
        {
            DebugTool.LogWarning("[Global.Update] exception : " + ex.Message);
        }
    }

    /// <summary>
    /// A failing client tick is logged without stopping the repeating invoke. showIdx still
    /// advances after a failure.
    /// </summary>
    private void FixedNetUpdate()
    {
        try
        {
            GameBridge.yxClient.FixedUpdate();
        }
        catch (Exception ex)
        {
            DebugTool.LogError("[Global.FixedNetUpdate] exception : ", ex.Message);
        }

        // showIdx cycles through 0 to 6000. At one step per 0.1 seconds, a full cycle takes about
        // 600 seconds.
        BasePetScript.showIdx++;
        if (BasePetScript.showIdx > 6000)
        {
            BasePetScript.showIdx = 0;
        }
    }

    public void LateUpdate()
    {
        // Unity reports the Android back button as Escape too. If the platform handles exiting
        // itself, its Exit runs; otherwise a confirm dialog appears with Exit as the OK callback.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // 如果当前平台可以退出游戏。
            if (PrisaLin.GetCurrentPlatform().PlatExit())
            {
                PrisaLin.GetCurrentPlatform().Exit();
            }
            else
            {
                // 弹出框
                TipMgr.i.Confirm(LocalLang.EXIT_GAME_TITLE, LocalLang.EXIT_GAME, LocalLang.OKBTN, Exit, null, LocalLang.CANCEL, null, null, TipLevel.TIP);
            }
        }
        // The counter grows only in these three locations, so it keeps its count while the player
        // is elsewhere.
        if (GlobalParameters.CurLocation == Location.Lobby || GlobalParameters.CurLocation == Location.Lobby2 || GlobalParameters.CurLocation == Location.Yard)
        {
            camCheckCnt++;
            if (camCheckCnt < 36) return;
            camCheckCnt = 0;

            if (PetAICtrl.i.CurrPetAI != null)
            {
                // In viewport space, x below 0 is left of the screen and above 1 is right of it.
                // For example, x = -0.2 shows only the left find-pet marker.
                Vector3 pos = GlobalParameters.Instance.ActCamera.camera.WorldToViewportPoint(PetAICtrl.i.CurrPetAI.transform.position);
                // MainUI may not be open, so the markers are set only when it exists.
                if (null != MainUI.i)
                {
                    MainUI.i.SetLeftFindPetsSprite(pos.x < 0f);
                    MainUI.i.SetRightFindPetsSprite(pos.x > 1f);
                }
            }
        }
    }

    /// <summary>
    /// Calls base.GC, destroys the held objects and this component, and tells each manager to
    /// release its state. It then forces a collection and reloads the Global scene, where a new
    /// Global can set itself up again through Awake.
    /// </summary>
    public override void GC()
    {
        base.GC();

        GameTool.Destroy(immortal);
        GameTool.Destroy(uiParent);
        GameTool.Destroy(petAICtrl);
        GameTool.Destroy(this);

        TaskMgr.i.GC();
        AchievementMgr.i.GC();

        UserGuideMgr.i.GC();

        BagMgr.i.GC();

        StreetMgr.i.Exit();

        PaintMgr.i.LogoutGC();

        // 每日活动
        LoginAwardsMgr.i.GC();
        ShopMgr.i.GC();
        MsgBoradMgr.i.GC();
        GiftMgr.i.GC();
        FrdMgr.i.GC();
        PublicNoticeMgr.i.GC();
        FreshNewsMgr.i.GC();
        InterMgr.i.GC();
        TipMgr.i.GC();
        FamilyMgr.i.GC();
        ActivityMgr.i.GC();

        TravelMgr.i.GC();

        // The network client is cleared after the managers, just before the forced collections and
        // the scene reload.
        GameBridge.yxClient.GC();
        System.GC.Collect();
        UnityTools.GC();

        GameTool.LoadLevel("Global");
    }

    /// <summary>
    /// Runs when this component is destroyed, including from GC. It closes FileMgr's logout state
    /// and shuts down the log writer.
    /// </summary>
    void OnDestroy()
    {
        FileMgr.i.LogoutGC();

        Debuger.Exit();
    }

    /// <summary>
    /// Matches the callback shape TipMgr.Confirm expects; param is ignored. Unused assets are
    /// unloaded after GameTool.Exit.
    /// </summary>
    public void Exit(object param = null)
    {
        GameTool.Exit();
        Resources.UnloadUnusedAssets();
    }

    // 回调函数。
    public void NativeCallBack(string param)
    {
        DebugTool.LogError("NativeCallBack: " + param.ToString());

        // The platform manager is called only for a parsed, non-null node.
        JSONObject node = JSONObject.Parse(param);

        if (node != null)
        {
            PlatformMgr.GetInstance().DoNativeCallback(node);
        }
    }
}
