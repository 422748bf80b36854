/*
 * Handles user replies. Commands "1" and "3" load a full user: task, user, pet and money data in
 * that order. For "1", it then runs House.EnterMyHouse at once. For "3", it records the visited
 * user and sets VisitGetBagData as the net callback, which starts a bag request whose UI callback
 * is House.VisitUser. Most other commands update parts of the current user's data through UserMgr
 * and related managers. Failures mostly show localized alerts chosen by dto.retType.
 */
using System;
using Com.Zalsafen.Common.Action;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;

namespace Com.Zalsafen.Game.Action
{
    using System.Collections;

    public class UserAction : AbstractBaseAction
    {
        public override void DoSuccess(BaseDto dto)
        {
            // The base handler runs first. Its work happens before any of the command-specific
            // parsing below.
            base.DoSuccess(dto);
            DebugTool.Log("[UserAction.DoSuccess]");
            JSONObject resp = dto.resposeJSON;
            switch (dto.cmd)
            {
                case "1": GetUserDataSuccess(dto); break;
                // Commands "1" and "3" share one handler, which branches on dto.cmd inside.
                case "3": GetUserDataSuccess(dto); break;
                case "5": HelpCleanSuccess(dto); break;
                case "6": ParseUserInfo(dto); break;
                case "10": ParseExpData(resp); break;
                case "11": ParseCoinData(resp); break;
                case "17": ParseUserCareData(resp); break;
                case "7": ParseUserInfo(dto); break;
                //机器人支付成功返回并且获取了用户最新数据
                case "14": ParseRobotData(dto); break;
                // 领取vip奖励 福利时间
                case "13":
                // Command "13" has no body of its own and falls through to "12", so both parse VIP
                // data.
                case "12": ParseVipData(resp); break;
                case "15": UserMgr.i.ParseQuestionMarkData(resp); break;
                case "16": ParseStreetTreasureCase(resp); break;
                case "18": ParseMLYCData(resp); break;
                case "19": UserMgr.i.ParseUserData(resp); break;
                case "21": UserMgr.i.ParseBaiNianData(resp); break;
                // Command "22" is the only case here that passes the whole dto rather than the
                // response JSON.
                case "22": UserMgr.i.ParseGiftPackageData(dto); break;
            }
        }

        public override void DoFail(BaseDto dto)
        {
            switch (dto.cmd)
            {
                case "15":
                    break;
                case "3":
                    // On a failed visit, the wait UI is hidden on the main thread. The lambda
                    // ignores its null argument.
                    GameBridge.yxClient.DispatchToMainThread((a) =>
                    {
                        UIParent.GetUI<WaitUI>().SetShow(false);
                    }, null);
                    break;
                case "7":
                    // retType is compared through its text form, so the code must read exactly
                    // "10007".
                    if (dto.retType.ToString() == "10007")
                    {
                        TipMgr.i.Alert(LocalLang.DIRTY_WORD);
                    }
                    break;
                case "22":
                    switch (dto.retType.ToString())
                    {
                        //兑换码不存在
                        case "4":
                            // Codes "4" and "5" show the same prompt, and other codes for command
                            // "22" show nothing.
                            TipMgr.i.Alert(LocalLang.INPUT_PACKAGE_CODE);
                            break;
                        //兑换码相同
                        case "5":
                            TipMgr.i.Alert(LocalLang.INPUT_PACKAGE_CODE);
                            break;
                        //兑换码已经被使用
                        case "6":
                            TipMgr.i.Alert(LocalLang.EXCHG_CODE_USED);
                            break;
                    }
                    break;
            }
        }

        private void ParseRobotData(BaseDto dto)
        {
            // User data is parsed before ChargeSuccessCallBack, so the callback runs after the new
            // user data is in UserMgr.
            UserMgr.i.ParseUserData(dto.resposeJSON);
            RobotMgr.i.ChargeSuccessCallBack();
        }

        private void ParseUserInfo(BaseDto dto)
        {
            UserMgr.i.ParseUserData(dto.resposeJSON);
        }

        private void HelpCleanSuccess(BaseDto dto)
        {
            JSONObject resp = dto.resposeJSON;
            UserData userData = ParseUserData(resp);

            // The UI callback is run only after the user data from the reply has been parsed.
            dto.ExecuteUICallback();
        }

        private void GetUserDataSuccess(BaseDto dto)
        {
            JSONObject resp = dto.resposeJSON;

            Hashtable task_data = resp.GetRecd<Hashtable>("task_data");
            // Task data is parsed before the user, so task state is in place before the house or
            // visit logic below.
            TaskMgr.i.ParseTaskData(task_data);

            // The user is parsed first because the pet and money parsers attach their results to
            // this UserData instance.
            UserData userData = ParseUserData(resp);
            ParsePetsData(resp, userData);
            ParseMoneyData(resp, userData);


            //进入小屋，需要先预载个人小屋基础资源
            if (userData.userId == UserMgr.i.MyUserId)
            {
                // For your own user, the plate value is stored as a cookie. It is concatenated
                // with "" to make the string that SetCookieVal takes.
                GameBridge.yxClient.httpManager.SetCookieVal("cookie_user_plate", userData.nPlate + "");
                dto.uiCallbackParam = new object[] { LoadProgress.LOAD_USER };
                UserMgr.i.curVisitUserId = UserMgr.i.MyUserId;
            }

            // If command "3" targets your own user, this block replaces the uiCallbackParam and
            // curVisitUserId set just above.
            if (dto.cmd == "3")
            {
                UserMgr.i.VisitId = userData.userId;
                // 当前被访问的userId
                UserMgr.i.curVisitUserId = UserMgr.i.VisitId;

                dto.userId = userData.userId;
                (dto as UserDto).visitId = userData.userId;
                // The visit continues in VisitGetBagData. The dto itself is stored as the UI
                // callback parameter so it can be handed on to the bag request.
                dto.netResponseCallback = VisitGetBagData;
                dto.uiCallbackParam = dto;

                // 访问好友小屋统计
                if (FrdMgr.i.ContainsFrd(userData.userId))
                {
                        // Only visits to users in the friend list count toward the friend-visit
                        // task. Every visit counts once toward the player-visit task and
                        // achievement below.
                        TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_VISIT_FRIEND, 1, true);
                }

                AchievementMgr.i.UpdateAchievementProgress(ETaskActionType.E_VISIT_PLAYER, 1, true);
                TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_VISIT_PLAYER, 1, true);

                // 访问其他用户地图，宠物表情需要从任务完成状态改为初始状态 与母舰保持一致
                for (int i = 0; i < userData.GetAllVisablePetDatas().Count; i++)
                {
                    PetData pet = userData.GetAllVisablePetDatas()[i];
                    // Every visible pet, including your own, has initState reset to its current
                    // spirit value.
                    pet.initState = pet.m_Spirit;
                    if (pet.userId != UserMgr.i.MyUserId)
                    {
                        // Only other users' pets get an emotion flag: true when the emotion stage
                        // is exactly 1, false for any other stage. The entry is keyed by pet id
                        // and overwritten on each visit.
                        if (pet.m_emotion.GetStage() == 1)
                        {
                            PetCareMgr.i.petEmotionFlag[pet.m_PetId] = true;
                        }
                        else
                        {
                            PetCareMgr.i.petEmotionFlag[pet.m_PetId] = false;
                        }
                    }
                }


            }
            else if (dto.cmd == "1")
            {
                // For command "1", the callback is set and then run right away, rather than being
                // left for the caller.
                dto.userId = userData.userId;
                dto.netResponseCallback = House.EnterMyHouse;
                dto.ExecuteNetResponseCallback();
            }
        }

        private void VisitGetBagData(BaseDto dto)
        {
            // A new BagDto targets the visited user, with VisitId turned to a string. Its UI
            // callback, House.VisitUser, receives the incoming dto's uiCallbackParam.
            BagDto d = GameTool.GetDto<BagDto>();
            d.tUserId = UserMgr.i.VisitId.ToString();
            d.uiCallback = House.VisitUser;
            d.uiCallbackParam = dto.uiCallbackParam;

            // The bag request goes through BagLogic, so the visit finishes only after the bag
            // reply triggers House.VisitUser.
            client.logicMgr.GetLogic<BagLogic>().GetUserBagData(d);
        }

        #region 解析数据
        private UserData ParseUserData(JSONObject json)
        {
            // Thin wrapper that returns the UserData that UserMgr builds from the reply.
            return UserMgr.i.ParseUserData(json);
        }

        private void ParsePetsData(JSONObject json, UserData userData)
        {
            // Pet parsing goes through PetLogic, which attaches the pets to the given userData.
            client.logicMgr.GetLogic<PetLogic>().ParsePetsData(json, userData);
        }

        /// <summary>
        /// Money is updated only for your own user, and only when the reply has "money_data".
        /// Otherwise the old values stay. A fresh MoneyData is built from "rmb_money", "game_money"
        /// and "bind_money" and replaces the old one. With isStreetCase, each currency that went up
        /// also queues a prize popup showing the gain.
        /// </summary>
        private void ParseMoneyData(JSONObject json, UserData userData, bool isStreetCase = false)
        {
            //只刷新自己的金币和骨头
            if (userData.userId != UserMgr.i.MyUserId)
            {
                return;
            }
            Hashtable jsonData = json.GetRecd<Hashtable>("money_data");
            if (jsonData == null)
            {
                return;
            }
            MoneyData moneyData = new MoneyData();

            // A field missing from "money_data" yields whatever GetVal returns for it, and that
            // value replaces the old amount.
            moneyData.Bone = CommonUtils.GetVal<int>(jsonData, "rmb_money");
            moneyData.Gold = CommonUtils.GetVal<int>(jsonData, "game_money");
            moneyData.BindBone = CommonUtils.GetVal<int>(jsonData, "bind_money");

            if (isStreetCase)
            {
                // The previous amounts must be read here, before the replacement further down, or
                // every gain would work out to zero.
                int nPreGold = userData.moneyData.Gold;
                int nPreBone = userData.moneyData.Bone;
                int nPreBindBone = userData.moneyData.BindBone;

                // The popup shows only for a positive gain. For example, Gold going from 500 to
                // 650 shows 150, while 650 to 650 or lower shows nothing.
                if (0 < moneyData.Gold - nPreGold)
                {
                    BaseItem item = new BaseItem();
                    item.sId = "60a00101";
                    // The popup is opened on the main thread. The lambda uses item, moneyData and
                    // nPreGold from this call.
                    GameBridge.yxClient.DispatchToMainThread((a) =>
                    {
                        UserUpgradeUI.OpenUI(E_UPGRADE_UI_TYPE.E_GOT_PRIZE, item, string.Empty, moneyData.Gold - nPreGold);
                    }, null);
                }
                if (0 < moneyData.Bone - nPreBone)
                {
                    BaseItem item = new BaseItem();
                    item.sId = "60b00101";
                    GameBridge.yxClient.DispatchToMainThread((a) =>
                    {
                        UserUpgradeUI.OpenUI(E_UPGRADE_UI_TYPE.E_GOT_PRIZE, item, string.Empty, moneyData.Bone - nPreBone);
                    }, null);
                }
                if (0 < moneyData.BindBone - nPreBindBone)
                {
                    BaseItem item = new BaseItem();
                    item.sId = "60c00101";
                    GameBridge.yxClient.DispatchToMainThread((a) =>
                    {
                        UserUpgradeUI.OpenUI(E_UPGRADE_UI_TYPE.E_GOT_PRIZE, item, string.Empty, moneyData.BindBone - nPreBindBone);
                    }, null);
                }
            }

            // The whole MoneyData object is swapped in at the end, after the street-case
            // comparisons have read the old one.
            userData.moneyData = moneyData;
        }

        private void ParseBagData(JSONObject json, UserData userData)
        {
        }

        //领取经验解析方法
        private void ParseExpData(JSONObject json)
        {
            //修改宠物等级
            Hashtable petsData = json.GetRecd<Hashtable>("pets_data");
            // Each pet entry is looked up by "pets_id", and only the fields present in the reply
            // are changed. For example, an entry with "exp" but no "level" keeps the pet's old
            // level.
            if (petsData != null)
                foreach (Hashtable petData in petsData.Values)
                {
                    if (petData != null)
                    {
                        int petId = CommonUtils.GetVal<int>(petData, "pets_id");
                        if (petData.ContainsKey("level"))
                        {
                            int level = CommonUtils.GetVal<int>(petData, "level");
                            PetDataMgr.i.GetPetData(petId).level = level;
                        }
                        if (petData.ContainsKey("exp"))
                        {
                            int exp = CommonUtils.GetVal<int>(petData, "exp");
                            PetDataMgr.i.GetPetData(petId).PetExp = exp;
                        }
                        if (petData.ContainsKey("fbx_scale"))
                        {
                            int fbxScaleStage = CommonUtils.GetVal<int>(petData, "fbx_scale");
                            PetDataMgr.i.GetPetData(petId).mFbxScaleStage = fbxScaleStage;
                        }
                    }
                }
            //修改用户等级
            Hashtable userData = json.GetRecd<Hashtable>("user_data");
            // Level and experience from "user_data" are always written to your own user,
            // MyUserData.
            if (userData != null)
            {
                if (userData.ContainsKey("user_level"))
                {
                    UserMgr.i.MyUserData.m_nLv = CommonUtils.GetVal<int>(userData, "user_level");
                }
                if (userData.ContainsKey("user_exp"))
                {
                    UserMgr.i.MyUserData.UserExp = CommonUtils.GetVal<int>(userData, "user_exp");
                }
            }
            //剩余经验值
            if (json.RecdHasKey("pets_exp_pool"))
            {
                // Each pool is updated only when its key is in the reply. Otherwise the previous
                // value stays.
                UserMgr.i.MyUserData.PetsExpPool = json.GetRecd<int>("pets_exp_pool");
            }
            //剩余经验值
            if (json.RecdHasKey("user_exp_pool"))
            {
                UserMgr.i.MyUserData.UserExpPool = json.GetRecd<int>("user_exp_pool");
            }
        }
        //更新拉屎、便便的值
        private void ParseCoinData(JSONObject json)
        {
            Debug.Log("发送数据： " + json.SendDataJosn);
            Debug.Log("接收数据： " + json.RecdDataJosn);
            // Each coin count is updated only when its key is present, so a reply may change one
            // count and leave the other.
            if (json.RecdHasKey("settle_coins"))
            {
                UserMgr.i.MyUserData.SettleCoins = json.GetRecd<int>("settle_coins");
            }
            if (json.RecdHasKey("stroke_coins"))
            {
                UserMgr.i.MyUserData.StrokeCoins = json.GetRecd<int>("stroke_coins");
            }
        }
        //更新用户关爱值的值
        private void ParseUserCareData(JSONObject json)
        {
            // Care value and care pool are set separately, and only for the keys the reply
            // contains.
            if (json.RecdHasKey("user_care"))
            {
                UserMgr.i.MyUserData.m_nCare = json.GetRecd<int>("user_care");
            }
            if (json.RecdHasKey("user_care_pool"))
            {
                UserMgr.i.MyUserData.UserCarePool = json.GetRecd<int>("user_care_pool");
            }
        }
        //解析会员福利数据
        private void ParseVipData(JSONObject json)
        {
            //用户文字数据
            UserMgr.i.ParseUserData(json);
            //小屋信息福利数据
            VipMgr.i.ParseVipPackage(json);
        }
        //解析街区宝箱数据
        private void ParseStreetTreasureCase(JSONObject json)
        {
            //user_data
            UserMgr.i.ParseUserData(json);
            //miniLoot
            StreetMgr.i.ParseTreasureCase(json);
            //money_data
            ParseMoneyData(json, UserMgr.i.MyUserData,true);
            //bag_data
            BagMgr.i.ParseDataAndAddItem(json.GetRecd<Hashtable>("bag_data"), UserMgr.i.strMyUserId, false, false, true);
        }

        //更新魅力衣柜
        private void ParseMLYCData(JSONObject json)
        {
            // This handler only logs the request and the reply. It changes no data.
            Debug.LogError("解析用户魅力衣柜消息");
            Debug.Log("发送数据： " + json.SendDataJosn);
            Debug.Log("接收数据： " + json.RecdDataJosn);
        }
        #endregion
    }
}
