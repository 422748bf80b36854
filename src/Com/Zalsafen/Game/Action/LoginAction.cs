/*
 * Handles replies for login and registration. A successful login stores the user id and login rand
 * and sets the session cookies. It then either lets the current platform finish the server step or
 * saves the account locally, and registration takes the same path. Failures of codes 1 to 3 are
 * sorted by ret_type into a return to the login step, alerts, or a lock or too-many-registrations
 * dialog that pauses the game on the main thread.
 */
namespace Com.Zalsafen.Game.Action
{
	using Com.Zalsafen.Common.JSON;
	using Com.Zalsafen.Common.Tool;
	using Com.Zalsafen.Common.Manager;
	using Com.Zalsafen.Game.Dto;
	using Com.Zalsafen.Game.Manager;
	using Com.Zalsafen.Game.Tool;
	using Com.Zalsafen.Common.Plat;
	
	public class LoginAction : Com.Zalsafen.Common.Action.AbstractBaseAction
	{
		public override void DoSuccess (BaseDto dto)
		{
			base.DoSuccess (dto);
			// BaseDto
			//		cmd:cmd
			//		requsetParams:发送请求时的参数
			//		resposeJSON:响应时的JSONObject对象
			switch (dto.cmd) {
			case "1":// Login
				LoginSuccess (dto);
				break;
			case "2":// Register
				RegSuccess (dto);
				break;
			case "3":
				break;
			}
		}
		
		public override void DoFail (BaseDto dto)
		{
			base.DoFail (dto);
			DebugTool.Log ("[LoginAction.DoFail]");
			switch (dto.cmd) {
			case "1":
			case "2":
			case "3":
				LoginFail (dto);
				break;
			default:
				break;
			}
		}
		
		
		private void LoginFail (BaseDto dto)
		{
			JSONObject recv = dto.resposeJSON;
			// ret_type is read as a string; codes 1 and 2 only send the UI back to the login step,
			// and unlisted codes do nothing more.
			string retType = recv.GetRecd<string> ("ret_type");
			switch (retType) {
			case "1":// 密码错误
				dto.uiCallbackParam = new object[] { LoadProgress.LOGIN };
				break;
			case "2":// 用户不存在 

				dto.uiCallbackParam = new object[] { LoadProgress.LOGIN };
				break;
			case "3":// 系统锁定 
				SystemLock (dto);
				break;
			case "5":// 注册过多
				RegisterTooMore(dto);
				break;
			case "10007" :
				TipMgr.i.Alert(LocalLang.DIRTY_WORD);
				break;
			case "6" :
				TipMgr.i.Alert(LocalLang.INVALID_EMAIL);
				break;
			}
		}

		private void SystemLock (BaseDto dto)
		{
			// The alert is built on the main thread, and the reply JSON is passed along so
			// AlertSystemLock can read its reason.
			eventManager.DispatchToMainThread (AlertSystemLock, dto.resposeJSON);
		}

		/// <summary>
		/// 注册账号过多
		/// </summary>
		/// <param name="dto">Dto.</param>
		private void RegisterTooMore(BaseDto dto)
		{
			eventManager.DispatchToMainThread (AlertRegisterTooMore, dto.resposeJSON);
		}

		/// <summary>
		/// AlertRegisterTooMore
		/// </summary>
		/// <param name="param">Parameter.</param>
		private void AlertRegisterTooMore(object param)
		{
			TipMgr.i.Alert(LocalLang.HINT, LocalLang.REGISTER_TOO_MORE,
				LocalLang.CONFIRM, OnClickRegiterTooMoreOK, null, TipLevel.ERROR);
			GameTool.Pause ();
		}

		private void OnClickRegiterTooMoreOK(object param)
		{
			Global.i.GC ();
		}

		private void AlertSystemLock (object param)
		{
			JSONObject recv = param as JSONObject;
			string reason = recv.GetRecd<string>("state_content");
			if(CommonUtils.IsEmpty(reason))
			{
				reason = LocalLang.ACCOUNT_ANOMALY;
			}
			else
			{
				reason = CommonUtils.Base64Decode(reason);
			}
			TipMgr.i.Alert (LocalLang.HINT, reason,
				LocalLang.CONFIRM, OnClickOK, null, TipLevel.ERROR);
			// The saved account is cleared and the game paused right away, before the player
			// presses confirm, which then exits.
			FileMgr.i.Clear("account");
			GameTool.Pause ();
		}

		private void OnClickOK (object param)
		{
			GameTool.Exit();
		}

		private void LoginSuccess (BaseDto dto)
		{
			JSONObject recv = dto.resposeJSON;
			System.Collections.Hashtable loginData = recv.GetRecd<System.Collections.Hashtable>("login_data");
			string strUserId = CommonUtils.GetVal<string>(loginData, "user_id");
			UserMgr.i.strMyUserId = strUserId;
			// Right after login the visited user is the player's own id, and the player's files
			// are set up for that id.
			UserMgr.i.curVisitUserId = UserMgr.i.MyUserId;
			CallFunctions.InitFiles(UserMgr.i.MyUserId);
			string loginRand = CommonUtils.GetVal<string>(loginData, "login_rand");
			// login_rand is kept as an int in UserMgr, while the raw string goes into the cookie
			// below.
			UserMgr.i.loginRand = CommonUtils.ParseInt(loginRand);
			UserMgr.i.continueLoginDays = CommonUtils.GetVal<int>(loginData, "continue_login_days");
			LoginAwardsMgr.i.data.continuousDays = CommonUtils.GetVal<int>(loginData, "continue_login_days");
			GameBridge.yxClient.httpManager.SetCookieVal ("cookie_user_id", strUserId);
			GameBridge.yxClient.httpManager.SetCookieVal ("cookie_login_rand", loginRand);
			// The version cookie is set only when the config data is loaded.
			if(YxCfgMgr.i.yxCfgData != null)
			{
				GameBridge.yxClient.httpManager.SetCookieVal ("cookie_ver", YxCfgMgr.i.yxCfgData.intVer.ToString ());
			}
			
			dto.uiCallbackParam = new object[] { LoadProgress.LOGIN };
			if (PrisaLin.GetCurrentPlatform ().PlatLogin ())
			{
				PrisaLin.GetCurrentPlatform ().DoProcessServer (dto);
			} else {
				// This branch treats the dto as a LoginDto: it writes plate into it and saves its
				// userName and pwd.
				dto.ParseDto<LoginDto> ().plate = recv.GetRecd<int> ("plate");
				LoadMgr.i.SaveAccount(((LoginDto)dto).userName, ((LoginDto)dto).pwd);
			}
		}
		
		private void RegSuccess (BaseDto dto)
		{
			dto.uiCallbackParam = new object[] { LoadProgress.LOGIN };
			// Registration is handled as a login, and LoginSuccess sets the same uiCallbackParam
			// again.
			LoginSuccess (dto);
		}
	}
}
