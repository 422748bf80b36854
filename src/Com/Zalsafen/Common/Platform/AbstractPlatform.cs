/*
 * Base class for platform adapters that handle replies from the native plugin and answer login,
 * pay and feed hooks. DoNativeCallback(JSONObject) finds the request DTO that
 * PrisaLin.CallNativeJSON stored under the reply's "method" and merges the stored request data
 * into the reply. It then unregisters the request and hands the DTO to the overridable
 * DoNativeCallback(BaseDto), then runs the DTO's UI and network callbacks. For "pay" replies, the
 * base handler picks a follow-up by pay_type. The remaining hooks return false, an empty array or
 * do nothing until a subclass overrides them.
 */
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Dto.Impl;
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Manager;
using UnityEngine;
using Com.Zalsafen.Common.Event;

namespace Com.Zalsafen.Common.Platform
{
	public abstract class AbstractPlatform : IPlatform
	{
		public abstract void DoPay(NativePayParam param);

		public const string FEED_ID_GETDOG = "get_dog";
		public const string FEED_ID_ACHIEVEMENT = "get_achievement";
		public const string FEED_ID_GROWUP = "dog_growup";
		public const string FEED_ID_GETGIFT = "get_gift";
		public const string FEED_ID_SICK = "dog_sick";
		public const string FEED_ID_REHAB = "dog_rehabilitation";
		public const string FEED_ID_EARN1000 = "earn_1000coins";
		public const string FEED_ID_GUIDEEND = "guide_end";
		public const string FEED_ID_BREAKRECORD = "break_record";
		public const string FEED_ID_ACTIVEUNLOCK = "active_unlock";

		public const string FEED_ID_INTER_DR = "10064";
		public const string FEED_ID_INTER_LM = "10065";
		public const string FEED_ID_INTER_PY = "10066";
		public const string FEED_ID_INTER_HY = "10067";
		public const string FEED_ID_INTER_QM = "10068";
		public const string FEED_ID_INTER_SD = "10069";
		public const string FEED_ID_INTER_LA = "10070";
		public const string FEED_ID_INTER_HJY = "10071";
		public const string FEED_ID_INTER_AR = "10072";

		/// <summary>
		/// Shares its first five IDs with FEED_ID_INTER_DIFF_SEX and adds SD and HJY; the other
		/// list adds LA and AR instead.
		/// </summary>
		public static string[] FEED_ID_INTER_SAME_SEX = new string[]{FEED_ID_INTER_DR, FEED_ID_INTER_LM, FEED_ID_INTER_PY, FEED_ID_INTER_HY, FEED_ID_INTER_QM, FEED_ID_INTER_SD,
			FEED_ID_INTER_HJY};
		public static string[] FEED_ID_INTER_DIFF_SEX = new string[]{FEED_ID_INTER_DR, FEED_ID_INTER_LM, FEED_ID_INTER_PY, FEED_ID_INTER_HY, FEED_ID_INTER_QM, FEED_ID_INTER_LA,
			FEED_ID_INTER_AR};

		protected AbstractPlatform()
		{
		}

		public virtual void Init(string[] productIds)
		{
		}

		/// <summary>
		/// Entry point for a native reply; the "method" field selects the pending request DTO.
		/// </summary>
		public virtual void DoNativeCallback(JSONObject json)
		{
			DebugTool.LogError ("=================================从Java返回的值：" 
			                    + json.RecdDataJosn);
			string method = json.GetRecd<string>("method");
			BaseDto dto = PrisaLin.GetPlatDto(method);
			if (dto == null) 
			{
				// With no pending request, the shared NativeDto carries the reply instead, and no
				// request data is merged.
				dto = PrisaLin.yxClient.dtoMgr.GetDto<NativeDto> ();
				DebugTool.LogError ("=================================不存在该方法的Dto method："+method);
			} 
			else if(dto.resposeJSON != null)
			{
				// Copies each key of the stored request's SendData into the reply with JustAdd
				// before the reply replaces resposeJSON.
				foreach(var key in dto.resposeJSON.SendData.Keys)
				{
					json.JustAdd(key,dto.resposeJSON.SendData[key]);
				}
			}
			dto.msg = method;
			dto.resposeJSON = json;

			// Removed before dispatch, so a handler that sends the same method again keeps its
			// newly registered DTO.
			PrisaLin.RemovePlatDto (method);

			DoNativeCallback (dto);
			if (dto != null) {
				DebugTool.LogError ("[AbstractPlatform.DoNativeCallback] ExecuteUICallback rec"
				                    + dto.resposeJSON.RecdDataJosn
				                    + ", send:"+dto.resposeJSON.SendDataJosn);
				dto.ExecuteUICallback ();
				dto.ExecuteNetResponseCallback();
			}
		}

		/// <summary>
		/// Shows the notice, or PAY_SUCCESS when the notice is empty, then waits and reports the
		/// payment done with PayOK(null).
		/// </summary>
		private System.Collections.IEnumerator WaitToCheckPayOk(BaseDto dto, float second, string hindWord)
		{
			if(CommonUtils.IsEmpty(hindWord))
			{
				hindWord = LocalLang.PAY_SUCCESS;
			}
			TipMgr.i.Alert (hindWord);
			yield return new WaitForSeconds (second);
			PrisaLin.yxClient.logicMgr.GetLogic<PayLogic> ().PayOK (null);
		}

		public virtual void DoNativeCallback(BaseDto dto)
		{
			if (dto == null) {
				DebugTool.LogError ("[AbstractPlatform.DoNativeCallback] dto 为空 : ");
				return;
			}

			DebugTool.LogError ("[AbstractPlatform.DoNativeCallback] dto.msg : " + dto.msg);
			switch (dto.msg) {
			case "pay" :
				// 发送支付消息
				string payType = dto.resposeJSON.GetSend<string> ("pay_type");
				DebugTool.LogError ("[AbstractPlatform.DoNativeCallback] dto.payType : " + payType);
				// "1" alerts at once, "10" waits 5 s, "11" and "12" wait 7 s, "3" and "6" forward
				// to PayLogic, and "2" and "7" do nothing.
				switch (payType) {
				case "1" :
					PlatTools.AlertPaySuccess(dto);
					break;
				case "10" :
					PrisaLin.yxClient.StartCoroutine(WaitToCheckPayOk(dto, 5, LocalLang.PAY_SUCCESS_DELAY_NOTICE));
					break;
                case "11":
					PrisaLin.yxClient.StartCoroutine(WaitToCheckPayOk(dto, 7, LocalLang.PAY_SUCCESS_DELAY_NOTICE));
					break;
				case "12":
					// 运营维护需要，俄罗斯需要。
					PrisaLin.yxClient.StartCoroutine(WaitToCheckPayOk(dto, 7, LocalLang.PAY_SUCCESS_DELAY_NOTICE));
					break;
				case "2" :
					// 针对需要客户端保存支付结果定制，需要游戏cache相关数据
					break;
				case "3" :
					// Unlike the other pay branches, this one reads content from the received
					// data, not the sent data.
					string content = dto.resposeJSON.GetRecd<string> ("content");

                    PayDto data1 = PrisaLin.yxClient.dtoMgr.GetDto<PayDto> ();
					data1.content = content;
					// The content is stored with AddContentIPhone before PayIPhone sends the
					// PayDto carrying it.
					PrisaLin.yxClient.logicMgr.GetLogic<PayLogic> ().AddContentIPhone (content);
					PrisaLin.yxClient.logicMgr.GetLogic<PayLogic> ().PayIPhone (data1);
					break;
				case "6" :
					string tokenId = dto.resposeJSON.GetSend<string> ("order_id");
					PayDto data6 = PrisaLin.yxClient.dtoMgr.GetDto<PayDto> ();
					// The order ID from the request is sent to PayPingan with reqType "4".
					data6.reqType = "4";
					data6.orderId = tokenId;
					PrisaLin.yxClient.logicMgr.GetLogic<PayLogic> ().PayPingan (data6);
					break;
				case "7" :
					break;
				}
				break;
			case "getToken" :
				// 登录消息，各方平台和melon渠道需要做额外处理
				string plat = dto.resposeJSON.GetSend<string> ("plat");
				switch (plat) {
				case "1000" :
					break;
				case "1001" :
					string status = dto.resposeJSON.GetSend<string> ("ret_val");
					switch (status) {
					case "1" :
						break;
					case "0" :
						break;
					}
					break;
				case "2000" :
					break;
				}
				break;

			case "login" :
				break;
            }
		}

		public virtual void DoProcessServer(BaseDto dto)
		{
		}


		#region 平台调用接口

		/** 各平台处理登录 */
		public virtual bool PlatLogin()
		{
			return false;
		}
		public virtual bool PlatExit()
		{
			return false;
		}
		#endregion

		/// <summary>
		/// Publishs the feed.发feed通用接口
		/// </summary>
		/// <param name="feedId">Poster identifier.</param>
		/// <param name="argus">Argus.</param>
		public virtual void PublishFeed(string feedId, string[] argus)
		{
		}

		#region 各平台使用数据接口

		/** 登录时各平台需要用到的参数写到这里 */
		public virtual string[] GetLoginParams(BaseDto dto)
		{
			return new string[0];
		}

		public virtual void Login()
		{
		}

		public virtual void Logout() 
		{
		}
		
		public virtual void Exit()
		{
		}
		public virtual void SwitchAccount()
		{
		}

		public virtual void AddPayParam(JSONObject json)
		{
		}

		public virtual void AddServerPayParam(JSONObject json)
		{
		}

		public virtual bool WebPlat()
		{
			return false;
		}

		public virtual void AddPlatParam(JSONObject json)
		{
		}

		public virtual bool PlatAutoLogin()
		{
			return false;
		}

		#endregion
	}
}
