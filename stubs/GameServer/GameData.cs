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
    public partial class Account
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
        /// <summary>
        /// The care that the player picked (user 17), which the care board ranks.
        /// </summary>
        public int care;
        public int mainPetId;
        public Dictionary<int, JsonObject> pets = new Dictionary<int, JsonObject>();
        /// <summary>
        /// Bag items by "itemId_idx", the key the client builds.
        /// </summary>
        public Dictionary<string, JsonObject> bag = new Dictionary<string, JsonObject>();
    }

    public partial class GameData
    {
        // A new account's money: the register panel shows gold (60a00101) and bound bones (60c00101)
        // as its gift.
        public const int NewGameMoney = 1000;
        public const int NewBindMoney = 10;
        // A new account's food bowl and water bowl, which its user guides ask it to feed and to
        // give water (the confetti guide, the gift guide).
        public const string FirstFood = "20100101";
        public const string FirstWater = "20200101";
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
        /// Shop prices by item id (price, currency_type, vip_off) and items' buy_add_num, from the
        /// game's own tables copied beside the build (tables/cfg_shop.xml, tables/cfg_item.xml).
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

        /// <summary>
        /// The server's clock: the machine's, moved by what a test's own call sets.
        /// </summary>
        public static TimeSpan clockOffset = TimeSpan.Zero;

        public static DateTime Clock
        {
            get { return DateTime.Now + clockOffset; }
        }

        public static string Now()
        {
            return Clock.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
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
                    prices[node.Attributes["item_id"].Value] = new int[] { AttrInt(node, "price"), AttrInt(node, "currency_type"), AttrInt(node, "vip_off") };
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
                    case "baby": Baby(req, cmd, me, ret); break;
                    case "bag": Bag(req, cmd, me, ret); break;
                    case "shop": Shop(req, cmd, me, ret); break;
                    case "park": Park(cmd, ret); break;
                    case "street": Street(req, cmd, me, ret); break;
                    case "minigame": MiniGame(req, cmd, me, ret); break;
                    case "travel": Travel(req, cmd, me, ret); break;
                    case "file": Upload(req, cmd, ret); break;
                    case "weather": Weather(req, cmd, ret); break;
                    case "bty": Beauty(req, cmd, me, ret); break;
                    case "race": Race(req, cmd, me, ret); break;
                    case "charm": ShowTime(req, cmd, me, ret); break;
                    case "phb": Phb(req, cmd, me, ret); break;
                    case "trade": Trades(req, cmd, me, ret); break;
                    case "gift": Gifts(req, cmd, me, ret); break;
                    case "login_reward": LoginReward(req, cmd, me, ret); break;
                    case "activity": Activity(req, cmd, me, ret); break;
                    case "frd": Frd(req, cmd, me, ret); break;
                    case "msg_board": MsgBoard(req, cmd, me, ret); break;
                    case "msg": News(req, cmd, me, ret); break;
                    case "gg": Notice(req, cmd, me, ret); break;
                    case "task": Task(req, cmd, me, ret); break;
                    case "achieve": Achieve(req, cmd, me, ret); break;
                    case "family": FamilyAnswer(req, cmd, me, ret); break;
                    case "inter": Inter(req, cmd, me, ret); break;
                    case "shit": Shit(req, cmd, me, ret); break;
                    case "bag_idx": BagIdx(cmd, ret); break;
                }
                if (msg == "minigame")
                {
                    BroadJump(req, cmd, me, ret);
                }
                if (msg == "ping_pong")
                {
                    GiftsOnPing(req, me, ret);
                    InterOnPing(me, ret);
                    FriendsOnPing(req, me, ret);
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

        private Account Get(int userId)
        {
            Account acc;
            return accounts.TryGetValue(userId, out acc) ? acc : userId == PetShopId ? petShop : null;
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
