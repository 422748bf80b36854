// Stand-in for the game's server: the beauty contest (msg "bty"), the show time (msg "charm"), the broad jump's records (msg "minigame", cmds 51-53) and the leaderboard (msg "phb").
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
        /// <summary>
        /// The best broad jump (metres) and the show time's best score of the week's show with
        /// the pet and clothes that made it.
        /// </summary>
        public float jumpLength;
        public DateTime jumpTime;
        public int showScore;
        public int showWeek;
        public int showPetId;
        public string showClothes = string.Empty;
        public DateTime showTime;
    }

    /// <summary>
    /// A pet signed up to a week's beauty contest: its number, its votes and the pet as it was
    /// signed up.
    /// </summary>
    public class BeautyEntry
    {
        public int contest;
        public int signId;
        public int userId;
        public JsonObject pet;
        public string clothes;
        public int tickets;
        public DateTime modified;
    }

    /// <summary>
    /// One vote: who gave it, to which contestant, when.
    /// </summary>
    public class BeautyVote
    {
        public int contest;
        public int voter;
        public int target;
        public DateTime time;
    }

    public partial class GameData
    {
        // A beauty page holds 20 numbers (BeautyMgr's blocks); signing up costs 20 bones from a
        // pet of level 20 (BeautyUI NEED_TIME, NEED_LEVEL); voting takes level 15 and a ticket
        // or bones: 2, one more each 10 votes given (BeautyInfoAttr).
        public const int BeautyPage = 20;
        public const int BeautySignUpBones = 20;
        public const int BeautySignUpLevel = 20;
        public const int BeautyVoteLevel = 15;
        public const string BeautyTicket = "60700001";
        // A show time score costs 2 bones (PetPrimpMgr needBone); the show's list comes 20 rows a
        // page.
        public const int ShowTimeBones = 2;
        public const int ShowTimePage = 20;
        // The leaderboards list the first 100 players, 20 a page; the broad jump's the first 100.
        public const int PhbMax = 100;
        public const int PhbPage = 20;
        public const int JumpRankMax = 100;

        private readonly List<BeautyEntry> beauty = new List<BeautyEntry>();
        private readonly List<BeautyVote> beautyVotes = new List<BeautyVote>();

        /// <summary>
        /// A test's own call: the server's clock moved to the day and hour of the contests' week
        /// that starts on the next Thursday (today if it is one), or back to the machine's clock
        /// with null.
        /// </summary>
        public static void SetClock(DayOfWeek? day, int hour = 12, int minute = 0)
        {
            if (day == null)
            {
                clockOffset = TimeSpan.Zero;
                return;
            }
            DateTime now = DateTime.Now;
            DateTime thursday = now.Date.AddDays(((int)DayOfWeek.Thursday - (int)now.DayOfWeek + 7) % 7);
            clockOffset = thursday.AddDays(((int)day.Value - (int)DayOfWeek.Thursday + 7) % 7).AddHours(hour).AddMinutes(minute) - now;
        }

        /// <summary>
        /// A test's own call: a recharge of bones paid (pay itself answers unpaid), which counts
        /// to the account's VIP, and in the spring event's window to its activity's pay points.
        /// </summary>
        public void Recharge(int userId, int bones)
        {
            lock (sync)
            {
                Get(userId).rmbMoney += bones;
                Get(userId).paid += bones;
                if (Clock >= SpringStart && Clock <= SpringEnd)
                {
                    Get(userId).actPaid += bones;
                }
            }
        }

        /// <summary>
        /// The popularity (user_popu): what other players did for this one, a point each: the
        /// beauty votes that its pets got, the gifts sent to it (thanks not counted) and its
        /// friends.
        /// </summary>
        private int Popularity(Account acc)
        {
            return beautyVotes.Count(v => v.target == acc.userId && v.voter != acc.userId)
                + gifts.Count(g => g.to == acc.userId && g.from != acc.userId && g.state != GiftThanks)
                + acc.friends.Count;
        }

        /// <summary>
        /// The week of the contests: from Thursday 00:00, numbered from the first such week of
        /// 2000; its voting ends on Sunday at 22:00 (BeautyInfoAttr.InVoteTime).
        /// </summary>
        private static DateTime WeekStart(DateTime t)
        {
            return t.Date.AddDays(-(((int)t.DayOfWeek - (int)DayOfWeek.Thursday + 7) % 7));
        }

        private static int Week(DateTime t)
        {
            return (WeekStart(t) - new DateTime(2000, 1, 6)).Days / 7 + 1;
        }

        private static bool BeautyFinished(DateTime t)
        {
            return t >= WeekStart(t).AddDays(3).AddHours(22);
        }

        private static string Time(DateTime t)
        {
            return t.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The user_data_json fields of this area: the votes given in this week's contest.
        /// </summary>
        private void ContestUserFields(Account acc, JsonObject j)
        {
            int week = Week(Clock);
            j["bty_cnt"] = beautyVotes.Count(v => v.contest == week && v.voter == acc.userId);
        }

        #region beauty

        private void Beauty(JsonObject req, string cmd, Account me, JsonObject ret)
        {
            if (me == null)
            {
                Fail(ret, "2");
                return;
            }
            DateTime now = Clock;
            int week = Week(now);
            List<BeautyEntry> entries = beauty.Where(e => e.contest == week).ToList();
            List<BeautyEntry> ranked = entries.OrderByDescending(e => e.tickets).ThenBy(e => e.modified).ThenBy(e => e.signId).ToList();
            switch (cmd)
            {
                case "1":
                {
                    // The numbers after sign_id, a page of them; the whole ranking once the
                    // contest has finished.
                    bool finished = BeautyFinished(now);
                    ret["finished"] = finished ? 2 : 1;
                    int from = Int(req, "sign_id");
                    JsonObject data = new JsonObject();
                    foreach (BeautyEntry e in finished ? ranked : entries.Where(e => e.signId > from && e.signId <= from + BeautyPage))
                    {
                        data[e.signId.ToString(CultureInfo.InvariantCulture)] = BeautyJson(e);
                    }
                    if (data.Count > 0)
                    {
                        ret["bty_data"] = data;
                    }
                    break;
                }
                case "2":
                {
                    JsonObject pet;
                    if (now.DayOfWeek != DayOfWeek.Thursday && now.DayOfWeek != DayOfWeek.Friday)
                    {
                        Fail(ret, "3");
                        return;
                    }
                    if (entries.Any(e => e.userId == me.userId))
                    {
                        Fail(ret, "1");
                        return;
                    }
                    if (!me.pets.TryGetValue(Int(req, "pets_id"), out pet) || Int(pet, "level") < BeautySignUpLevel || !Spend(me, 1, BeautySignUpBones))
                    {
                        Fail(ret, "4");
                        return;
                    }
                    BeautyEntry entry = new BeautyEntry();
                    entry.contest = week;
                    entry.signId = entries.Count + 1;
                    entry.userId = me.userId;
                    entry.pet = Cared(pet).DeepClone().AsObject();
                    entry.clothes = Str(req, "clothes");
                    entry.modified = now;
                    beauty.Add(entry);
                    ret["bty_data"] = BeautyJson(entry);
                    ret["money_data"] = MoneyTable(me);
                    Console.WriteLine("[GameData.Beauty] user " + me.userId + " signs up pet " + Str(req, "pets_id") + " as number " + entry.signId);
                    break;
                }
                case "3":
                    BeautyVote(req, me, now, week, entries, ret);
                    break;
                case "4":
                {
                    // The ranking after sign_id, a page of it, by votes and then by who got there
                    // first.
                    JsonObject data = new JsonObject();
                    foreach (BeautyEntry e in ranked.Skip(Int(req, "sign_id")).Take(BeautyPage))
                    {
                        data[e.userId.ToString(CultureInfo.InvariantCulture)] = BeautyJson(e);
                    }
                    if (data.Count > 0)
                    {
                        ret["bty_data"] = data;
                    }
                    break;
                }
                case "5":
                {
                    // Who voted for the player, and for whom the player voted, with the votes of
                    // each and the last one's time.
                    JsonObject j = new JsonObject();
                    j["be_voted_data"] = VoteRows(beautyVotes.Where(v => v.contest == week && v.target == me.userId), v => v.voter);
                    j["vote_data"] = VoteRows(beautyVotes.Where(v => v.contest == week && v.voter == me.userId), v => v.target);
                    ret["bty_data"] = new JsonObject { ["bty_vote_data_json"] = j };
                    break;
                }
            }
        }

        /// <summary>
        /// cmd 3: a vote for the contestant of sign_id, paid with the ticket of item_id and idx
        /// when given, else with bones (not the bound ones).
        /// </summary>
        private void BeautyVote(JsonObject req, Account me, DateTime now, int week, List<BeautyEntry> entries, JsonObject ret)
        {
            BeautyEntry entry = entries.FirstOrDefault(e => e.signId == Int(req, "sign_id") && e.userId == Int(req, "t_user_id"));
            if (entry == null || BeautyFinished(now) || LevelOf(me.userExp) < BeautyVoteLevel)
            {
                Fail(ret, "2");
                return;
            }
            JsonObject ticket;
            string key = Str(req, "item_id") + "_" + Str(req, "idx");
            if (Str(req, "item_id") == BeautyTicket && me.bag.TryGetValue(key, out ticket) && Int(ticket, "num") > 0)
            {
                ticket["num"] = Int(ticket, "num") - 1;
                if (Int(ticket, "num") <= 0)
                {
                    me.bag.Remove(key);
                }
            }
            else
            {
                int cost = 2 + (beautyVotes.Count(v => v.contest == week && v.voter == me.userId) - 1) / 10;
                if (me.rmbMoney < cost)
                {
                    Fail(ret, "3");
                    return;
                }
                me.rmbMoney -= cost;
            }
            entry.tickets++;
            entry.modified = now;
            beautyVotes.Add(new BeautyVote { contest = week, voter = me.userId, target = entry.userId, time = now });
            ret["user_data"] = UserTable(me);
            ret["money_data"] = MoneyTable(me);
            ret["bty_data"] = BeautyJson(entry);
            Console.WriteLine("[GameData.BeautyVote] user " + me.userId + " votes for number " + entry.signId + ", now " + entry.tickets);
        }

        /// <summary>
        /// A contestant as BeautyMgr reads it: the week, its number and votes, the owner's user
        /// table (gmt_modified: its last vote or its sign-up), the pet and its clothes.
        /// </summary>
        private JsonObject BeautyJson(BeautyEntry e)
        {
            JsonObject u = UserTable(Get(e.userId));
            u["gmt_modified"] = Time(e.modified);
            JsonObject j = new JsonObject();
            j["user_data"] = u;
            j["pets_data"] = e.pet.DeepClone();
            j["clothes"] = e.clothes;
            JsonObject o = new JsonObject();
            o["id"] = e.contest;
            o["sign_id"] = e.signId;
            o["tickets"] = e.tickets;
            o["bty_data_json"] = j;
            return o;
        }

        private JsonObject VoteRows(IEnumerable<BeautyVote> votes, Func<BeautyVote, int> who)
        {
            JsonObject rows = new JsonObject();
            foreach (IGrouping<int, BeautyVote> g in votes.GroupBy(who))
            {
                Account acc = Get(g.Key);
                JsonObject row = new JsonObject();
                row["user_id"] = g.Key;
                row["nick_name"] = acc.nickName;
                row["head_img"] = acc.headImg;
                row["head_img_ver"] = acc.headImgVer;
                row["tickets"] = g.Count();
                row["gmt_modified"] = Time(g.Max(v => v.time));
                rows[g.Key.ToString(CultureInfo.InvariantCulture)] = row;
            }
            return rows;
        }

        #endregion

        #region show time

        /// <summary>
        /// cmd 1: the week's show from request_id on, a page of it by score, with the player's
        /// best and rank and the week's theme (the themes of cfg_mlxc in turn; a theme's season
        /// is its id: Spring 1, Summer 2). cmd 2: a score of the pet in its clothes, for bones.
        /// </summary>
        private void ShowTime(JsonObject req, string cmd, Account me, JsonObject ret)
        {
            if (me == null)
            {
                Fail(ret, "2");
                return;
            }
            int week = Week(Clock);
            if (cmd == "2")
            {
                JsonObject pet;
                if (!me.pets.TryGetValue(Int(req, "pets_id"), out pet) || !Spend(me, 1, ShowTimeBones))
                {
                    Fail(ret, "3");
                    return;
                }
                int score = Int(req, "max_score");
                if (me.showWeek != week || score > me.showScore)
                {
                    me.showWeek = week;
                    me.showScore = score;
                    me.showPetId = Int(req, "pets_id");
                    me.showClothes = Str(req, "clothes");
                    me.showTime = Clock;
                }
                ret["money_data"] = MoneyTable(me);
            }
            List<Account> shown = accounts.Values.Where(a => a.showWeek == week).OrderByDescending(a => a.showScore).ThenBy(a => a.showTime).ToList();
            int rank = shown.IndexOf(me) + 1;
            ret["user_rank"] = rank;
            if (cmd == "2")
            {
                ret["mlxc_data"] = ShowRow(me);
                Console.WriteLine("[GameData.ShowTime] user " + me.userId + " scores " + Str(req, "max_score") + ", rank " + rank);
                return;
            }
            if (cmd != "1")
            {
                return;
            }
            if (rank > 0)
            {
                ret["user_mlxc_data"] = new JsonObject { ["max_score"] = me.showScore };
            }
            JsonObject data = new JsonObject();
            data["id"] = week;
            data["max_id"] = shown.Count;
            JsonObject rows = new JsonObject();
            foreach (Account a in shown.Skip(Int(req, "request_id")).Take(ShowTimePage))
            {
                rows[a.userId.ToString(CultureInfo.InvariantCulture)] = ShowRow(a);
            }
            if (rows.Count > 0)
            {
                data["mlxc_data_json"] = rows;
            }
            List<XmlNode> themes = TableRows("cfg_mlxc.xml").ToList();
            if (themes.Count > 0)
            {
                int id = AttrInt(themes[(week - 1) % themes.Count], "id");
                data["cfg_mlxc_data_json"] = new JsonObject { ["id"] = id, ["season"] = id, ["main_color"] = 0, ["style"] = 0 };
            }
            ret["mlxc_data"] = data;
        }

        private JsonObject ShowRow(Account a)
        {
            JsonObject pet;
            JsonObject row = new JsonObject();
            row["user_id"] = a.userId;
            row["nick_name"] = a.nickName;
            row["plate"] = a.plate;
            row["max_score"] = a.showScore;
            row["clothes"] = a.showClothes;
            row["gmt_modified"] = Time(a.showTime);
            row["pets_data"] = a.pets.TryGetValue(a.showPetId, out pet) ? pet.DeepClone() : new JsonObject();
            return row;
        }

        #endregion

        #region broad jump and leaderboard

        /// <summary>
        /// The broad jump's cmds of msg "minigame": 51 a jump's length (the best kept) answered
        /// with the ranking, 52 the player's best, 53 the ranking: the best jumps, longest first.
        /// </summary>
        private void BroadJump(JsonObject req, string cmd, Account me, JsonObject ret)
        {
            if (me == null || (cmd != "51" && cmd != "52" && cmd != "53"))
            {
                return;
            }
            if (cmd == "51")
            {
                float length = (float)Double(req, "jump_length");
                if (length > me.jumpLength)
                {
                    me.jumpLength = length;
                    me.jumpTime = Clock;
                }
                Console.WriteLine("[GameData.BroadJump] user " + me.userId + " jumps " + length + ", best " + me.jumpLength);
            }
            if (cmd == "52")
            {
                ret["minigame_data"] = new JsonObject { ["jump_length"] = me.jumpLength };
                return;
            }
            JsonObject rows = new JsonObject();
            foreach (Account a in accounts.Values.Where(a => a.jumpLength > 0).OrderByDescending(a => a.jumpLength).ThenBy(a => a.jumpTime).Take(JumpRankMax))
            {
                JsonObject u = UserTable(a);
                u["jump_length"] = a.jumpLength;
                rows[a.userId.ToString(CultureInfo.InvariantCulture)] = u;
            }
            ret["rank_data"] = new JsonObject { ["jump_rank_data_json"] = rows };
        }

        private static double Double(JsonObject o, string key)
        {
            double d;
            return double.TryParse(Str(o, key), NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
        }

        /// <summary>
        /// cmd 1: the leaderboard of type (1 level, 2 gold, 3 popularity, 4 care) from rank on, a
        /// page of it, and the player's rank among the first 100 (0 past them).
        /// </summary>
        private void Phb(JsonObject req, string cmd, Account me, JsonObject ret)
        {
            if (me == null || cmd != "1")
            {
                Fail(ret, "2");
                return;
            }
            int type = Int(req, "type");
            string key = type == 1 ? "user_level" : type == 2 ? "game_money" : type == 3 ? "user_popu" : "user_care";
            List<JsonObject> rows = accounts.Values.Select(a =>
            {
                JsonObject u = UserTable(a);
                u["game_money"] = a.gameMoney;
                return u;
            }).OrderByDescending(u => Long(u, key)).ThenBy(u => Int(u, "user_id")).Take(PhbMax).ToList();
            JsonArray list = new JsonArray();
            foreach (JsonObject u in rows.Skip(Int(req, "rank")).Take(PhbPage))
            {
                JsonObject row = new JsonObject();
                row["user_id"] = u["user_id"].DeepClone();
                row["plate"] = u["plate"].DeepClone();
                row["nick_name"] = u["nick_name"].DeepClone();
                row[key] = u[key].DeepClone();
                list.Add(row);
            }
            ret["type"] = type;
            ret["phb_data"] = list;
            ret["user_rank"] = rows.FindIndex(u => Int(u, "user_id") == me.userId) + 1;
        }

        #endregion
    }
}
