// Stand-in for the game's server: gifts between players (msg "gift", and the new gifts that a "ping_pong" asks for by "gift_max_id").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using System.Xml;

namespace GameServer
{
    public partial class GameData
    {
        // GiftData.state of a gift, of an opened gift, and of a thanks sent back (GiftState.BACK_TO_SEND).
        public const int GiftSent = 0;
        public const int GiftThanks = 5;
        public const int GiftOpened = 1;

        /// <summary>
        /// One gift or thanks: to whom, from whom, what and its words, as GiftData reads it.
        /// </summary>
        private class Gift
        {
            public int id;
            public int to;
            public int from;
            public string itemId;
            public string content;
            public int state;
            // Whether its item has reached the bag (a thanks has none to give), and whether it was opened.
            public bool given;
            public bool received;
            public string created;
            // What the gift is about ("pet|pet|name|name" for a love step's gift).
            public string param;
        }

        private readonly List<Gift> gifts = new List<Gift>();
        private int nextGiftId = 1;

        /// <summary>
        /// The gift catalogue (xml/cfg_gift) by item id: price and currency (1 bones, else gold);
        /// a shop row for the item wins, as GiftMgr reads them.
        /// </summary>
        private Dictionary<string, int[]> giftPrices;

        private void Gifts(JsonObject req, string cmd, Account me, JsonObject ret)
        {
            if (me == null)
            {
                Fail(ret, "2");
                return;
            }
            switch (cmd)
            {
                case "1":
                    ret["gift_data"] = GiftList(me, Int(req, "max_id"));
                    break;
                case "2":
                {
                    // The sender pays the gift's price; the gift waits for the other to open it.
                    Account to = Get(Int(req, "t_user_id"));
                    int[] price;
                    if (to == null || to == me || !GiftPrices().TryGetValue(Str(req, "item_id"), out price))
                    {
                        Fail(ret, "1");
                        return;
                    }
                    if (!Spend(me, price[1] == 1 ? 1 : 0, price[0]))
                    {
                        Fail(ret, price[1] == 1 ? "10003" : "10004");
                        return;
                    }
                    AddGift(to.userId, me.userId, Str(req, "item_id"), Str(req, "content"), GiftSent);
                    ret["gift_data"] = GiftList(me, Int(req, "max_id"));
                    ret["money_data"] = MoneyTable(me);
                    break;
                }
                case "4":
                case "5":
                case "7":
                {
                    // Opened: a gift's item reaches the bag of the one it was sent to, once.
                    Gift g = gifts.FirstOrDefault(x => x.id == Int(req, "id") && x.to == me.userId);
                    if (g == null)
                    {
                        Fail(ret, "1");
                        return;
                    }
                    JsonObject bag = new JsonObject();
                    g.received = true;
                    if (!g.given)
                    {
                        g.given = true;
                        JsonObject entry = GiveItem(me, g.itemId, 1);
                        bag[Str(entry, "item_id") + "_" + Str(entry, "idx")] = entry.DeepClone();
                    }
                    if (g.state != GiftThanks)
                    {
                        g.state = GiftOpened;
                    }
                    ret["gift_data"] = GiftList(me, Int(req, "max_id"));
                    ret["bag_data"] = bag;
                    break;
                }
                case "6":
                {
                    // Thanks for a gift go back to its sender, once: the gift takes the state of
                    // one thanked (GiftState.BACK_TO_SEND), as the client marks it.
                    Gift g = gifts.FirstOrDefault(x => x.id == Int(req, "id") && x.to == me.userId && x.state != GiftThanks);
                    if (g == null)
                    {
                        Fail(ret, "1");
                        return;
                    }
                    g.state = GiftThanks;
                    AddGift(g.from, me.userId, g.itemId, Str(req, "content"), GiftThanks);
                    ret["gift_data"] = GiftList(me, Int(req, "max_id"));
                    break;
                }
            }
        }

        /// <summary>
        /// A ping carries the highest gift id the client has seen; newer gifts not yet opened come
        /// back with it.
        /// </summary>
        private void GiftsOnPing(JsonObject req, Account me, JsonObject ret)
        {
            if (me != null && gifts.Any(g => g.to == me.userId && g.id > Int(req, "gift_max_id") && !g.received))
            {
                ret["gift_data"] = GiftList(me, Int(req, "gift_max_id"), true);
            }
        }

        private Gift AddGift(int to, int from, string itemId, string content, int state)
        {
            Gift g = new Gift();
            g.id = nextGiftId++;
            g.to = to;
            g.from = from;
            g.itemId = itemId;
            g.content = content;
            g.state = state;
            g.given = state == GiftThanks;
            g.created = Now();
            gifts.Add(g);
            return g;
        }

        /// <summary>
        /// The gifts to acc above maxId, each a record of its sender's user table with the gift's
        /// fields, and the highest id; only those not yet opened when pending.
        /// </summary>
        private JsonObject GiftList(Account acc, int maxId, bool pending = false)
        {
            JsonObject list = new JsonObject();
            int top = maxId;
            foreach (Gift g in gifts.Where(x => x.to == acc.userId && x.id > maxId && !(pending && x.received)))
            {
                Account from = Get(g.from);
                JsonObject r = from == null ? new JsonObject() : UserTable(from);
                r["id"] = g.id;
                r["type"] = 0;
                r["state"] = g.state;
                r["item_id"] = g.itemId;
                r["content"] = g.content;
                r["param"] = g.param ?? string.Empty;
                r["gmt_create"] = g.created;
                list[g.id.ToString(CultureInfo.InvariantCulture)] = r;
                top = Math.Max(top, g.id);
            }
            JsonObject o = new JsonObject();
            o["max_id"] = top;
            o["gift_data_json"] = list;
            return o;
        }

        /// <summary>
        /// Whether entries of the item stack: its max_num in xml/cfg_item is more than one.
        /// </summary>
        private bool Stacks(string itemId)
        {
            if (maxNum == null)
            {
                maxNum = new Dictionary<string, int>();
                foreach (XmlNode node in Table("cfg_item"))
                {
                    maxNum[node.Attributes["item_id"] == null ? string.Empty : node.Attributes["item_id"].Value] = AttrInt(node, "max_num");
                }
            }
            int max;
            return maxNum.TryGetValue(itemId, out max) && max > 1;
        }

        private Dictionary<string, int> maxNum;

        private Dictionary<string, int[]> GiftPrices()
        {
            if (giftPrices == null)
            {
                giftPrices = new Dictionary<string, int[]>();
                foreach (XmlNode node in Table("cfg_gift"))
                {
                    string id = node.Attributes["item_id"] == null ? string.Empty : node.Attributes["item_id"].Value;
                    int[] shop;
                    giftPrices[id] = prices.TryGetValue(id, out shop)
                        ? new int[] { shop[0], shop[1] }
                        : new int[] { AttrInt(node, "price"), AttrInt(node, "price_type") };
                }
            }
            return giftPrices;
        }

        /// <summary>
        /// count of an item into the account's bag, on its entry of that item when the item stacks
        /// and it has one, else on a new entry, one a piece when it doesn't stack; each entry given
        /// also into bag (bag_data) when one is passed. The (last) entry as the client's bag reads it.
        /// </summary>
        private JsonObject GiveItem(Account acc, string itemId, int count, JsonObject bag = null)
        {
            for (; count > 1 && !Stacks(itemId); count--)
            {
                GiveItem(acc, itemId, 1, bag);
            }
            JsonObject item = Stacks(itemId) ? acc.bag.Values.FirstOrDefault(i => Str(i, "item_id") == itemId) : null;
            if (item == null)
            {
                item = new JsonObject();
                item["item_id"] = itemId;
                item["idx"] = nextIdx++;
                item["user_id"] = acc.userId.ToString(CultureInfo.InvariantCulture);
                item["num"] = 0;
                item["pets_id"] = 0;
                item["bind"] = 0;
                item["gmt_create"] = Now();
                acc.bag[itemId + "_" + Str(item, "idx")] = item;
            }
            item["num"] = Int(item, "num") + count;
            if (bag != null)
            {
                bag[itemId + "_" + Str(item, "idx")] = item.DeepClone();
            }
            return item;
        }
    }
}
