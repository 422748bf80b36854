// Stand-in for the game's server: its state (accounts, users, pets, bag, money) and the answer to each request by "msg"/"cmd".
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
    /// <summary>
    /// One account: its login, its profile, its money, its pets and its bag, as the client's own
    /// requests made and changed them.
    /// </summary>
    public class Account
    {
        public int userId;
        public string userName = string.Empty;
        public string pwd = string.Empty;
        public string email = string.Empty;
        public string miei = string.Empty;
        public int plate;
        /// <summary>
        /// Texts kept as the client sent them (Base64).
        /// </summary>
        public string nickName = string.Empty;
        public string sign = string.Empty;
        public string address = string.Empty;
        public string birthday = string.Empty;
        public int gender;
        public string headImg = string.Empty;
        public int headImgVer;
        public long posX;
        public long posY;
        public int loginRand;
        public int continueLoginDays;
        public int allLoginDays;
        public DateTime lastLogin = DateTime.MinValue;
        public int gameMoney;
        public int rmbMoney;
        public int bindMoney;
        public int mainPetId;
        public Dictionary<int, JsonObject> pets = new Dictionary<int, JsonObject>();
        /// <summary>
        /// Bag items by "itemId_idx", the key the client builds.
        /// </summary>
        public Dictionary<string, JsonObject> bag = new Dictionary<string, JsonObject>();
    }

    public class GameData
    {
        // A new account's money: the register panel shows gold (60a00101) and bound bones (60c00101)
        // as its gift.
        public const int NewGameMoney = 1000;
        public const int NewBindMoney = 10;
        // Pet places and storage places of an account (user_data_json max_adopt_num, max_depot_num).
        public const int MaxAdoptNum = 3;
        public const int MaxDepotNum = 10;

        /// <summary>
        /// One lock for the whole state, the socket side's rooms included.
        /// </summary>
        public readonly object sync = new object();
        private readonly Dictionary<int, Account> accounts = new Dictionary<int, Account>();
        private readonly Dictionary<int, int> petOwner = new Dictionary<int, int>();
        private readonly Random random = new Random();
        private int nextUserId = 10001;
        private int nextPetId = 1;
        private ulong nextIdx = 1;

        private readonly string filesDir;
        /// <summary>
        /// Where uploaded files are kept; they are served at the path they were uploaded under.
        /// </summary>
        public readonly string uploadDir;

        /// <summary>
        /// The game's version and its resource list versions, read from files/down/root_*.xml.
        /// </summary>
        public string ver = "1.0.0";
        public int resUpdVer;

        /// <summary>
        /// Shop prices by item id (price, currency_type) and items' buy_add_num, from the game's
        /// own tables copied beside the build (tables/cfg_shop.xml, tables/cfg_item.xml).
        /// </summary>
        private readonly Dictionary<string, int[]> prices = new Dictionary<string, int[]>();
        private readonly Dictionary<string, int> buyAddNum = new Dictionary<string, int>();

        public SocketServer socket;

        public GameData(string filesDir)
        {
            this.filesDir = filesDir;
            uploadDir = Path.Combine(Path.GetTempPath(), "game-server-upload-" + Environment.ProcessId);
            ReadRoot();
            ReadTables();
        }

        public static string Now()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        private void ReadRoot()
        {
            string down = Path.Combine(filesDir, "down");
            if (!Directory.Exists(down))
            {
                return;
            }
            Version best = null;
            foreach (string file in Directory.GetFiles(down, "root_*.xml"))
            {
                string name = Path.GetFileNameWithoutExtension(file).Substring("root_".Length);
                Version v;
                if (Version.TryParse(name, out v) && (best == null || v > best))
                {
                    best = v;
                    ver = name;
                }
            }
            string root = Path.Combine(down, "root_" + ver + ".xml");
            if (!File.Exists(root))
            {
                return;
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(root);
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                if (node.Attributes != null && node.Attributes["name"] != null && node.Attributes["name"].Value == "upd" && node.Attributes["ver"] != null)
                {
                    int.TryParse(node.Attributes["ver"].Value, out resUpdVer);
                }
            }
        }

        private void ReadTables()
        {
            string shop = Path.Combine(AppContext.BaseDirectory, "tables", "cfg_shop.xml");
            if (File.Exists(shop))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(shop);
                foreach (XmlNode node in doc.DocumentElement.ChildNodes)
                {
                    if (node.Attributes == null || node.Attributes["item_id"] == null)
                    {
                        continue;
                    }
                    prices[node.Attributes["item_id"].Value] = new int[] { AttrInt(node, "price"), AttrInt(node, "currency_type") };
                }
            }
            string item = Path.Combine(AppContext.BaseDirectory, "tables", "cfg_item.xml");
            if (File.Exists(item))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(item);
                foreach (XmlNode node in doc.DocumentElement.ChildNodes)
                {
                    if (node.Attributes == null || node.Attributes["item_id"] == null)
                    {
                        continue;
                    }
                    buyAddNum[node.Attributes["item_id"].Value] = Math.Max(1, AttrInt(node, "buy_add_num"));
                }
            }
        }

        private static int AttrInt(XmlNode node, string name)
        {
            int v;
            return node.Attributes[name] != null && int.TryParse(node.Attributes[name].Value, out v) ? v : 0;
        }

        #region requests

        /// <summary>
        /// The answer to one HTTP request: ret_val "0", the msg/cmd/req_id it came with, the server
        /// time and what the client's action for that msg reads.
        /// </summary>
        public JsonObject Answer(JsonObject req, string path)
        {
            string msg = Str(req, "msg");
            if (msg.Length == 0)
            {
                // A request without msg is named by the address it was sent to (pay_server...).
                msg = path.Trim('/');
            }
            string cmd = Str(req, "cmd");
            JsonObject ret = new JsonObject();
            ret["ret_val"] = "0";
            ret["msg"] = msg;
            ret["cmd"] = cmd;
            if (req.ContainsKey("req_id"))
            {
                ret["req_id"] = req["req_id"].DeepClone();
            }
            // HTTPClientManager sets the client's clock from it.
            ret["now_server_time"] = Now();

            lock (sync)
            {
                Account me = Me(req);
                switch (msg)
                {
                    case "handshake": HandShake(req, ret); break;
                    case "login": Login(req, cmd, me, ret); break;
                    case "find": Find(req, cmd, ret); break;
                    case "pay": Fail(ret, "1"); break;
                    case "user": User(req, cmd, me, ret); break;
                    case "pets": Pets(req, cmd, me, ret); break;
                    case "bag": Bag(req, cmd, me, ret); break;
                    case "shop": Shop(req, cmd, me, ret); break;
                    case "park": Park(cmd, ret); break;
                    case "street": Street(cmd, me, ret); break;
                    case "file": Upload(req, cmd, ret); break;
                }
            }
            return ret;
        }

        private static void Fail(JsonObject ret, string retType)
        {
            ret["ret_val"] = "1";
            ret["ret_type"] = retType;
        }

        /// <summary>
        /// The account that sends the request: the user id the client keeps as a cookie after login
        /// (sent under "cookie_data"), checked against its login_rand when that is given too.
        /// </summary>
        private Account Me(JsonObject req)
        {
            JsonObject cookies = req["cookie_data"] as JsonObject;
            if (cookies != null)
            {
                req = cookies;
            }
            int userId = Int(req, "cookie_user_id");
            if (userId == 0)
            {
                return null;
            }
            Account acc;
            if (!accounts.TryGetValue(userId, out acc))
            {
                return null;
            }
            if (req.ContainsKey("cookie_login_rand") && Int(req, "cookie_login_rand") != acc.loginRand)
            {
                return null;
            }
            return acc;
        }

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

        private JsonObject NewPet(Account acc, int type, int sex, string name)
        {
            JsonObject pet = new JsonObject();
            int petId = nextPetId++;
            pet["pets_id"] = petId;
            pet["user_id"] = acc.userId.ToString(CultureInfo.InvariantCulture);
            pet["type"] = type;
            pet["pets_sex"] = sex;
            pet["pets_name"] = name;
            pet["birthday"] = Now();
            pet["exp"] = 0;
            pet["level"] = 1;
            pet["store"] = 1;
            pet["pets_data_json"] = new JsonObject();
            acc.pets[petId] = pet;
            petOwner[petId] = acc.userId;
            return pet;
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

        private Account Get(int userId)
        {
            Account acc;
            return accounts.TryGetValue(userId, out acc) ? acc : null;
        }

        public JsonObject UserTable(Account acc)
        {
            JsonObject u = new JsonObject();
            u["user_id"] = acc.userId;
            u["nick_name"] = acc.nickName;
            u["user_level"] = 1;
            u["user_exp"] = 0;
            u["user_gender"] = acc.gender;
            u["plate"] = acc.plate;
            u["main_pets_id"] = acc.mainPetId;
            JsonObject main;
            u["main_pets_type"] = acc.pets.TryGetValue(acc.mainPetId, out main) ? Int(main, "type") : 0;
            u["pos_x"] = acc.posX;
            u["pos_y"] = acc.posY;
            u["user_care"] = 0;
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
            j["max_adopt_num"] = MaxAdoptNum;
            j["max_depot_num"] = MaxDepotNum;
            j["continue_login_days"] = acc.continueLoginDays;
            u["user_data_json"] = j;
            return u;
        }

        private static JsonObject PetsTable(Account acc)
        {
            JsonObject p = new JsonObject();
            foreach (KeyValuePair<int, JsonObject> kv in acc.pets)
            {
                p[kv.Key.ToString(CultureInfo.InvariantCulture)] = kv.Value.DeepClone();
            }
            return p;
        }

        private static JsonObject MoneyTable(Account acc)
        {
            JsonObject m = new JsonObject();
            m["rmb_money"] = acc.rmbMoney;
            m["game_money"] = acc.gameMoney;
            m["bind_money"] = acc.bindMoney;
            return m;
        }

        private void Pets(JsonObject req, string cmd, Account me, JsonObject ret)
        {
            switch (cmd)
            {
                case "1":
                case "16":
                {
                    Account t = Get(Int(req, "t_user_id")) ?? Get(Int(req, "user_id"));
                    if (t == null)
                    {
                        Fail(ret, "2");
                        return;
                    }
                    ret["pets_data"] = PetsTable(t);
                    break;
                }
                case "2":
                {
                    // The player chooses the main pet: its type, name and sex.
                    JsonObject pet;
                    if (me == null || !me.pets.TryGetValue(me.mainPetId, out pet))
                    {
                        Fail(ret, "2");
                        return;
                    }
                    pet["type"] = Int(req, "type");
                    pet["pets_sex"] = Int(req, "pets_sex");
                    pet["pets_name"] = Str(req, "pets_name");
                    ret["pets_data"] = pet.DeepClone();
                    break;
                }
                case "4":
                {
                    JsonObject pet;
                    if (me == null || !me.pets.TryGetValue(Int(req, "pets_id"), out pet))
                    {
                        Fail(ret, "2");
                        return;
                    }
                    if (req.ContainsKey("pets_name"))
                    {
                        pet["pets_name"] = Str(req, "pets_name");
                    }
                    if (req.ContainsKey("pets_sex"))
                    {
                        pet["pets_sex"] = Int(req, "pets_sex");
                    }
                    ret["pets_data"] = pet.DeepClone();
                    break;
                }
                case "13":
                {
                    // Pets moved to the storage (100), the first floor (1) or the second (2): comma
                    // separated pet ids under those keys.
                    if (me == null)
                    {
                        Fail(ret, "2");
                        return;
                    }
                    foreach (string place in new string[] { "100", "1", "2" })
                    {
                        foreach (string id in Str(req, place).Split(',', StringSplitOptions.RemoveEmptyEntries))
                        {
                            JsonObject pet;
                            int petId;
                            if (int.TryParse(id, out petId) && me.pets.TryGetValue(petId, out pet))
                            {
                                pet["store"] = int.Parse(place, CultureInfo.InvariantCulture);
                            }
                        }
                    }
                    ret["pets_data"] = PetsTable(me);
                    break;
                }
            }
        }

        private void Bag(JsonObject req, string cmd, Account me, JsonObject ret)
        {
            switch (cmd)
            {
                case "1":
                {
                    Account t = Get(Int(req, "t_user_id")) ?? me;
                    if (t == null)
                    {
                        Fail(ret, "2");
                        return;
                    }
                    JsonObject items = new JsonObject();
                    foreach (KeyValuePair<string, JsonObject> kv in t.bag)
                    {
                        items[kv.Key] = kv.Value.DeepClone();
                    }
                    JsonObject bd = new JsonObject();
                    bd["cell_cnt"] = new JsonObject();
                    bd["bag_data_json"] = items;
                    ret["bag_data"] = bd;
                    break;
                }
                case "4":
                {
                    // Clothes put on or taken off: "itemId_idx_petId" entries, pet id 0 for off.
                    JsonObject changed = new JsonObject();
                    foreach (string entry in Str(req, "cloth_msg").Split(',', StringSplitOptions.RemoveEmptyEntries))
                    {
                        string[] parts = entry.Split('_');
                        JsonObject item;
                        int petId;
                        if (me == null || parts.Length < 3 || !int.TryParse(parts[2], out petId) || !me.bag.TryGetValue(parts[0] + "_" + parts[1], out item))
                        {
                            continue;
                        }
                        item["pets_id"] = petId;
                        changed[parts[0] + "_" + parts[1]] = item.DeepClone();
                    }
                    ret["bag_data"] = changed;
                    break;
                }
                case "5":
                {
                    // One use of a disposable item.
                    string key = Str(req, "item_id") + "_" + Str(req, "idx");
                    JsonObject item;
                    if (me == null || !me.bag.TryGetValue(key, out item) || Int(item, "num") <= 0)
                    {
                        Fail(ret, "1");
                        return;
                    }
                    item["num"] = Int(item, "num") - 1;
                    JsonObject changed = new JsonObject();
                    changed[key] = item.DeepClone();
                    if (Int(item, "num") <= 0)
                    {
                        me.bag.Remove(key);
                    }
                    ret["bag_data"] = changed;
                    break;
                }
            }
        }

        private void Shop(JsonObject req, string cmd, Account me, JsonObject ret)
        {
            if (cmd != "2")
            {
                return;
            }
            string itemId = Str(req, "item_id");
            int count = Math.Max(1, Int(req, "count"));
            int[] price;
            if (me == null || !prices.TryGetValue(itemId, out price))
            {
                Fail(ret, "1");
                return;
            }
            // currency_type 0 is gold, 1 bones (bound bones are spent first, as the client does).
            int cost = price[0] * count;
            if (price[1] == 0)
            {
                if (me.gameMoney < cost)
                {
                    Fail(ret, "2");
                    return;
                }
                me.gameMoney -= cost;
            }
            else
            {
                if (me.bindMoney + me.rmbMoney < cost)
                {
                    Fail(ret, "3");
                    return;
                }
                int fromBind = Math.Min(me.bindMoney, cost);
                me.bindMoney -= fromBind;
                me.rmbMoney -= cost - fromBind;
            }
            int add;
            if (!buyAddNum.TryGetValue(itemId, out add))
            {
                add = 1;
            }
            JsonObject items = new JsonObject();
            JsonObject item = me.bag.Values.FirstOrDefault(i => Str(i, "item_id") == itemId);
            if (item == null)
            {
                item = new JsonObject();
                item["item_id"] = itemId;
                item["idx"] = nextIdx++;
                item["user_id"] = me.userId.ToString(CultureInfo.InvariantCulture);
                item["num"] = 0;
                item["pets_id"] = 0;
                item["bind"] = 0;
                item["gmt_create"] = Now();
                me.bag[itemId + "_" + Str(item, "idx")] = item;
            }
            item["num"] = Int(item, "num") + add * count;
            items[itemId + "_" + Str(item, "idx")] = item.DeepClone();
            ret["bag_data"] = items;
            ret["money_data"] = MoneyTable(me);
        }

        private void Park(string cmd, JsonObject ret)
        {
            if (cmd == "1" && socket != null)
            {
                // The number of players in each park room, from the socket side.
                ret["park_data"] = socket.RoomCounts();
            }
        }

        /// <summary>
        /// cmd 2: the other players of the street, those signed in during the last three days,
        /// each with its user table and main pet.
        /// </summary>
        private void Street(string cmd, Account me, JsonObject ret)
        {
            if (cmd != "2")
            {
                return;
            }
            JsonObject near = new JsonObject();
            foreach (Account acc in accounts.Values)
            {
                JsonObject main;
                if (acc == me || acc.lastLogin < DateTime.Now.AddDays(-3) || !acc.pets.TryGetValue(acc.mainPetId, out main))
                {
                    continue;
                }
                JsonObject one = new JsonObject();
                one["gmt_modified"] = acc.lastLogin.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                one["user_data"] = UserTable(acc);
                one["pets_data"] = main.DeepClone();
                near[acc.userId.ToString(CultureInfo.InvariantCulture)] = one;
            }
            ret["near"] = near;
        }

        /// <summary>
        /// An upload (a voice record, a picture): kept under its "file_path", served there
        /// afterwards; cmd 2 makes it the user's head image.
        /// </summary>
        private void Upload(JsonObject req, string cmd, JsonObject ret)
        {
            string name = Str(req, "file_path").TrimStart('/');
            string b64 = Str(req, "file_data");
            if (name.Length == 0 || b64.Length == 0 || name.Contains(".."))
            {
                Fail(ret, "1");
                return;
            }
            string full = Path.Combine(uploadDir, name);
            Directory.CreateDirectory(Path.GetDirectoryName(full));
            System.IO.File.WriteAllBytes(full, Convert.FromBase64String(b64));
            Account acc = Get(Int(req, "user_id"));
            if (cmd == "2" && acc != null)
            {
                acc.headImg = name;
                acc.headImgVer++;
            }
        }

        #endregion

        #region socket

        /// <summary>
        /// The account that signs in on the socket with its user id and login_rand; 0 when it
        /// exists and the login_rand matches, else the error code SmartEventAction reads ("1" no
        /// such user, "3" bad password).
        /// </summary>
        public int CheckSocketLogin(int userId, int loginRand)
        {
            lock (sync)
            {
                Account acc = Get(userId);
                if (acc == null)
                {
                    return 1;
                }
                return acc.loginRand == loginRand ? 0 : 3;
            }
        }

        public JsonObject UserTableOf(int userId)
        {
            lock (sync)
            {
                Account acc = Get(userId);
                return acc == null ? null : UserTable(acc);
            }
        }

        #endregion

        #region values

        public static string Str(JsonObject o, string key)
        {
            JsonNode n;
            if (o == null || !o.TryGetPropertyValue(key, out n) || n == null)
            {
                return string.Empty;
            }
            if (n is JsonValue)
            {
                return n.GetValueKind() == System.Text.Json.JsonValueKind.String ? n.GetValue<string>() : n.ToJsonString();
            }
            return n.ToJsonString();
        }

        public static int Int(JsonObject o, string key)
        {
            return (int)Long(o, key);
        }

        public static long Long(JsonObject o, string key)
        {
            string s = Str(o, key);
            long l;
            if (long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out l))
            {
                return l;
            }
            double d;
            if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
            {
                return (long)d;
            }
            return 0;
        }

        #endregion
    }
}
