/*
 * Drives the client's startup sequence. Handshake, login, user, achievement, bag, root-config and
 * resource-update requests are each wrapped in a DTO that carries the UI callback, then handed to
 * the matching logic or manager. Login registers LoginSuccess, which decodes the server's notice
 * text and keeps it in loginShowContent until ShowLoginContent displays it. EnterGame either stops
 * at the pet-choosing screen or continues into ChoosePetsCallBack. ChoosePetsCallBack marks the
 * client as entered, fires follow-up data requests, opens guide and award UIs, checks pet counts
 * against adoption limits, and starts a coroutine that spaces out further loads.
 */
using UnityEngine;
using System.Security;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.Dto.Impl;
using Com.Zalsafen.Game.Dto;
using System.Collections.Generic;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Data;

namespace Com.Zalsafen.Game.Logic
{
    /// <summary>
    /// 加载 Service
    /// </summary>
    public class LoadLogic : ABaseLogic
    {
        public LoadLogic()
            : base()
        {
        }

        /// <summary>
        /// Decoded notice text from the latest login response; it stays empty until LoginSuccess
        /// runs, and while empty ShowLoginContent shows nothing.
        /// </summary>
        private string loginShowContent = string.Empty;

        /// <summary>
        /// 进入游戏
        /// </summary>
        public void EnterGame()
        {
            UnityEngine.Debug.Log("[LoadLogic.EnterGame] enter game .");
            // IsEnterGame is set to true only in ChoosePetsCallBack, so once that has run, any
            // later call stops here.
            if (GameBridge.yxClient.IsEnterGame) return;
            client.rootMgr.StartDownDynamic();
            // A main pet of type 0 sends the player to the pet-choosing screen and returns without
            // calling ChoosePetsCallBack. In every other case, including missing user or main-pet
            // data, flow goes straight to ChoosePetsCallBack below.
            if (null != UserMgr.i.MyUserData && null != UserMgr.i.MyUserData.m_MainPetData && UserMgr.i.MyUserData.m_MainPetData.m_PetType == 0)
            {
                if (UserMgr.i.MyUserData.m_MainPetData.m_PetType == 0)
                {
                    AudioFactory.i.PlayMusic("Audio/Music/choose");
                    House.i.EnterYard();
                    PetChooseUI.OpenUI();
                    House.i.chkBG(false);
                    MainUI.i.gameObject.SetActive(false);
                    MenuUI.i.gameObject.SetActive(false);
                }
                return;

            }
            ChoosePetsCallBack();
        }
        /// <summary>
        /// Completes game entry; EnterGame calls it when no pet choice is needed. It reads
        /// UserMgr.i.MyUserData and its pet lists, so user data must already be loaded.
        /// </summary>
        public void ChoosePetsCallBack()
        {
            // Set first, so any EnterGame call made from here on returns early.
            GameBridge.yxClient.IsEnterGame = true;
            logicMgr.GetLogic<BabyLogic>().GetBaby();
            logicMgr.GetLogic<PayLogic>().CheckPayContentIPhone();
            GameBridge.logicMgr.GetLogic<TaskLogic>().FreshTaskList();
            GameBridge.logicMgr.GetLogic<LoadLogic>().ShowLoginContent();
            // On a first entry with the guide running, the first-notice guide screen opens;
            // otherwise the guide advances one step.
            if (UserGuideMgr.i.bIsFirstEnter && UserGuideMgr.i.IsGuideGoing)
            {
                UserGuideUI.OpenUI(E_GUIDE_UI_TYPE.E_GUIDE_FIRST_NOTICE);
            }
            else
            {
                UserGuideMgr.i.DoNextStep();
            }
            CommonTextAreaUI.OpenUI();
            // The login-award panel opens only when all four hold: random award draws remain, no
            // guide is running, the player is in their own room, and today is not signed yet.
            if (LoginAwardsMgr.i.data.leftRandAwardTimes > 0 &&
                !UserGuideMgr.i.IsGuideGoing &&
                UserMgr.i.IsMyRoom &&
                !LoginAwardsMgr.i.bIsTodaySigned)
            {
                UIParent.AddUIToLayer<LoginAwardsUI>(UILayerDef.MiddleLayer, false, null, null);
            }
            if (GlobalParameters.Instance.ActCamera != null && GlobalParameters.Instance.ActCamera.GetComponent<BaseCam>() != null)
            {
                GlobalParameters.Instance.ActCamera.GetComponent<BaseCam>().SwitchMusic(Location.Lobby);
            }

            client.StartCoroutine(EnterGameLoadingDatas());

            int visablePetCnt = UserMgr.i.MyUserData.petsVisibleExpireCnt;
            DebugTool.LogError("============================================================petsVisibleExpireCnt:" + visablePetCnt + ", maxAdoptNumber: " + UserMgr.i.MyUserData.maxAdoptNumber + ", initAdoptNumber:" + UserMgr.i.MyUserData.initAdoptNumber);
            // If petsVisibleExpireCnt exceeds the adoption maximum, the recycle UI opens and the
            // checks below are skipped.
            if (visablePetCnt > UserMgr.i.MyUserData.maxAdoptNumber)
            {
                RecyclePetUI.OpenUI();
            }
            else //小于总领养个数时判断一下当前宠物个数与顺延卡中最长的过期时间
            {
                // Otherwise the visible-pet list is counted. Above maxAdoptNumber gives an alert.
                // Above initAdoptNumber, but within the maximum, leads to a check of the deferred
                // cards.
                List<PetData> allVisablePets = UserMgr.i.MyUserData.GetAllVisablePetDatas(true);
                if (allVisablePets.Count > UserMgr.i.MyUserData.maxAdoptNumber)
                {
                    TipMgr.i.Alert(LocalLang.PETS_CNT_EXCEED);
                }
                else if (allVisablePets.Count > UserMgr.i.MyUserData.initAdoptNumber)
                {
                    List<BagItem> deferCards = UserMgr.i.MyUserData.deferredCards;
                    if (deferCards != null)
                    {
                        DebugTool.LogError("========================================================================================================================deferCards:" + deferCards.Count);
                        BagItem maxDeferCardItem = null;
                        // Picks the card with the latest expireDay; null entries are skipped, and
                        // because the comparison is strict, the first of several equal dates is
                        // kept.
                        for (int i = 0; i < deferCards.Count; ++i)
                        {
                            BagItem bItem = deferCards[i];
                            if (bItem == null) continue;
                            if (maxDeferCardItem == null)
                            {
                                maxDeferCardItem = bItem;
                            }
                            else
                            {
                                if (bItem.expireDay > maxDeferCardItem.expireDay)
                                    maxDeferCardItem = bItem;
                            }
                        }
                        if (maxDeferCardItem != null)
                            DebugTool.LogError("========================================================================================================================maxDeferCardItem:" + maxDeferCardItem.isExpire + ", maxDeferCardItem:" + maxDeferCardItem.expireDay);
                        if (maxDeferCardItem != null && !maxDeferCardItem.isExpire)
                        {
                            // Counts fractional days from server time. A card expiring 2.5 days
                            // from now gives 2.5 < 3 and a confirm dialog whose confirm action
                            // opens the adopt-card shop. A card expiring 3.2 days from now shows
                            // nothing.
                            if ((maxDeferCardItem.expireDay - BaseData.nowServerDateTime).TotalDays < 3)
                            {
                                TipMgr.i.Confirm(String.Format(LocalLang.DEFER_OVERDUE, CommonUtils.GetFormatDate(maxDeferCardItem.expireDay, "yyyy-MM-dd HH:mm:ss")),
                                LocalLang.CONFIRM, ShopMgr.i.OpenAdoptCard, null);
                            }
                        }
                    }
                }
            }

		    StreetMgr.i.ClearNativeFileData();

            UIParent.GetUI<MainUI>().EnterGame();
        }

        /// <summary>
        /// Spaces out follow-up loads: interaction data is requested at once, PingPongData runs 5 s
        /// later, and the bag index request goes out 10 s after that, 15 s after start.
        /// </summary>
        IEnumerator EnterGameLoadingDatas()
        {
            DebugTool.LogError("===============================加载互动的数据");
            InterDto interDto = GameTool.GetDto<InterDto>();
            GameTool.GetLogic<InterLogic>().GetInterData(interDto);
            yield return new WaitForSeconds(5f);
            CallFunctions.PingPongData();
            yield return new WaitForSeconds(10f);
            GameBridge.logicMgr.GetLogic<BagIdxLogic>().ReqGet();
        }

        /// <summary>
        /// 同步加载场景
        /// </summary>
        /// <param name="callback"></param>
        public void LoadLvls(ParamDtoDelegate callback)
        {
            LoadDto dto = GameTool.GetDto<LoadDto>();
            dto.uiCallback = callback;
            // The coroutine only starts here, so this returns before the scene step reports back
            // through callback.
            GameBridge.yxClient.unityClient.StartCoroutine(SyncLoadLvls(dto));
        }

        /// <summary>
        /// 加载场景
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        IEnumerator SyncLoadLvls(BaseDto dto)
        {
            string[] lvls = new string[]{"House"};
            House.OpenScene();

            // The callback fires after a fixed 1.5 s wait, not on any completion signal from
            // House.OpenScene. It is tagged LOAD_LVL so a shared callback can tell which load step
            // finished.
            yield return new WaitForSeconds(1.5f);
            dto.uiCallbackParam = new object[] { LoadProgress.LOAD_LVL };
            dto.ExecuteUICallback();
        }

        /// <summary>
        /// 握手
        /// </summary>
        /// <param name="callback"></param>
        public void HandShake(ParamDtoDelegate callback)
        {
            HandShakeDto dto = GameTool.GetDto<HandShakeDto>();
            dto.uiCallback = callback;
            GameBridge.yxClient.HandShake(dto);
        }

        /// <summary>
        /// 登陆
        /// </summary>
        public void Login(ParamDtoDelegate callback){
            DebugTool.Log("[LoadService.Login]");
            string userName = string.Empty;
            string pwd = string.Empty;
            // Credentials come from the account stored in LoadMgr; the overload below sends them.
            LoadMgr.i.TryGetAccount(out userName, out pwd);
            Login(callback, userName, pwd);
        }

        /// <summary>
        /// 登陆
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="pwd"></param>
        /// <param name="callback"></param>
        public void Login(ParamDtoDelegate callback,string userName,string pwd)
        {
            LoginDto dto = GameTool.GetDto<LoginDto>();
            dto.uiCallback = callback;
            // Besides the UI callback, LoginSuccess runs on the network response and stores the
            // notice text that ShowLoginContent uses later.
            dto.netResponseCallback = LoginSuccess;
            dto.userName = userName;
            dto.pwd = pwd;
            LoginLogic logic = logicMgr.GetLogic<LoginLogic>();
            logic.Login(dto);
        }

        private void LoginSuccess(BaseDto dto)
        {
            // Expects a login_data table in the response whose show_content value is Base64 text;
            // the decoded string replaces any earlier content.
            Hashtable hs = dto.resposeJSON.GetRecd<Hashtable>("login_data");
            loginShowContent = CommonUtils.GetVal<string>(hs, "show_content");
            loginShowContent = CommonUtils.Base64Decode(loginShowContent);
        }

        public void ShowLoginContent()
        {
            DebugTool.LogError("[LoadLogic.LoginSuccess] content : " + loginShowContent);
            if (!CommonUtils.IsEmpty(loginShowContent))
            {
                NoticeUI.GenerateUI();
                NoticeUI.INoteForever(loginShowContent);
            }
        }

        /// <summary>
        /// 获取用户数据
        /// </summary>
        /// <param name="callback"></param>
        public void GetUserData(ParamDtoDelegate callback)
        {
            DebugTool.Log("[LoadService.GetUserData]");
            UserDto dto = GameTool.GetDto<UserDto>();
            dto.uiCallback = callback;
            UserLogic logic = logicMgr.GetLogic<UserLogic>();
            // The request carries the current latitude and longitude from Global.i.locationInfo.
            dto.latitude = Global.i.locationInfo.latitude;
            dto.longitude = Global.i.locationInfo.longitude;
            logic.GetUserData(dto);
        }

        /// <summary>
        /// 获取成就
        /// </summary>
        /// <param name="callback"></param>
        public void GetAchieve(ParamDtoDelegate callback)
        {
            AchievementDto dto = GameTool.GetDto<AchievementDto>();
            dto.uiCallback = callback;
            dto.userId = UserMgr.i.MyUserId;
            // The LOAD_ACHIEVE tag is handed back to the callback so a shared callback can tell
            // which load step completed; GetBag does the same with LOAD_BAG.
            dto.uiCallbackParam = new object[] { LoadProgress.LOAD_ACHIEVE };
            AchievementLogic logic = logicMgr.GetLogic<AchievementLogic>();
            logic.GetAchieveData(dto); 
        }

        /// <summary>
        /// 获取背包数据
        /// </summary>
        /// <param name="callback"></param>
        public void GetBag(ParamDtoDelegate callback)
        {
            BagDto dto = GameTool.GetDto<BagDto>();
            dto.uiCallback = callback;
            dto.uiCallbackParam = new object[] { LoadProgress.LOAD_BAG };
            dto.tUserId = UserMgr.i.strMyUserId;
            BagLogic logic = logicMgr.GetLogic<BagLogic>();
            logic.GetUserBagData(dto);
        }

        /// <summary>
        /// 加载根配置
        /// </summary>
        /// <param name="callback"></param>
        public void LoadRoot(ParamDtoDelegate callback)
        {
            DebugTool.Log("[LoadService.LoadRoot]");
            LoadDto dto = GameTool.GetDto<LoadDto>();
            dto.uiCallback = callback;
            dto.uiCallback = callback;

            // The root file name embeds a version: with strVer "1.2" the path is
            // "down/root_1.2.xml". A non-empty BaseData.curRootVer takes the place of strVer. The
            // same string is passed as both path arguments.
            string path = "down/root_" + GameBridge.yxClient.yxCfgData.strVer + ".xml";
            if (!CommonUtils.IsEmpty(BaseData.curRootVer))
                path = "down/root_" + BaseData.curRootVer + ".xml";
            GameBridge.yxClient.rootMgr.DownLoadRoot(path, path, dto);
        }

        /// <summary>
        /// 更新资源
        /// </summary>
        /// <param name="callback"></param>
        public void UpdRes(ParamDtoDelegate callback)
        {
            DebugTool.Log("[LoadService.UpdRes]");
            LoadDto dto = GameTool.GetDto<LoadDto>();
            dto.uiCallback = callback;
            GameBridge.yxClient.rootMgr.DownUpdRes(dto);
        }
    }
}
