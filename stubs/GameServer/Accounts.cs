// Stand-in for the game's server: the handshake, login, register, binding, find-password and the user's own tables.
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
    public partial class GameData
    {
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
            hs["star_5"] = 0;
            hs["gift_package_view"] = 0;
            hs["ignore_online"] = "2";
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
            Console.WriteLine("[GameData.Register] user " + acc.userId);
            return acc;
        }

        private void LoginData(Account acc, JsonObject ret)
        {
            DateTime today = DateTime.Today;
            if (acc.lastLogin.Date != today)
            {
                acc.continueLoginDays = acc.lastLogin.Date == today.AddDays(-1) ? acc.continueLoginDays + 1 : 1;
                acc.allLoginDays++;
            }
            acc.lastLogin = DateTime.Now;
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
                case "12":
                case "13":
                case "15":
                case "19":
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
                    Growth(req, cmd, me, ret);
                    break;
                case "18":
                    // The magic wardrobe's play (MagicalMirrorUI), the magical chest's cmd 2.
                    MagicalChest("2", me, ret);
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
            u["user_popu"] = 0;
            u["vip"] = 0;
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
            FamilyUserFields(acc, j);
            ContestUserFields(acc, j);
            j["power"] = Power(acc);
            j["max_power"] = MaxPower;
            TravelFields(acc, j);
            u["user_data_json"] = j;
            return u;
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
