/*
 * Static callbacks that the client's network, download and platform layers call with an untyped
 * param. Each handler casts that param to the type it expects: BaseDto, DownLoadData, object[] or
 * JSONObject. TimeWrong, HandShake, UpdateVer and UpdateVerMust send their UI work through
 * GameBridge.yxClient.DispatchToMainThread. Loading progress is reported by putting a LoadProgress
 * value in dto.uiCallbackParam and calling ExecuteUICallback. PingPongData keeps pingPongDto and
 * freshOnline across calls, and SmartEventCall moves through connect, login, room join and park
 * entry one event at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using UnityEngine;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Action.Impl;
using Com.Zalsafen.Common.Enum;

namespace Com.Zalsafen.Game.Tool
{
    public class CallFunctions
    {
        /// <summary>
        /// A single DTO reused for every heartbeat, so its pingPongCnt keeps counting up across
        /// calls and decides which heartbeats carry the friend list.
        /// </summary>
        static PingPongDto pingPongDto = new PingPongDto("ping_pong", "2");
        /// <summary>
        /// Stays true until a heartbeat has carried a non-empty friend id list. While it is true,
        /// every heartbeat rebuilds that list.
        /// </summary>
        private static bool freshOnline = true;

        /// <summary>
        /// Registers named cache file paths. Most of them sit under rwPath plus the user id, and
        /// all of them end with clientNativeVer. For user 42, "login" maps to rwPath + "42/login_"
        /// + the version. The "street" and "bag_idx" paths are shared by all users. The strings are
        /// built at call time, so a later change to clientNativeVer does not change the registered
        /// paths.
        /// </summary>
        public static void InitFiles(int userId)
        {
            FileMgr.i.AddFile("login", PrisaLin.rwPath + userId + "/login_" + BaseData.clientNativeVer);
            FileMgr.i.AddFile("user", PrisaLin.rwPath + userId + "/user_" + BaseData.clientNativeVer);
            FileMgr.i.AddFile("pay_ios", PrisaLin.rwPath + userId + "/ios_pay_" + BaseData.clientNativeVer);
            FileMgr.i.AddFile("street", PrisaLin.rwPath + "street/street_" + BaseData.clientNativeVer);
            FileMgr.i.AddFile("frd", PrisaLin.rwPath + userId + "/frd_" + BaseData.clientNativeVer);
            FileMgr.i.AddFile("achievement", PrisaLin.rwPath + userId + "/achieve_" + BaseData.clientNativeVer);
            FileMgr.i.AddFile("bag_idx", PrisaLin.rwPath + "/bag_idx_" + BaseData.clientNativeVer);
            PublicNoticeMgr.i.InitFiles();
        }

        public static void TimeWrong(object param)
        {
            // The alert is not shown here but queued to the main thread, where AlertTimeWrong
            // pauses the game and then shows it.
            GameBridge.yxClient.DispatchToMainThread(AlertTimeWrong, null);
        }

        private static void AlertTimeWrong(object param)
        {
            GameTool.Pause();
            TipMgr.i.Alert(LocalLang.HINT, LocalLang.TIME_WRONG, LocalLang.CONFIRM, OnClickOK);
        }

        /// <summary>
        /// Confirming the time-error alert exits the game; the alert offers no other path.
        /// </summary>
        private static void OnClickOK(object param)
        {
            GameTool.Exit();
        }

        public static void PaySuccess(object param)
        {
            // A param that is not a BaseDto is ignored. User data is re-parsed only when the
            // response has a "user_data" table.
            BaseDto dto = param as BaseDto;
            if (dto == null)
                return;
            Hashtable userDataHashTable = dto.resposeJSON.GetRecd<Hashtable>("user_data");
            if (userDataHashTable != null)
            {
                UserMgr.i.ParseUserData(userDataHashTable, true);
            }
        }

        public static void HandShake(object param)
        {
            DebugTool.LogError(new object[]{"[CallFunctions.HandShake]"});
            BaseDto dto = param as BaseDto;
            // Tags the dto with the HAND_SHAKE progress step before it is handed on.
            dto.uiCallbackParam = new object[]
            {
                LoadProgress.HAND_SHAKE
            };
            GameBridge.yxClient.DispatchToMainThread(ShowContent, dto);
        }

        /// <summary>
        /// Shows the Base64-decoded "show_content" as a notice, but only when it is not empty. It
        /// then copies the optional client_native_ver, client_native_ver_gg and weather fields into
        /// BaseData. Each is copied only when its key is present, so a missing key keeps the
        /// earlier value. HandShake, UpdateVer and UpdateVerMust all queue this method.
        /// </summary>
        static private void ShowContent(BaseDto dto)
        {
            Hashtable hashTable = dto.resposeJSON.GetRecd<Hashtable>("handshake_data");
            string content = CommonUtils.GetVal<string>(hashTable, "show_content");
            content = CommonUtils.Base64Decode(content);
            DebugTool.LogError(new object[]{"[CallFunctions.HandShake] content : " + content});
            if (!CommonUtils.IsEmpty(content))
            {
                NoticeUI.GenerateUI();
                NoticeUI.INote(content);
            }

            if (hashTable.ContainsKey("client_native_ver"))
            {
                BaseData.clientNativeVer = CommonUtils.GetVal<string>(hashTable, "client_native_ver");
            }

            if (hashTable.ContainsKey("client_native_ver_gg"))
            {
                BaseData.clientNativeGGVer = CommonUtils.GetVal<string>(hashTable, "client_native_ver_gg");
            }


            if (hashTable.ContainsKey("weather"))
            {
                BaseData.weather = CommonUtils.GetVal<int>(hashTable, "weather");
            }
        }

        public static void HandShakeNative(object param)
        {
            // OK retries the handshake with the same param through TryAgain. Cancel exits the
            // game.
            TipMgr.i.Confirm(LocalLang.HINT, LocalLang.NET_UNABLE, LocalLang.OKBTN, TryAgain, param, LocalLang.CANCEL,
                ExitGame);
        }

        static private void TryAgain(object param)
        {
            BaseDto dto = param as BaseDto;
            GameBridge.yxClient.HandShake(dto);
        }

        private static void ExitGame(object param)
        {
            GameTool.Exit();
        }

        public static void LoadedRoot(object param)
        {
            // Global's XML is parsed before the LOADED_ROOT step is reported. The dto comes from
            // the DownLoadData's param.
            Global.i.ParseXML();
            DownLoadData downLoadData = param as DownLoadData;
            BaseDto dto = downLoadData.param as BaseDto;
            dto.uiCallbackParam = new object[]
            {
                LoadProgress.LOADED_ROOT
            };
            dto.ExecuteUICallback();
        }

        public static void LoadedRootOneRes(object param)
        {
            // Each loaded resource is stored under its native relative URL.
            DownLoadData downLoadData = param as DownLoadData;
            if (downLoadData.loadLvl == LoadLvl.BASIC)
            {
                UnityTools.SetResouces(downLoadData.nativeRelativeURL, downLoadData.obj);
            }
            else
            {
                UnityTools.SetResouces(downLoadData.nativeRelativeURL, downLoadData.obj);
            }
        }

        public static void LoadUpdRes(object param)
        {
            // param is laid out as {DownLoadData, done count, total count}.
            object[] p = (object[]) param;
            DownLoadData downLoadData = p[0] as DownLoadData;
            int nowProgress = (int) p[1];
            int allProgress = (int) p[2];
            DebugTool.Log(new object[]{"[CallFunctions.LoadUpdRes] nowProgress : " + nowProgress + " / allProgress : " + allProgress});
            // Finishes when done reaches the total. With 3 of 10 the UI gets {UPD_RES_ING, 3, 10};
            // with 10 of 10 it gets {LOADED_UPD_RES}.
            if (nowProgress >= allProgress)
            {
                BaseDto dto = downLoadData.param as BaseDto;
                dto.uiCallbackParam = new object[]{LoadProgress.LOADED_UPD_RES};
                dto.ExecuteUICallback();
            }
            else
            {
                BaseDto dto = downLoadData.param as BaseDto;
                dto.uiCallbackParam = new object[]{LoadProgress.UPD_RES_ING, nowProgress, allProgress};
                dto.ExecuteUICallback();
            }
        }

        /// <summary>
        /// Offers an optional update. The text and URL are decoded on the calling thread, then
        /// ShowContent and the confirm dialog are queued to the main thread in that order, and the
        /// game is paused.
        /// </summary>
        public static void UpdateVer(object param)
        {
            BaseDto dto = param as BaseDto;
            Hashtable hashTable = dto.resposeJSON.GetRecd<Hashtable>("handshake_data");
            string handcontent = CommonUtils.GetVal<string>(hashTable, "hand_content");
            handcontent = CommonUtils.Base64Decode(handcontent);
            string downURL = CommonUtils.GetVal<string>(hashTable, "down_url");
            downURL = CommonUtils.URLDecode(downURL);

            GameBridge.yxClient.DispatchToMainThread(ShowContent, dto);
            // The lambda ignores its argument. It uses the captured handcontent and downURL, and
            // the original param, which goes to the cancel callback.
            GameBridge.yxClient.DispatchToMainThread((p) =>
            {
                TipMgr.i.ConfirmWithCancel(handcontent, ClickUpdateVer, downURL, ClickCancelUpdateVer, param);
            }, dto);

            GameTool.Pause();
        }
        /// <summary>
        /// Declining the optional update resumes the game and dispatches HAND_SHAKE again with the
        /// original dto, so handshake handling carries on.
        /// </summary>
        static void ClickCancelUpdateVer(object param)
        {
            GameTool.Resume();
            GameBridge.yxClient.DispatchEvent(YxEventType.HAND_SHAKE, param);
        }
        static void ClickUpdateVer(object param)
        {
            // The callback argument is the download URL passed in when the dialog was built. The
            // game exits right after opening it.
            string downURL = param as string;
            Application.OpenURL(downURL);
            Global.i.Exit();
        }

        /// <summary>
        /// Same flow as UpdateVer, but here cancel also exits through ClickUpdateCancel, so no
        /// choice lets the current version go on.
        /// </summary>
        public static void UpdateVerMust(object param)
        {
            BaseDto dto = param as BaseDto;
            Hashtable hashTable = dto.resposeJSON.GetRecd<Hashtable>("handshake_data");
            string handcontent = CommonUtils.GetVal<string>(hashTable, "hand_content");
            handcontent = CommonUtils.Base64Decode(handcontent);
            string downURL = CommonUtils.GetVal<string>(hashTable, "down_url");
            downURL = CommonUtils.URLDecode(downURL);

            GameBridge.yxClient.DispatchToMainThread(ShowContent, dto);
            GameBridge.yxClient.DispatchToMainThread((p) =>
            {
                TipMgr.i.Confirm(LocalLang.HINT, handcontent, LocalLang.OKBTN, ClickUpdateVer, downURL, LocalLang.CANCEL,
                    ClickUpdateCancel);
            }, dto);
            GameTool.Pause();
        }

        static private void ClickUpdateCancel(object param)
        {
            Global.i.Exit();
        }

        public static void StopServer(object param)
        {
            DebugTool.Log(new object[]{"[CallFunctions.StopServer] StopServer. "});
            JSONObject jsonObject = param as JSONObject;
            // The stop message is Base64-decoded only when it is not empty. Confirming the alert
            // exits the game.
            string stopServerMsg = jsonObject.GetRecd<string>("stop_server_msg");
            if (!CommonUtils.IsEmpty(stopServerMsg))
            {
                stopServerMsg = CommonUtils.Base64Decode(stopServerMsg);
            }

            DebugTool.LogWarning(new object[]{"[CallFunctions.StopServer] StopServer. " + stopServerMsg});
            TipMgr.i.Alert(LocalLang.HINT, stopServerMsg, LocalLang.OKBTN, ExitGame);
        }

        public static void LoginAnother(object param)
        {
            // Ignored until the player has entered the game.
            if (!GameBridge.yxClient.IsEnterGame)
            {
                return;
            }

            // OK runs Global.GC through LoginAgain. Cancel has no callback.
            TipMgr.i.Confirm(LocalLang.HINT, LocalLang.LOGIN_ANOTHER, LocalLang.OKBTN, LoginAgain, param, LocalLang.CANCEL,
                null);
        }

        static private void LoginAgain(object param)
        {
            if (Global.i == null)
                return;

            Global.i.GC();
        }

        public static void HttpResponse(object param)
        {
        }

        public static void PingPongData()
        {
            // The friend list is rebuilt on every heartbeat until one carries ids, and after that
            // whenever pingPongCnt is a multiple of 10. For example, counts 0 and 10 include it,
            // while 1 through 9 do not once freshOnline is false.
            if(freshOnline || (pingPongDto.pingPongCnt % 10) == 0)
            {
                pingPongDto.frdUserId = string.Empty;
                List<int> frdUserIdList = FrdMgr.i.GetFrdUserIdList();
                if(frdUserIdList.Count > 0)
                {
                    pingPongDto.frdUserId = frdUserIdList[0].ToString();
                }

                // Starts at index 1 because element 0 already seeds the string. Ids [5, 8, 13]
                // become "5,8,13".
                for(int i = 1, end = frdUserIdList.Count; i < end; ++i)
                {
                    pingPongDto.frdUserId = CommonUtils.BuildString(pingPongDto.frdUserId, ",", frdUserIdList[i].ToString());
                }

                // An empty friend list leaves freshOnline true, so the next heartbeat tries again.
                if(!CommonUtils.IsEmpty(pingPongDto.frdUserId))
                {
                    freshOnline = false;
                }
            }

            GameBridge.yxClient.SendHTTP(pingPongDto);
            // Cleared after sending so the heartbeats in between go out with an empty id list. The
            // count goes up only after the send.
            pingPongDto.frdUserId = string.Empty;
            ++pingPongDto.pingPongCnt;
        }

        /// <summary>
        /// Callback for the idle-disconnect alert. It leaves the park only if a park instance
        /// exists.
        /// </summary>
        static private void ExitPark(object param)
        {
            if (Park.ins != null)
            {
                Park.ins.OnLeave();
            }
        }

        public static void SmartEventCall(object param)
        {
            // p[0] is the event. p[1] is a BaseDto for EVENT_CONNECT_FAIL and a string error code
            // for EVENT_LOGIN_FAIL.
            object[] p = param as object[];
            SmartEvent smartEvent = (SmartEvent) p[0];
            SmartLogic smartLogic = GameBridge.logicMgr.GetLogic<SmartLogic>();
            switch (smartEvent)
            {
                case SmartEvent.EVENT_CONNECT_FAIL:
                {
                    BaseDto dto = (BaseDto) p[1];
                    string reason = dto.resposeJSON.GetRecd<string>("reason");
                    // Only the IDLE reason produces a response, the lost-connection alert;
                    // UNKNOWN, KICK, MANUAL and any other reason do nothing.
                    if (reason == Sfs2X.Util.ClientDisconnectionReason.UNKNOWN)
                    {
                    }
                    else if (reason == Sfs2X.Util.ClientDisconnectionReason.IDLE)
                    {
                        TipMgr.i.Alert(LocalLang.HINT, LocalLang.LOST_CONNECT, LocalLang.OKBTN, ExitPark);
                    }
                    else if (reason == Sfs2X.Util.ClientDisconnectionReason.KICK)
                    {
                    }
                    else if (reason == Sfs2X.Util.ClientDisconnectionReason.MANUAL)
                    {
                    }
                }
                    break;
                case SmartEvent.EVENT_CONNECT_SUCCESS:
                {
                    // A successful connect logs in at once to the dto's zone with extra key/value
                    // pairs: "user_id", "login_rand", and "miei" set to PrisaLin.GetMIEI().
                    smartLogic.Login(string.Empty, string.Empty, smartLogic.smartDto.zone, "user_id", UserMgr.i.strMyUserId, "login_rand", UserMgr.i.loginRand, "miei", PrisaLin.GetMIEI());
                }
                    break;
                case SmartEvent.EVENT_LOGIN_SUCCESS:
                    // Login success leads to a room join, and EVENT_JOIN_ROOM then enters the park
                    // with that room id.
                    smartLogic.JoinRoom();
                    break;
                case SmartEvent.EVENT_JOIN_ROOM:
                    Park.Enter(smartLogic.smartDto.roomId);
                    break;
                case SmartEvent.EVENT_EXIT_ROOM:
                    GameBridge.logicMgr.GetLogic<SmartLogic>().Disconnect();
                    break;
                case SmartEvent.EVENT_LOGIN_FAIL:
                    string errorCode = p[1] as string;
                    switch (errorCode)
                    {
                        // Only error code "3" shows an alert. Any other code is silently ignored.
                        case "3":
                            TipMgr.i.Alert("bad password.");
                            break;
                    }
                    break;
            }
        }

        public static void DoProcessEnd(BaseDto dto)
        {
            // Money is refreshed only after the player has entered the game, and only when the
            // response has "money_data".
            if (!GameBridge.yxClient.IsEnterGame)
            {
                return;
            }
            Hashtable moneyDataHashTable = dto.resposeJSON.GetRecd<Hashtable>("money_data");
            if (moneyDataHashTable != null)
            {
                UserMgr.i.MyUserData.FreshMoney(moneyDataHashTable);
            }
        }

        public static void PlatLoginCallBack(object param)
        {
            DebugTool.LogError(new object[]{"===========================================平台登陆回调：" + param.GetType().ToString() + ", loadui:"});
            BaseDto dto = param as BaseDto;
            LoadUI loadUi = UIParent.GetUI<LoadUI>();
            if (loadUi == null)
            {
                loadUi = UIParent.GetUI<LoadUI>();
                DebugTool.LogError(new object[]{"===========================================平台登陆回调：loadUi 为空："});
            }

            // Any exception from LoadUI's handler is logged and swallowed, so it never reaches the
            // caller.
            try
            {
                loadUi.CallBackPlatLogin(dto);
            }
            catch (Exception e)
            {
                DebugTool.LogError(new object[]{"===========================================平台登陆回调：loadUi 为空："+e.Message});
            }

        }

        public static void PlatSwitchAccountCallBack(object param)
        {
            BaseDto dto = param as BaseDto;
            // Acts only when the current platform reports a platform login. It then logs out, runs
            // Global.GC, and sets LoadUI.isSwitchAccount so LoadUI knows an account switch is
            // under way.
            if (PrisaLin.GetCurrentPlatform().PlatLogin())
            {
                PrisaLin.GetCurrentPlatform().Logout();
                Global.i.GC();
                LoadUI.isSwitchAccount = true;
            }
        }

        public static void WebMultClient(object param)
        {
            string cookieUserId = GameBridge.yxClient.httpManager.GetCookieVal("cookie_user_id");
            // Alerts only when the cookie user id and the current user id are both non-empty and
            // differ. In every other case nothing happens.
            if(!CommonUtils.IsEmpty(cookieUserId) && !CommonUtils.IsEmpty(UserMgr.i.strMyUserId) && cookieUserId != UserMgr.i.strMyUserId)
            {
                TipMgr.i.Alert(LocalLang.WEB_MULT_CLIENT);
                return;
            }
        }
    }
}
