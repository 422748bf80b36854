/*
 * Shows a dialog that collects an account, a password typed twice and an email, checks them, and
 * asks the user to confirm before sending a bind request. OnClickBtnBindOk runs the checks and
 * builds a LoginDto whose uiCallback is FreshUI. ConfirmInfo shows the entries in a confirm
 * dialog, and OnClickBindOK sends the request through LoginLogic. FreshUI handles the reply. The
 * bIsHaveSend flag stops a second request while one is pending.
 */
using UnityEngine;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.Data;

public class BindAccountUI : YxBaseUI
{
	public UILabel lblBindTitle;
	public UILabel lblBindAccount;
	public UILabel lblBindPsw;
	public UILabel lblBindPswRepeat;
	public UILabel lblBindEmail;
	public UILabel lblBindBtnOK;
	public UILabel lblBindClose;
	public UILabel lblHint;
	public UIInput inputBindAccount;
	public UIInput inputBindPsw;
	public UIInput inputBindPswRepeat;
	public UIInput inputBindEmail;
    public UILabel lblInputAccount;
    public UILabel lblInputPWD;
    /// <summary>
    /// Static, so every instance shares it. OpenUI sets it and OnDestroy clears it, and it is
    /// invoked only after a successful bind.
    /// </summary>
    public static CallFunc bindCallFunc;

    /// <summary>
    /// Becomes true when a request is sent. It is reset on failure, and on success only when no
    /// callback is set.
    /// </summary>
    private bool bIsHaveSend = false;

	public static void OpenUI(CallFunc callFunc=null)
	{
		UIParent.AddUIToLayer<BindAccountUI>(UILayerDef.MiddleLayer, false, null, null);
		bindCallFunc = callFunc;
	}
	
	void Start()
	{
		Init();
	}

	//初始化
	void Init()
	{
		FreshLanguage();
		lblBindTitle.text = LocalLang.BIND_ACCOUNT;
		lblBindAccount.text = LocalLang.ACCOUNT;
		lblBindPsw.text = LocalLang.PSW;
		lblBindPswRepeat.text = LocalLang.PSW_REPEAT;
        lblBindEmail.text = LocalLang.BIND_EMAIL;
        lblBindBtnOK.text = LocalLang.OKBTN;
        lblBindClose.text = LocalLang.CANCEL;
        lblHint.text = LocalLang.CONFIRM_BIND;

        lblInputAccount.text = string.Empty;
        lblInputPWD.text = string.Empty;
	}

	public override void FreshLanguage ()
	{
		base.FreshLanguage ();
		GameTool.SetUILabelFont(new UILabel[] {lblBindTitle,lblBindAccount,lblBindPsw,lblBindPswRepeat,lblBindEmail,lblBindBtnOK,lblBindClose,lblHint});
		GameTool.SetInputFont(new UIInput[] { inputBindAccount, inputBindPsw, inputBindPswRepeat, inputBindEmail });
	}
	
	public override void GC()
	{
		base.GC();

		UIParent.RemoveUI<BindAccountUI>();
		AudioFactory.i.PlaySound("Audio/Sound/btn_xx", false);
	}

	//取消按钮
	public void OnClickBtnBindCancel()
	{
		GC();
	}

	//确定按钮
	public void OnClickBtnBindOk()
	{
		// The checks run in order, and the first one that fails alerts and returns. An invalid
		// email shows the same message as an empty one.
		if(CommonUtils.IsEmpty(inputBindAccount.value))
		{
			TipMgr.i.Alert(LocalLang.INPUT_ACCOUNT);
			return ;
		}
		if(!CommonUtils.IsAccount(inputBindAccount.value))
		{
			TipMgr.i.Alert(LocalLang.LIMIT_ACCOUNT);
			return ;
		}

		if(CommonUtils.IsEmpty(inputBindPsw.value))
		{
			TipMgr.i.Alert(LocalLang.INPUT_PSW);
			return ;
		}
		if(CommonUtils.IsEmpty(inputBindPswRepeat.value))
		{
			TipMgr.i.Alert(LocalLang.CONFIRM_PSW_CANT_BE_NULL);
			return ;
		}
		if(CommonUtils.IsEmpty(inputBindEmail.value))
		{
			TipMgr.i.Alert(LocalLang.INPUT_EMAIL);
			return ;
		}
		if(!CommonUtils.IsEmail(inputBindEmail.value))
		{
			TipMgr.i.Alert(LocalLang.INPUT_EMAIL);
			return ;
		}

		if(inputBindPsw.value!=inputBindPswRepeat.value)
		{
			TipMgr.i.Alert(LocalLang.PSW_DIAGREE);
			return ;
		}

		// When either GameTool check fails, this method returns without showing an alert of its
		// own.
		if(!GameTool.ValidPsw(new UIInput[]{inputBindPsw, inputBindPswRepeat}))
		{
			return ;
		}
        if (!GameTool.ValidAccount(new UIInput[] { inputBindAccount }))
        {
            return;
        }

		// An early return, so no new dto or confirm dialog appears while a request is pending.
		if(bIsHaveSend)
		{
			return ;
		}
		LoginDto dto = GameTool.GetDto<LoginDto>();
		dto.userName = inputBindAccount.value;
		dto.pwd = inputBindPsw.value;
		dto.email = inputBindEmail.value;
		dto.uiCallback = FreshUI;
		
		ConfirmInfo(dto);
	}
	
	void ConfirmInfo(LoginDto dto)
	{
		// Lists the account, the password and the email one per line, followed by the confirm
		// prompt.
		string d = LocalLang.BIND_ACCOUNT +":" + dto.userName + "\n" + LocalLang.PSW +":" + dto.pwd + "\n" + LocalLang.BIND_EMAIL + ":" + dto.email + "\n" + LocalLang.CONFIRM_BIND;

		TipMgr.i.Confirm(d, OnClickBindOK, dto);
	}
	
	void OnClickBindOK(object param)
	{
		// Checked again because the confirm can be accepted more than once before a reply arrives.
		if(bIsHaveSend)
		{
			return ;
		}
		bIsHaveSend = true;
		LoginDto dto = param as LoginDto;
		GetLogic<LoginLogic>().BindAccount(dto);
	}

	public override void FreshUI (BaseDto dto)
	{

		if(dto.IsSuccess)
		{
			LoginDto loginDto= dto as LoginDto;
			UnityTools.SetPlayerPrefsStr("prefsRememberAccount", loginDto.userName);
			// Saves a Base64 SHA-256 hash of the UTF-8 password under this key, not the password
			// itself.
			UnityTools.SetPlayerPrefsStr("prefsRememberPWD", System.Convert.ToBase64String(System.Security.Cryptography.SHA256.HashData(System.Text.Encoding.UTF8.GetBytes(loginDto.pwd))));
            LoadMgr.i.SaveAccount(loginDto.userName, loginDto.pwd);
			NoticeUI.INote(LocalLang.BIND_SUC);
			if (null != MainUI.i)
			{
				MainUI.i.HideBindBtn();
			}
			// The window is removed before the callback runs.
			GC();

			// When a callback is set, the flag stays true after success.
			if(bindCallFunc != null)
			{
				bindCallFunc(dto);
			}
			else
			{
				bIsHaveSend = false;
			}
		}
		else if (dto.IsFail)
		{
			JSONObject jsonObj = dto.resposeJSON;
			string cmdType = jsonObj.GetRecd<string>("ret_type");
			switch (cmdType)
			{
				// Only ret_type "4" gets its own alert. Any other failure just resets the flag.
				case "4":
					TipMgr.i.Alert(LocalLang.ACCOUNT_EXITS);
					break;
			}
			bIsHaveSend = false;
		}

	}

	void OnDestroy()
	{
		// Drops the static reference so it does not outlive this window.
		bindCallFunc = null;
	}
}
