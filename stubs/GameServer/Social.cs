// Stand-in for the game's server: friends, the message board, the news and the public notices (msgs "frd", "msg_board", "msg", "gg").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class Account
    {
        /// <summary>
        /// Friends (both sides hold each other), the players this one blocked, and the time each
        /// friend was last visited (visit count kept in frd_list).
        /// </summary>
        public List<int> friends = new List<int>();
        public List<int> blacks = new List<int>();
        public Dictionary<int, int> visits = new Dictionary<int, int>();
        // The time of this player's last ping: on line while it goes on.
        public DateTime lastPing = DateTime.MinValue;

        /// <summary>
        /// The posts left on this player's board and the news about this player, newest last.
        /// </summary>
        public List<JsonObject> board = new List<JsonObject>();
        public List<JsonObject> news = new List<JsonObject>();
    }

    public partial class GameData
    {
        // FrdMgr.SendAdd: a list of 100 (the player's own row included) is full.
        public const int MaxFriends = 99;
        // PublicNoticeUI: a notice costs 5 bones (bound bones first).
        public const int NoticeBone = 5;
        // PublicNoticeUI: only this user publishes system notices (type 1).
        public const int SystemUserId = 10000;

        private int nextBoardId = 1;
        private int nextNewsId = 1;
        private int nextNoticeId = 1;
        private readonly List<JsonObject> notices = new List<JsonObject>();

        /// <summary>
        /// An account by user id, for a test's own changes (money, clock) to it.
        /// </summary>
        public Account AccountOf(int userId)
        {
            lock (sync)
            {
                return Get(userId);
            }
        }

        /// <summary>
        /// pets cmd 15: the pets of the other players in a park room, "id_id_id", that the room's
        /// chat and pets show.
        /// </summary>
        private void ParkPets(JsonObject req, JsonObject ret)
        {
            JsonObject pets = new JsonObject();
            foreach (string part in Str(req, "pets_id").Split('_', StringSplitOptions.RemoveEmptyEntries))
            {
                int petId, owner;
                JsonObject pet;
                if (int.TryParse(part, out petId) && petOwner.TryGetValue(petId, out owner) && Get(owner).pets.TryGetValue(petId, out pet))
                {
                    pets[part] = pet.DeepClone();
                }
            }
            ret["pets_data"] = pets;
        }

        #region friends

        /// <summary>
        /// A ping marks its sender on line; on the street it carries the friends' ids ("frd_list",
        /// "12,34"), and each friend's last ping comes back in frd_online, as FrdMgr.ParseOnline reads it.
        /// </summary>
        private void FriendsOnPing(JsonObject req, Account me, JsonObject ret)
        {
            if (me == null)
            {
                return;
            }
            me.lastPing = Clock;
            JsonObject online = new JsonObject();
            foreach (string part in Str(req, "frd_list").Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                int id;
                Account frd = int.TryParse(part, out id) && me.friends.Contains(id) ? Get(id) : null;
                if (frd != null && frd.lastPing != DateTime.MinValue)
                {
                    online[part] = Stamp(frd.lastPing);
                }
            }
            if (online.Count > 0)
            {
                ret["frd_online"] = online;
            }
        }

        private void Frd(JsonObject req, string cmd, Account me, JsonObject ret)
        {
            if (me == null)
            {
                Fail(ret, "2");
                return;
            }
            Account t = Get(Int(req, "t_user_id"));
            switch (cmd)
            {
                case "1":
                    FrdLists(me, ret);
                    break;
                case "2":
                case "5":
                    if (t == null || t == me)
                    {
                        Fail(ret, "2");
                        return;
                    }
                    if (t.blacks.Contains(me.userId))
                    {
                        // FrdMgr.SendAdd: the player is on the target's block list.
                        Fail(ret, "3");
                        return;
                    }
                    if (!me.friends.Contains(t.userId))
                    {
                        if (me.friends.Count >= MaxFriends || t.friends.Count >= MaxFriends)
                        {
                            Fail(ret, "4");
                            return;
                        }
                        me.friends.Add(t.userId);
                        t.friends.Add(me.userId);
                        me.blacks.Remove(t.userId);
                        // The other player reads it in the news (FreshNewsData 10003 carries the
                        // adder's user table).
                        AddNews(t, me, "10003", string.Empty);
                    }
                    ret["user_data"] = UserTable(t);
                    FrdLists(me, ret);
                    break;
                case "3":
                    if (t == null)
                    {
                        Fail(ret, "2");
                        return;
                    }
                    me.friends.Remove(t.userId);
                    t.friends.Remove(me.userId);
                    me.blacks.Remove(t.userId);
                    FrdLists(me, ret);
                    break;
                case "4":
                    if (t == null || t == me)
                    {
                        Fail(ret, "2");
                        return;
                    }
                    me.friends.Remove(t.userId);
                    t.friends.Remove(me.userId);
                    if (!me.blacks.Contains(t.userId))
                    {
                        me.blacks.Add(t.userId);
                    }
                    FrdLists(me, ret);
                    break;
                case "6":
                    me.posX = Long(req, "pos_x");
                    me.posY = Long(req, "pos_y");
                    ret["frd_data"] = Near(me);
                    break;
            }
        }

        /// <summary>
        /// user_data: the table of every player in the lists; frd_data.frd_data_json: frd_list,
        /// black_list and blacked_list (those who blocked this player), each by user id.
        /// </summary>
        private void FrdLists(Account me, JsonObject ret)
        {
            JsonObject users = new JsonObject();
            JsonObject frd = new JsonObject();
            JsonObject black = new JsonObject();
            JsonObject blacked = new JsonObject();
            foreach (int id in me.friends)
            {
                AddFrdEntry(me, id, frd, users);
            }
            foreach (int id in me.blacks)
            {
                AddFrdEntry(me, id, black, users);
            }
            foreach (Account a in accounts.Values.Where(a => a.blacks.Contains(me.userId)))
            {
                AddFrdEntry(me, a.userId, blacked, users);
            }
            JsonObject lists = new JsonObject();
            lists["frd_list"] = frd;
            lists["black_list"] = black;
            lists["blacked_list"] = blacked;
            JsonObject data = new JsonObject();
            data["user_id"] = me.userId;
            data["frd_data_json"] = lists;
            ret["user_data"] = users;
            ret["frd_data"] = data;
        }

        private void AddFrdEntry(Account me, int id, JsonObject list, JsonObject users)
        {
            Account a = Get(id);
            if (a == null)
            {
                return;
            }
            string key = id.ToString(CultureInfo.InvariantCulture);
            int visit;
            me.visits.TryGetValue(id, out visit);
            list[key] = new JsonObject { ["user_id"] = id, ["visit"] = visit };
            users[key] = UserTable(a);
        }

        /// <summary>
        /// The players nearby: every other player signed in during the last three days, with the
        /// user table and main pet.
        /// </summary>
        private JsonObject Near(Account me)
        {
            JsonObject near = new JsonObject();
            foreach (Account a in accounts.Values)
            {
                JsonObject main;
                if (a == me || a.lastLogin < Clock.AddDays(-3) || !a.pets.TryGetValue(a.mainPetId, out main))
                {
                    continue;
                }
                JsonObject one = new JsonObject();
                one["user_data"] = UserTable(a);
                one["pets_data"] = main.DeepClone();
                near[a.userId.ToString(CultureInfo.InvariantCulture)] = one;
            }
            return near;
        }

        #endregion

        #region message board

        /// <summary>
        /// cmd 1 the board of t_user_id (posts above max_id), 2 a post on it, 3 deletes a post of
        /// one's own board or one's own post, 4 clears one's own board. The answer holds the
        /// board's posts above max_id under msg_board_data.
        /// </summary>
        private void MsgBoard(JsonObject req, string cmd, Account me, JsonObject ret)
        {
            if (me == null)
            {
                Fail(ret, "2");
                return;
            }
            Account owner = cmd == "1" || cmd == "2" ? Get(Int(req, "t_user_id")) ?? me : me;
            switch (cmd)
            {
                case "2":
                {
                    string content = Str(req, "content");
                    if (Decode(content).Trim().Length == 0)
                    {
                        Fail(ret, "1");
                        return;
                    }
                    JsonObject post = PosterRow(me);
                    post["id"] = nextBoardId++;
                    post["gmt_create"] = Now();
                    post["content"] = content;
                    owner.board.Add(post);
                    break;
                }
                case "3":
                {
                    int id = Int(req, "id");
                    Account holder = accounts.Values.FirstOrDefault(a => a.board.Any(p => Int(p, "id") == id));
                    JsonObject post = holder == null ? null : holder.board.First(p => Int(p, "id") == id);
                    if (post == null || (holder != me && Int(post, "user_id") != me.userId))
                    {
                        Fail(ret, "1");
                        return;
                    }
                    holder.board.Remove(post);
                    owner = holder;
                    break;
                }
                case "4":
                    me.board.Clear();
                    break;
            }
            int maxId = cmd == "4" ? 0 : Int(req, "max_id");
            JsonObject rows = new JsonObject();
            foreach (JsonObject p in owner.board.Where(p => Int(p, "id") > maxId))
            {
                rows[Str(p, "id")] = p.DeepClone();
            }
            JsonObject data = new JsonObject();
            data["user_id"] = owner.userId;
            data["max_id"] = owner.board.Count == 0 ? maxId : Math.Max(maxId, owner.board.Max(p => Int(p, "id")));
            data["msg_board_data_json"] = rows;
            ret["msg_board_data"] = data;
        }

        /// <summary>
        /// The poster's fields that a board row, a news row and a notice row carry.
        /// </summary>
        private JsonObject PosterRow(Account a)
        {
            JsonObject u = UserTable(a);
            JsonObject row = new JsonObject();
            foreach (string key in new string[] { "user_id", "user_level", "nick_name", "head_img", "head_img_ver", "user_gender" })
            {
                row[key] = u[key].DeepClone();
            }
            return row;
        }

        private static string Decode(string b64)
        {
            try
            {
                return Encoding.UTF8.GetString(Convert.FromBase64String(b64));
            }
            catch (FormatException)
            {
                return b64;
            }
        }

        #endregion

        #region news

        /// <summary>
        /// A news row about what another player did: the message id, its parameters (Base64) and
        /// the other player's user table.
        /// </summary>
        private void AddNews(Account to, Account from, string msgId, string param)
        {
            JsonObject row = PosterRow(from);
            row["id"] = nextNewsId++;
            row["msg_id"] = msgId;
            row["type"] = 1;
            row["gmt_create"] = Now();
            row["param"] = param.Length == 0 ? string.Empty : Convert.ToBase64String(Encoding.UTF8.GetBytes(param));
            row["user_data"] = UserTable(from);
            to.news.Add(row);
        }

        /// <summary>
        /// msg cmd 1: the news of t_user_id above max_id.
        /// </summary>
        private void News(JsonObject req, string cmd, Account me, JsonObject ret)
        {
            if (cmd != "1")
            {
                return;
            }
            Account t = Get(Int(req, "t_user_id")) ?? me;
            if (t == null)
            {
                Fail(ret, "2");
                return;
            }
            int maxId = Int(req, "max_id");
            JsonObject rows = new JsonObject();
            foreach (JsonObject n in t.news.Where(n => Int(n, "id") > maxId))
            {
                rows[Str(n, "id")] = n.DeepClone();
            }
            JsonObject data = new JsonObject();
            data["user_id"] = t.userId;
            data["max_id"] = t.news.Count == 0 ? maxId : Math.Max(maxId, t.news.Max(n => Int(n, "id")));
            data["msg_data_json"] = rows;
            ret["msg_data"] = data;
        }

        #endregion

        #region notices

        /// <summary>
        /// gg cmd 1 the notices of a type above max_id, 2 publishes one (5 bones; type 1 by the
        /// system user alone), 3 deletes one's own. Answered under gg_data with the type.
        /// </summary>
        private void Notice(JsonObject req, string cmd, Account me, JsonObject ret)
        {
            int type = Int(req, "type");
            switch (cmd)
            {
                case "2":
                {
                    if (me == null || (type == 1 && me.userId != SystemUserId) || Decode(Str(req, "content")).Trim().Length == 0)
                    {
                        Fail(ret, "1");
                        return;
                    }
                    if (!Spend(me, 1, NoticeBone))
                    {
                        Fail(ret, "3");
                        return;
                    }
                    JsonObject n = PosterRow(me);
                    n["id"] = nextNoticeId++;
                    n["type"] = type;
                    n["gmt_create"] = Now();
                    n["content"] = Str(req, "content");
                    // Public notices run in the lantern (the scrolling line) for a day.
                    n["lantern"] = type == 2 ? 1 : 0;
                    notices.Add(n);
                    ret["money_data"] = MoneyTable(me);
                    break;
                }
                case "3":
                {
                    int id = Int(req, "id");
                    JsonObject n = notices.FirstOrDefault(x => Int(x, "id") == id);
                    if (me == null || n == null || (Int(n, "user_id") != me.userId && me.userId != SystemUserId))
                    {
                        Fail(ret, "1");
                        return;
                    }
                    notices.Remove(n);
                    break;
                }
            }
            int maxId = Int(req, "max_id");
            List<JsonObject> ofType = notices.Where(x => Int(x, "type") == type).ToList();
            JsonObject rows = new JsonObject();
            foreach (JsonObject n in ofType.Where(x => Int(x, "id") > maxId))
            {
                rows[Str(n, "id")] = n.DeepClone();
            }
            JsonObject data = new JsonObject();
            data["type"] = type;
            data["max_id"] = ofType.Count == 0 ? maxId : Math.Max(maxId, ofType.Max(x => Int(x, "id")));
            data["gg_data_json"] = rows;
            ret["gg_data"] = data;
        }

        #endregion
    }
}
