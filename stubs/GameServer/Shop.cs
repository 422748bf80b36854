// Stand-in for the game's server: the bag and the shop (msgs "bag", "shop").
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
        private void Bag(JsonObject req, string cmd, Account me, JsonObject ret)
        {
            switch (cmd)
            {
                case "7":
                case "8":
                    FindPaint(req, cmd, me, ret);
                    break;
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
                    bd["cell_cnt"] = CellTable(t);
                    bd["bag_data_json"] = items;
                    ret["bag_data"] = bd;
                    break;
                }
                case "3":
                    SellItems(req, me, ret);
                    break;
                case "10":
                    BuyCells(req, me, ret);
                    break;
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
                    if (me != null)
                    {
                        DressPets(me);
                    }
                    ret["bag_data"] = changed;
                    break;
                }
                case "6":
                    PlacePaints(req, me, ret);
                    break;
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
                    // The last one used leaves the bag: the client has taken it out (BagAction adds
                    // back what the answer lists).
                    if (Int(item, "num") <= 0)
                    {
                        me.bag.Remove(key);
                    }
                    else
                    {
                        changed[key] = item.DeepClone();
                    }
                    Eaten(Str(req, "item_id"), Int(req, "pets_id"), ret);
                    UsedOnUser(me, Str(req, "item_id"), ret);
                    ret["bag_data"] = changed;
                    break;
                }
            }
        }

        private void Shop(JsonObject req, string cmd, Account me, JsonObject ret)
        {
            if (cmd == "4")
            {
                Exchange(req, me, ret);
                return;
            }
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
            if (!Spend(me, price[1], cost))
            {
                Fail(ret, price[1] == 0 ? "2" : "3");
                return;
            }
            if (price[1] != 0)
            {
                ActivityPoints(me, cost);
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

        /// <summary>
        /// shop cmd 4, an exchange (a shop row of type 6 sub 255): its price in bones (the bound
        /// ones first, as the client takes them) for its buy_add_num of gold, count times.
        /// </summary>
        private void Exchange(JsonObject req, Account me, JsonObject ret)
        {
            string itemId = Str(req, "item_id");
            int count = Math.Max(1, Int(req, "count"));
            int[] price;
            int gold;
            if (me == null || !itemId.StartsWith("6ff", StringComparison.Ordinal) || !prices.TryGetValue(itemId, out price) || !buyAddNum.TryGetValue(itemId, out gold))
            {
                Fail(ret, "1");
                return;
            }
            if (!Spend(me, price[1], price[0] * count))
            {
                Fail(ret, price[1] == 0 ? "2" : "3");
                return;
            }
            if (price[1] != 0)
            {
                ActivityPoints(me, price[0] * count);
            }
            me.gameMoney += gold * count;
            ret["money_data"] = MoneyTable(me);
        }
    }
}
