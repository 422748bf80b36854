// Stand-in for the game's server: the street, its question marks (user cmd 15) and the park lobby (msgs "street", "park"; the park's rooms are the socket's).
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
        /// The main pet's clothes as the street request last sent them ("id_expire" pairs).
        /// </summary>
        public string streetClothes = string.Empty;
        // The street's question marks opened on markDay.
        public DateTime markDay = DateTime.MinValue;
        public int markCnt;
    }

    public partial class GameData
    {
        // A street record holds the plates from its number on, this many.
        public const int StreetRecordPlates = 20;
        public const int FirstPlate = 10000;
        // The question marks that a day opens (QuestionMark.MAX_CNT).
        public const int MaxQuestionMarks = 5;

        /// <summary>
        /// cmd 1: the players in each park room of the lobby's table (tables/parkLobbyHouseCfg.xml),
        /// 0 for a room that nobody has joined yet.
        /// </summary>
        private void Park(string cmd, JsonObject ret)
        {
            if (cmd != "1")
            {
                return;
            }
            JsonObject counts = socket != null ? socket.RoomCounts() : new JsonObject();
            foreach (XmlNode row in TableRows("parkLobbyHouseCfg.xml"))
            {
                string room = row.Attributes["room_id"].Value;
                if (!counts.ContainsKey(room))
                {
                    counts[room] = "0";
                }
            }
            ret["park_data"] = counts;
        }

        /// <summary>
        /// A firework in the park (socket park cmd 10) costs the sender the bones of its row
        /// (tables/park_firework_view_cfg.xml); false when the account has too few.
        /// </summary>
        public bool ParkFirework(int userId, int fireworkId, JsonObject reply)
        {
            lock (sync)
            {
                Account acc = Get(userId);
                XmlNode row = TableRows("park_firework_view_cfg.xml").FirstOrDefault(r => AttrInt(r, "id") == fireworkId);
                if (acc == null || row == null || !Spend(acc, 1, AttrInt(row, "cost")))
                {
                    return false;
                }
                reply["money_data"] = MoneyTable(acc);
                return true;
            }
        }

        /// <summary>
        /// A park item used (park cmd 3): its cost in its currency (park_cfg's inter items: 0 gold,
        /// 1 bones) taken from the sender; false, nothing taken, with too little.
        /// </summary>
        public bool ParkInterItem(int userId, int itemId, JsonObject reply)
        {
            lock (sync)
            {
                Account acc = Get(userId);
                XmlNode row = TableRows("park_cfg.xml").SelectMany(n => n.ChildNodes.OfType<XmlNode>()).FirstOrDefault(r => r.Attributes != null && AttrInt(r, "id") == itemId);
                if (acc == null || row == null || !Spend(acc, AttrInt(row, "currencyType"), AttrInt(row, "cost")))
                {
                    return false;
                }
                reply["money_data"] = MoneyTable(acc);
                return true;
            }
        }

        /// <summary>
        /// cmd 1: one record of the street, the players whose plates it holds (start_plate and
        /// the 20 plates from it) with the street's highest and lowest plate; the sender's main pet
        /// clothes are kept for the others to see. cmd 2: the other players of the street, those
        /// signed in during the last three days, each with its user table and main pet.
        /// </summary>
        private void Street(JsonObject req, string cmd, Account me, JsonObject ret)
        {
            if (me == null)
            {
                Fail(ret, "2");
                return;
            }
            if (cmd == "1")
            {
                me.streetClothes = Str(req, "main_pets_clothes");
                int record = Int(req, "start_plate");
                JsonArray list = new JsonArray();
                foreach (Account acc in accounts.Values.Where(a => a.plate >= record && a.plate < record + StreetRecordPlates))
                {
                    list.Add(StreetUser(acc));
                }
                ret["street_data"] = list;
                ret["max_plate"] = accounts.Values.Max(a => a.plate);
                ret["min_plate"] = FirstPlate;
                return;
            }
            if (cmd != "2")
            {
                return;
            }
            JsonObject near = new JsonObject();
            foreach (Account acc in accounts.Values)
            {
                JsonObject main;
                if (acc == me || acc.lastLogin < Clock.AddDays(-3) || !acc.pets.TryGetValue(acc.mainPetId, out main))
                {
                    continue;
                }
                JsonObject one = new JsonObject();
                one["gmt_modified"] = acc.lastLogin.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                one["user_data"] = StreetUser(acc);
                one["pets_data"] = main.DeepClone();
                near[acc.userId.ToString(CultureInfo.InvariantCulture)] = one;
            }
            ret["near"] = near;
        }

        /// <summary>
        /// The question marks that the account opened today.
        /// </summary>
        private static int QuestionMarks(Account acc)
        {
            if (acc.markDay != Clock.Date)
            {
                acc.markDay = Clock.Date;
                acc.markCnt = 0;
            }
            return acc.markCnt;
        }

        /// <summary>
        /// user cmd 15: a question mark of the street opened, MaxQuestionMarks a day; the count
        /// and the event, the day's n-th.
        /// </summary>
        private void QuestionMark(Account me, JsonObject ret)
        {
            if (me == null)
            {
                Fail(ret, "2");
                return;
            }
            if (QuestionMarks(me) >= MaxQuestionMarks)
            {
                Fail(ret, "1");
                return;
            }
            me.markCnt++;
            ret["question_mark_cnt"] = me.markCnt;
            ret["question_event_id"] = me.markCnt;
        }

        private JsonObject StreetUser(Account acc)
        {
            JsonObject u = UserTable(acc);
            ((JsonObject)u["user_data_json"])["main_pets_clothes"] = acc.streetClothes;
            return u;
        }
    }
}
