// Stand-in for the game's server: the pet's travel (msg "travel"): a map's board entered with its ticket or its bones, its events, its shop, the combined souvenirs, the credit and the exit.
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
        public int travelExp;
        public int travelSkipIntro;
        /// <summary>
        /// The board of the map travelled (0 none): its events by check index, those triggered,
        /// its shop by shop index, whether it was passed, left and scored.
        /// </summary>
        public int travelMap;
        public Dictionary<int, JsonObject> travelBoard = new Dictionary<int, JsonObject>();
        public List<int> travelDone = new List<int>();
        public JsonObject travelShop = new JsonObject();
        public int travelPassed;
        // The events that the pet's emotion was raised for, and what it gained that no score
        // has told yet.
        public int travelFelt;
        public int travelMood;
        public int travelExit = 1;
        public bool travelScored;
    }

    public partial class GameData
    {
        // The travel energy (user_data_json power, Care.cs), 2 a roll; 4 bones buy 5.
        public const int RollPower = 2;
        public const int EnergyBones = 4;
        public const int EnergyBought = 5;
        // A board passed gives this gold once; the pet's emotion rises by TravelEmotion an event.
        public const int TravelPassGold = 50;
        public const int TravelEmotion = 2;

        // Event kinds of E_MAP_EVENT_TYPE that the board deals: item 4, energy 7, exp 8, shop 9,
        // photo 10, color seal 11, gold 14, lucky number 18.
        private static readonly int[] TravelEvents = { 14, 8, 7, 4, 9, 18, 10, 11 };

        /// <summary>
        /// The user data json's travel field: the travel credit.
        /// </summary>
        private void TravelFields(Account acc, JsonObject j)
        {
            j["travel_exp"] = acc.travelExp;
        }

        private void Travel(JsonObject req, string cmd, Account me, JsonObject ret)
        {
            if (me == null)
            {
                Fail(ret, "2");
                return;
            }
            switch (cmd)
            {
                case "1": TravelEvent(req, me, ret); return;
                case "2": TravelEnter(req, me, ret); break;
                case "3": TravelCombine(req, me, ret); return;
                case "4": TravelScore(req, me, ret); return;
                case "5": TravelBuy(req, me, ret); return;
                case "6":
                    if (!Spend(me, 1, EnergyBones))
                    {
                        Fail(ret, "3");
                        return;
                    }
                    me.power += EnergyBought;
                    ret["user_data"] = UserTable(me);
                    ret["money_data"] = MoneyTable(me);
                    return;
                case "7":
                {
                    // At a board's end the game sends the exit before the score and reads the
                    // pet only here: the board's mood is raised first.
                    me.travelExit = 1;
                    ret["user_data"] = UserTable(me);
                    ret["money_data"] = MoneyTable(me);
                    JsonObject pet;
                    if (me.pets.TryGetValue(Int(req, "pets_id"), out pet))
                    {
                        TravelFeel(me, pet);
                        ret["pets_data"] = pet.DeepClone();
                    }
                    return;
                }
                case "8":
                    me.travelSkipIntro = 1;
                    break;
                case "9":
                    break;
                default:
                    return;
            }
            // cmds 2 and 9: the travel and the souvenirs held.
            JsonObject data = new JsonObject();
            data["passed_check"] = me.travelPassed;
            data["is_skip_introduce"] = me.travelSkipIntro;
            JsonObject json = new JsonObject();
            json["map_id"] = me.travelMap;
            json["is_exit_scene"] = me.travelExit;
            JsonObject init = new JsonObject();
            foreach (KeyValuePair<int, JsonObject> kv in me.travelBoard.Where(e => !me.travelDone.Contains(e.Key)))
            {
                init[kv.Key.ToString(CultureInfo.InvariantCulture)] = kv.Value.DeepClone();
            }
            json["init_data"] = init;
            json["shop_data"] = me.travelShop.DeepClone();
            data["travel_data_json"] = json;
            ret["travel_data"] = data;
            JsonObject bag = new JsonObject();
            foreach (KeyValuePair<string, JsonObject> kv in me.bag.Where(b => TravelItems(0).Any(r => r.Attributes["item_id"].Value == Str(b.Value, "item_id"))))
            {
                bag[kv.Key] = kv.Value.DeepClone();
            }
            ret["bag_data"] = bag;
        }

        private static XmlNode TravelCountry(int mapId)
        {
            return TableRows("cfg_travel_country.xml").FirstOrDefault(r => AttrInt(r, "map_id") == mapId);
        }

        /// <summary>
        /// The travel items of a map (tables/cfg_travel_item.xml), of every map for 0.
        /// </summary>
        private static List<XmlNode> TravelItems(int mapId)
        {
            return TableRows("cfg_travel_item.xml").Where(r => mapId == 0 || AttrInt(r, "map_id") == mapId).ToList();
        }

        /// <summary>
        /// A map entered with its tickets (enter_type 2, the bag entry item_id_idx) or its bones
        /// (1), after its unlock level (unlock_type 2, special); a new board is dealt on its
        /// places (tables/TravelScenePos.xml, the counted ones: ntype neither 0 nor 2), the last
        /// one its end. ret_type 1 no such map or locked, 3 not enough bones, 4 no ticket.
        /// </summary>
        private void TravelEnter(JsonObject req, Account me, JsonObject ret)
        {
            int mapId = Int(req, "map_id");
            XmlNode country = TravelCountry(mapId);
            XmlNode map = TableRows("TravelScenePos.xml").FirstOrDefault(r => AttrInt(r, "id") == mapId);
            if (country == null || map == null || (AttrInt(country, "unlock_type") == 2 && LevelOf(me.userExp) < AttrInt(country, "special")))
            {
                Fail(ret, "1");
                return;
            }
            if (Int(req, "enter_type") == 2)
            {
                JsonObject ticket;
                int need = AttrInt(country, "ticket_count");
                if (!me.bag.TryGetValue(Str(req, "item_id") + "_" + Str(req, "idx"), out ticket) || Str(ticket, "item_id") != country.Attributes["ticketid"].Value || Int(ticket, "num") < need)
                {
                    Fail(ret, "4");
                    return;
                }
                ticket["num"] = Int(ticket, "num") - need;
                if (Int(ticket, "num") <= 0)
                {
                    me.bag.Remove(Str(req, "item_id") + "_" + Str(req, "idx"));
                }
            }
            else if (!Spend(me, 1, AttrInt(country, "bone_count")))
            {
                Fail(ret, "3");
                return;
            }
            int places = map.ChildNodes.OfType<XmlNode>().Count(n => n.Attributes != null && AttrInt(n, "ntype") != 0 && AttrInt(n, "ntype") != 2);
            List<XmlNode> items = TravelItems(mapId);
            me.travelMap = mapId;
            me.travelBoard.Clear();
            me.travelDone.Clear();
            me.travelShop = new JsonObject();
            me.travelPassed = 0;
            me.travelFelt = 0;
            me.travelMood = 0;
            me.travelExit = 0;
            me.travelScored = false;
            for (int idx = 0; idx < places; idx++)
            {
                // The end pays gold; the others take the event kinds in turn.
                int type = idx == places - 1 ? 14 : TravelEvents[idx % TravelEvents.Length];
                JsonObject e = new JsonObject();
                e["check_index"] = idx;
                e["type"] = type;
                e["sub_type"] = type == 11 ? random.Next(1, 4) : 0;
                e["num"] = type == 14 ? 10 * random.Next(1, 6) : type == 8 ? 5 : type == 7 ? 2 : 1;
                e["item_id"] = type == 4 ? items[random.Next(items.Count)].Attributes["item_id"].Value : string.Empty;
                e["event_id"] = 0;
                me.travelBoard[idx] = e;
                if (type == 9)
                {
                    // A shop sells the map's items at their prices.
                    JsonObject shop = new JsonObject();
                    for (int n = 0; n < items.Count; n++)
                    {
                        JsonObject slot = new JsonObject();
                        slot["item_id"] = items[n].Attributes["item_id"].Value;
                        slot["price"] = AttrInt(items[n], "price");
                        slot["currency_type"] = AttrInt(items[n], "currency_type");
                        slot["discount"] = 1;
                        shop[n.ToString(CultureInfo.InvariantCulture)] = slot;
                    }
                    me.travelShop[idx.ToString(CultureInfo.InvariantCulture)] = shop;
                }
            }
            ret["money_data"] = MoneyTable(me);
        }

        /// <summary>
        /// The event of a place landed on, once (repeat: the same answer again): 2 energy a roll,
        /// then its gold, exp, energy or item; the last place passes the board. The end's event
        /// and the exit go out together, so a board's places stay open until the next board.
        /// </summary>
        private void TravelEvent(JsonObject req, Account me, JsonObject ret)
        {
            int idx = Int(req, "check_index");
            JsonObject e;
            if (!me.travelBoard.TryGetValue(idx, out e) || (me.travelDone.Contains(idx) && Int(req, "repeat") == 0))
            {
                Fail(ret, "1");
                return;
            }
            foreach (KeyValuePair<string, JsonNode> kv in e)
            {
                ret[kv.Key] = kv.Value.DeepClone();
            }
            if (!me.travelDone.Contains(idx))
            {
                me.travelDone.Add(idx);
                me.power = Math.Max(0, Power(me) - RollPower);
                int num = Int(e, "num");
                switch (Int(e, "type"))
                {
                    case 4: ret["bag_data"] = TravelGive(me, Str(e, "item_id"), num); break;
                    case 7: me.power += num; break;
                    case 8: me.userExp += num; break;
                    case 14: me.gameMoney += num; break;
                }
                if (idx == me.travelBoard.Count - 1)
                {
                    me.travelPassed = 1;
                }
            }
            ret["power"] = me.power;
            ret["user_data"] = UserTable(me);
            ret["money_data"] = MoneyTable(me);
        }

        /// <summary>
        /// The pet gains TravelEmotion for each event of the board not counted before, up to its
        /// maximum (cmds 4 and 7, whichever comes first).
        /// </summary>
        private static void TravelFeel(Account me, JsonObject pet)
        {
            int emotion = Int(DataJson(Cared(pet)), "emotion");
            AddCare(pet, "emotion", TravelEmotion * (me.travelDone.Count - me.travelFelt));
            me.travelMood += Int(DataJson(pet), "emotion") - emotion;
            me.travelFelt = me.travelDone.Count;
        }

        /// <summary>
        /// cmd 4, the board's score: the credit (its events triggered), the energy that its energy
        /// events gave and the souvenir that its item events gave ("item_count", the first item);
        /// the pet of pets_id feels the board (emotion: what it gained since the last score); a
        /// passed board pays its gold once.
        /// </summary>
        private void TravelScore(JsonObject req, Account me, JsonObject ret)
        {
            List<JsonObject> done = me.travelDone.Select(idx => me.travelBoard[idx]).ToList();
            ret["credit"] = done.Count;
            ret["energy"] = done.Where(e => Int(e, "type") == 7).Sum(e => Int(e, "num"));
            IGrouping<string, JsonObject> item = done.Where(e => Int(e, "type") == 4).GroupBy(e => Str(e, "item_id")).FirstOrDefault();
            ret["item_id"] = item == null ? string.Empty : item.Key + "_" + item.Sum(e => Int(e, "num"));
            JsonObject pet;
            if (me.pets.TryGetValue(Int(req, "pets_id"), out pet))
            {
                TravelFeel(me, pet);
            }
            ret["emotion"] = me.travelMood;
            me.travelMood = 0;
            ret["game_money"] = 0;
            if (me.travelPassed == 1 && !me.travelScored)
            {
                me.travelScored = true;
                me.travelExp += done.Count;
                me.gameMoney += TravelPassGold;
                ret["game_money"] = TravelPassGold;
            }
            ret["money_data"] = MoneyTable(me);
        }

        /// <summary>
        /// A slot of a board's shop bought (shop_id, idx) at its price, once.
        /// </summary>
        private void TravelBuy(JsonObject req, Account me, JsonObject ret)
        {
            JsonObject shop = me.travelShop[Str(req, "shop_id")] as JsonObject;
            JsonObject slot = shop == null ? null : shop[Str(req, "idx")] as JsonObject;
            if (slot == null)
            {
                Fail(ret, "1");
                return;
            }
            if (!Spend(me, Int(slot, "currency_type"), Int(slot, "price")))
            {
                Fail(ret, "3");
                return;
            }
            shop.Remove(Str(req, "idx"));
            ret["item_id"] = Str(slot, "item_id");
            ret["bag_data"] = TravelGive(me, Str(slot, "item_id"), 1);
            ret["user_data"] = UserTable(me);
            ret["money_data"] = MoneyTable(me);
        }

        /// <summary>
        /// A combine row (tables/cfg_travel_combine.xml, id): its parts ("item_count" pairs, comma
        /// separated) taken from the bag for its final item.
        /// </summary>
        private void TravelCombine(JsonObject req, Account me, JsonObject ret)
        {
            XmlNode row = TableRows("cfg_travel_combine.xml").FirstOrDefault(r => AttrInt(r, "id") == Int(req, "id"));
            List<string[]> parts = row == null ? null : row.Attributes["item_id"].Value.Split(',').Select(p => p.Split('_')).ToList();
            if (parts == null || parts.Any(p => me.bag.Values.Where(b => Str(b, "item_id") == p[0]).Sum(b => Int(b, "num")) < int.Parse(p[1], CultureInfo.InvariantCulture)))
            {
                Fail(ret, "1");
                return;
            }
            foreach (string[] p in parts)
            {
                KeyValuePair<string, JsonObject> entry = me.bag.First(b => Str(b.Value, "item_id") == p[0]);
                entry.Value["num"] = Int(entry.Value, "num") - int.Parse(p[1], CultureInfo.InvariantCulture);
                if (Int(entry.Value, "num") <= 0)
                {
                    me.bag.Remove(entry.Key);
                }
            }
            // The final item only: the client takes the parts off itself.
            ret["bag_data"] = TravelGive(me, row.Attributes["finalprop_id"].Value, Math.Max(1, AttrInt(row, "num")));
        }

        /// <summary>
        /// num of an item given: gold, bones and bound bones to the money, others into the bag;
        /// the bag entries that changed.
        /// </summary>
        private JsonObject TravelGive(Account acc, string itemId, int num)
        {
            JsonObject bag = new JsonObject();
            switch (itemId)
            {
                case "60a00101": acc.gameMoney += num; break;
                case "60b00101": acc.rmbMoney += num; break;
                case "60c00101": acc.bindMoney += num; break;
                default:
                    GiveItem(acc, itemId, num, bag);
                    break;
            }
            return bag;
        }
    }
}
