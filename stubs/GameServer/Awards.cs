// Stand-in for the game's server: login awards, sign-in, first-charge packages and invites (msg "login_reward"), the activity (msg "activity") with the spring greeting (user cmd 21), gift codes (user cmd 22) and the magic wardrobe's plays (user cmd 18).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using System.Xml;

namespace GameServer
{
    public partial class Account
    {
        // The day the daily counts below belong to, and the month the sign-in belongs to.
        public DateTime awardDay = DateTime.MinValue;
        public DateTime signMonth = DateTime.MinValue;
        public int wheelLeft;
        public DateTime lastWheel = DateTime.MinValue;
        public SortedSet<int> signDays = new SortedSet<int>();
        public int resignTimes;
        public SortedSet<int> monthRewards = new SortedSet<int>();
        // Invited friends by the invite place, with the invite awards each has given.
        public SortedDictionary<int, int[]> invited = new SortedDictionary<int, int[]>();
        // The super invite gifts claimed, a bit each by its id (SuperInviteGiftSrc reads a mask).
        public int superInviteIdx;
        public int actPoint;
        // The bones paid in the activity's time (pay_point), which its recharge awards ask for.
        public int actPaid;
        public int actPointToday;
        public SortedSet<int> actClaimed = new SortedSet<int>();
        public int chestPlays;
        // The first-charge packages taken (cfg_charge_awards ids) and the gift codes used.
        public SortedSet<int> chargePacks = new SortedSet<int>();
        public int giftCodes;
    }

    /// <summary>
    /// A gift package's code: what it gives, and whether it was used.
    /// </summary>
    public class GiftCode
    {
        public int gold;
        public int bones;
        public string[] items;
        public bool used;
    }

    public partial class GameData
    {
        // Wheel draws a day (login_reward_cnt), the free chest plays a day, and the month's
        // sign-in steps of the continuous awards (LoginAwardsData.continuousDaysStep).
        public const int DailyDraws = 1;
        public const int FreeChestPlays = 2;
        private static readonly int[] signSteps = { 3, 7, 18, 28 };
        // The make-up cost by make-ups done (LoginAwardsMgr.resignCost).
        private static readonly int[] resignCost = { 0, 5, 10, 20, 35, 55, 70 };
        // The spring event's window (the handshake's act_start_time, act_end_time), and what a
        // greeting in it costs (UserConst.BAINIAN_ENERGY) and gives.
        public static readonly DateTime SpringStart = new DateTime(2027, 2, 1);
        public static readonly DateTime SpringEnd = new DateTime(2027, 2, 21, 23, 59, 59);
        public const int GreetingPower = 4;
        public const int GreetingPoints = 2;

        private readonly Dictionary<string, GiftCode> giftCodes = new Dictionary<string, GiftCode>();

        /// <summary>
        /// A test's own call: the server's clock moved to a time (SetClock(null) moves it back).
        /// </summary>
        public static void SetClock(DateTime at)
        {
            clockOffset = at - DateTime.Now;
        }

        /// <summary>
        /// Starts the account's day and month (by the server's clock): the day's draws and chest
        /// plays, the month's signs.
        /// </summary>
        private static void AwardDay(Account acc)
        {
            DateTime today = Clock.Date;
            if (acc.awardDay != today)
            {
                acc.awardDay = today;
                acc.wheelLeft = DailyDraws;
                acc.actPointToday = 0;
                acc.chestPlays = 0;
            }
            DateTime month = new DateTime(today.Year, today.Month, 1);
            if (acc.signMonth != month)
            {
                acc.signMonth = month;
                acc.signDays.Clear();
                acc.monthRewards.Clear();
                acc.resignTimes = 0;
            }
        }

        /// <summary>
        /// The award fields of user_data_json that UserMgr.ParseUserData reads.
        /// </summary>
        private void AwardFields(Account acc, JsonObject j)
        {
            AwardDay(acc);
            j["login_reward_cnt"] = acc.wheelLeft;
            j["last_rewards_time"] = acc.lastWheel == DateTime.MinValue ? string.Empty : acc.lastWheel.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            j["daily_sign_days"] = string.Join("_", acc.signDays);
            j["daily_sign_all_times"] = acc.signDays.Count;
            j["daily_resign_times"] = acc.resignTimes;
            j["month_login_days_reward"] = string.Join("_", acc.monthRewards);
            j["first_pay_reward_get"] = 0;
            j["first_charge_pack_ids"] = string.Join("_", acc.chargePacks);
            j["mlyc_play_count"] = acc.chestPlays;
            if (acc.lastFirstTrade != DateTime.MinValue)
            {
                j["last_first_trade_time"] = acc.lastFirstTrade.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
        }

        private void LoginReward(JsonObject req, string cmd, Account me, JsonObject ret)
        {
            if (me == null)
            {
                Fail(ret, "2");
                return;
            }
            AwardDay(me);
            DateTime today = Clock.Date;
            JsonObject bag = new JsonObject();
            switch (cmd)
            {
                case "1":
                {
                    // The wheel: one of cfg_login_awards, the day's draws permitting.
                    List<XmlNode> rows = Table("cfg_login_awards");
                    if (me.wheelLeft <= 0 || rows.Count == 0)
                    {
                        Fail(ret, "1");
                        return;
                    }
                    XmlNode row = rows[random.Next(rows.Count)];
                    me.wheelLeft--;
                    me.lastWheel = Clock;
                    Award(me, row, bag);
                    ret["daily_reward_id"] = AttrInt(row, "id");
                    break;
                }
                case "8":
                    if (!me.signDays.Add(today.Day))
                    {
                        Fail(ret, "1");
                        return;
                    }
                    break;
                case "9":
                {
                    // A day of this month before today, not signed, for the make-up's bones.
                    int day = Int(req, "daily_sign_days");
                    int cost = me.resignTimes < 1 ? 0 : resignCost[Math.Min(me.resignTimes, 7) - 1];
                    if (day < 1 || day >= today.Day || me.signDays.Contains(day))
                    {
                        Fail(ret, "1");
                        return;
                    }
                    if (!Spend(me, 1, cost))
                    {
                        Fail(ret, "10003");
                        return;
                    }
                    me.signDays.Add(day);
                    me.resignTimes++;
                    break;
                }
                case "10":
                {
                    // The month's award at a sign-in step, once.
                    int idx = Int(req, "mon_reward_idx");
                    XmlNode row = Table("cfg_login_continue_awards").FirstOrDefault(r => AttrInt(r, "id") == Int(req, "month_awards_id"));
                    if (idx < 0 || idx >= signSteps.Length || row == null || me.signDays.Count < signSteps[idx] || me.monthRewards.Contains(idx))
                    {
                        Fail(ret, "1");
                        return;
                    }
                    me.monthRewards.Add(idx);
                    Award(me, row, bag);
                    ret["item_id"] = row.Attributes["item_id"].Value.Split(',')[0];
                    break;
                }
                case "3":
                {
                    // A first-charge package once, when the bones paid reach its credit.
                    int id = Int(req, "first_charge_pack_ids");
                    XmlNode row = Table("cfg_charge_awards").FirstOrDefault(r => AttrInt(r, "id") == id);
                    if (row == null || me.paid < AttrInt(row, "credit") || !me.chargePacks.Add(id))
                    {
                        Fail(ret, "1");
                        return;
                    }
                    foreach (string[] award in row.Attributes["awards"].Value.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(a => a.Split('_')))
                    {
                        AwardItem(me, award[0], int.Parse(award[1], CultureInfo.InvariantCulture), bag);
                    }
                    break;
                }
                case "4":
                    Invite(req, me, ret);
                    return;
                case "5":
                {
                    // The next invite award that the invited friend's level reaches.
                    KeyValuePair<int, int[]> place = me.invited.FirstOrDefault(kv => kv.Value[0] == Int(req, "t_user_id"));
                    List<XmlNode> rows = Table("cfg_invite_awards").OrderBy(r => AttrInt(r, "id")).ToList();
                    if (place.Value == null || place.Value[1] >= rows.Count || Level(Get(place.Value[0])) < AttrInt(rows[place.Value[1]], "level"))
                    {
                        Fail(ret, "1");
                        return;
                    }
                    Award(me, rows[place.Value[1]], bag);
                    place.Value[1]++;
                    break;
                }
                case "6":
                {
                    // A super invite award not yet claimed, when enough friends reach its level.
                    int index = Int(req, "index");
                    XmlNode row = Table("cfg_super_invite_awards").FirstOrDefault(r => AttrInt(r, "id") == index);
                    if (row == null || (me.superInviteIdx & index) == index
                        || me.invited.Values.Count(v => Level(Get(v[0])) >= AttrInt(row, "level")) < AttrInt(row, "minMatchNum"))
                    {
                        Fail(ret, "1");
                        return;
                    }
                    Award(me, row, bag);
                    me.superInviteIdx |= index;
                    break;
                }
                case "7":
                    ret["login_reward_data"] = InviteTable(me, ret);
                    return;
            }
            ret["user_data"] = UserTable(me);
            ret["bag_data"] = bag;
            ret["money_data"] = MoneyTable(me);
        }

        /// <summary>
        /// cmd 4: a friend, named by its account, invited at a place; ret_type 1 already invited,
        /// 2 an older account, 3 the same device, 4 no such account.
        /// </summary>
        private void Invite(JsonObject req, Account me, JsonObject ret)
        {
            Account friend = FindAccount(Str(req, "invite_user_accont"));
            string refused = friend == null || friend == me ? "4"
                : accounts.Values.Any(a => a.invited.Values.Any(v => v[0] == friend.userId)) ? "1"
                : friend.userId < me.userId ? "2"
                : friend.miei.Length > 0 && friend.miei == me.miei ? "3"
                : null;
            if (refused != null)
            {
                Fail(ret, refused);
                return;
            }
            me.invited[Int(req, "index")] = new int[] { friend.userId, 0 };
            ret["user_data"] = UserTable(friend);
        }

        private JsonObject InviteTable(Account me, JsonObject ret)
        {
            JsonObject friends = new JsonObject();
            JsonObject users = new JsonObject();
            foreach (KeyValuePair<int, int[]> kv in me.invited)
            {
                JsonObject f = new JsonObject();
                f["index"] = kv.Key;
                f["get_award_index"] = kv.Value[1];
                f["user_id"] = kv.Value[0].ToString(CultureInfo.InvariantCulture);
                friends[kv.Key.ToString(CultureInfo.InvariantCulture)] = f;
                Account acc = Get(kv.Value[0]);
                if (acc != null)
                {
                    users[f["user_id"].GetValue<string>()] = UserTable(acc);
                }
            }
            JsonObject j = new JsonObject();
            j["get_super_invite_gifts_idx"] = me.superInviteIdx;
            j["invited_friends_data"] = friends;
            JsonObject d = new JsonObject();
            d["login_reward_data_json"] = j;
            ret["user_data"] = users;
            return d;
        }

        private int Level(Account acc)
        {
            return acc == null ? 0 : Int(UserTable(acc), "user_level");
        }

        /// <summary>
        /// An award row's item_id and num: money items to the account's money, others into its
        /// bag (and into bag, the entries that changed).
        /// </summary>
        private void Award(Account acc, XmlNode row, JsonObject bag)
        {
            AwardItem(acc, row.Attributes["item_id"].Value.Split(',')[0], Math.Max(1, AttrInt(row, "num")), bag);
        }

        private void AwardItem(Account acc, string itemId, int num, JsonObject bag)
        {
            switch (itemId)
            {
                case "60a00101":
                    acc.gameMoney += num;
                    break;
                case "60b00101":
                    acc.rmbMoney += num;
                    break;
                case "60c00101":
                    acc.bindMoney += num;
                    break;
                default:
                    GiveItem(acc, itemId, num, bag);
                    break;
            }
        }

        /// <summary>
        /// Activity points: the bones an account spends in the shop, and a spring greeting's.
        /// </summary>
        private static void ActivityPoints(Account acc, int bones)
        {
            AwardDay(acc);
            acc.actPoint += bones;
            acc.actPointToday += bones;
        }

        /// <summary>
        /// msg "activity": 1 the points, 2 a recharge award (by the bones paid in the activity's
        /// time), 3 an exchange of points for the item of a row that the player chose (xml/activity).
        /// </summary>
        private void Activity(JsonObject req, string cmd, Account me, JsonObject ret)
        {
            if (me == null)
            {
                Fail(ret, "2");
                return;
            }
            AwardDay(me);
            JsonObject bag = new JsonObject();
            if (cmd == "2" || cmd == "3")
            {
                XmlNode row = null;
                foreach (XmlNode type in Table("activity").Where(t => AttrInt(t, "id") == (cmd == "2" ? 1 : 2)))
                {
                    row = type.ChildNodes.Cast<XmlNode>().FirstOrDefault(r => r.Attributes != null && AttrInt(r, "id") == Int(req, "id"));
                }
                int need = row == null ? 0 : AttrInt(row, "requiredBone");
                if (row == null || (cmd == "2" && (me.actClaimed.Contains(AttrInt(row, "id")) || need > me.actPaid))
                    || (cmd == "3" && me.actPoint < need))
                {
                    Fail(ret, "1");
                    return;
                }
                string[] items = row.Attributes["item"].Value.Split('_');
                string itemId = cmd == "2" ? items[random.Next(items.Length)] : Str(req, "item_id");
                if (!items.Contains(itemId))
                {
                    Fail(ret, "1");
                    return;
                }
                if (cmd == "2")
                {
                    me.actClaimed.Add(AttrInt(row, "id"));
                }
                else
                {
                    me.actPoint -= need;
                }
                GiveItem(me, itemId, Math.Max(1, AttrInt(row, "num")), bag);
                ret["bag_data"] = bag;
            }
            ret["activity_data"] = ActivityTable(me);
        }

        private static JsonObject ActivityTable(Account me)
        {
            JsonObject exchanged = new JsonObject();
            foreach (int id in me.actClaimed)
            {
                exchanged[id.ToString(CultureInfo.InvariantCulture)] = 1;
            }
            JsonObject j = new JsonObject();
            j["act_point"] = me.actPoint;
            j["act_point_today"] = me.actPointToday;
            j["pay_point"] = me.actPaid;
            j["exchanged"] = exchanged;
            JsonObject d = new JsonObject();
            d["activity_data_json"] = j;
            return d;
        }

        /// <summary>
        /// user cmd 21: the spring greeting to another player's pet, in the event's window, for
        /// its power (ret_type 10005 too little); act_point is what it gave.
        /// </summary>
        private void Greeting(Account me, JsonObject ret)
        {
            if (me == null)
            {
                Fail(ret, "2");
                return;
            }
            if (Clock < SpringStart || Clock > SpringEnd)
            {
                Fail(ret, "1");
                return;
            }
            if (Power(me) < GreetingPower)
            {
                Fail(ret, "10005");
                return;
            }
            if (me.power >= MaxPower)
            {
                me.powerTime = Clock;
            }
            me.power -= GreetingPower;
            ActivityPoints(me, GreetingPoints);
            ret["act_point"] = GreetingPoints;
            ret["user_data"] = UserTable(me);
            ret["activity_data"] = ActivityTable(me);
        }

        /// <summary>
        /// A test's own call: a gift package's code that the server knows, with its gold, bound
        /// bones and items ("itemId_num").
        /// </summary>
        public void AddGiftCode(string code, int gold, int bones, params string[] items)
        {
            lock (sync)
            {
                giftCodes[code] = new GiftCode { gold = gold, bones = bones, items = items };
            }
        }

        /// <summary>
        /// user cmd 22: a gift package's code gives its gold, bones and items once; ret_type 4 no
        /// such code, 6 used.
        /// </summary>
        private void GiftCode(JsonObject req, Account me, JsonObject ret)
        {
            GiftCode code;
            if (me == null)
            {
                Fail(ret, "2");
                return;
            }
            if (!giftCodes.TryGetValue(Str(req, "gift_package"), out code))
            {
                Fail(ret, "4");
                return;
            }
            if (code.used)
            {
                Fail(ret, "6");
                return;
            }
            code.used = true;
            me.giftCodes++;
            me.gameMoney += code.gold;
            me.bindMoney += code.bones;
            JsonObject bag = new JsonObject();
            foreach (string[] item in code.items.Select(i => i.Split('_')))
            {
                AwardItem(me, item[0], int.Parse(item[1], CultureInfo.InvariantCulture), bag);
            }
            JsonObject money = MoneyTable(me);
            money["add_game_money"] = code.gold;
            money["add_bind_money"] = code.bones;
            ret["money_data"] = money;
            ret["user_data"] = UserTable(me);
            ret["bag_data"] = bag;
        }

        /// <summary>
        /// A play of the magic wardrobe (user cmd 18): free the first FreeChestPlays times a day
        /// and a bone after; the day's plays.
        /// </summary>
        private void MagicalChest(Account me, JsonObject ret)
        {
            if (me == null)
            {
                Fail(ret, "2");
                return;
            }
            AwardDay(me);
            if (me.chestPlays >= FreeChestPlays && !Spend(me, 1, 1))
            {
                Fail(ret, "10003");
                return;
            }
            me.chestPlays++;
            ret["money_data"] = MoneyTable(me);
            ret["user_data"] = UserTable(me);
            JsonObject j = new JsonObject();
            j["mlyc_play_count"] = me.chestPlays;
            JsonObject d = new JsonObject();
            d["mlyc_data_json"] = j;
            ret["mlyc_data"] = d;
        }
    }
}
