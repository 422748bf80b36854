/*
 * Runs the dog race screen, from choosing a mode through the countdown, the race and the result
 * panel. Start resets the widgets, then sends an init request; RaceUICallBack answers each server
 * reply by its cmd and shows the mode menu, rank lists, bet-race start or hurdle result. Button
 * handlers set selectedType, fill the racers slots and call logic.PrepareRace, and the ready
 * button runs DoReady, after which Update times the first click to ask for a boost. The Do*End
 * methods fill the result panel and send results, and RaceAgain resets everything through Init.
 * State shared across methods: selectedType, choosedTrackIdx, CurrentBetNum, isBetBones and the
 * racers array.
 */
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 狗狗赛跑
/// </summary>
public class RaceUI : YxBaseUI
{

    /// <summary>
    /// Static instance, assigned in Awake, so it holds whichever RaceUI ran Awake last and is null
    /// before that.
    /// </summary>
    private static RaceUI _i;
    public static RaceUI i { get { return _i; } }

    /********************逻辑类********************/
    RaceLogic logic;

    /********************Unity属性********************/
    public GameObject btnBack;
    /// <summary>
    /// Holds the four mode buttons opt1 to opt4; it is hidden during selection and racing and shown
    /// again on cancel or on server cmd "1".
    /// </summary>
    public GameObject options;   //选择类型
    public GameObject opt1;
    public GameObject opt2;
    public GameObject opt3;
    public GameObject opt4;
    public UILabel lblOpt1;
    public UILabel lblOpt2;
    public UILabel lblOpt3;
    public UILabel lblOpt4;

    /// <summary>
    /// Rests at y -90 and is slid down to -252 by ShowPromotionDes; SetRaceType, InitBetPanel and
    /// InitRacersPanel put it back at -90.
    /// </summary>
    public GameObject promotionDes;///晋级栏
    public GameObject btnStage1;
    public GameObject btnStage2;
    public GameObject btnStage3;
    public GameObject btnStage4;
    public UILabel lblBtnStage1;
    public UILabel lblBtnStage2;
    public UILabel lblBtnStage3;
    public UILabel lblBtnStage4;
    public UILabel lblPromotionDes;

    public GameObject tips;
    public GameObject btnCloseTips;
    public GameObject btnLeft;
    public GameObject btnRight;
    public UILabel lblTop;
    public UILabel lblText;
    public UILabel lblBtnLeft;
    public UILabel lblBtnRight;

    /// <summary>
    /// Shown once logic.PrepareRace has run; pressing it starts the DoReady countdown.
    /// </summary>
    public GameObject btnReady;  //准备消息
    public UISprite sprCount;  //倒计时
    public GameObject sprGo;
    /********************计时********************/
    bool isStart;
    /// <summary>
    /// Seconds since the GO sprite, counted in Update only while isStart is true; reset to 0 only
    /// by Init.
    /// </summary>
    float timer;
    public GameObject resultPanel;
    public GameObject btnResultOK;
    public GameObject btnAllRank;
    public Transform awardList;
    public UISprite sprCup;
    public UISprite sprFail;
    public UILabel lblReusltDes;
    public UILabel lblAward;
    public UILabel lblBtnResultOK;
    public UILabel lblRank;

    public GameObject objGoldAward;    //物品奖励
    public GameObject objExpAward;    //物品奖励
    public UILabel lblGoldAward;
    public UILabel lblExpAward;

    public GameObject topState; //计时
    public GameObject record;
    public UILabel lblTopState;
    public UILabel lblRecord;

    public GameObject racersPanel;//选手面板
    public GameObject btnRacersOK;
    public GameObject btnRacersClose;
    public UILabel lblRaceType;
    public UILabel lblBtnRacerOK;
    /// <summary>
    /// Track slots where index i is track i + 1. Slot 0 holds the player's own pet in challenge,
    /// promotion and hurdle races.
    /// </summary>
    public RacerItem[] racers;
    /// <summary>
    /// One-based track picked in a bet race; 0 means no pick yet and blocks btnBetOK.
    /// </summary>
    int choosedTrackIdx; //玩家选择的赛道

    public GameObject betPanel;//赌注面板
    public GameObject btnBetOK;
    public GameObject btnMax;
    public GameObject btnMin;
    public GameObject btnBones;
    public GameObject btnCoin;
    public GameObject btnAdd1;
    public GameObject btnAdd2;
    public GameObject btnAdd3;
    public GameObject btnAdd4;
    public GameObject btnAdd5;
    public GameObject btnMinus1;
    public GameObject btnMinus2;
    public GameObject btnMinus3;
    public GameObject btnMinus4;
    public GameObject btnMinus5;
    public UILabel lblMax;
    public UILabel lblMin;
    public UILabel lblGO;
    /// <summary>
    /// Bet value; SetBetAmount keeps it between 0 and the balance of the chosen currency, and
    /// btnMax clamps it to 0..99999.
    /// </summary>
    int currentBetNum;
    public int CurrentBetNum
    {
        get { return currentBetNum; }
        set { currentBetNum = value; }
    }
    /// <summary>
    /// One label per digit of the zero-padded five-digit bet, index 0 being the most significant
    /// digit.
    /// </summary>
    public UILabel[] betAmount;
    /// <summary>
    /// False means the bet is in gold. SendBetRaceMsg turns it into betType 2 for bones and 1 for
    /// gold.
    /// </summary>
    bool isBetBones = false;
    /// <summary>
    /// Bet limits read from moneyData.Bone and Gold in Init, and changed nowhere else.
    /// </summary>
    int maxBones;
    int maxCoin;
    public UISprite sprFlagBone;
    public UISprite sprFlagCoin;
    public UISprite sprTabBoneBg;
    public UISprite sprTabGoldBg;

    /********************个人状态面板********************/
    public GameObject moneyData;
    public UILabel lblCoinNum;
    public UILabel lblBoneNum;
    public GameObject energyData;
    public UILabel lblEnergyNum;
    public UISprite sprEnergyThumb;

    public GameObject btnAgain;

    public GameObject objFrdRank; //排行榜
    public YxUIWrapContent frdWrapContent;
    public GameObject panelAllRank;
    public GameObject btnRankClose;
    public GameObject btnRankJump;
    public UILabel jumpDes;
    public UILabel jumpTo;
    public UILabel myRank;
    public UILabel myRankNum;
    public UILabel infoTopic;
    public UILabel infoRank;
    public UILabel infoUserId;
    public UILabel infoUserName;
    public UILabel infoUserRecord;
    public YxUIWrapContent allWrapContent;
    /********************Unity属性********************/

    /********************自有属性********************/
    RaceType selectedType;
    public RaceType SelectedType
    {
        get { return selectedType; }
    }

    /********************自有属性********************/

    int maxEnergyLength = 110;
    /// <summary>
    /// Bounds used by SetEnergySprite to scale energy onto a length between 12 and 110.
    /// </summary>
    int minEnergyLength = 12;
    /// <summary>
    /// ShowFrdRankList snaps the friend rank panel to the visible position, and HideFrdRank tweens
    /// it to the hidden one.
    /// </summary>
    Vector3 frdRankVisiblePos = new Vector3(0, 83, 0);
    Vector3 frdRankInvisiblePos = new Vector3(0, -83, 0);
    /// <summary>
    /// Overwritten with grey in Awake; SetStageBtn uses it to tint stage buttons that cannot be
    /// pressed.
    /// </summary>
    Color colorBtnForbid = Color.white;
    #region OpenUI and CloseUI Method

    /// <summary>
    /// Adds this screen to the bottom layer, hides the main, menu and notice screens, and removes
    /// StreetUI if one exists. CloseUI undoes each step.
    /// </summary>
    public static void OpenUI()
    {
        UIParent.AddUIToLayer<RaceUI>(UILayerDef.BottomLayer, false);
        UIParent.HideUI<MainUI>();
        UIParent.HideUI<MenuUI>();
        UIParent.HideUI<NoticeUI>();
        if (UIParent.GetUI<StreetUI>() != null)
        {
            UIParent.RemoveUI<StreetUI>();
        }
    }

    /// <summary>
    /// Removes StreetUI as well, since OnBtnClick opens its friend view for challenge races.
    /// </summary>
    public static void CloseUI()
    {
        if (UIParent.GetUI<StreetUI>() != null)
        {
            UIParent.RemoveUI<StreetUI>();
        }
        UIParent.RemoveUI<RaceUI>();
        UIParent.RevealUI<MainUI>();
        UIParent.RevealUI<MenuUI>();
        UIParent.RevealUI<NoticeUI>();
    }
    #endregion
    /// <summary>
    /// 刷新语言
    /// </summary>
    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(new UILabel[]{
			lblBtnStage1,lblBtnStage2,lblBtnStage3,lblBtnStage4,lblPromotionDes,
			lblTop,lblText,lblBtnLeft,lblBtnRight,lblReusltDes,lblAward,lblBtnResultOK,lblRank,
			lblTopState,lblRecord,lblRaceType,lblBtnRacerOK,lblCoinNum,lblBoneNum,lblEnergyNum,lblMax,lblMin,
			lblGO,jumpDes,jumpTo,myRank,myRankNum,infoTopic,infoRank,
			infoUserId,infoUserName,infoUserRecord,lblOpt1,lblOpt2,lblOpt3,lblOpt4,lblGoldAward,lblExpAward});

        // betAmount is an array of its own, so it gets a font call per label outside the main
        // list.
        for (int i = 0; i < betAmount.Length; i++)
        {
            GameTool.SetUILabelFont(new UILabel[] { betAmount[i] });
        }
    }

    /// <summary>
    /// Sets the instance and logic before Start, so Init, the callbacks and the handlers can use
    /// logic.
    /// </summary>
    void Awake()
    {
        _i = this;
        logic = GetLogic<RaceLogic>();
        // Grey of 150/255 per channel for disabled stage buttons.
        colorBtnForbid = new Color(150f / 255, 150f / 255, 150f / 255);  //不可点击按钮的颜色
        FreshLanguage();
    }

    /// <summary>
    /// Init must run before SendRaceInitMsg, so that cmd "1" reveals the options over a state that
    /// has already been reset.
    /// </summary>
    void Start()
    {
        Init();
        InitText();
        SendRaceInitMsg();
    }

    /// <summary>
    /// Runs only between GO and the first left click. A click with timer inside the inclusive
    /// window [GetSpecialMinTime, GetSpecialMaxTime] starts the race with a boost. With a window of
    /// 0.2 to 0.5, a click at 0.35 s gets the boost and one at 0.6 s does not.
    /// </summary>
    void Update()
    {
        if (isStart)
        {
            timer += Time.deltaTime;
            if (Input.GetMouseButtonDown(0))
            {
                DebugTool.Log(new object[] { "timer : ", timer });
                if (timer >= logic.GetSpecialMinTime() && timer <= logic.GetSpecialMaxTime())
                {
                    DebugTool.Log(new object[] { "获得加速效果！" });
                    logic.StartRace(true);
                }
                else
                {
                    DebugTool.Log(new object[] { "没有获得加速效果！" });
                    logic.StartRace(false);
                }
                // Turning timing off here means each race calls StartRace once.
                isStart = false;
            }
        }
    }


    /// <summary>
    /// 初始化理解
    /// </summary>
    void Init()
    {
        // Bets are limited by Bone, while the money panel below shows BindBone.
        maxBones = UserMgr.i.MyUserData.moneyData.Bone;
        maxCoin = UserMgr.i.MyUserData.moneyData.Gold;
        CurrentBetNum = 0;
        isBetBones = false;
        timer = 0;
        selectedType = RaceType.NONE;
        isStart = false;
        // Everything starts hidden; the options panel stays hidden until cmd "1" arrives.
        btnReady.SetActive(false);
        sprCount.gameObject.SetActive(false);
        ShowOptionPanel(false);
        tips.SetActive(false);

        sprGo.SetActive(false);
        resultPanel.SetActive(false);
        btnAllRank.SetActive(false);
        topState.SetActive(false);
        record.SetActive(false);
        racersPanel.SetActive(false);
        betPanel.SetActive(false);

        // Default tab looks use the gold style: the gold background is larger (90) and drawn on
        // top (depth 9), the bone one smaller (70) at depth 8. SetTab swaps these.
        sprFlagBone.spriteName = "gutou";
        sprFlagBone.MakePixelPerfect();
        sprFlagCoin.spriteName = "jinbi_big";
        sprFlagCoin.MakePixelPerfect();

        sprTabBoneBg.SetDimensions(70, 70);
        sprTabGoldBg.SetDimensions(90, 90);
        sprTabBoneBg.depth = 8;
        sprTabGoldBg.depth = 9;

        btnAgain.SetActive(false);
        lblTopState.text = "00";

        //行政消息框
        moneyData.SetActive(false);
        energyData.SetActive(false);
        // Fills the hurdle money and energy panel with current values; SetMoneyState later adds
        // in-race gains.
        SetCoinNum(UserMgr.i.MyUserData.moneyData.Gold);
        SetBoneNum(UserMgr.i.MyUserData.moneyData.BindBone);
        SetEnergySprite(UserMgr.i.MyUserData.Power);
        choosedTrackIdx = 0;
        objFrdRank.SetActive(false);
        panelAllRank.SetActive(false);
        // Digit labels reset to "0" each; SetBetAmountLabel rewrites them when the bet changes.
        int betLength = betAmount.Length;
        for (int i = 0; i < betLength; i++)
        {
            betAmount[i].text = "0";
        }
        int racerLength = racers.Length;
        for (int i = 0; i < racerLength; i++)
        {
            racers[i].ClearData();
        }

        // DoHurdleRaceEnd moves lblRank to x 0, so Init puts it back at 82 for place results.
        Vector3 temPos = lblRank.transform.localPosition;
        temPos.x = 82f;
        lblRank.transform.localPosition = temPos;

    }

    /// <summary>
    /// Fills the static labels from LocalLang; it runs after Init.
    /// </summary>
    void InitText()
    {
        //菜单栏
        lblOpt1.text = LocalLang.RACE.RACE_CHALLENGE;
        lblOpt2.text = LocalLang.RACE.RACE_PROMOTION;
        lblOpt3.text = LocalLang.RACE.RACE_HURDlERACE;
        lblOpt4.text = LocalLang.RACE.RACE_BET;
        //晋升弹出栏
        lblBtnStage1.text = LocalLang.RACE.RACE_PRIMARY;
        lblBtnStage2.text = LocalLang.RACE.RACE_INTERMEDIATE;
        lblBtnStage3.text = LocalLang.RACE.RACE_ADVANCED;
        lblBtnStage4.text = LocalLang.RACE.RACE_PROFESSION;
        lblTop.text = LocalLang.RACE.RACE_TOPIC;
        lblText.text = LocalLang.RACE.RACE_TIPS;
        lblAward.text = LocalLang.RACE.RACE_AWARD;
        lblBtnRacerOK.text = LocalLang.RACE.RACE_BTN_OK;
        infoTopic.text = LocalLang.RACE.RACE_ALL_RACERS_RANK;
        infoRank.text = LocalLang.RACE.RACE_RANK;
        infoUserId.text = LocalLang.ShowTime.MLXC_PLATE;
        infoUserName.text = LocalLang.RACE.RACE_USER_NAME;
        infoUserRecord.text = LocalLang.RACE.RACE_USER_RECORD;
    }

    /// <summary>
    /// Shows the options panel after one second.
    /// </summary>
    IEnumerator ShowOptions()
    {
        yield return new WaitForSeconds(1f);

        options.SetActive(true);
    }

    /// <summary>
    /// Shows the restart button once a race is over.
    /// </summary>
    public void RaceEnd()
    {
        btnAgain.SetActive(true);
    }

    /// <summary>
    /// Same reset as Start apart from InitText; the options come back when the init reply (cmd "1")
    /// arrives.
    /// </summary>
    public void RaceAgain()
    {
        Init();
        SendRaceInitMsg();
    }

    #region UI事件处理方法

    /// <summary>
    /// 按键响应方法
    /// </summary>
    /// <param name="obj"></param>
    public void OnBtnClick(GameObject obj)
    {
        // Works out which button was pressed by comparing obj with each serialized GameObject in
        // turn.
        AudioFactory.i.PlayBtnClickOk();
        if (obj == opt1)  //挑战赛
        {
            DebugTool.Log("挑战赛");
            // Each of eat, drink and clean must be above stage 2; one value of 2 or less blocks
            // entry. For example, eat 3, drink 2, clean 4 is refused.
            if (logic.GetUserCurrentPet().m_eat.GetStage() <= 2 || logic.GetUserCurrentPet().m_drink.GetStage() <= 2 || logic.GetUserCurrentPet().m_clean.GetStage() <= 2)
            {
                TipMgr.i.Alert(LocalLang.RACE.RACE_TIPS_1);
                return;
            }
            // Needs 3 power, but takes it away only when btnRacersOK confirms the racers.
            if (UserMgr.i.MyUserData.Power < 3)
            {
                TipMgr.i.Alert(LocalLang.RACE.RACE_NOT_ENOUGH_POWER);
                return;
            }
            // These limits (5 challenge, 3 promotion, 2 hurdle) match the ones InitOptionPanel
            // uses to disable the menu buttons.
            if (logic.GetRaceChallengeNum() >= 5)
            {
                TipMgr.i.Alert(LocalLang.RACE.RACE_TIPS_6);
                return;
            }
            // Opens the friend view and shows the player in slot 0; other slots are filled through
            // SetRacerData.
            StreetUI.i.OpenFrdUI();
            InitRacersPanel(RaceType.CHALLENGERACE);
        }
        else if (obj == opt2) //晋级赛
        {
            DebugTool.Log("晋级赛");
            if (logic.GetUserCurrentPet().m_eat.GetStage() <= 2 || logic.GetUserCurrentPet().m_drink.GetStage() <= 2 || logic.GetUserCurrentPet().m_clean.GetStage() <= 2)
            {
                TipMgr.i.Alert(LocalLang.RACE.RACE_TIPS_1);
                return;
            }
            if (UserMgr.i.MyUserData.Power < 3)
            {
                TipMgr.i.Alert(LocalLang.RACE.RACE_NOT_ENOUGH_POWER);
                return;
            }
            if (logic.GetRacePromotionNum() >= 3)
            {
                TipMgr.i.Alert(LocalLang.RACE.RACE_TIPS_7);
                return;
            }
            // Sets the stage buttons from the points before the panel slides in.
            RefrashPromotionDes();
            ShowPromotionDes();
        }
        else if (obj == opt3) //疯狂跨栏
        {
            DebugTool.Log("疯狂跨栏");
            if (logic.GetUserCurrentPet().m_eat.GetStage() <= 2 || logic.GetUserCurrentPet().m_drink.GetStage() <= 2 || logic.GetUserCurrentPet().m_clean.GetStage() <= 2)
            {
                TipMgr.i.Alert(LocalLang.RACE.RACE_TIPS_1);
                return;
            }
            // Hurdle races check the pet state and count but not power.
            if (logic.GetRaceHurdleNum() >= 2)
            {
                TipMgr.i.Alert(LocalLang.RACE.RACE_TIPS_3);
                return;
            }
            SetRaceType(RaceType.HURDlERACE);

        }
        else if (obj == opt4) //赌注
        {
            DebugTool.Log("赌注");
            // The bet panel opens the racers panel with three random racers.
            InitBetPanel();
        }
        else if (obj == btnCloseTips || obj == btnRight)
        {
            // Cancels the tips dialog and returns to the mode menu with no type chosen.
            tips.gameObject.SetActive(false);
            options.SetActive(true);
            selectedType = RaceType.NONE;
        }
        else if (obj == btnLeft)
        {
            // Confirms the race from the tips dialog, which SetRaceType opens only for hurdle
            // races. slot 0 already holds the player's pet.
            logic.PrepareRace(selectedType, racers);
            tips.gameObject.SetActive(false);
            btnReady.SetActive(true);
            if (selectedType == RaceType.HURDlERACE)
            {
                ShowFrdRankList(true);
            }
        }
        else if (obj == btnReady)
        {
            //准备消息
            StartCoroutine(DoReady());
            // Starts the countdown; for hurdle races the friend rank list tweens away.
            if (selectedType == RaceType.HURDlERACE)
            {
                ShowFrdRankList(false);
            }
        }//晋级赛
        else if (obj == btnStage1)
        {
            DebugTool.Log("晋级赛初级");
            // Stage buttons 2 to 4 are gated by SetStageBtn; stage 1 is never disabled there.
            InitRacersPanel(RaceType.PROMOTIONPRIMARYRACE);
        }
        else if (obj == btnStage2)
        {
            DebugTool.Log("晋级赛中级");
            InitRacersPanel(RaceType.PROMOTIONINTERMEDIATERACE);
        }
        else if (obj == btnStage3)
        {
            DebugTool.Log("晋级赛高级");
            InitRacersPanel(RaceType.PROMOTIONADVANCEDRACE);
        }
        else if (obj == btnStage4)
        {
            DebugTool.Log("晋级赛职业");
            InitRacersPanel(RaceType.PROMOTIONPROFESSIONRACE);
        }
        else if (obj == btnAgain)
        {
            //重新开始！
            logic.RaceAgain();
        }
        else if (obj == btnResultOK) //关闭结果页面
        {
            DebugTool.Log("重新开始！");
            logic.RaceAgain();
        }
        else if (obj == btnAllRank)  //显示所有成员排名！
        {
            // Rank type 2 asks for the whole list; reply cmd "3" with rankType 2 opens
            // panelAllRank.
            SendGetRankMsg(2);
        }
        else if (obj == btnRacersOK) //选手面板按钮！
        {
            //判断类型
            if (selectedType == RaceType.CHALLENGERACE)
            {
                // A challenge needs at least 3 filled slots counting the player's own. The player
                // plus one friend (2) is refused.
                int cnt = 0;
                for (int i = 0; i < racers.Length; i++)
                {
                    if (racers[i].mUserData != null)
                    {
                        cnt++;
                    }
                }

                if (cnt < 3)
                {
                    TipMgr.i.Alert(LocalLang.RACE.RACE_NEED_MORE_RACERS);
                    return;
                }
                StreetUI.i.CloseFrdUI();
                // Power is lowered locally by 3 for challenge and promotion races; hurdle and bet
                // races are not charged here.
                UserMgr.i.MyUserData.Power -= 3;
            }
            if (selectedType == RaceType.PROMOTIONPRIMARYRACE ||
                selectedType == RaceType.PROMOTIONINTERMEDIATERACE ||
                selectedType == RaceType.PROMOTIONADVANCEDRACE ||
                selectedType == RaceType.PROMOTIONPROFESSIONRACE)
            {
                UserMgr.i.MyUserData.Power -= 3;
            }

            // Hides the panel, prepares the race with the filled slots and shows the ready button.
            racersPanel.SetActive(false);

            logic.PrepareRace(selectedType, racers);
            btnReady.SetActive(true);

        }
        else if (obj == btnRacersClose)	  //选手玩面板关闭按钮！
        {
            // Cancelling a bet clears the amount, the pick and the digit labels, so the next bet
            // starts from zero.
            if (selectedType == RaceType.BETRACE)
            {
                racersPanel.SetActive(false);
                CurrentBetNum = 0;
                choosedTrackIdx = 0;
                SetBetAmountLabel();
                betPanel.SetActive(false);

                //关闭显示种族菜单
                options.SetActive(true);
                selectedType = RaceType.NONE;
            }
            else if (selectedType == RaceType.CHALLENGERACE ||
                selectedType == RaceType.PROMOTIONPRIMARYRACE ||
                selectedType == RaceType.PROMOTIONINTERMEDIATERACE ||
                selectedType == RaceType.PROMOTIONADVANCEDRACE ||
                selectedType == RaceType.PROMOTIONPROFESSIONRACE)
            {
                // Only the challenge flow opened the friend view, so only that flow closes it.
                if (selectedType == RaceType.CHALLENGERACE)
                {
                    StreetUI.i.CloseFrdUI();
                }
                options.SetActive(true);
                racersPanel.SetActive(false);
                selectedType = RaceType.NONE;
            }
        }
        else if (obj == btnBack) //返回游戏
        {
            //返回
            RaceScene.CloseScene();
            StreetMgr.i.m_StartPlate = UserMgr.i.MyUserData.nPlate;
            StateManager.GetInstance().SetState(StateManager.SceneState.Street);
        }
        else if (obj == btnRankClose)	//关闭整体排行榜
        {
            panelAllRank.SetActive(false);
        }
        else if (obj == btnRankJump)
        {
            // The collider is turned off to stop repeated presses and comes back only on the
            // invalid path. Text that does not parse leaves jump at 0, so it fails the check in
            // the same way as 0 or a negative number.
            btnRankJump.GetComponent<BoxCollider>().enabled = false;
            string jumpNumber = jumpDes.text;
            DebugTool.Log("jumpNumber  : " + jumpNumber);
            int jump;
            int.TryParse(jumpNumber, out jump);
            if (jump > 0)
            {
                DebugTool.LogError("Jump Wait Start !");

            }
            else
            {
                DebugTool.LogError("输入不合法!");
                jumpDes.text = "";
                btnRankJump.GetComponent<BoxCollider>().enabled = true;
            }
        }
    }

    /// <summary>
    /// Handles the bet panel buttons: currency tabs, digit steps, max, min and confirm.
    /// </summary>
    public void OnBtnBet(GameObject obj)
    {
        AudioFactory.i.PlayBtnClickOk();
        if (obj == btnBones || obj == btnCoin)
        {
            SetTab(obj);
        }
        else if (obj == btnAdd1 || obj == btnAdd2 || obj == btnAdd3 || obj == btnAdd4 || obj == btnAdd5 || obj == btnMinus1
            || obj == btnMinus2 || obj == btnMinus3 || obj == btnMinus4 || obj == btnMinus5)
        {
            SetBetAmount(obj);
        }
        else if (obj == btnBetOK)
        {
            DebugTool.Log(new object[] { "amount : ", CurrentBetNum });
            // A bet needs a non-zero amount and a picked track.
            if (CurrentBetNum == 0)
            {
                DebugTool.Log(new object[] { "赌注不能为0" });
                TipMgr.i.Alert(LocalLang.RACE.RACE_TIPS_4);
                return;
            }
            if (choosedTrackIdx == 0)
            {
                DebugTool.Log(new object[] { "必须选择一个选手" });
                TipMgr.i.Alert(LocalLang.RACE.RACE_TIPS_5);
                return;
            }
            // Hides the panels and shows the final amount before the request goes out.
            racersPanel.SetActive(false);
            betPanel.SetActive(false);
            SetBetAmountLabel();

            logic.PrepareRace(selectedType, racers, choosedTrackIdx);

            // The track index sent comes from RaceMgr.i.SelectedTrackIdx, not from
            // choosedTrackIdx.
            SendBetRaceMsg(RaceMgr.i.SelectedTrackIdx);
        }
        else if (obj == btnMax)
        {
            // Max takes the whole balance of the current currency, limited to the five-digit
            // range; 123456 gold becomes 99999.
            if (isBetBones)
            {
                CurrentBetNum = maxBones;
            }
            else
            {
                CurrentBetNum = maxCoin;
            }
            CurrentBetNum = Mathf.Clamp(CurrentBetNum, 0, 99999);
            SetBetAmountLabel();
        }
        else if (obj == btnMin)
        {
            // Min sets 1 when the balance is at least 1, and 0 otherwise.
            if (isBetBones)
            {
                if (maxBones >= 1)
                {
                    CurrentBetNum = 1;
                }
                else
                {
                    CurrentBetNum = 0;
                }
            }
            else
            {
                if (maxCoin >= 1)
                {
                    CurrentBetNum = 1;
                }
                else
                {
                    CurrentBetNum = 0;
                }
            }
            SetBetAmountLabel();
        }
    }

    /// <summary>
    /// Sets the one-based track of the clicked slot and marks only that slot; clicking the third
    /// slot gives 3. If item matches no slot, every flag is cleared and the old index stays.
    /// </summary>
    public void ChoosePlayer(GameObject item)
    {
        for (int i = 0; i < racers.Length; i++)
        {
            if (item == racers[i].gameObject)
            {
                choosedTrackIdx = i + 1;
                racers[i].SetSelectFlag(true);
            }
            else
            {
                racers[i].SetSelectFlag(false);
            }
        }


    }

    #endregion

    #region 设置UI

    /// <summary>
    /// Shows 3, 2 and 1 one second apart, then GO. For challenge, promotion and hurdle races it
    /// sets isStart so Update starts timing. The bet race matches neither branch and gets no click
    /// timing.
    /// </summary>
    IEnumerator DoReady()
    {
        btnReady.SetActive(false);
        sprCount.gameObject.SetActive(true);
        sprCount.spriteName = "3";
        yield return new WaitForSeconds(1f);
        sprCount.spriteName = "2";
        yield return new WaitForSeconds(1f);
        sprCount.spriteName = "1";
        yield return new WaitForSeconds(1f);
        sprCount.gameObject.SetActive(false);
        sprGo.SetActive(true);

        if (selectedType == RaceType.CHALLENGERACE ||
            selectedType == RaceType.PROMOTIONADVANCEDRACE ||
            selectedType == RaceType.PROMOTIONPRIMARYRACE ||
            selectedType == RaceType.PROMOTIONINTERMEDIATERACE ||
            selectedType == RaceType.PROMOTIONPROFESSIONRACE)
        {
            isStart = true;
            topState.SetActive(true);
        }
        else if (selectedType == RaceType.HURDlERACE)
        {
            isStart = true;

            topState.SetActive(true);
            record.SetActive(true);
            moneyData.SetActive(true);
            energyData.SetActive(true);
        }

        // Called in the same frame as isStart is set, so the race logic and the click timer start
        // together; GO is hidden one second later.
        logic.DoReady();
        yield return new WaitForSeconds(1f);
        sprGo.SetActive(false);
        AudioFactory.i.PlayMusic("Audio/Sound/race_run");
        //开始比赛！
    }

    /// <summary>
    /// Runs the same countdown for a bet race, which has no ready button.
    /// </summary>
    public void StartBetRace()
    {
        StartCoroutine(DoReady());
    }

    /// <summary>
    /// 设置行政消息框
    /// </summary>
    /// <param name="coin"></param>
    /// <param name="bindBone"></param>
    /// <param name="energy"></param>
    public void SetMoneyState(int coin, int bindBone, int energy)
    {
        SetCoinNum(UserMgr.i.MyUserData.moneyData.Gold + coin);
        SetBoneNum(UserMgr.i.MyUserData.moneyData.BindBone + bindBone);
        SetEnergySprite(UserMgr.i.MyUserData.Power + energy);
    }
    void SetEnergySprite(int energy)
    {
        // The label reads "energy/max", so 50 with a maximum of 100 shows "50/100".
        int max = UserMgr.i.MyUserData.MaxPower;
        float size = (maxEnergyLength - minEnergyLength) * 1f / max;
        int length = Mathf.RoundToInt(size * energy) + minEnergyLength;
        lblEnergyNum.text = string.Format("{0}/{1}", energy, max);
    }

    void SetCoinNum(int num)
    {
        lblCoinNum.text = num.ToString();
    }

    void SetBoneNum(int num)
    {
        lblBoneNum.text = num.ToString();
    }

    /// <summary>
    /// Only the hurdle button calls this. It opens the tips dialog, puts the player's pet in slot 0
    /// and asks for the friend rank list (rank type 1).
    /// </summary>
    void SetRaceType(RaceType type)
    {
        selectedType = type;
        options.SetActive(false);
        tips.gameObject.SetActive(true);
        promotionDes.transform.localPosition = Vector3.up * -90f;
        ClearAllRaceData();

        if (selectedType == RaceType.HURDlERACE)
        {
            racers[0].SetMyData(logic.GetUserCurrentPet());
            SendGetRankMsg(1);
        }
    }

    /// <summary>
    /// Shows the bet panel and loads three random racers through InitRacersPanel.
    /// </summary>
    void InitBetPanel()
    {
        promotionDes.transform.localPosition = Vector3.up * -90f;
        options.SetActive(false);
        betPanel.SetActive(true);

        InitRacersPanel(RaceType.BETRACE);
    }

    /// <summary>
    /// Clears selection flags and slot data first, so racers from an earlier mode never remain.
    /// </summary>
    void InitRacersPanel(RaceType type)
    {
        for (int i = 0; i < racers.Length; i++)
        {
            racers[i].SetSelectFlag(false);
        }

        promotionDes.transform.localPosition = Vector3.up * -90f;
        ClearAllRaceData();

        if (type == RaceType.BETRACE)
        {
            promotionDes.transform.localPosition = Vector3.up * -90f;
            selectedType = RaceType.BETRACE;
            racersPanel.SetActive(true);
            btnRacersOK.SetActive(false);
            lblRaceType.text = LocalLang.RACE.RACE_BET;

            // Fills slots 0 to 2 with three random racers and turns on colliders only for filled
            // slots, so ChoosePlayer can only pick a real racer.
            int num = 3;
            List<RandomRacerData> lst = new List<RandomRacerData>();
            GetRandomRacerData(lst, num);
            for (int i = 0; i < lst.Count; i++)
            {
                racers[i].SetRaceData(lst[i]);
            }

            int racersLen = racers.Length;
            for (int i = 0; i < racersLen; i++)
            {
                bool enable = false;
                if (racers[i].mUserData != null)
                    enable = true;
                racers[i].GetComponent<BoxCollider>().enabled = enable;
            }
        }
        else if (type == RaceType.CHALLENGERACE)
        {
            // The player goes in slot 0; friends are added later through SetRacerData, and
            // btnRacersOK checks the count.
            promotionDes.transform.localPosition = Vector3.up * -90f;
            selectedType = type;
            options.SetActive(false);
            racersPanel.SetActive(true);
            btnRacersOK.SetActive(true);
            lblRaceType.text = LocalLang.RACE.RACE_CHALLENGE;
            //显示自己
            racers[0].SetMyData(logic.GetUserCurrentPet());
        }
        else if (type == RaceType.PROMOTIONPRIMARYRACE ||
            type == RaceType.PROMOTIONINTERMEDIATERACE ||
            type == RaceType.PROMOTIONADVANCEDRACE ||
            type == RaceType.PROMOTIONPROFESSIONRACE)
        {
            selectedType = type;
            options.SetActive(false);
            racersPanel.SetActive(true);
            btnRacersOK.SetActive(true);

            int length = racers.Length;
            lblRaceType.text = LocalLang.RACE.RACE_PROMOTION;

            // Promotion racers cannot be picked, so every slot collider is off.
            for (int i = 0; i < length; i++)
            {
                racers[i].GetComponent<BoxCollider>().enabled = false;
            }

            //显示自己和随机选取的角色
            List<RandomRacerData> lst = new List<RandomRacerData>();
            RandomRacerData data = new RandomRacerData();
            data.userData = UserMgr.i.MyUserData;
            data.petData = logic.GetUserCurrentPet();
            lst.Add(data);

            int randomLen = 2;
            if (type == RaceType.PROMOTIONINTERMEDIATERACE)
            {
                randomLen = 3;
            }
            else if (type == RaceType.PROMOTIONADVANCEDRACE || type == RaceType.PROMOTIONPROFESSIONRACE)
            {
                randomLen = 4;
            }

            GetRandomRacerData(lst, randomLen);
            for (int i = 0; i < lst.Count; i++)
            {
                racers[i].SetRaceData(lst[i]);
            }
        }
    }

    /// <summary>
    /// Chooses the next stage and its point goal from the champion points: under 20 needs 20 for
    /// intermediate, 20 to 59 needs 60 for advanced, 60 to 119 needs 120 for profession, and 120 or
    /// more unlocks all. At 45 points stage 2 is enabled and the text gets (45, advanced, 60).
    /// </summary>
    void RefrashPromotionDes()
    {
        int points = logic.GetChampionPoints();
        string txt = LocalLang.RACE.RACE_PROMOTION_DES_1;
        string stage = LocalLang.RACE.RACE_PRIMARY;
        int needPoints = 0;
        if (points < 20)
        {
            needPoints = 20;
            stage = LocalLang.RACE.RACE_INTERMEDIATE;
            SetStageBtn(false, false, false);
        }
        else if (points >= 20 && points < 60)
        {
            needPoints = 60;
            stage = LocalLang.RACE.RACE_ADVANCED;
            SetStageBtn(true, false, false);
        }
        else if (points >= 60 && points < 120)
        {
            needPoints = 120;
            stage = LocalLang.RACE.RACE_PROFESSION;
            SetStageBtn(true, true, false);
        }
        else if (points >= 120)
        {
            txt = LocalLang.RACE.RACE_PROMOTION_DES_2;
            SetStageBtn(true, true, true);
        }

        // The top tier text takes only the points, so it gets one format argument.
        if (points < 120)
            lblPromotionDes.text = string.Format(txt, points, stage, needPoints);
        else
            lblPromotionDes.text = string.Format(txt, points);
    }

    /// <summary>
    /// 设置晋级栏按钮
    /// </summary>
    /// <param name="stage2">提升到中级联赛.</param>
    /// <param name="stage3">提升到高级联赛.</param>
    /// <param name="stage4">提升到专家联赛.</param>
    void SetStageBtn(bool stage2, bool stage3, bool stage4)
    {
        // Each button is made pressable and white, or non-pressable and grey, together.
        btnStage2.GetComponent<BoxCollider>().enabled = stage2;
        btnStage2.GetComponent<UISprite>().color = stage2 ? Color.white : colorBtnForbid;
        btnStage3.GetComponent<BoxCollider>().enabled = stage3;
        btnStage3.GetComponent<UISprite>().color = stage3 ? Color.white : colorBtnForbid;
        btnStage4.GetComponent<BoxCollider>().enabled = stage4;
        btnStage4.GetComponent<UISprite>().color = stage4 ? Color.white : colorBtnForbid;
    }


    void ShowPromotionDes()
    {
        // Slides the promotion panel down over one second.
        YXTweenTool.SetTweenPosition(promotionDes, 1f, Vector3.up * -90f, Vector3.up * -252f);
    }

    /// <summary>
    /// 更新赛跑的时间纪录
    /// </summary>
    public void UpdateRaceTime(float time)
    {
        //mm:ss:ms
        string format = "{0}:{1}:{2}";
        string m = "00";
        string s = "00";
        string ms = "00";
        int sTime = Mathf.FloorToInt(time);
        ms = Mathf.Clamp(Mathf.FloorToInt((time - sTime) * 100), 0, 99).ToString("00");
        m = (sTime / 60).ToString();
        s = (sTime % 60).ToString();
        lblTopState.text = string.Format(format, m, s, ms) + "s";
    }

    public void UpdateRaceLength(float length)
    {
        // Zero or negative lengths leave the label as it was.
        if (length >= float.Epsilon)
        {
            //float型需要保留的小数位数=2
            int dotIndex = length.ToString().IndexOf(".");
            string result = string.Empty;
            // Cuts the text to two decimals without rounding: 12.3456 shows "12.34m", and 7.5
            // stays "7.5m".
            if (dotIndex < 0 || length.ToString().Length <= dotIndex + 1 + 2)
            {
                result = length.ToString();
            }
            else
            {
                result = length.ToString().Substring(0, dotIndex + 1 + 2);
            }
            lblTopState.text = result + "m";
        }
    }

    /// <summary>
    /// 显示哪种货币
    /// </summary>
    /// <param name="obj"></param>
    void SetTab(GameObject obj)
    {
        if (obj == btnBones)
        {
            if (isBetBones)
            {
                return;
            }
            // The bone tab needs a Bone balance above zero.
            if (UserMgr.i.MyUserData.moneyData.Bone <= 0)
            {
                TipMgr.i.Alert(LocalLang.RACE.RACE_NOT_ENOUGH_BONE);
                return;
            }
            btnBones.transform.FindChild("bg").GetComponent<UISprite>().spriteName = "tab_on";
            btnCoin.transform.FindChild("bg").GetComponent<UISprite>().spriteName = "tab_off";
            sprFlagBone.spriteName = "gutou_big";
            sprFlagBone.MakePixelPerfect();
            sprFlagCoin.spriteName = "jinbi";
            sprFlagCoin.MakePixelPerfect();

            sprTabBoneBg.SetDimensions(90, 90);
            sprTabGoldBg.SetDimensions(70, 70);
            sprTabBoneBg.depth = 9;
            sprTabGoldBg.depth = 8;
            CurrentBetNum = 0;
            SetBetAmountLabel();
            isBetBones = true;
        }
        else if (obj == btnCoin)
        {
            if (!isBetBones)
            {
                return;
            }
            btnBones.transform.FindChild("bg").GetComponent<UISprite>().spriteName = "tab_off";
            btnCoin.transform.FindChild("bg").GetComponent<UISprite>().spriteName = "tab_on";
            sprFlagBone.spriteName = "gutou";
            sprFlagBone.MakePixelPerfect();
            sprFlagCoin.spriteName = "jinbi_big";
            sprFlagCoin.MakePixelPerfect();
            sprTabBoneBg.SetDimensions(70, 70);
            sprTabGoldBg.SetDimensions(90, 90);
            sprTabBoneBg.depth = 8;
            sprTabGoldBg.depth = 9;
            CurrentBetNum = 0;
            SetBetAmountLabel();
            isBetBones = false;
        }
    }
    /// <summary>
    /// 设置下注Label
    /// </summary>
    void SetBetAmountLabel()
    {
        // Values outside 0..99999 leave the labels as they were.
        if (CurrentBetNum < 0 || CurrentBetNum > 99999)
        {
            return;
        }
        string num = CurrentBetNum.ToString();
        int numLen = num.Length;
        // Pads with zeros to five characters: 345 becomes "00345", so the labels show 0,0,3,4,5.
        // It expects no more than five labels.
        int diff = 5 - numLen;
        if (diff > 0)
        {
            for (int i = 0; i < diff; i++)
            {
                num = "0" + num;
            }
        }
        int len = betAmount.Length;
        for (int i = 0; i < len; i++)
        {
            betAmount[i].text = num[i].ToString();
        }
    }



    /// <summary>
    /// 设置下注数量
    /// </summary>
    /// <param name="obj"></param>
    void SetBetAmount(GameObject obj)
    {
        // Each button adds or takes away one place value, then the result is clamped to 0 and the
        // balance. With 250 gold, a bet of 200 plus 100 ends at 250.
        if (obj == btnAdd1)
        {
            CurrentBetNum += 1;
        }
        else if (obj == btnAdd2)
        {
            CurrentBetNum += 10;
        }
        else if (obj == btnAdd3)
        {
            CurrentBetNum += 100;
        }
        else if (obj == btnAdd4)
        {
            CurrentBetNum += 1000;
        }
        else if (obj == btnAdd5)
        {
            CurrentBetNum += 10000;
        }
        else if (obj == btnMinus1)
        {
            CurrentBetNum -= 1;
        }
        else if (obj == btnMinus2)
        {
            CurrentBetNum -= 10;
        }
        else if (obj == btnMinus3)
        {
            CurrentBetNum -= 100;
        }
        else if (obj == btnMinus4)
        {
            CurrentBetNum -= 1000;
        }
        else if (obj == btnMinus5)
        {
            CurrentBetNum -= 10000;
        }
        if (!isBetBones)
        {
            CurrentBetNum = Mathf.Clamp(CurrentBetNum, 0, maxCoin);
        }
        else
        {
            CurrentBetNum = Mathf.Clamp(CurrentBetNum, 0, maxBones);
        }

        SetBetAmountLabel();
    }

    public void DoRaceEnd(int place, int racerCount)
    {
        // Task progress counts only challenge races and the primary promotion race.
        if (selectedType == RaceType.CHALLENGERACE)
        {
            TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_RACE_JOIN_CHALLENGE, 1);
        }
        else if (selectedType == RaceType.PROMOTIONPRIMARYRACE)
        {
            TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_RACE_JOIN_UPD, 1);
        }
        // The result is sent before the panel is built.
        SendRaceResultMsg(place);

		DebugTool.Log("玩家获得名次： "+place);
        //给予奖励
        RaceAwardItem item = logic.GetRaceAward((int)selectedType, place);
        if (item != null)
        {
            lblGoldAward.text = "X" + item.gold;
            lblExpAward.text = "X" + item.exp;
            // Sets the exp icon because DoHurdleRaceEnd puts another sprite in this slot.
            objExpAward.transform.FindChild("flag").GetComponent<UISprite>().spriteName = "exp";
            awardList.gameObject.SetActive(true);
            objGoldAward.SetActive(true);
            objExpAward.SetActive(true);
        }
        else
        {
            awardList.gameObject.SetActive(false);
        }
        sprFail.gameObject.SetActive(false);
        sprCup.gameObject.SetActive(true);
        lblRank.gameObject.SetActive(true);
        string temp = string.Empty;
        // Places 1 and 2 get their cups. Place 3 gets a cup only when there are more than 3
        // racers; otherwise place 3 and any later place show the fail sprite with no rank. A place
        // below 1 matches no branch and leaves temp empty.
        if (place == 1)
        {
            sprCup.spriteName = "award_1";
            temp = LocalLang.RACE.RACE_RESULT_TIPS_1;
        }
        else if (place == 2)
        {
            sprCup.spriteName = "award_2";
            temp = LocalLang.RACE.RACE_RESULT_TIPS_2;
        }
        else if (place >= 3)
        {
            sprCup.spriteName = "award_3";
            if (place == 3 && racerCount > 3)
            {
                temp = LocalLang.RACE.RACE_RESULT_TIPS_3;
            }
            else
            {
                temp = LocalLang.RACE.RACE_RESULT_TIPS_4;
                sprFail.gameObject.SetActive(true);
                sprCup.gameObject.SetActive(false);
                lblRank.gameObject.SetActive(false);
            }
        }
        lblRank.text = "NO." + place;

        if (place == 3 && racerCount > 3)
        {
            // Third of more than 3 racers adds the number of racers behind: third of 5 passes 2.
            lblReusltDes.text = string.Format(temp, logic.GetUserCurrentPet().m_NickName, lblTopState.text, racerCount - place);
        }
        else
        {
            lblReusltDes.text = string.Format(temp, logic.GetUserCurrentPet().m_NickName, lblTopState.text);
        }

        AudioFactory.i.StopMusic();
        AudioFactory.i.PlaySound("Audio/Sound/race_end");
        // The panel opens after 2 seconds; only first place plays the win sound.
        StartCoroutine(ShowResultPanel(2f, place == 1 ? true : false));
    }

    /// <summary>
    /// 处理无尽模式结束逻辑
    /// </summary>
    /// <param name="distance">Distance.</param>
    /// <param name="coinNum">Coin number.</param>
    /// <param name="energyNum">Energy number.</param>
    /// <param name="bindBoneNum">Bind bone number.</param>
    /// <param name="hurdleRandom">把光栏每像素距离 * 作为获得金钱及物品奖励的因子</param>
    public void DoHurdleRaceEnd(float distance, int coinNum, int energyNum, int bindBoneNum, int hurdleRandom, int hurdleCollectCount)
    {
        DebugTool.Log("无尽模式结束,成绩：  " + distance);
        DebugTool.Log("coinNum：  " + coinNum);
        DebugTool.Log("bindBoneNum：  " + bindBoneNum);
        DebugTool.Log("hurdleRandom：  " + hurdleRandom);
        DebugTool.Log("hurdleCollectCount：  " + hurdleCollectCount);
        sprCup.spriteName = string.Empty;
        lblRank.text = string.Empty;
        // The rank label is centred for the hurdle result; Init moves it back to 82.
        Vector3 temPos = lblRank.transform.localPosition;
        temPos.x = 0f;
        lblRank.transform.localPosition = temPos;

        string resultDes = string.Empty;

        bool isRefreshRecord = false;


        // Compares the distance with the stored record. A distance up to 1 below the record, or
        // equal to it, gives the near-miss text; a longer one is a new record; anything else gives
        // the plain text. With a record of 100: 99.5 is a near miss, 120 a record, 80 plain.
        if (logic.RaceHurdleRecord() - distance >= 0 && logic.RaceHurdleRecord() - distance <= 1)
        {
            resultDes = LocalLang.RACE.RACE_RESULT_TIPS_5;
            sprFail.gameObject.SetActive(true);
        }
        else if(logic.RaceHurdleRecord() < distance)
        {
            resultDes = LocalLang.RACE.RACE_RESULT_TIPS_6;
            sprFail.gameObject.SetActive(false);
            lblRank.text = "NO.1";
            lblRank.gameObject.SetActive(true);
            isRefreshRecord = true;
        }
        else
        {
            resultDes = LocalLang.RACE.RACE_RESULT_TIPS_8;
            sprFail.gameObject.SetActive(true);
        }

        awardList.gameObject.SetActive(false);
        objGoldAward.SetActive(false);
        objExpAward.SetActive(false);
        // Only rewards above zero are shown; the exp slot is reused for bind bones with its own
        // sprite.
        if (coinNum > 0)
        {
            awardList.gameObject.SetActive(true);
            lblGoldAward.text = "X" + coinNum;
            objGoldAward.SetActive(true);
        }

        if (bindBoneNum > 0)
        {
            objExpAward.transform.FindChild("flag").GetComponent<UISprite>().spriteName = "suogu";
            lblExpAward.text = "X" + bindBoneNum;
            awardList.gameObject.SetActive(true);
            objExpAward.SetActive(true);
        }

        lblReusltDes.text = string.Format(resultDes, logic.GetUserCurrentPet().m_NickName, distance);

        btnAllRank.SetActive(true);
        AudioFactory.i.StopMusic();
        AudioFactory.i.PlaySound("Audio/Sound/race_end");

        // The panel is not opened here; cmd "5" opens it, using isRefreshRecord as the win flag.
        SendHurdleRaceMsg(distance, coinNum, energyNum, bindBoneNum, hurdleRandom, hurdleCollectCount, isRefreshRecord);
    }


    public void DoBetRaceEnd(int selectedTrackIdx, int realWinnnerIdx)
    {
        //显示结果
        string des = string.Empty;
        sprFail.gameObject.SetActive(false);
        awardList.gameObject.SetActive(false);
        // The text depends on RaceMgr.i.BetResult, while the sound after the delay depends on
        // whether the bet track matches the winning one.
        if (RaceMgr.i.BetResult == 1)
        {
            TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_RACE_JOIN_GAMING_AND_GOT_AWARD, 1);
            sprCup.spriteName = "award_1";
            lblRank.text = "NO.1";
            sprCup.gameObject.SetActive(true);
            lblRank.gameObject.SetActive(true);
            des = LocalLang.RACE.RACE_RESULT_TIPS_9;
            string temp = isBetBones ? LocalLang.RACE.RACE_BONE : LocalLang.RACE.RACE_GOLD;
            // choosedTrackIdx is one-based, so slot idx - 1 holds the bet racer; btnBetOK makes
            // sure it is at least 1.
            lblReusltDes.text = string.Format(des, racers[choosedTrackIdx - 1].mPetData.m_NickName, temp, CurrentBetNum);
        }
        else
        {
            sprFail.gameObject.SetActive(true);
            sprCup.spriteName = string.Empty;
            lblRank.text = string.Empty;
            des = LocalLang.RACE.RACE_RESULT_TIPS_10;
            lblReusltDes.text = string.Format(des, racers[choosedTrackIdx - 1].mPetData.m_NickName);
        }

        AudioFactory.i.StopMusic();
        AudioFactory.i.PlaySound("Audio/Sound/race_end");
        StartCoroutine(ShowResultPanel(2f, selectedTrackIdx == realWinnnerIdx ? true : false));
    }

    /// <summary>
    /// Waits, plays the win or fail sound, then shows the result panel.
    /// </summary>
    IEnumerator ShowResultPanel(float delay, bool isWin)
    {
        yield return new WaitForSeconds(delay);
        if (isWin)
        {
            AudioFactory.i.PlaySound("Audio/Sound/iwin");
        }
        else
        {
            AudioFactory.i.PlaySound("Audio/Sound/ifail");
        }
        resultPanel.SetActive(true);
    }

    public void ShowOptionPanel(bool isShow)
    {
        // The button limits are refreshed only when the panel is being shown.
        if (isShow)
            InitOptionPanel();
        options.SetActive(isShow);
    }

    /// <summary>
    /// 根据完成次数，启用或者停用按钮
    /// </summary>
    void InitOptionPanel()
    {
        // Bet is always enabled; the other modes turn off at their count limits, the same ones
        // OnBtnClick checks.
        bool challenge = true;
        bool promotion = true;
        bool hurdle = true;
        bool bet = true;

        if (logic.GetRaceChallengeNum() >= 5)
        {
            challenge = false;
        }
        if (logic.GetRacePromotionNum() >= 3)
        {
            promotion = false;
        }
        if (logic.GetRaceHurdleNum() >= 2)
        {
            hurdle = false;
        }

        opt1.GetComponent<BoxCollider>().enabled = challenge;
        opt2.GetComponent<BoxCollider>().enabled = promotion;
        opt3.GetComponent<BoxCollider>().enabled = hurdle;
        opt4.GetComponent<BoxCollider>().enabled = bet;
    }

    public void SetRacerData(RandomRacerData data)
    {
        DebugTool.Log("data : " + data.userData.userId);
        int len = racers.Length;
        for (int i = 0; i < len; i++)
        {
            //判重
            if (racers[i].mUserData != null && racers[i].mUserData.userId == data.userData.userId)
            {
                return;
            }
        }

        // Puts the racer in the first empty slot; when every slot is full the data is dropped.
        for (int i = 0; i < len; i++)
        {
            if (racers[i].mUserData == null)
            {
                racers[i].SetRaceData(data);
                break;
            }
        }
    }

    public void ClearAllRaceData()
    {
        int len = racers.Length;
        for (int i = 0; i < len; i++)
        {
            racers[i].ClearData();
        }
    }

    public void UpdateRecord(float record)
    {
        // Same truncation to two decimals as UpdateRaceLength, applied to the best hurdle
        // distance.
        if (record >= float.Epsilon)
        {
            //float型需要保留的小数位数=2
            int dotIndex = record.ToString().IndexOf(".");
            string result = string.Empty;
            if (dotIndex < 0 || record.ToString().Length <= dotIndex + 1 + 2)
            {
                result = record.ToString();
            }
            else
            {
                result = record.ToString().Substring(0, dotIndex + 1 + 2);
            }
            lblRecord.text = result + "m";
        }
    }

    public void ShowFrdRankList(bool isShow)
    {
        if (isShow)
        {
            // Shows at once at the visible position; hiding uses a tween.
            objFrdRank.transform.localPosition = frdRankVisiblePos;
            objFrdRank.SetActive(true);
        }
        else
        {
            StartCoroutine(HideFrdRank());
        }
    }
    void UpdateFrdRankList(List<YxWrapItemData> lst)
    {
        // Friend ranks go into the wrap content without opening a panel.
        frdWrapContent.ItemList = lst;
    }
    void UpdateAllRankList(List<YxWrapItemData> lst)
    {
        // Whole ranks open panelAllRank first.
        panelAllRank.SetActive(true);
        allWrapContent.ItemList = lst;
    }
    /// <summary>
    /// 隐藏好友排行榜
    /// </summary>
    /// <returns>The frd rank.</returns>
    IEnumerator HideFrdRank()
    {
        // Tweens the list off over 1 second, then turns it off once the tween is done.
        int t = 1;
        YXTweenTool.SetTweenPosition(objFrdRank, t, frdRankVisiblePos, frdRankInvisiblePos);
        yield return new WaitForSeconds(t);
        objFrdRank.SetActive(false);
    }

    #endregion



    #region 消息类

    public void SendRaceInitMsg()
    {
        DebugTool.Log("发送初始化赛跑数据消息");
        // Each request sets RaceUICallBack as the reply handler, so every reply goes through one
        // switch.
        RaceDto dto = GameTool.GetDto<RaceDto>();
        dto.userId = UserMgr.i.MyUserId;
        dto.uiCallback = RaceUICallBack;
        logic.SendRaceInitMsg(dto);
    }

    public void SendRaceResultMsg(int place)
    {
        DebugTool.Log("发送结果消息");
        RaceDto dto = GameTool.GetDto<RaceDto>();
        dto.userId = UserMgr.i.MyUserId;
        dto.petId = logic.GetUserCurrentPet().m_PetId;
        dto.raceType = (int)selectedType;
        dto.place = place;
        dto.uiCallback = RaceUICallBack;
        logic.SendRaceResultMsg(dto);
    }

    /// <summary>
    /// 发送无尽模式结束消息
    /// </summary>
    /// <param name="dis">Dis.</param>
    /// <param name="coinNum">Coin number.</param>
    /// <param name="energyNum">Energy number.</param>
    /// <param name="bindBoneNum">Bind bone number.</param>
    /// <param name="hurdleRandom">把光栏每像素距离 * 作为获得金钱及物品奖励的因子</param>
    public void SendHurdleRaceMsg(float dis, int coinNum, int energyNum, int bindBoneNum, int hurdleRandom, int hurdleCollectCount, bool isWin)
    {
        DebugTool.Log("发送无尽模式结果消息");
        RaceDto dto = GameTool.GetDto<RaceDto>();
        dto.userId = UserMgr.i.MyUserId;
        dto.petId = logic.GetUserCurrentPet().m_PetId;
        dto.raceType = (int)selectedType;
        dto.hurdleDistance = dis;
        dto.collectedCoin = coinNum;
        dto.collectedBone = bindBoneNum;
        dto.collectedEnergy = energyNum;
        dto.hurdleRandomFactor = hurdleRandom;
        dto.hurdleCollectCount = hurdleCollectCount;
        dto.uiCallback = RaceUICallBack;
        // The new-record flag rides on the request as uiCallbackParam and comes back in the cmd
        // "5" reply.
        dto.uiCallbackParam = isWin;
        logic.SendHurdleRaceMsg(dto);
    }

    public void SendBetRaceMsg(int selectedIdx)
    {
        DebugTool.Log("发送赌注模式请求开始消息");
        RaceDto dto = GameTool.GetDto<RaceDto>();
        dto.userId = UserMgr.i.MyUserId;
        dto.raceType = (int)selectedType;
        dto.betTrackIdx = selectedIdx;
        // Bones are sent as betType 2 and gold as 1.
        dto.betType = isBetBones ? 2 : 1;
        dto.betAmount = CurrentBetNum;
        dto.uiCallback = RaceUICallBack;
        logic.SendBetRaceMsg(dto);
    }

    public void SendGetRankMsg(int rankType)
    {
        DebugTool.Log("发送请求排行数据消息");
        RaceDto dto = GameTool.GetDto<RaceDto>();
        dto.userId = UserMgr.i.MyUserId;
        // 1 asks for friend ranks and 2 for whole ranks; the reply carries rankType back.
        dto.rankType = rankType;
        dto.uiCallback = RaceUICallBack;
        logic.SendGetRankMsg(dto);
    }

    #endregion

    #region 消息反馈

    public void RaceUICallBack(BaseDto dto)
    {
        // Handles a reply by its cmd; values other than the four below are ignored.
        RaceDto resultdto = dto.ParseDto<RaceDto>();
        string cmd = resultdto.cmd;
        switch (cmd)
        {
            case "1":
                {
                    // Init reply: shows the menu, shows the stored hurdle record and starts the
                    // selection music.
                    options.SetActive(true);
                    UpdateRecord(RaceMgr.i.raceHurdleRecord);
                    AudioFactory.i.PlayMusic("Audio/Sound/race_choose");
                }
                break;
            case "4":
                // Bet accepted: the logic starts the race.
                logic.StartBetRace();
                break;
            case "3":
                if (resultdto.rankType == 1)
                {
                    UpdateFrdRankList(RaceMgr.i.frdRankList);
                }
                else if (resultdto.rankType == 2)
                {
                    UpdateAllRankList(RaceMgr.i.wholeRankList);
                }
                break;
            // Hurdle result: on a new record, the rank from logic (zero-based) is shown plus one,
            // so 0 shows "NO.1" and 100 or more shows "NO.>100". The panel opens with no delay.
            case "5":
                int rank = logic.GetHurdleRank();
                bool isWin = (bool)dto.uiCallbackParam;
                if (isWin)
                {
                    if (rank < 100)
                    {
                        lblRank.text = "NO." + (rank + 1);
                        
                    }
                    else
                    {
                        lblRank.text = "NO.>100";
                    }
                    lblRank.gameObject.SetActive(true);
                }
                StartCoroutine(ShowResultPanel(0f, isWin));
                break;
        }
    }
    #endregion

    #region 公共数据
    /// <summary>
    /// 随机获取参赛选手数据
    /// </summary>
    /// <param name="list"></param>
    /// <param name="num"></param>
    public void GetRandomRacerData(List<RandomRacerData> list, int num)
    {
        // Adds num racers picked at random from RaceMgr.i.homeDataList, trying again until
        // IsRacerDataValid accepts one. User fields are copied into a new UserData.
        for (int i = 0; i < num; i++)
        {
            RandomRacerData data = new RandomRacerData();
            do
            {
				UserData userInfo = RaceMgr.i.homeDataList[CommonUtils.GetRandomInt(0 , RaceMgr.i.homeDataList.Count)].m_userdata;
				data.userData = new UserData();
				data.userData.userId = userInfo.userId;
				data.userData.m_NickName = userInfo.m_NickName;
				data.userData.m_nLv = userInfo.m_nLv;
				data.userData.m_nGender = userInfo.m_nGender;
				PetData petData = userInfo.m_MainPetData;
				// A user with no main pet gets a new PetData with a random type from config, type
				// 18 excluded, named after the user.
				if(petData == null)
				{
					petData = new PetData();
					petData.userId = userInfo.userId;
					do 
					{
						petData.m_PetType = CommonUtils.GetRandomInt(1 , 22);
					}while(!PetTypeCfgMgr.i.HasId(petData.m_PetType)||petData.m_PetType == 18);
					petData.m_NickName = userInfo.m_NickName;
					petData.userId = data.userData.userId;
					data.petData = petData;
				}
				else
				{
					petData.userId = userInfo.userId;
					if(petData.m_NickName == null || petData.m_NickName == string.Empty)
					{
						petData.m_NickName = userInfo.m_NickName;
					}
					//防止为0的宠物类型
					if(petData.m_PetType == 0)
					{
						do 
						{
							petData.m_PetType = CommonUtils.GetRandomInt(1 , 22);
						}while(!PetTypeCfgMgr.i.HasId(petData.m_PetType));
					}
					petData.petCfgData = PetTypeCfgMgr.i.GetDataById(petData.m_PetType);
					data.petData = petData;
				}
            } while (!IsRacerDataValid(list, data));
            list.Add(data);
        }
    }
    /// <summary>
    /// 校验是否存在相同的用户或者宠物
    /// </summary>
    bool IsRacerDataValid(List<RandomRacerData> list, RandomRacerData data)
    {
        bool validFlag = true;
        int len = list.Count;
        if (len > 0)
        {
            for (int i = 0; i < len; i++)
            {
                int id = list[i].userData.userId;
                if (id == data.userData.userId)
                {
                    validFlag = false;
                    break;
                }
                if (data.petData.userId == id)
                {
                    validFlag = false;
                    break;
                }
            }
        }

        return validFlag;
    }
    #endregion
}
