/*
 * Keeps a cache of player records by id in a singleton that is created on first use, fills those
 * records from server payloads, and checks and starts visits to other players' homes.
 * ParseUserData turns a "user_data" table into a UserData. With add set, it reuses the cached
 * record for that id and passes the player's own values on to achievements, login rewards and a
 * cookie. The money, question-mark, greeting and gift-package handlers call into it or update the
 * same records. Visit requests go through CanVisit and the sick-pet check before a UserDto is sent
 * to UserLogic. VipMgr, also a singleton, loads VIP levels from XML into two dictionaries by type.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Data;
using System;
using System.Xml;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Common.Enum;

namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// Holds the record cache and the visit state that the rest of the client reads through
    /// UserMgr.i. Most members read MyUserData, which is only non-null once a record for MyUserId
    /// has been stored.
    /// </summary>
    public class UserMgr
    {
        private static UserMgr _i = null;

        #region 变量声明
        public int loginRand = 0;
        //连续签到天数
        public int continueLoginDays;
        //玩家数据
        private Dictionary<int, UserData> userDict = new Dictionary<int, UserData>();
        //自己的玩家id
        private int myUserId;

        /// <summary>
        /// Holds the id of the home currently shown. IsMyRoom compares it with MyUserId.
        /// </summary>
        private int _curVisitUserId;
        /// <summary>
        /// Holds the last visited player other than the local player. It is only written by the
        /// curVisitUserId setter.
        /// </summary>
        private int _visitId;

        //临时存储玩家接口返回玩家数据对象
        public UserData tUserData;

        /// <summary>
        /// Holds the event id from the last ParseQuestionMarkData response.
        /// </summary>
        public int questionMarkId;

        #endregion
        #region 初始化
        /// <summary>
        /// Private, so the only instance is the one made by the i getter.
        /// </summary>
        private UserMgr()
        {
        }

        /// <summary>
        /// Creates the instance on first read and returns that same object on every later read.
        /// Creation is not guarded by a lock.
        /// </summary>
        public static UserMgr i
        {
            get
            {
                if (_i == null)
                {
                    _i = new UserMgr();
                }
                return _i;
            }
        }

        public int MyUserId
        {
            get
            {
                return myUserId;
            }

            set
            {
                myUserId = value;
            }
        }

        /// <summary>
        /// Gives string access to the same myUserId field. The setter converts its text through
        /// CommonUtils.ParseInt.
        /// </summary>
        public string strMyUserId
        {
            get
            {
                return myUserId.ToString();
            }
            set
            {
                myUserId = CommonUtils.ParseInt(value);
            }
        }
        /// <summary>
        /// The setter copies the value into VisitId only when it differs from MyUserId, so
        /// returning home keeps VisitId on the last other player. MyUserId must already be set for
        /// this comparison to work.
        /// </summary>
        public int curVisitUserId
        {
            get
            {
                return _curVisitUserId;
            }
            set
            {
                _curVisitUserId = value;
                if (_curVisitUserId != MyUserId)
                {
                    VisitId = value;
                }
            }
        }
        /// <summary>
        /// Looks up the record of the home being shown. Returns null when that player has not been
        /// cached.
        /// </summary>
        public UserData VisitData
        {
            get { return GetUserData(curVisitUserId); }
        }

        public int VisitId
        {
            get
            {
                return _visitId;
            }

            set
            {
                _visitId = value;
            }
        }

        /// <summary>
        /// Reads and writes the cache entry under myUserId. The getter returns null rather than
        /// throwing when no entry exists, for example after GC.
        /// </summary>
        public UserData MyUserData
        {
            get
            {
                if (userDict.ContainsKey(myUserId))
                {
                    return userDict[myUserId];
                }
                return null;
            }
            set
            {
                userDict[myUserId] = value;
            }
        }

        #endregion

        /// <summary>
        /// Overwrites any existing entry for the same id.
        /// </summary>
        public void SetUserData(int userId, UserData userData)
        {
            userDict[userId] = userData;
        }

        public UserData GetUserData(int userId)
        {
            return userDict.ContainsKey(userId) ? userDict[userId] : null;
        }

        public bool HasUserData(int userId)
        {
            return userDict.ContainsKey(userId);
        }

        public void GetUserHead(int userId, ResCallback call)
        {

        }

        //花费宝石
        public void PayBone(int nCount)
        {
            //优先扣绑钻
            if (i.MyUserData.moneyData.BindBone > 0)
            {
                i.MyUserData.moneyData.BindBone -= nCount;
                if (i.MyUserData.moneyData.BindBone < 0)
                {
                    i.MyUserData.moneyData.Bone += i.MyUserData.moneyData.BindBone;
                    i.MyUserData.moneyData.BindBone = 0;
                }
            }
            else
            {
                i.MyUserData.moneyData.Bone -= nCount;
            }
        }

        /// <summary>
        /// Empties the whole record cache, including the local player's own record, so MyUserData
        /// returns null until a record is stored again.
        /// </summary>
        public void GC()
        {
            userDict.Clear();
        }
        //解析玩家对象
        public UserData ParseUserData(JSONObject json)
        {
            if(json == null)
            {
                return null;
            }
            DebugTool.LogError("===================================解析玩家数据[UserAction.ParseUserData]:" + json.RecdDataJosn);

            Hashtable userTable = json.GetRecd<Hashtable>("user_data");
            return ParseUserData(userTable);
        }


        /// <summary>
        /// Only updates the local player's own record. It does nothing for other ids or when the
        /// response has no "money_data". The record's moneyData is replaced as a whole by a new
        /// MoneyData built from the three server fields.
        /// </summary>
        public void ParseMoneyData(JSONObject json, UserData userData, bool isStreetCase=false)
        {
            if(userData.userId!=i.MyUserId)
            {
                return;
            }
            Hashtable moneyTable = json.GetRecd<Hashtable>("money_data");
            if (moneyTable== null)
            {
                return;
            }
            
            MoneyData data = new MoneyData();
            data.Bone = CommonUtils.GetVal<int>(moneyTable, "rmb_money");
            data.Gold = CommonUtils.GetVal<int>(moneyTable, "game_money");
            data.BindBone = CommonUtils.GetVal<int>(moneyTable, "bind_money");
            // In street mode, each currency is compared with the values held before this update.
            // Only a positive gain opens a prize window, with that currency's own item id. For
            // example, Gold 100 becoming 150 shows 50. Losses and unchanged values show nothing.
            // This path reads userData.moneyData, so it must already be set.
            if (isStreetCase)
            {
                int nPreGold= userData.moneyData.Gold;
                int nPreBone = userData.moneyData.Bone;
                int nPreBindBone = userData.moneyData.BindBone;

                if (data.Gold - nPreGold>0)
                {
                    BaseItem tBaseItem = new BaseItem();
                    tBaseItem.sId = "60a00101";
                    // The window is opened through DispatchToMainThread, so the UI call runs on
                    // the main thread. The lambda captures the local data and the previous values,
                    // which are not changed after this point.
                    GameBridge.yxClient.DispatchToMainThread((BaseDto a) => {
                        UserUpgradeUI.OpenUI(E_UPGRADE_UI_TYPE.E_GOT_PRIZE, tBaseItem, string.Empty, data.Gold-nPreGold);
                    }, null);
                }
                if (data.Bone - nPreBone > 0)
                {
                    BaseItem tBaseItem = new BaseItem();
                    tBaseItem.sId = "60b00101";
                    GameBridge.yxClient.DispatchToMainThread((BaseDto a) => {
                        UserUpgradeUI.OpenUI(E_UPGRADE_UI_TYPE.E_GOT_PRIZE, tBaseItem, string.Empty, data.Bone - nPreBone);
                    }, null);
                }
                if (data.BindBone - nPreBindBone > 0)
                {
                    BaseItem tBaseItem = new BaseItem();
                    tBaseItem.sId = "60c00101";
                    GameBridge.yxClient.DispatchToMainThread((BaseDto a) => {
                        UserUpgradeUI.OpenUI(E_UPGRADE_UI_TYPE.E_GOT_PRIZE, tBaseItem, string.Empty, data.BindBone - nPreBindBone);
                    }, null);
                }
            }
            userData.moneyData = data;
        }

        //解析玩家对象
        public UserData ParseUserData(Hashtable table, bool add=true)
        {
            if (table == null)
            {
                return null;
            }
            #region 解析数据
            int userId = 0;
            userId = CommonUtils.GetVal<int>(table, "user_id");
            // Reusing the cached object means fields that are only written when present (see the
            // ContainsKey blocks below) keep their older values when a response leaves them out.
            UserData UserData = (add && HasUserData(userId)) ? GetUserData(userId) : new UserData();
            UserData.isRealData = add;
            UserData.strUserId = userId.ToString();
            string nickName = CommonUtils.GetVal<string>(table, "nick_name");
            // The nick name and the later sign, address, birthday and family name arrive
            // Base64-encoded and are decoded here. The head image path is URL-decoded instead.
            UserData.m_NickName = CommonUtils.Base64Decode(nickName);
            UserData.m_nLv = CommonUtils.GetVal<int>(table, "user_level");
            UserData.UserExp = CommonUtils.GetVal<int>(table, "user_exp");

            UserData.m_nGender = CommonUtils.GetVal<int>(table, "user_gender");
            UserData.nPlate = CommonUtils.GetVal<int>(table, "plate");
            UserData.m_nMainPetID = CommonUtils.GetVal<int>(table, "main_pets_id");
            UserData.m_nMainPetType = CommonUtils.GetVal<int>(table, "main_pets_type");
            // Positions are sent as integers scaled by 100000. For example, 1234567 becomes
            // 12.34567f.
            UserData.m_nPosX = (float)CommonUtils.GetVal<long>(table, "pos_x") / 100000f;
            UserData.m_nPosY = (float)CommonUtils.GetVal<long>(table, "pos_y") / 100000f;
            UserData.m_nCare = CommonUtils.GetVal<int>(table, "user_care");
            UserData.m_nPopu = CommonUtils.GetVal<int>(table, "user_popu");
            UserData.VIPBoneNum = CommonUtils.GetVal<int>(table, "vip");
            UserData.VipExtremeCardExpire = CommonUtils.GetVal<string>(table, "extreme_card_expire");
            UserData.m_strHeadImg = CommonUtils.GetVal<string>(table, "head_img");
            UserData.m_strHeadImg = CommonUtils.URLDecode(UserData.m_strHeadImg);
            UserData.m_nHeadImgVer = CommonUtils.GetVal<int>(table, "head_img_ver");

            // Achievement progress for popularity is only updated for the local player's own
            // cached record, not for other players or uncached reads.
            if (add && UserData.userId == UserMgr.i.MyUserId)
            {
                AchievementMgr.i.UpdateAchievementProgress(ETaskActionType.E_POPULARITY, UserData.m_nPopu);
            }

            int online = CommonUtils.GetVal<int>(table, "user_online");
            // Only the value 1 counts as online. Any other value, including a missing field read
            // as 0, means offline.
            UserData.mIsOnline = (online == 1);

            Hashtable json = CommonUtils.GetVal<Hashtable>(table, "user_data_json");
            // Everything from here to the end of the region comes from the nested "user_data_json"
            // table. When that table is absent, these fields keep their previous values on a
            // reused record, or their defaults on a new one.
            if (json != null)
            {
                UserData.mainPetsClotheIds = CommonUtils.GetVal<string>(json, "main_pets_clothes");
                UserData.m_nSign = CommonUtils.GetVal<string>(json, "sign");
                UserData.m_nSign = CommonUtils.Base64Decode(UserData.m_nSign);
                UserData.m_nAddress = CommonUtils.GetVal<string>(json, "address");
                UserData.m_nAddress = CommonUtils.Base64Decode(UserData.m_nAddress);
                UserData.m_Birthday = CommonUtils.GetVal<string>(json, "birthday");
                UserData.m_Birthday = CommonUtils.Base64Decode(UserData.m_Birthday);
                UserData.MaxPower = CommonUtils.GetVal<int>(json, "max_power");
                UserData.Power = CommonUtils.GetVal<int>(json, "power");
                UserData.TravelExp = CommonUtils.GetVal<int>(json, "travel_exp");

                #region 家族信息

                UserData.m_nFamilyId = CommonUtils.GetVal<int>(json, "family_id");
                string familyName = CommonUtils.GetVal<string>(json, "family_name");
                UserData.m_strFamilyName = CommonUtils.Base64Decode(familyName);
                UserData.m_nFamilyPositionLv = CommonUtils.GetVal<int>(json, "family_position");
                UserData.donateMoney = CommonUtils.GetVal<int>(json, "donate_money");
                UserData.todayFamilyLiveness= CommonUtils.GetVal<int>(json, "liveness");
                // When FamilyMgr.isTest is set, the local player's family position and donation
                // are replaced with fixed values after the server values are read.
                if (FamilyMgr.isTest&& UserData.userId == i.myUserId)
                {
                    UserData.m_nFamilyPositionLv = 6;
                    UserData.donateMoney = 1000000;
                }
                #endregion

                UserData.UserExpPool = CommonUtils.GetVal<int>(json, "user_exp_pool");
                UserData.PetsExpPool = CommonUtils.GetVal<int>(json, "pets_exp_pool");
                UserData.UserCarePool = CommonUtils.GetVal<int>(json, "user_care_pool");
                UserData.StrokeCoins = CommonUtils.GetVal<int>(json, "stroke_coins");
                UserData.CareCoins = CommonUtils.GetVal<int>(json, "care_coins");
                UserData.SettleCoins = CommonUtils.GetVal<int>(json, "settle_coins");
                UserData.btyCoins = CommonUtils.GetVal<int>(json, "bty_coins");
                UserData.btyCnt = CommonUtils.GetVal<int>(json, "bty_cnt");
                UserData.doubleExpEndTime = CommonUtils.GetVal<DateTime>(json, "db_exp_end_tm");



                Hashtable feedRobot = CommonUtils.GetVal<Hashtable>(json, "feed_robot");
                UserData.careRobotEndTime = CommonUtils.GetVal<DateTime>(feedRobot, "expire");
                // The server integer is narrowed to byte before the enum cast. The same is done
                // for the guard robot type below.
                UserData.careRobotType = (CareRobotType)(byte)CommonUtils.GetVal<int>(feedRobot, "type");

                Hashtable defendRobot = CommonUtils.GetVal<Hashtable>(json, "defend_robot");
                UserData.guardRobotEndTime = CommonUtils.GetVal<DateTime>(defendRobot, "expire");
                UserData.guardRobotType =(GuardRobotType) (byte)CommonUtils.GetVal<int>(defendRobot, "type");

                UserData.maxAdoptNumber = CommonUtils.GetVal<int>(json, "max_adopt_num");
                // initAdoptNumber keeps the server base value. maxAdoptNumber is raised further by
                // each valid deferred card below.
                UserData.initAdoptNumber = UserData.maxAdoptNumber;
                UserData.maxAdoptNumberForever=CommonUtils.GetVal<int>(json, "max_adopt_num");
                UserData.maxDepotNumber = CommonUtils.GetVal<int>(json, "max_depot_num");

                UserData.loginAwardsTimes = CommonUtils.GetVal<int>(json, "login_reward_cnt");
                UserData.firstPayRewardGet = CommonUtils.GetVal<int>(json, "first_pay_reward_get");
                UserData.monthLoginDaysReward = CommonUtils.GetVal<string>(json, "month_login_days_reward");
                UserData.dailySignDays = CommonUtils.GetVal<string>(json, "daily_sign_days");
                UserData.LastLoginAwardsTime = CommonUtils.GetVal<DateTime>(json, "last_rewards_time");

                UserData.loginAwardsResignTimes = CommonUtils.GetVal<int>(json, "daily_resign_times");
                UserData.nDaiySignDays = CommonUtils.GetVal<int>(json, "daily_sign_all_times");
                UserData.strChargeAwardsGotId = CommonUtils.GetVal<string>(json, "first_charge_pack_ids");
                UserData.vipDailyMLXC = CommonUtils.GetVal<int>(json, "vip_daily_mlxc");
                UserData.vipDailyYGDF= CommonUtils.GetVal<int>(json, "vip_daily_ygdf");
                UserData.nIsOpenedVipPackage = CommonUtils.GetVal<int>(json, "vip_daily_package");
                UserData.nIsGotVipEnergy = CommonUtils.GetVal<int>(json, "daily_power");
                UserData.changeName = CommonUtils.GetVal<int>(json, "nick_name_chged");
                UserData.isStar5= CommonUtils.GetVal<int>(json, "star_five") == 1;
                UserData.giftPackage = CommonUtils.GetVal<int>(json, "gift_package");
                // Copies the player's own sign-in, charge-pack and login-reward state into
                // LoginAwardsMgr. This only happens when the record is being cached.
                if (add && UserData.userId==UserMgr.i.MyUserId)
                {
                    LoginAwardsMgr.i.data.monthContinuousDays = UserData.nDaiySignDays;
                    LoginAwardsMgr.i.data.ParseChargePack(UserData.strChargeAwardsGotId);
                    LoginAwardsMgr.i.data.leftRandAwardTimes = UserData.loginAwardsTimes;
                    LoginAwardsMgr.i.data.isGetChargeGifts = UserData.firstPayRewardGet == 1;
                    LoginAwardsMgr.i.data.ParseMonthLoginDaysAwards(UserData.monthLoginDaysReward);
                    LoginAwardsMgr.i.data.ParseDailySignDays(UserData.dailySignDays);
                }
                UserData.QuestionMarkCnt = CommonUtils.GetVal<int>(json, "question_mark_cnt");
                UserData.TreasureCaseCnt = CommonUtils.GetVal<int>(json, "street_treasure_cnt");

                // These three fields are only assigned when their key is present, so a response
                // without them leaves the current values unchanged.
                if(json.ContainsKey("last_first_trade_time"))
                {
                    DateTime lastTradeDataTime = CommonUtils.GetVal<DateTime>(json, "last_first_trade_time");
                    UserData.LastTradeDateTime = lastTradeDataTime;
                }
                if(json.ContainsKey("mlyc_play_count"))
                {
                    UserData.MLYCPlayCount = CommonUtils.GetVal<int>(json, "mlyc_play_count");
                }
                if (json.ContainsKey("max_ball_play_count"))
                {
                    UserData.MaxBallPlayCount = CommonUtils.GetVal<int>(json, "max_ball_play_count");
                }

                Hashtable street = CommonUtils.GetVal<Hashtable>(json, "street");
                if (street != null)
                {
                    UserData.ParseStreet(street);
                }

                Hashtable deferredCardTable = CommonUtils.GetVal<Hashtable>(json, "deferred_card");

                // The list is rebuilt on every parse that has user_data_json, so old cards are
                // dropped even when "deferred_card" is missing, which leaves it empty.
                UserData.deferredCards = new List<BagItem>();
                if (deferredCardTable != null)
                {
                    foreach (Hashtable item in deferredCardTable.Values)
                    {
                        BagItem item1 = BagMgr.i.ParseBagItem(item, UserData.strUserId);
                        // Entries that fail to parse and expired cards are skipped, so they do not
                        // raise the adopt limit. For example, a server limit of 5 with two valid
                        // cards and one expired card gives maxAdoptNumber 7 and initAdoptNumber 5.
                        if (item1 == null || item1.isExpire)//取消已过期卡牌
                        {
                            continue;
                        }
                        UserData.deferredCards.Add(item1);
                        UserData.maxAdoptNumber++;
                    }
                }
                // The bubble type defaults to 1 when the key is absent.
                UserData.mChatBubbleType = CommonUtils.GetVal<int>(json, "bubble_type", 1);

            }
            #endregion
            // Only cached records of the local player update the "cookie_nick_name" value in the
            // HTTP manager.
            if (add)
            {
                SetUserData(userId, UserData);
                if (UserData.userId == myUserId)
                {
                    GameBridge.yxClient.httpManager.SetCookieVal("cookie_nick_name", UserData.m_NickName);
                }
            }
            return UserData;
        }



        #region 访问玩家家
        /// <summary>
        /// 通过自己的宠物id访问
        /// </summary>
        /// <param name="petId"></param>
        public void VisitBypetId(int petId)
        {
            // When a House exists, it rejects the request if the pet is already in the home being
            // shown. In the player's own home, it also runs the sick-pet check. With no House, the
            // request is sent without these checks.
            if (House.i != null)
            {
                if (UserMgr.i.IsMyRoom)
                {
                    if (MyUserData.ContainsPet(petId))
                    {
                        NoticeUI.INote(LocalLang.ALREADY_IN_MY_HOME);
                        return;
                    }
                    else if(CheckCurPetSickAndHintWhenInMyHome())
                    {
                        return;
                    }
                }
                else
                {
                    if (VisitData != null && VisitData.ContainsPet(petId))
                    {
                        NoticeUI.INote(LocalLang.ALREADY_IN_OTHER_HOME);
                        return;
                    }
                }
            }

            // A pet-based visit sends petId and clears isVisitByUserId. VisitByUserId sets visitId
            // instead.
            UserDto dto = GameTool.GetDto<UserDto>();
            dto.petId = petId;
            dto.isVisitByUserId = false;
            GameBridge.logicMgr.GetLogic<UserLogic>().Visit(dto);
        }

        /// <summary>
        /// Only the local player's own id hides the button. Blacklists and the current room are
        /// checked separately by CanVisit.
        /// </summary>
        public bool ShowVisitBtn(int userId)
        {
            return (userId != myUserId);
        }

        public bool CanVisit(int userId)
        {
            string strHint = null;
            return CanVisit(userId, out strHint);
        }

        //true成功  false失败
        public bool CanVisitAndHint(int userId)
        {
            // The sick-pet check runs first and shows its own alert, so a blocked visit never
            // reaches CanVisit.
            if(UserMgr.i.CheckCurPetSickAndHintWhenInMyHome())
            {
                return false;
            }
            string strHint = null;
            bool bSucc = CanVisit(userId, out strHint);
            if (!bSucc&&strHint!=null)
            {
                TipMgr.i.Alert(strHint);
            }
            return bSucc;
        }

        /// <summary>
        /// The checks run in order and the first match wins. Blacklisted by the player, then
        /// blacklisting the player, then own id while at home, then the home already being shown,
        /// then own id from elsewhere. That last case returns false with no hint, so
        /// CanVisitAndHint shows nothing for it.
        /// </summary>
        private bool CanVisit(int userId, out string hint)
        {
            hint = null;
            if (FrdMgr.i.ContainsBlack(userId))
            {
                hint = LocalLang.IN_BLACK;
                return false;
            }
            if (FrdMgr.i.ContainsBlacked(userId))
            {
                hint = LocalLang.IN_BLACKED;
                return false;
            }
            if (IsMyRoom && userId == myUserId)
            {
                hint = LocalLang.ALREADY_IN_MY_HOME;
                return false;
            }
            if (House.i != null && curVisitUserId == userId)
            {
                hint = LocalLang.ALREADY_IN_OTHER_HOME;
                return false;
            }
            if (userId == myUserId)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 通过玩家id访问
        /// </summary>
        /// <param name="userId"></param>
        public void VisitByUserId(int userId)
        {
            if (!CanVisitAndHint(userId))
                return;
            UserDto dto = GameTool.GetDto<UserDto>();
            dto.visitId = userId;
            dto.isVisitByUserId = true;
            GameBridge.logicMgr.GetLogic<UserLogic>().Visit(dto);
        }

        // 是否有帐号
        public bool HasAccount
        {
            get
            {
                // Both the remembered account name and the password must be non-empty for this to
                // be true.
                string userName = UnityTools.GetPlayerPrefsString("prefsRememberAccount");
                string userPass = UnityTools.GetPlayerPrefsString("prefsRememberPWD");
                return !CommonUtils.IsEmpty(userName) && !CommonUtils.IsEmpty(userPass);
            }
        }

        /// <summary>
        /// Decides between own-home and visiting behaviour in the visit checks and the sick-pet
        /// check.
        /// </summary>
        public bool IsMyRoom
        {
            get
            {
                return UserMgr.i.curVisitUserId == UserMgr.i.MyUserId;
            }
        }
        #endregion



        /// <summary>
        /// Writes the new question-mark count into the local player's record and keeps the event id
        /// in questionMarkId. The record must already exist.
        /// </summary>
        public void ParseQuestionMarkData(JSONObject json)
        {
            Debug.Log("解析街道随机事件消息");
            Debug.Log("发送数据 ： " + json.SendDataJosn);
            Debug.Log("接收数据 ： " + json.RecdDataJosn);

            i.MyUserData.QuestionMarkCnt = json.GetRecd<int>("question_mark_cnt");

            Debug.Log("questionMarkCnt : " + i.MyUserData.QuestionMarkCnt);

            questionMarkId = json.GetRecd<int>("question_event_id");

            Debug.Log("questionMarkId : " + questionMarkId);

        }
        //返回true代表阻止下面访问
        public bool CheckCurPetSickAndHintWhenInMyHome()
        {
            // Returns true to stop a visit, after showing an alert. It only applies while in the
            // player's own room at a home location. Anywhere else it returns false without
            // changing the selection.
            if (UserMgr.i.IsMyRoom&&GlobalParameters.IsHomeLocation)
            {
                PetData curSelPetData = null;
                // When none of the player's pets are in the scene, the first visible pet is
                // chosen. GetAllMyPetVisibleDatas gets 2 in Lobby and 1 in Lobby2. That pet
                // becomes the selection in both MyUserData and PetAICtrl. In any other location
                // nothing is found, so the lack-of-pet alert blocks the visit.
                if(PetAICtrl.i.PetListInCurScene(UserMgr.i.myUserId).Count == 0)
                {
                    if(GlobalParameters.CurLocation==Location.Lobby)
                    {
                        List<PetData> petDatas = UserMgr.i.MyUserData.GetAllMyPetVisibleDatas(2);
                        if(petDatas!=null&& petDatas.Count > 0)
                        {
                            curSelPetData = petDatas[0];
                        }
                    }else  if (GlobalParameters.CurLocation == Location.Lobby2)
                    {
                        List<PetData> petDatas = UserMgr.i.MyUserData.GetAllMyPetVisibleDatas(1);
                        if (petDatas != null && petDatas.Count > 0)
                        {
                            curSelPetData = petDatas[0];
                        }
                    }
                    if(curSelPetData == null)
                    {
                        TipMgr.i.Alert(string.Format(LocalLang.LACK_SELECT_PET));
                        return true;
                    }
                    UserMgr.i.MyUserData.CurSelPetData = curSelPetData;
                    PetAICtrl.i.myLastSelPetData = curSelPetData;
                }
                else
                {
                    // When pets are already in the scene, the last pet chosen through PetAICtrl is
                    // reused, and it may be null.
                    UserMgr.i.MyUserData.CurSelPetData = PetAICtrl.i.myLastSelPetData;
                }
                // A selected pet that is sick blocks the visit, and the alert names that pet.
                if (UserMgr.i.MyUserData.CurSelPetData != null&& UserMgr.i.MyUserData.CurSelPetData.m_IsSick)
                {
                    TipMgr.i.Alert(CommonUtils.Format(LocalLang.SICK_TO_PARK,UserMgr.i.MyUserData.CurSelPetData.m_NickName));
                    return true;
                }
            }
            return false;
        }

        public void ParseBaiNianData(JSONObject json)
        {
            Debug.LogError("解析拜年消息");
            Debug.LogError("发送数据 ： " + json.SendDataJosn);
            Debug.LogError("接收数据 ： " + json.RecdDataJosn);

            // Caches the "user_data" part through the JSON overload, then passes the same response
            // to ActivityMgr.
            ParseUserData(json);
            ActivityMgr.i.ParseActivityData(json);

        }
        /// <summary>
        /// 兑换物品
        /// </summary>
        /// <param name="dto"></param>
        public  void ParseGiftPackageData(BaseDto dto)
        {
            
            Hashtable moneytb = dto.GetRecd<Hashtable>("money_data");
            string str = LocalLang.SUCCESS_GET_EXCHANGE + "\n" + LocalLang.CONRATULATE_GOT + ":";
           
            if (moneytb != null)
            {
                int goldNum = CommonUtils.GetVal<int>(moneytb, "add_game_money");
                int boneNum = CommonUtils.GetVal<int>(moneytb, "add_bind_money");
                // Only positive amounts are added. For example, add_game_money 100 appends 【100
                // followed by the gold label and 】. Bind money uses the bone label.
                if(goldNum>0)
                {
                    str += "【" + goldNum + LocalLang.GOLD + "】";
                }
                if(boneNum>0)
                {
                    str += "【" + boneNum + LocalLang.BONE + "】";
                }
                
            }
            //解析玩家数据
            Hashtable userDataTable = dto.GetRecd<Hashtable>("user_data");
            if (userDataTable != null)
            {
                i.ParseUserData(userDataTable);
            }
            //解析背包数据
            Hashtable bagTable = dto.GetRecd<Hashtable>("bag_data");
            if (bagTable != null)
            {
                foreach (string slotIdStr in bagTable.Keys)
                {
                    Hashtable itemTable = CommonUtils.GetVal<Hashtable>(bagTable, slotIdStr);
                    string  itemId = CommonUtils.GetVal<string>(itemTable, "item_id");
                    StdItem item = ItemMgr.i.GetStdItem(itemId);
                    // An item without a standard definition adds no name to the message but is
                    // still added to the bag.
                    if(item!=null)
                    {
                        str += "【" + item.name+"】";
                    }
                      BagMgr.i.AddItem(itemTable);
                }
            }
            TipMgr.i.Alert(str);
        }
    }
    /// <summary>
    /// One VIP level row from the config XML. nType picks the dictionary it goes into.
    /// </summary>
    public class VipItem
    {
        public int nLv = 0;
        public int nType = 0;//1勇者Vip  2至尊vip
        public string strPrivilege = string.Empty;
    }
    /// <summary>
    /// Singleton that holds VIP level tables keyed by level and the daily-claim state for VIP
    /// rewards.
    /// </summary>
    public class VipMgr
    {
        //普通vip列表
        public Dictionary<int, VipItem> normalVipDict = new Dictionary<int, VipItem>();
        //至尊vip列表
        public Dictionary<int, VipItem> superVipDict = new Dictionary<int, VipItem>();

        public List<YxWrapItemData> normalViplt = new List<YxWrapItemData>();
        public List<YxWrapItemData> superViplt = new List<YxWrapItemData>();
        private static VipMgr ins;

        private bool _IsGetPackage = false;
        private bool _IsGetEnergy = false;

        /// <summary>
        /// True when set locally or when the server record says the package was opened. Setting
        /// false cannot hide the server flag. Both getters read MyUserData, so the local player's
        /// record must exist.
        /// </summary>
        public bool IsGetPackage
        {
            get { return _IsGetPackage||UserMgr.i.MyUserData.IsOpenedVipPackage; }
            set { _IsGetPackage = value; }
        }

        public bool IsGetEnergy
        {
            get { return _IsGetEnergy||UserMgr.i.MyUserData.IsGotVipEnergy; }
            set { _IsGetEnergy = value; }
        }

        public static VipMgr i
        {
            get
            {
                if (ins == null)
                {
                    ins = new VipMgr();
                }
                return ins;
            }
        }

        /// <summary>
        /// Drops only the normal VIP dictionary. superVipDict and both lists keep their contents.
        /// </summary>
        public void GC()
        {
            normalVipDict = null;
        }

        #region 解析数据
        public void ParseVipPackage(JSONObject json)
        {
            Hashtable table = json.GetRecd<Hashtable>("bag_data");
            // Adds the items in "bag_data" to the local player's bag through BagMgr.
            BagMgr.i.ParseDataAndAddItem(table, UserMgr.i.strMyUserId, false,true,false);
        }

        /// <summary>
        /// Loader callback. It passes the loaded object to the xml setter as a string.
        /// </summary>
        public void OnXmlLoaded(string path, string name, object obj, object param)
        {
            xml = obj as string;
        }

        /// <summary>
        /// Setting this parses every child node of the XML text. The setter has no getter.
        /// </summary>
        public string xml
        {
            set
            {
                var nodes = XMLFactory.GetChildNodes(value);
                foreach (XmlNode node in nodes)
                {
                    VipItem ent = new VipItem();
                    foreach (XmlAttribute att in node.Attributes)
                    {
                        switch (att.Name)
                        {
                            case "type":
                                ent.nType = CommonUtils.ParseInt(att.Value);
                                break;
                            case "level":
                                ent.nLv = CommonUtils.ParseInt(att.Value);
                                break;
                            case "privilege":
                                // Turns literal backslash-n sequences in the attribute into real
                                // line breaks. Attributes with other names are ignored.
                                ent.strPrivilege = att.Value.Replace("\\n", "\n");
                                break;
                        }
                    }
                    // Only type 1 goes to normalVipDict. Any other value, including 0 when the
                    // attribute is missing, goes to superVipDict. A repeated level replaces the
                    // earlier entry.
                    if (ent.nType == 1)
                    {
                        normalVipDict[ent.nLv] = ent;
                    }
                    else
                    {
                        superVipDict[ent.nLv] = ent;
                    }
                }

            }
        }
        #endregion

        #region VIP特殊权限
        #region VIP特权码
        static Dictionary<string, int> privilegeCodes;
        #endregion
        #endregion
    }
}
