/*
 * Drives a login screen made of five panels: main menu, existing account, new account,
 * registration result and password recovery. Each handler switches which panel is visible by
 * toggling the panel transforms. Buttons validate the inputs, fill a LoginDto or FindPwdDto and
 * pass it to LoginLogic with a callback that updates this UI or LoadUI. Registration runs from
 * OnClickNewConfirm through LoginLogic.Register to OnRegisterSuccessCallback, which shows the
 * plate code and pauses the game until OnClickRegisterOK resumes it, removes this UI and hands
 * control to LoadUI. Login and recovery requests are throttled with Time.realtimeSinceStartup
 * timestamps.
 */
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Tool;
using UnityEngine;
/// <summary>
/// 登陆界面，采用三个面板的形式 登陆新用户 进入游戏
/// </summary>
public class LoginUI : YxBaseUI
{

    #region Public Variable

    public UILabel labelBtnExist;
    public UILabel labelBtnNew;
    public UILabel labelBtnMainQuit;
    public UILabel labelBtnEnter;
    public UILabel labelBtnBack;
    public UILabel labelBtnFind;

    //account
    public UILabel lbAccountTitle;
    public UILabel lbAccAcount;
    public UILabel lbAccPsw;

    public UIInput inputAccount;
    public UIInput inputPWD;
    public UILabel lblLoginAccount;
    public UILabel lblLoginPWD;

    //new account
    public UILabel lblNewTitle;
    public UILabel lblNewNickName;
    public UILabel lblNewGender;
    public UIInput inputNewNickName;
    public UIToggle toggleNewMale;
    public UIToggle toggleNewFemale;
    public UILabel lblNewBtnBack;
    public UILabel lblNewBtnConfirm;

    //register success
    public UILabel lblTitle;
    public UILabel lblPlate;
    public UILabel lblPlateVal;
    public UILabel lblItem;
    public UITexture[] itemIcons;
    public UILabel lblRegisterBtnOK;

    //findPWD
    public UILabel lblFindTitle;
    public UILabel lblFindAccount;
    public UILabel lblFindPsw;
    public UILabel lblFindPswRepeat;
    public UILabel lblFindBtnOK;
    public UILabel lblFindClose;

    public UIInput inputFindAccount;
    public UIInput inputFindPsw;
    public UIInput inputFindPswRepeat;

    public Transform tfMain;
    public Transform tfNewAcount;
    public Transform tfAccount;
    public Transform tfRegisterEnd;
    public Transform tfFindPWD;

    public UIButton maleBtn;
    public UIButton femaleBtn;
    public UISprite maleSprite;
    public UISprite femaleSprite;

    public Transform tfPetParent;

    #endregion

    #region Private Variable
    /// <summary>
    /// Sex code sent with registration. The toggle handlers set 1 when the male toggle is on and 2
    /// when the female toggle is on, and it starts at 2.
    /// </summary>
    private int gender = 2;
    /// <summary>
    /// Time of the last login request in Time.realtimeSinceStartup seconds; starting at -9999 lets
    /// the first login pass the 20 second throttle in OnClickBtnLogin.
    /// </summary>
    public float preLoginTime = -9999;
    /// <summary>
    /// Starts far in the past so the first recovery request is never blocked by the 30 second cooldown.
    /// </summary>
    private float nowClickFindTime = -9999;
    #endregion

    void Awake()
    {
        // Fonts are applied first, and the localized texts below are then written into the same
        // labels.
        FreshLanguage();

        labelBtnNew.text = LocalLang.NEW_ACCOUNT;
        labelBtnExist.text = LocalLang.EXIST_ACCOUNT;
        labelBtnMainQuit.text = LocalLang.QUIT_GAME;
        labelBtnEnter.text = LocalLang.ENTER_GAME;
        labelBtnBack.text = LocalLang.BACK;
        labelBtnFind.text = LocalLang.FIND_PWD;
        //account
        lbAccountTitle.text = LocalLang.EXIST_ACCOUNT;
        lbAccAcount.text = LocalLang.ACCOUNT;
        lbAccPsw.text = LocalLang.PSW;

        //register success
        lblTitle.text = LocalLang.REGISTER_SUCC;
        lblPlate.text = LocalLang.PLATE;
        lblItem.text = LocalLang.PRICE_ITEM;
        lblRegisterBtnOK.text = LocalLang.OKBTN;

        //new account
        lblNewTitle.text = LocalLang.NEW_ACCOUNT;
        lblNewNickName.text = LocalLang.NICK_NAME;
        lblNewGender.text = LocalLang.GENDER;
        lblNewBtnBack.text = LocalLang.BACK;
        lblNewBtnConfirm.text = LocalLang.CONFIRM;
        inputNewNickName.defaultText = LocalLang.INPUT_HERE;

        //find pwd
        lblFindTitle.text = LocalLang.FIND_PWD;
        // The recovery field takes either an account or a plate code, so its label joins both
        // localized strings with a slash.
        lblFindAccount.text = CommonUtils.BuildString(LocalLang.ACCOUNT, "/", LocalLang.PLATE);
        lblFindPsw.text = LocalLang.NEW_PSW;
        lblFindPswRepeat.text = LocalLang.PSW_REPEAT;
        lblFindBtnOK.text = LocalLang.SEND;
        lblFindClose.text = LocalLang.CANCEL;

        // Fills only the first two slots of itemIcons, so the array needs at least two entries or
        // this indexing throws.
        GameTool.LoadAndSetIconTexure("60a00101", itemIcons[0]);
        GameTool.LoadAndSetIconTexure("60c00101", itemIcons[1]);
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        // Only the labels and inputs listed here get the current-language font, so a new label or
        // input must be added to these arrays.
        GameTool.SetUILabelFont(new UILabel[] {
            labelBtnEnter, labelBtnExist, labelBtnFind, 
            labelBtnMainQuit, labelBtnNew, labelBtnBack,
            lblFindPsw, lblFindPswRepeat, lblFindBtnOK, lblFindClose, lblFindAccount, lblFindTitle,
            lblItem, lblNewBtnBack, lblNewBtnConfirm, lblNewGender, lblNewNickName, lblNewTitle, lblPlate,lblPlateVal,
            lblRegisterBtnOK, lblTitle,lbAccountTitle,lbAccAcount,lbAccPsw,
        });

        GameTool.SetInputFont(new UIInput[]{
            inputAccount, inputFindPsw, inputFindPswRepeat, inputFindAccount, inputNewNickName, inputPWD
        });
    }

    void Start()
    {
        // Opens on the main panel with the other four hidden, whatever state they had in the
        // scene.
        Com.Zalsafen.Common.Tool.UnityTools.SetActive(true, tfMain);
        Com.Zalsafen.Common.Tool.UnityTools.SetActive(false, tfAccount);
        Com.Zalsafen.Common.Tool.UnityTools.SetActive(false, tfRegisterEnd);
        Com.Zalsafen.Common.Tool.UnityTools.SetActive(false, tfNewAcount);
        Com.Zalsafen.Common.Tool.UnityTools.SetActive(false, tfFindPWD);
    }


    /// <summary>
    /// 登陆界面是否展开
    /// </summary>
    /// <value><c>true</c> if actable; otherwise, <c>false</c>.</value>
    public bool isAct { get { return UnityTools.IsActive(gameObject); } }

    /// <summary>
    /// 登陆界面点击 “新用户注册”
    /// </summary>
    public void OnClickBtnNew()
    {
        UnityTools.SetActive(false, tfMain);
        UnityTools.SetActive(false, tfAccount);
        UnityTools.SetActive(false, tfRegisterEnd);
        UnityTools.SetActive(true, tfNewAcount);
        UnityTools.SetActive(false, tfFindPWD);

        // The gender label and both toggles are hidden when BaseData.isIgnoreOnline is true and
        // shown otherwise.
        GameTool.SetActive(!BaseData.isIgnoreOnline, lblNewGender.transform, toggleNewMale.transform, toggleNewFemale.transform);
    }
    /// <summary>
    /// 登陆界面点击 已有账户
    /// </summary>
    public void OnClickBtnExist()
    {
        UnityTools.SetActive(false, tfMain);
        UnityTools.SetActive(true, tfAccount);
        UnityTools.SetActive(false, tfRegisterEnd);
        UnityTools.SetActive(false, tfNewAcount);
        UnityTools.SetActive(false, tfFindPWD);
    }

    /// <summary>
    /// 点击登陆按钮
    /// </summary>
    public void OnClickBtnLogin()
    {
        // Checks run in order and the first failure ends the login attempt; the empty and format
        // checks raise their alert here.
        if (CommonUtils.IsEmpty(inputAccount.value))
        {
            TipMgr.i.Alert(LocalLang.INPUT_ACCOUNT);
            return;
        }

        if (!CommonUtils.IsAccount(inputAccount.value))
        {
            TipMgr.i.Alert(LocalLang.LIMIT_ACCOUNT);
            return;
        }

        if (CommonUtils.IsEmpty(inputPWD.value))
        {
            TipMgr.i.Alert(LocalLang.INPUT_PSW);
            return;
        }

        if (!GameTool.ValidPsw(new UIInput[] { inputPWD }))
        {
            return;
        }
        if (!GameTool.ValidAccount(new UIInput[] { inputAccount }))
        {
            return;
        }
        // Throttle example: after a request at t=100, a click at t=115 gives 15 < 20, so only a
        // note appears; a click at t=121 passes. Only this method sets preLoginTime, so even a
        // failed attempt must wait out the 20 seconds.
        if (Time.realtimeSinceStartup - preLoginTime < 20)
        {
            NoticeUI.INote(LocalLang.LOGIN_ING);
            return;
        }
        preLoginTime = Time.realtimeSinceStartup;

        LoginDto dto = dtoMgr.GetDto<LoginDto>();
        dto.userName = inputAccount.value;
        dto.pwd = inputPWD.value;
        // LoadUI.FreshUI receives the result together with the LOGIN progress parameter, so the
        // loading screen reacts to the login reply.
        dto.uiCallback = UIParent.GetUI<LoadUI>().FreshUI;
        dto.uiCallbackParam = new object[] { LoadProgress.LOGIN };
        GetLogic<LoginLogic>().Login(dto);
    }

    /// <summary>
    /// 返回登陆面板
    /// </summary>
    public void OnClickBtnBack()
    {
        OnClickNewBack();
    }

    /// <summary>
    /// 服务端注册成功回调
    /// </summary>
    /// <param name="dto">Dto.</param>
    public void OnRegisterSuccessCallback(BaseDto dto)
    {
        //register success
        UnityTools.SetActive(false, tfMain);
        UnityTools.SetActive(false, tfAccount);
        UnityTools.SetActive(true, tfRegisterEnd);
        UnityTools.SetActive(false, tfNewAcount);
        UnityTools.SetActive(false, tfFindPWD);

        // The plate code comes from the parsed reply. GameTool.Pause holds the game until
        // OnClickRegisterOK calls GameTool.Resume.
        string plateCode = dto.ParseDto<LoginDto>().plate.ToString();
        lblPlateVal.text = plateCode;
        GameTool.Pause();
    }


    /// <summary>
    /// 注册成功面板提交确认 但其实是一张登陆流程
    /// </summary>
    public void OnClickRegisterOK()
    {
        // GC removes this UI from UIParent before the game resumes. The dto then gets only the
        // LOGIN progress parameter and goes straight to LoadUI.FreshUI, not through LoginLogic.
        GC();

        GameTool.Resume();
        LoginDto dto = dtoMgr.GetDto<LoginDto>();
        dto.uiCallbackParam = new object[] { LoadProgress.LOGIN };
        LoadUI ui = UIParent.GetUI<LoadUI>();
        ui.FreshUI(dto);
    }


    /// <summary>
    /// 绑定账号
    /// </summary>
    public void OnClickBind()
    {
        // Reads the same two inputs as the login panel and passes them to LoginLogic.Bind; no
        // checks or throttle run here.
        LoginDto dto = dtoMgr.GetDto<LoginDto>();
        dto.userName = inputAccount.value;
        dto.pwd = inputPWD.value;
        GetLogic<LoginLogic>().Bind(dto);
    }

    public void OnClickFind()
    {
        UnityTools.SetActive(false, tfMain);
        UnityTools.SetActive(false, tfAccount);
        UnityTools.SetActive(false, tfRegisterEnd);
        UnityTools.SetActive(false, tfNewAcount);
        UnityTools.SetActive(true, tfFindPWD);
    }

    /// <summary>
    /// 回收
    /// </summary>
    public override void GC()
    {
        base.GC();
        // The base cleanup runs first, then UIParent drops its LoginUI entry.
        UIParent.RemoveUI<LoginUI>();
    }


    /// <summary>
    /// 登陆界面输入密码变化
    /// </summary>
    public void OnInputPWDChanged()
    {
    }

    /// <summary>
    /// 登陆界面输入账号变化
    /// </summary>
    public void OnInputAccountChanged()
    {
    }

    /// <summary>
    /// 注册面板用户性别选择 男
    /// </summary>
    public void OnToggleNewMale()
    {
        this.gender = toggleNewMale.value ? 1 : 2;
    }
    /// <summary>
    /// 注册面板用户性别选择 女
    /// </summary>
    public void OnToggleNewFemale()
    {
        // Turning the female toggle off gives 1, mirroring the male handler, which gives 2 when
        // its toggle is off.
        this.gender = toggleNewFemale.value ? 2 : 1;
    }
    
    /// <summary>
    /// 注册面板选择性别确认按钮
    /// </summary>
    public void OnClickNewConfirm()
    {
        if (CommonUtils.IsEmpty(inputNewNickName.value))
        {
            TipMgr.i.Alert(LocalLang.INPUT_NAME);
            return;
        }
        // This check also runs when OnClickBtnNew has hidden the gender row, so one toggle must
        // still be on to register.
        if (!toggleNewMale.value && !toggleNewFemale.value)
        {
            TipMgr.i.Alert(LocalLang.SEL_GENDER);
            return;
        }
        // All five panels are hidden while the request is pending; OnRegisterSuccessCallback shows
        // the result panel when the server reports success.
        UnityTools.SetActive(false, tfMain);
        UnityTools.SetActive(false, tfAccount);
        UnityTools.SetActive(false, tfRegisterEnd);
        UnityTools.SetActive(false, tfNewAcount);
        UnityTools.SetActive(false, tfFindPWD);
            LoginDto dto = dtoMgr.GetDto<LoginDto>();
            dto.nickName = inputNewNickName.value;
            dto.sex = this.gender;
            dto.uiCallback = OnRegisterSuccessCallback;
            GetLogic<LoginLogic>().Register(dto);
    }

    /// <summary>
    /// 返回登陆面板
    /// </summary>
    public void OnClickNewBack()
    {
        UnityTools.SetActive(true, tfMain);
        UnityTools.SetActive(false, tfAccount);
        UnityTools.SetActive(false, tfRegisterEnd);
        UnityTools.SetActive(false, tfNewAcount);
        UnityTools.SetActive(false, tfFindPWD);
    }
    /// <summary>
    /// 找回按钮， 发送找回请求到服务端
    /// </summary>
    public void OnClickBtnFindOK()
    {
        if (CommonUtils.IsEmpty(inputFindAccount.value))
        {
            TipMgr.i.Alert(LocalLang.INPUT_ACCOUNT);
            return;
        }
        // An account shorter than 5 characters gets the same alert as an empty one.
        if (inputFindAccount.value.Length < 5)
        {
            TipMgr.i.Alert(LocalLang.INPUT_ACCOUNT);
            return;
        }
        if (CommonUtils.IsEmpty(inputFindPsw.value))
        {
            TipMgr.i.Alert(LocalLang.INPUT_PSW);
            return;
        }
        if (CommonUtils.IsEmpty(inputFindPswRepeat.value))
        {
            TipMgr.i.Alert(LocalLang.CONFIRM_PSW_CANT_BE_NULL);
            return;
        }
        // The two password fields must match exactly, including case and spaces.
        if (inputFindPsw.value != inputFindPswRepeat.value)
        {
            TipMgr.i.Alert(LocalLang.PSW_DIAGREE);
            return;
        }
        if (!GameTool.ValidAccount(new UIInput[] { inputFindAccount }))
        {
            return;
        }
        if (!GameTool.ValidPsw(new UIInput[] { inputFindPsw, inputFindPswRepeat }))
        {
            return;
        }
        // Same pattern with a 30 second window: after a send at t=50, a click at t=70 shows only
        // the sending note, and one at t=81 goes through.
        if (Time.realtimeSinceStartup - nowClickFindTime < 30)
        {
            NoticeUI.INote(LocalLang.SENDING);
            return;
        }
        nowClickFindTime = Time.realtimeSinceStartup;

        // This dto comes from GameTool.GetDto, unlike the LoginDto instances taken from dtoMgr.
        FindPwdDto dto = GameTool.GetDto<FindPwdDto>();
        dto.userName = inputFindAccount.value;
        dto.pwd = inputFindPsw.value;
        dto.uiCallback = FindPswFreshUI;
        GetLogic<LoginLogic>().FindPwdFind(dto);
    }

    public void FindPswFreshUI(BaseDto dto)
    {
        if (dto.IsSuccess)
        {
            // On success the confirm dialog's callback returns the player to the main panel
            // through CallChangeToMain.
            TipMgr.i.Confirm(LocalLang.FIND_SUCCESS_HINT, CallChangeToMain, null);
        }
        else
        {
            // ret_type is read as a string. Each listed code picks its own message, and any other
            // code shows the same account-not-found dialog as the first case.
            string type = dto.resposeJSON.GetRecd<string>("ret_type");
            switch (type)
            {
                case "10006":
                    TipMgr.i.Confirm(LocalLang.CANT_FIND_ACCOUNT, null, null);
                    break;
                case "1":
                    TipMgr.i.Alert(LocalLang.SEND_MAIL_FAIL);
                    break;
                case "4":
                    TipMgr.i.Alert(LocalLang.FIND_PWD_FREQUENTLY);
                    break;
                case "5":
                    TipMgr.i.Alert(LocalLang.FIND_PWD_CNT_MORE5);
                    break;
                default:
                    TipMgr.i.Confirm(LocalLang.CANT_FIND_ACCOUNT, null, null);
                    break;
            }
        }
    }

    private void CallChangeToMain(object param)
    {
        // The callback parameter is ignored; this only switches back to the main panel.
        OnClickNewBack();
    }
    public void OnClickBtnFindCancel()
    {
        // Same panel state as OnClickNewBack: only the main panel is visible.
        UnityTools.SetActive(true, tfMain);
        UnityTools.SetActive(false, tfAccount);
        UnityTools.SetActive(false, tfRegisterEnd);
        UnityTools.SetActive(false, tfNewAcount);
        UnityTools.SetActive(false, tfFindPWD);
    }

}
