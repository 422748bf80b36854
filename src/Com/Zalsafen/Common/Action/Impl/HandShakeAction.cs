/*
 * Handles the server's handshake reply. On success it stores three send-side values as HTTP
 * cookies, copies handshake_data settings into the client and the static BaseData flags, and picks
 * one of three version events by comparing the server version with the local one. A native result
 * only dispatches HAND_SHAKE_NATIVE.
 */
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Enum;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Tool;
using System;
using System.Collections;
using UnityEngine;

namespace Com.Zalsafen.Common.Action.Impl
{
	public class HandShakeAction : AbstractBaseAction
	{
		public HandShakeAction()
		{
		}

		public override void DoSuccess(BaseDto dto)
		{
			base.DoSuccess(dto);
			ParseHandShake(dto);
		}


		private void ParseHandShake(BaseDto dto)
		{
            
			JSONObject resposeJSON = dto.resposeJSON;
			string json = resposeJSON.GetSend<string>("plat");
			int num = resposeJSON.GetSend<int>("game_id");
			string json2 = resposeJSON.GetSend<string>("miei");
			// The cookies are stored before HandShakeCallback dispatches any event.
			client.httpManager.SetCookieVal("cookie_plat", json);
			client.httpManager.SetCookieVal("cookie_game_id", num.ToString());
			client.httpManager.SetCookieVal("cookie_miei", json2);
			this.HandShakeCallback(dto);
		}

		private void HandShakeCallback(BaseDto dto)
		{
			DebugTool.Log(new object[]
			{
				"[HandShakeService.HandShakeCallback] start ."
			});
			string strVer = this.actionMgr.client.yxCfgData.strVer;
			JSONObject resposeJSON = dto.resposeJSON;
			Hashtable recd = resposeJSON.GetRecd<Hashtable>("handshake_data");
			string strVerTmp = CommonUtils.GetVal<string>(recd, "ver");
			// Only the part before the first dot is compared, and int.Parse throws if that part is
			// not an integer. For example, server 2.4.0 against local 2.3.1 gives 2 == 2, and
			// since the full strings differ the result is VER_UPDATE. Server 3.0.0 against the
			// same local version gives VER_UPDATE_MUST.
			int num = int.Parse(strVerTmp.Split(new char[]
			{
				'.'
			})[0]);
			int num2 = int.Parse(strVer.Split(new char[]
			{
				'.'
			})[0]);
			client.rootMgr.serverUpdResVer = CommonUtils.GetVal<int>(recd, "res_upd_ver");
			client.imgFolder = CommonUtils.GetVal<string>(recd, "img_folder");
			client.fileFolder = CommonUtils.GetVal<string>(recd, "file_folder");
			BaseData.isFirstPayDouble = (CommonUtils.GetVal<int>(recd, "first_pay_double") == 0);
			BaseData.isBoneNDay = (CommonUtils.GetVal<int>(recd, "bone_n_day") == 1);
			BaseData.isStar5 = (CommonUtils.GetVal<int>(recd, "star_5") == 1);
			BaseData.isGiftPackage = (CommonUtils.GetVal<int>(recd, "gift_package_view") == 1);
			BaseData.isIgnoreOnline = (CommonUtils.GetVal<string>(recd, "ignore_online") == "1");

			// The folder is URL-decoded and passed to PrisaLin.ResetFileFolder only if it is
			// non-empty both before and after decoding. client.fileFolder keeps the decoded value.
			if (!CommonUtils.IsEmpty(client.fileFolder))
			{
				client.fileFolder = CommonUtils.URLDecode(client.fileFolder);
				if (!CommonUtils.IsEmpty(client.fileFolder))
				{
                    PrisaLin.ResetFileFolder(client.fileFolder);
				}
			}

			BaseData.curRootVer = CommonUtils.GetVal<string>(recd, "cur_root_ver");
			if (num == num2)
			{
				if (strVer != strVerTmp)
				{
					DebugTool.Log(new object[]
					{
						"[HandShakeService.HandShakeCallback] YxEventType.VER_UPDATE ."
					});
					client.DispatchEvent(YxEventType.VER_UPDATE, dto);
				}
				else
				{
					DebugTool.Log(new object[]
					{
						"[HandShakeService.HandShakeCallback] YxEventType.HAND_SHAKE ."
					});
					client.DispatchEvent(YxEventType.HAND_SHAKE, dto);
				}
			}
			else
			{
                DebugTool.Log(new object[]
                    {
                        "[HandShakeService.HandShakeCallback] YxEventType.VER_UPDATE_MUST ."
                    });

				client.DispatchEvent(YxEventType.VER_UPDATE_MUST, dto);
			}
			// These keys are read only after the event is dispatched, so a handler that runs
			// inside DispatchEvent still sees the earlier values. A missing key leaves the
			// previous value in place.
			if (recd.ContainsKey("act_start_time"))
			{
				BaseData.actSpringStartTime = CommonUtils.GetVal<string>(recd, "act_start_time");
			}
			if (recd.ContainsKey("act_end_time"))
			{
				BaseData.actSpringEndTime = CommonUtils.GetVal<string>(recd, "act_end_time");
			}
			if (recd.ContainsKey("client_rw_path_ver"))
			{
				BaseData.clientRwPathVer = CommonUtils.GetVal<string>(recd, "client_rw_path_ver");
			}
			// Appends clientRwPathVer and a slash to rwPath on each successful handshake, even
			// when client_rw_path_ver was absent.
			PrisaLin.rwPath = PrisaLin.rwPath + BaseData.clientRwPathVer + "/";
		}

		public override void DoFail(BaseDto dto)
		{
			base.DoFail(dto);
		}

		public override void DoNative(BaseDto dto)
		{
			base.DoNative(dto);
			client.DispatchEvent(YxEventType.HAND_SHAKE_NATIVE, dto);
		}
	}
}
