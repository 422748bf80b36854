/*
 * Runs the loading screen. Awake starts a handshake through LoadLogic, and each LoadLogic step
 * calls back into FreshUI. FreshUI raises the progress target and starts the next step: root load,
 * login, resource update, achievements, user data, bag and levels. Update moves the shown progress
 * toward that target on a 0..1000 scale, and once it reaches 1000 it enters the game and removes
 * this UI. Login can take one of three routes: a platform login (automatic or via a button), a web
 * token request, or a direct login. The static isSwitchAccount flag makes the next root load
 * perform an account switch once.
 */
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Const;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using System;
using UnityEngine;


/// <summary>
/// 加载界面逻辑
/// </summary>
public class LoadUI : YxBaseUI
{
    /// <summary>
    /// 切换账号
    /// </summary>
    public static bool isSwitchAccount = false;

    private string[] loadLvlArr;
    /// <summary>
    /// 进度
    /// </summary>
    private float maxLoadedPer;
    /// <summary>
    /// 目前所在位置
    /// </summary>
    private float loadPer = 1.0f;
    /// <summary>
    /// Scale of the progress values: loadPer and maxLoadedPer run on 0..1000 and are divided by
    /// this for both the bar fill and the percent text.
    /// </summary>
    private float loadAllPer = 1000f;
    /// <summary>
    /// Progress target for each step, indexed by loadStep; nine entries, so the index runs 0..8,
    /// and only the last entry equals loadAllPer, which is what lets Update finish.
    /// </summary>
    private int[] loadStepPerArr = { 10, 100, 300, 400, 500, 700, 800, 900, 1000 };
    private int _loadStep; //目前所在位置

    /// <summary>
    /// Clamps on write so an increment past the last step stays on index 8 instead of indexing out
    /// of range; writing 9 stores 8.
    /// </summary>
    private int loadStep
    {
        get
        {
            return _loadStep;
        }
        set
        {
            _loadStep = value;
            if (_loadStep >= loadStepPerArr.Length)
            {
                _loadStep = loadStepPerArr.Length - 1;
            }
        }
    }

    public UISprite loadProgressBg; // 进度条
    public UIButton btnPlatLogin;
    public UILabel lab;
    /// <summary>
    /// 提示
    /// </summary>
    public UILabel lblTips;

    private string[] tips;

    /// <summary>
    /// Reparents under Global when it exists, hides the platform login button until the root load
    /// decides it is needed, and starts the step chain with HandShake, whose callback is FreshUI.
    /// </summary>
    public void Awake()
    {
        FreshLanguage();
        if (Global.i != null)
        {
            this.transform.parent = Global.i.transform;
        }
        else
        {
            DebugTool.LogError("===========================                            Global为空");
        }

        GameTool.SetActive(btnPlatLogin.gameObject, false);

        DebugTool.Log("[LoadUI.Awake] handshake .");
        lab.text = "0%";
        DebugTool.LogError("===========================                            HandShake");
        GetLogic<LoadLogic>().HandShake(FreshUI);

        // LOADING_TIPS holds several tips separated by underscores; one of them is shown at
        // random.
        tips = LocalLang.LOADING_TIPS.Split('_');
        int tipIndex = CommonUtils.GetRandomInt(0, tips.Length);
        lblTips.text = tips[tipIndex];


    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(lab);
        GameTool.SetUILabelFont(lblTips);
    }

    /// <summary>
    /// Animates the shown progress: +10 per frame while more than 100 behind the target, otherwise
    /// +5; e.g. from 101 toward 300 it adds 10 nine times to 191, then 5 per frame until reaching
    /// at least 300.
    /// </summary>
    public void Update()
    {

        if (loadPer < maxLoadedPer)
        {
            if ((maxLoadedPer - loadPer) > 100f)
            {
                loadPer += 10f;
            }
            else
            {
                loadPer += 5.0f;
            }
            loadProgressBg.fillAmount = loadPer / loadAllPer;
            lab.text = ((int)(loadPer / loadAllPer * 100)).ToString() + "%";
        }
        else if (loadPer >= loadAllPer)
        {
            // Reached only once loadPer is at least 1000, which needs maxLoadedPer raised to the
            // final 1000 entry; with a lower target, such as 900, loadPer stops just past 900.
            GetLogic<LoadLogic>().EnterGame();
            UIParent.RemoveUI<LoadUI>();
        }
    }

    /// <summary>
    /// 更新loading条
    /// </summary>
    private void UpdLoadingSprite()
    {

    }

    /// <summary>
    /// 显示ui
    /// </summary>
    /// <param name="dto"></param>
    public override void FreshUI(BaseDto dto)
    {
        base.FreshUI(dto);
        DebugTool.Log("[LoadUI.FreshUI] param.uiEvent : ", dto.exeEvt);
        // A dto without an object[] callback param is ignored; otherwise element 0 is the finished
        // step as a LoadProgress value. Most cases advance loadStep, set maxLoadedPer from
        // loadStepPerArr, and start the next LoadLogic call with FreshUI as its callback again.
        object[] paup = dto.uiCallbackParam as object[];
        if (paup == null)
        {
            return;
        }
        LoadProgress paps = (LoadProgress)(int)paup[0];
        DebugTool.LogError("=====================================================进度ui刷新进度 progress : " + paps);
        switch (paps)
        {
            case LoadProgress.HAND_SHAKE:
                // Moves loadStep from 0 to 1, so the first target is 100.
                loadStep++;
                maxLoadedPer = loadStepPerArr[loadStep];
                GetLogic<LoadLogic>().LoadRoot(FreshUI);
                break;
            case LoadProgress.LOADED_ROOT:
                {
                    DebugTool.LogError("==============================加载" + PrisaLin.GetCurrentPlatform().GetType().ToString() + ", paltCode:" + PrisaLin.GetPlat());
                    // Platform login either switches account once when requested, logs in
                    // automatically, or shows the button that calls Login on click. Only the
                    // direct LoadLogic route advances the progress here; after a platform login,
                    // CallBackPlatLogin advances it.
                    if (PrisaLin.GetCurrentPlatform().PlatLogin())
                    {//平台登陆
                        if (isSwitchAccount)
                        {
                            isSwitchAccount = false;
                            PrisaLin.GetCurrentPlatform().SwitchAccount();
                        }
                        else if (PrisaLin.GetCurrentPlatform().PlatAutoLogin())
                        {
                            PrisaLin.GetCurrentPlatform().Login();
                        }
                        else
                        {
                            PlatTools.InitPlatLoginSpr(btnPlatLogin);
                            GameTool.SetActive(btnPlatLogin.gameObject, true);
                        }
                    }
                    else if (PrisaLin.GetCurrentPlatform().WebPlat())
                    {//webView登陆
                        PrisaLin.CallNativeJSON("getToken", null);
                    }
                    else
                    {
                        loadStep++;
                        maxLoadedPer = loadStepPerArr[loadStep];
                        GetLogic<LoadLogic>().Login(FreshUI);

                    }
                    break;
                }
            case LoadProgress.LOGIN:
                // On failure, LoginUI is opened the first time; if it is already open, an alert is
                // shown and its preLoginTime is set to -9999.
                if (dto.IsFail)
                {
                    if (UIParent.GetUI<LoginUI>() == null)
                    {
                        UIParent.AddUIToLayer<LoginUI>(UILayerDef.TopLayer);
                    }
                    else
                    {
                        TipMgr.i.Alert(LocalLang.LOGIN_FAIL);
                        if (UIParent.GetUI<LoginUI>() != null)
                        {
                            UIParent.GetUI<LoginUI>().preLoginTime = -9999;
                        }
                    }
                }
                else
                {
                    // Success targets 400 and starts the resource update; an open LoginUI then has
                    // GC called on it.
                    loadStep++;
                    maxLoadedPer = loadStepPerArr[loadStep];
                    GetLogic<LoadLogic>().UpdRes(FreshUI);
                    if (UIParent.GetUI<LoginUI>() != null)
                    {
                        UIParent.GetUI<LoginUI>().GC();
                    }
                }
                break;
            case LoadProgress.UPD_RES_ING:
                int curLenth = (int)paup[1];
                int lenth = (int)paup[2];
                break;
            case LoadProgress.LOADED_UPD_RES:
                {//加载公告成就
                    // Targets 500 and requests achievements next.
                    loadStep++;
                    maxLoadedPer = loadStepPerArr[loadStep];
                    GetLogic<LoadLogic>().GetAchieve(FreshUI);
                    break;
                }
            case LoadProgress.LOAD_ACHIEVE:
                {//请求背包的数据
                    // Targets 700 and requests user data next.
                    loadStep++;
                    maxLoadedPer = loadStepPerArr[loadStep];
                    GetLogic<LoadLogic>().GetUserData(FreshUI);
                    break;
                }
            case LoadProgress.LOAD_USER:
                {
                    loadStep++;
                    if (loadStep >= loadStepPerArr.Length)
                    {
                        loadStep = loadStepPerArr.Length - 1;
                    }
                    maxLoadedPer = loadStepPerArr[loadStep];
                    GetLogic<LoadLogic>().GetBag(FreshUI);
                    // Friend data starts loading here alongside the bag request.
                    FrdMgr.i.LoadFrdData(true);
                    break;
                }
            case LoadProgress.LOAD_BAG:
                {
                    loadStep++;
                    if (loadStep >= loadStepPerArr.Length)
                    {
                        loadStep = loadStepPerArr.Length - 1;
                    }
                    maxLoadedPer = loadStepPerArr[loadStep];
                    // The menu, main screens and notices are added while the loading screen is
                    // still up, before the level load starts.
                    UIParent.AddUIToLayer<MenuUI>(UILayerDef.FullScreenLayer);
                    UIParent.AddUIToLayer<MainUI>(UILayerDef.FullScreenLayer);
                    NoticeUI.GenerateUI();
                    GetLogic<LoadLogic>().LoadLvls(FreshUI);
                    break;
                }
            case LoadProgress.LOAD_LVL:
                {
                    // When each earlier step has advanced once, loadStep reaches 8 here and the
                    // target becomes the final 1000, which lets Update enter the game.
                    loadStep++;
                    maxLoadedPer = loadStepPerArr[loadStep];
                    break;
                }
        }

        DebugTool.Log("[LoadUI.FreshUI] loadStep : ", loadStep);
    }

    /// <summary>
    /// 点击平台登陆
    /// </summary>
    public void OnClickPlatLogin()
    {
        // Button click that runs the platform login; its result comes back through
        // CallBackPlatLogin.
        PrisaLin.GetCurrentPlatform().Login();
    }

    /// <summary>
    /// 回调 - 平台登陆
    /// </summary>
    /// <param name="dto"></param>
    public void CallBackPlatLogin(BaseDto dto)
    {
        // Resumes the chain after platform login: hides the button, logs in through LoadLogic with
        // user_name and pwd from the response, and advances the step that the platform route did
        // not advance in LOADED_ROOT.
        DebugTool.LogError("=============================================登陆CallBackPlatLogin, time:" + DateTime.Now.ToString());
        GameTool.SetActive(btnPlatLogin.gameObject, false);
        var userName = dto.resposeJSON.GetRecd<string>("user_name");
        var pwd = dto.resposeJSON.GetRecd<string>("pwd");
        GetLogic<LoadLogic>().Login(FreshUI, userName, pwd);
        loadStep++;
        maxLoadedPer = loadStepPerArr[loadStep];
    }
}
