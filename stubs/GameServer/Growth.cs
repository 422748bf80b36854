// Stand-in for the game's server: levels and exp, the day's exp, coin and care pools, the robots, energy items and double-exp cards, a pet's play and the street's treasure cases (user cmds 10, 11, 14, 16, 17; pets cmd 18; bag cmd 5).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Xml;

namespace GameServer
{
    public partial class Account
    {
        public int userExp;
        /// <summary>
        /// What is left of the day's pools (user_data_json user_exp_pool, pets_exp_pool, stroke_coins,
        /// settle_coins, user_care_pool) and the street's treasure cases opened that day; filled
        /// again on a new day.
        /// </summary>
        public DateTime poolDay = DateTime.MinValue;
        public int userExpPool;
        public int petsExpPool;
        public int strokeCoins;
        public int settleCoins;
        public int carePool;
        public int treasureCaseCnt;
        public int maxBallPlayCount;
        /// <summary>
        /// "feed_robot" and "defend_robot": {expire, type}, as user_data_json holds them.
        /// </summary>
        public Dictionary<string, JsonObject> robots = new Dictionary<string, JsonObject>();
        /// <summary>
        /// When the double-exp cards used run out (user_data_json db_exp_end_tm).
        /// </summary>
        public DateTime doubleExpEnd = DateTime.MinValue;
    }

    public partial class GameData
    {
        // A day's pools: the exp that balls may carry to the user and to the pets, the coins of
        // touching a pet (the client fills it to 400 on a new day too) and of a found paint.
        public const int DayExpPool = 1000;
        public const int DayStrokeCoins = 400;
        public const int DaySettleCoins = 400;
        public const int DayCarePool = 20;
        public const int MaxTreasureCases = 3;
        // The street's treasure case gives its item and some gold.
        public const string TreasureItemId = "60700001";
        public const int TreasureGold = 20;

        /// <summary>
        /// The exp that each level takes to the next (tables/cfg_level.xml), level 1 first; the
        /// battery hours (cfg_item special_attr of type 2 sub 17 items); the care maximum for each
        /// pet level (cfg_petgrow); the power of an energy item (type 2 sub 5) and the hours of a
        /// double-exp card (type 6 sub 34), their special_attr.
        /// </summary>
        private List<int> levelExp;
        private Dictionary<string, int> batteryHours;
        private Dictionary<string, int> useOnUser;
        private List<int[]> careMax;

        private void ReadGrowthTables()
        {
            if (levelExp != null)
            {
                return;
            }
            levelExp = new List<int>();
            batteryHours = new Dictionary<string, int>();
            useOnUser = new Dictionary<string, int>();
            careMax = new List<int[]>();
            foreach (XmlNode node in TableRows("cfg_level.xml"))
            {
                levelExp.Add(AttrInt(node, "exp"));
            }
            foreach (XmlNode node in TableRows("cfg_item.xml"))
            {
                string id = node.Attributes["item_id"] == null ? "" : node.Attributes["item_id"].Value;
                if (id.StartsWith("211", StringComparison.Ordinal))
                {
                    batteryHours[id] = AttrInt(node, "special_attr");
                }
                if (id.StartsWith("205", StringComparison.Ordinal) || id.StartsWith("622", StringComparison.Ordinal))
                {
                    useOnUser[id] = AttrInt(node, "special_attr");
                }
            }
            foreach (XmlNode node in TableRows("cfg_petgrow.xml"))
            {
                careMax.Add(new int[] { AttrInt(node, "lv"), AttrInt(node, "eatM"), AttrInt(node, "drinkM"), AttrInt(node, "cleanM"), AttrInt(node, "emotionM") });
            }
        }

        private static IEnumerable<XmlNode> TableRows(string name)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "tables", name);
            if (!File.Exists(file))
            {
                return new XmlNode[0];
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            return doc.DocumentElement.ChildNodes.OfType<XmlNode>().Where(n => n.Attributes != null);
        }

        /// <summary>
        /// The level that a total of exp reaches: level n starts once the spans of the levels
        /// below it are gained; the top row is the highest level.
        /// </summary>
        public int LevelOf(int exp)
        {
            ReadGrowthTables();
            int lv = 1;
            for (int n = 0; n + 1 < levelExp.Count && exp >= levelExp[n]; n++)
            {
                exp -= levelExp[n];
                lv = n + 2;
            }
            return lv;
        }

        /// <summary>
        /// The total exp at which a level starts.
        /// </summary>
        public int ExpOfLevel(int level)
        {
            ReadGrowthTables();
            return levelExp.Take(Math.Min(Math.Max(level, 1), levelExp.Count) - 1).Sum();
        }

        /// <summary>
        /// A test's own call: the account's exp set to the start of the level.
        /// </summary>
        public void SetLevel(int userId, int level)
        {
            lock (sync)
            {
                Get(userId).userExp = ExpOfLevel(level);
            }
        }

        private static void FillPools(Account acc)
        {
            if (acc.poolDay == Clock.Date)
            {
                return;
            }
            acc.poolDay = Clock.Date;
            acc.userExpPool = DayExpPool;
            acc.petsExpPool = DayExpPool;
            acc.strokeCoins = DayStrokeCoins;
            acc.settleCoins = DaySettleCoins;
            acc.carePool = DayCarePool;
            acc.treasureCaseCnt = 0;
        }

        /// <summary>
        /// The user table's level and exp, and its data json's pools and robots.
        /// </summary>
        private void GrowthTable(Account acc, JsonObject u, JsonObject j)
        {
            FillPools(acc);
            u["user_level"] = LevelOf(acc.userExp);
            u["user_exp"] = acc.userExp;
            j["user_exp_pool"] = acc.userExpPool;
            j["pets_exp_pool"] = acc.petsExpPool;
            j["stroke_coins"] = acc.strokeCoins;
            j["settle_coins"] = acc.settleCoins;
            j["user_care_pool"] = acc.carePool;
            j["street_treasure_cnt"] = acc.treasureCaseCnt;
            j["max_ball_play_count"] = acc.maxBallPlayCount;
            foreach (KeyValuePair<string, JsonObject> kv in acc.robots)
            {
                j[kv.Key] = kv.Value.DeepClone();
            }
            j["db_exp_end_tm"] = acc.doubleExpEnd.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// bag cmd 5 with an item used on the player: an energy item adds its power (up to the
        /// maximum), a double-exp card its hours from now or from the running cards' end.
        /// </summary>
        private void UsedOnUser(Account me, string itemId, JsonObject ret)
        {
            ReadGrowthTables();
            int val;
            if (!useOnUser.TryGetValue(itemId, out val))
            {
                return;
            }
            if (itemId.StartsWith("205", StringComparison.Ordinal))
            {
                me.power = Math.Min(MaxPower, Power(me) + val);
            }
            else
            {
                me.doubleExpEnd = (me.doubleExpEnd > Clock ? me.doubleExpEnd : Clock).AddHours(val);
            }
            ret["user_data"] = UserTable(me);
        }

        private void Growth(JsonObject req, string cmd, Account me, JsonObject ret)
        {
            if (me == null)
            {
                Fail(ret, "2");
                return;
            }
            FillPools(me);
            switch (cmd)
            {
                case "10": PickedExp(req, me, ret); break;
                case "11": PickedCoins(req, me, ret); break;
                case "14": Robot(req, me, ret); break;
                case "16": TreasureCase(me, ret); break;
                case "17": PickedCare(req, me, ret); break;
            }
        }

        /// <summary>
        /// Care hearts picked up: user_care from the day's pool to the account's care.
        /// </summary>
        private void PickedCare(JsonObject req, Account me, JsonObject ret)
        {
            int gain = Math.Min(Math.Max(Int(req, "user_care"), 0), me.carePool);
            me.carePool -= gain;
            me.care += gain;
            ret["user_care"] = me.care;
            ret["user_care_pool"] = me.carePool;
        }

        /// <summary>
        /// Exp balls picked up: user_exp for the user, "exp" for the pets of "pets_id" (both "_"
        /// separated), each taken from its day's pool; a pet's exp counts within its level.
        /// </summary>
        private void PickedExp(JsonObject req, Account me, JsonObject ret)
        {
            int userGain = Math.Min(Math.Max(Int(req, "user_exp"), 0), me.userExpPool);
            me.userExpPool -= userGain;
            // Doubled while a double-exp card runs.
            me.userExp += me.doubleExpEnd > Clock ? 2 * userGain : userGain;
            string[] ids = Str(req, "pets_id").Split('_', StringSplitOptions.RemoveEmptyEntries);
            string[] exps = Str(req, "exp").Split('_', StringSplitOptions.RemoveEmptyEntries);
            JsonObject pets = new JsonObject();
            for (int n = 0; n < ids.Length && n < exps.Length; n++)
            {
                int petId;
                int exp;
                JsonObject pet;
                if (!int.TryParse(ids[n], out petId) || !int.TryParse(exps[n], out exp) || !me.pets.TryGetValue(petId, out pet))
                {
                    continue;
                }
                int gain = Math.Min(Math.Max(exp, 0), me.petsExpPool);
                me.petsExpPool -= gain;
                int level = Int(pet, "level");
                int total = ExpOfLevel(level) + Int(pet, "exp") + gain;
                int newLevel = LevelOf(total);
                pet["level"] = newLevel;
                pet["exp"] = total - ExpOfLevel(newLevel);
                JsonObject one = new JsonObject();
                one["pets_id"] = petId;
                one["level"] = newLevel;
                one["exp"] = Int(pet, "exp");
                pets[ids[n]] = one;
            }
            JsonObject user = new JsonObject();
            user["user_id"] = me.userId;
            user["user_level"] = LevelOf(me.userExp);
            user["user_exp"] = me.userExp;
            ret["pets_data"] = pets;
            ret["user_data"] = user;
            ret["pets_exp_pool"] = me.petsExpPool;
            ret["user_exp_pool"] = me.userExpPool;
        }

        /// <summary>
        /// Coins picked up, "source_num" pairs joined by commas (CoinSource: 0 touching a pet, 1 a
        /// found paint, 2 the beauty salon); the first two are taken from their day's pools. The
        /// coins are gold.
        /// </summary>
        private void PickedCoins(JsonObject req, Account me, JsonObject ret)
        {
            foreach (string pair in Str(req, "user_coin").Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = pair.Split('_');
                int source;
                int num;
                if (parts.Length != 2 || !int.TryParse(parts[0], out source) || !int.TryParse(parts[1], out num) || num <= 0)
                {
                    continue;
                }
                if (source == 0)
                {
                    num = Math.Min(num, me.strokeCoins);
                    me.strokeCoins -= num;
                }
                else if (source == 1)
                {
                    num = Math.Min(num, me.settleCoins);
                    me.settleCoins -= num;
                }
                else if (source != 2)
                {
                    continue;
                }
                me.gameMoney += num;
            }
            ret["stroke_coins"] = me.strokeCoins;
            ret["settle_coins"] = me.settleCoins;
            ret["money_data"] = MoneyTable(me);
        }

        /// <summary>
        /// A robot ("feed_robot", "defend_robot") set to robot_func_type (1, 2 or both: 3): a battery
        /// of the bag (item_id, idx) adds its hours from now or from the robot's expiry if later;
        /// without one, only a robot that has not expired changes its function. Switching the feed
        /// robot's feeding on fills the pets' care.
        /// </summary>
        private void Robot(JsonObject req, Account me, JsonObject ret)
        {
            ReadGrowthTables();
            string robotType = Str(req, "robot_type");
            int funcType = Int(req, "robot_func_type");
            if ((robotType != "feed_robot" && robotType != "defend_robot") || funcType < 1 || funcType > 3)
            {
                Fail(ret, "1");
                return;
            }
            JsonObject robot;
            if (!me.robots.TryGetValue(robotType, out robot))
            {
                robot = new JsonObject();
                robot["expire"] = Now();
                robot["type"] = 0;
                me.robots[robotType] = robot;
            }
            DateTime expire = DateTime.ParseExact(Str(robot, "expire"), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            string itemId = Str(req, "item_id");
            if (itemId.Length > 0 && itemId != "0")
            {
                string key = itemId + "_" + Str(req, "idx");
                JsonObject item;
                int hours;
                if (!me.bag.TryGetValue(key, out item) || Int(item, "num") <= 0 || !batteryHours.TryGetValue(itemId, out hours))
                {
                    Fail(ret, "3");
                    return;
                }
                item["num"] = Int(item, "num") - 1;
                if (Int(item, "num") <= 0)
                {
                    me.bag.Remove(key);
                }
                expire = (expire > Clock ? expire : Clock).AddHours(hours);
                robot["expire"] = expire.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
            else if (expire <= Clock)
            {
                Fail(ret, "4");
                return;
            }
            robot["type"] = funcType;
            if (robotType == "feed_robot" && (funcType & 1) != 0)
            {
                foreach (JsonObject pet in me.pets.Values)
                {
                    FillCare(pet);
                }
            }
            ret["user_data"] = UserTable(me);
        }

        /// <summary>
        /// A pet's eat, drink, clean and emotion at the maximum of its level's growth stage, and
        /// its health at 100.
        /// </summary>
        private void FillCare(JsonObject pet)
        {
            int[] stage = careMax.LastOrDefault(s => s[0] <= Int(pet, "level")) ?? careMax.FirstOrDefault();
            JsonObject json = pet["pets_data_json"] as JsonObject;
            if (stage == null || json == null)
            {
                return;
            }
            json["eat"] = stage[1];
            json["drink"] = stage[2];
            json["clean"] = stage[3];
            json["emotion"] = stage[4];
            json["health"] = 100;
        }

        /// <summary>
        /// A treasure case of the street opened, at most MaxTreasureCases a day: its item goes to
        /// the bag and its gold to the money.
        /// </summary>
        private void TreasureCase(Account me, JsonObject ret)
        {
            if (me.treasureCaseCnt >= MaxTreasureCases)
            {
                Fail(ret, "1");
                return;
            }
            me.treasureCaseCnt++;
            me.gameMoney += TreasureGold;
            JsonObject item = GiveItem(me, TreasureItemId, 1);
            JsonObject bag = new JsonObject();
            bag[TreasureItemId + "_" + Str(item, "idx")] = item.DeepClone();
            ret["user_data"] = UserTable(me);
            ret["money_data"] = MoneyTable(me);
            ret["bag_data"] = bag;
        }
    }
}
