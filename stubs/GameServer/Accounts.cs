// Stand-in for the game's server: the handshake, login, register, binding, find-password, the user's own tables, VIP (user cmds 12, 13, 19) and the rating (user cmd 20).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading;
using System.Xml;

namespace GameServer
{
    public partial class Account
    {
        /// <summary>
        /// The bones that the account paid for (a test's own Recharge): its VIP.
        /// </summary>
        public int paid;
        public DateTime extremeCardExpire = DateTime.MinValue;
        // The days the VIP's daily package and daily power were taken.
        public DateTime vipPackageDay = DateTime.MinValue;
        public DateTime vipPowerDay = DateTime.MinValue;
        public bool starFive;
    }

    public partial class GameData
    {
        /// <summary>
        /// The setting GAME_SERVER_STAR_5: the rating button offered (the handshake's star_5), unless "0".
        /// </summary>
        public bool star5 = Environment.GetEnvironmentVariable("GAME_SERVER_STAR_5") != "0";
        // The bones paid that make the first VIP level (UserData.vipArr); the extreme card (VipUI
        // NormalUdp buys it for its shop price) lasts a month and opens the daily package (one
        // of the item) and the daily power.
        public const int VipBones = 300;
        public const string ExtremeCardId = "60e00101";
        public const string VipPackageItem = "60700001";
        public const int VipDailyPower = 18;

        private void HandShake(JsonObject req, JsonObject ret)
        {
            // The client keeps plat, game_id and miei of its own request as cookies.
            ret["plat"] = Str(req, "plat");
            ret["game_id"] = Int(req, "game_id");
            ret["miei"] = Str(req, "miei");
            JsonObject hs = new JsonObject();
            hs["ver"] = ver;
            hs["cur_root_ver"] = ver;
            hs["res_upd_ver"] = resUpdVer;
            hs["img_folder"] = "img/";
            hs["first_pay_double"] = 1;
            hs["bone_n_day"] = 0;
            hs["star_5"] = star5 ? 1 : 0;
            hs["gift_package_view"] = 1;
            hs["ignore_online"] = "2";
            hs["act_start_time"] = SpringStart.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            hs["act_end_time"] = SpringEnd.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            ret["handshake_data"] = hs;
        }

        private void Login(JsonObject req, string cmd, Account me, JsonObject ret)
        {
            switch (cmd)
            {
                case "1":
                {
                    string name = Str(req, "user_name");
                    string pwd = Str(req, "pwd");
                    Account acc = null;
                    if (name.Length == 0 && pwd.Length == 0)
                    {
                        // No saved account: the account registered from this device, if any.
                        string miei = Str(req, "miei");
                        acc = miei.Length == 0 ? null : accounts.Values.LastOrDefault(a => a.miei == miei && a.userName.Length == 0);
                    }
                    else
                    {
                        acc = FindAccount(name);
                        if (acc != null && acc.pwd != pwd)
                        {
                            // LoginAction: "1" wrong password.
                            Fail(ret, "1");
                            return;
                        }
                    }
                    if (acc == null)
                    {
                        // LoginAction: "2" no such user.
                        Fail(ret, "2");
                        return;
                    }
                    LoginData(acc, ret);
                    break;
                }
                case "2":
                {
                    Account acc = Register(req);
                    LoginData(acc, ret);
                    break;
                }
                case "3":
                {
                    // Binds a name, a password and an e-mail to the signed-in account.
                    if (me == null)
                    {
                        Fail(ret, "2");
                        return;
                    }
                    string name = Str(req, "user_name");
                    Account other = FindAccount(name);
                    if (name.Length == 0 || (other != null && other != me))
                    {
                        // BindAccountUI: "4" the account exists.
                        Fail(ret, "4");
                        return;
                    }
                    me.userName = name;
                    me.pwd = Str(req, "pwd");
                    me.email = Str(req, "find_pwd_email");
                    break;
                }
            }
        }

        /// <summary>
        /// By account name, or by plate number (the login screen asks for either).
        /// </summary>
        private Account FindAccount(string name)
        {
            if (name.Length == 0)
            {
                return null;
            }
            Account acc = accounts.Values.FirstOrDefault(a => a.userName == name);
            int plate;
            if (acc == null && int.TryParse(name, out plate))
            {
                acc = accounts.Values.FirstOrDefault(a => a.plate == plate && a.pwd.Length > 0);
            }
            return acc;
        }

        private Account Register(JsonObject req)
        {
            Account acc = new Account();
            acc.userId = nextUserId++;
            acc.plate = acc.userId;
            acc.userName = Str(req, "user_name");
            acc.pwd = Str(req, "pwd");
            acc.miei = Str(req, "miei");
            acc.nickName = Str(req, "nick_name");
            acc.gender = Int(req, "user_gender");
            acc.gameMoney = NewGameMoney;
            acc.bindMoney = NewBindMoney;
            accounts[acc.userId] = acc;

            // The main pet; type 0 until the player chooses one (PetChooseUI, pets cmd 2).
            JsonObject pet = NewPet(acc, Int(req, "type"), Int(req, "pets_sex"), Str(req, "pets_name"));
            acc.mainPetId = Int(pet, "pets_id");
            // The food that the confetti guide feeds the pet (cfg_userGuide, guide 3 step 6) and the
            // water that the gift guide gives it (guide 4 step 6): a bowl each.
            GiveItem(acc, FirstFood, buyAddNum[FirstFood]);
            GiveItem(acc, FirstWater, buyAddNum[FirstWater]);
            Console.WriteLine("[GameData.Register] user " + acc.userId);
            return acc;
        }

        private void LoginData(Account acc, JsonObject ret)
        {
            // The days by the server's clock.
            DateTime today = Clock.Date;
            if (acc.lastLogin.Date != today)
            {
                acc.continueLoginDays = acc.lastLogin.Date == today.AddDays(-1) ? acc.continueLoginDays + 1 : 1;
                acc.allLoginDays++;
            }
            acc.lastLogin = Clock;
            acc.loginRand = random.Next(100000, 1000000);
            JsonObject ld = new JsonObject();
            ld["user_id"] = acc.userId.ToString(CultureInfo.InvariantCulture);
            ld["login_rand"] = acc.loginRand.ToString(CultureInfo.InvariantCulture);
            ld["continue_login_days"] = acc.continueLoginDays;
            ld["all_login_days"] = acc.allLoginDays;
            ld["show_content"] = string.Empty;
            ret["login_data"] = ld;
            ret["plate"] = acc.plate;
        }

        private void Find(JsonObject req, string cmd, JsonObject ret)
        {
            // The real server mails the player; here the account only has to exist.
            if ((cmd == "2" || cmd == "3") && FindAccount(Str(req, "user_name")) == null)
            {
                Fail(ret, "10006");
            }
        }

        private void User(JsonObject req, string cmd, Account me, JsonObject ret)
        {
            switch (cmd)
            {
                case "1":
                    if (me == null)
                    {
                        Fail(ret, "2");
                        return;
                    }
                    me.posX = Long(req, "pos_x");
                    me.posY = Long(req, "pos_y");
                    UserAll(me, ret);
                    ret["task_data"] = TaskTable(me);
                    break;
                case "3":
                {
                    Account t = Get(Int(req, "t_user_id"));
                    int petOwnerId;
                    if (t == null && petOwner.TryGetValue(Int(req, "t_pets_id"), out petOwnerId))
                    {
                        t = Get(petOwnerId);
                    }
                    if (t == null)
                    {
                        Fail(ret, "2");
                        return;
                    }
                    UserAll(t, ret);
                    break;
                }
                case "4":
                case "6":
                {
                    Account t = Get(Int(req, "t_user_id")) ?? Get(Int(req, "user_id")) ?? me;
                    if (t != null)
                    {
                        ret["user_data"] = UserTable(t);
                    }
                    break;
                }
                case "10":
                case "11":
                case "14":
                case "16":
                case "17":
                    Growth(req, cmd, me, ret);
                    break;
                case "18":
                    // The magic wardrobe's play (MagicalMirrorUI).
                    MagicalChest(me, ret);
                    break;
                case "12":
                case "13":
                case "19":
                    Vip(cmd, me, ret);
                    break;
                case "20":
                    // The rating button clicked: hidden from then on.
                    if (me == null)
                    {
                        Fail(ret, "2");
                        return;
                    }
                    me.starFive = true;
                    ret["user_data"] = UserTable(me);
                    break;
                case "15":
                    QuestionMark(me, ret);
                    break;
                case "21":
                    Greeting(me, ret);
                    break;
                case "22":
                    GiftCode(req, me, ret);
                    break;
                case "7":
                    if (me == null)
                    {
                        Fail(ret, "2");
                        return;
                    }
                    if (req.ContainsKey("nick_name"))
                    {
                        me.nickName = Str(req, "nick_name");
                    }
                    if (req.ContainsKey("user_gender"))
                    {
                        me.gender = Int(req, "user_gender");
                    }
                    if (req.ContainsKey("sign"))
                    {
                        me.sign = Str(req, "sign");
                    }
                    if (req.ContainsKey("address"))
                    {
                        me.address = Str(req, "address");
                    }
                    if (req.ContainsKey("birthday"))
                    {
                        me.birthday = Str(req, "birthday");
                    }
                    ret["user_data"] = UserTable(me);
                    break;
            }
        }

        private void UserAll(Account acc, JsonObject ret)
        {
            ret["user_data"] = UserTable(acc);
            ret["pets_data"] = PetsTable(acc);
            ret["money_data"] = MoneyTable(acc);
        }

        public JsonObject UserTable(Account acc)
        {
            JsonObject u = new JsonObject();
            u["user_id"] = acc.userId;
            u["nick_name"] = acc.nickName;
            u["user_gender"] = acc.gender;
            u["plate"] = acc.plate;
            u["main_pets_id"] = acc.mainPetId;
            JsonObject main;
            u["main_pets_type"] = acc.pets.TryGetValue(acc.mainPetId, out main) ? Int(main, "type") : 0;
            u["pos_x"] = acc.posX;
            u["pos_y"] = acc.posY;
            u["user_care"] = acc.care;
            u["user_popu"] = Popularity(acc);
            u["vip"] = acc.paid;
            u["head_img"] = acc.headImg;
            u["head_img_ver"] = acc.headImgVer;
            // Online: signed in since this server started.
            u["user_online"] = acc.loginRand != 0 ? 1 : 0;
            JsonObject j = new JsonObject();
            j["sign"] = acc.sign;
            j["address"] = acc.address;
            j["birthday"] = acc.birthday;
            AdoptFields(acc, j);
            j["max_depot_num"] = MaxDepotNum;
            j["continue_login_days"] = acc.continueLoginDays;
            GrowthTable(acc, u, j);
            AwardFields(acc, j);
            AccountFields(acc, u, j);
            FamilyUserFields(acc, j);
            ContestUserFields(acc, j);
            j["power"] = Power(acc);
            j["max_power"] = MaxPower;
            TravelFields(acc, j);
            u["user_data_json"] = j;
            return u;
        }

        /// <summary>
        /// The extreme card's expiry, the day's VIP gifts taken, the rating clicked, a gift code
        /// used and the day's question marks, as UserMgr.ParseUserData reads them.
        /// </summary>
        private void AccountFields(Account acc, JsonObject u, JsonObject j)
        {
            u["extreme_card_expire"] = acc.extremeCardExpire == DateTime.MinValue ? string.Empty : acc.extremeCardExpire.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            j["vip_daily_package"] = acc.vipPackageDay == Clock.Date ? 1 : 0;
            j["daily_power"] = acc.vipPowerDay == Clock.Date ? 1 : 0;
            j["star_five"] = acc.starFive ? 1 : 0;
            j["gift_package"] = acc.giftCodes > 0 ? 1 : 0;
            j["question_mark_cnt"] = QuestionMarks(acc);
        }

        /// <summary>
        /// cmd 12 the daily package, 13 the daily power: once a day while the extreme card lasts;
        /// 19 the extreme card bought by a VIP for its shop price, a month from now or from its
        /// expiry. ret_type 1 refused, 3 too few bones.
        /// </summary>
        private void Vip(string cmd, Account me, JsonObject ret)
        {
            if (me == null)
            {
                Fail(ret, "2");
                return;
            }
            DateTime today = Clock.Date;
            bool card = me.extremeCardExpire > Clock;
            switch (cmd)
            {
                case "12":
                {
                    if (!card || me.vipPackageDay == today)
                    {
                        Fail(ret, "1");
                        return;
                    }
                    me.vipPackageDay = today;
                    JsonObject item = GiveItem(me, VipPackageItem, 1);
                    JsonObject bag = new JsonObject();
                    bag[VipPackageItem + "_" + Str(item, "idx")] = item.DeepClone();
                    ret["bag_data"] = bag;
                    break;
                }
                case "13":
                    if (!card || me.vipPowerDay == today)
                    {
                        Fail(ret, "1");
                        return;
                    }
                    me.vipPowerDay = today;
                    me.power = Math.Min(MaxPower, Power(me) + VipDailyPower);
                    break;
                case "19":
                {
                    int[] price;
                    if (me.paid < VipBones || !prices.TryGetValue(ExtremeCardId, out price))
                    {
                        Fail(ret, "1");
                        return;
                    }
                    if (!Spend(me, price[1], price[0]))
                    {
                        Fail(ret, "3");
                        return;
                    }
                    me.extremeCardExpire = (card ? me.extremeCardExpire : Clock).AddMonths(1);
                    ret["money_data"] = MoneyTable(me);
                    break;
                }
            }
            ret["user_data"] = UserTable(me);
        }

        private static JsonObject MoneyTable(Account acc)
        {
            JsonObject m = new JsonObject();
            // UserData.FreshMoney takes the money of the player's own user id only.
            m["user_id"] = acc.userId;
            m["rmb_money"] = acc.rmbMoney;
            m["game_money"] = acc.gameMoney;
            m["bind_money"] = acc.bindMoney;
            return m;
        }
    }
}
