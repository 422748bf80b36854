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
                    UseItem(req, me, ret);
                    break;
                case "9":
                    Renew(req, me, ret);
                    break;
                case "11":
                    Compound(req, me, ret);
                    break;
            }
        }

        /// <summary>
        /// bag cmd 5: one use of an item (item_id, idx), answered by its kind, "type_sub" of its id:
        /// a meal or the amulet fill the pet's care (pets_id); the bag-space card gives the page
        /// (bag_type, bag_sub) CardCells more; an adopt card a pet place for good, up to ten (twelve
        /// from level 45, GlobalParameters.ADOPT_CARD_MAX); an activity item its prize
        /// (special_attr "itemId_num"); an energy item or a double-exp card what it gives the user.
        /// </summary>
        private void UseItem(JsonObject req, Account me, JsonObject ret)
        {
            string itemId = Str(req, "item_id");
            string key = itemId + "_" + Str(req, "idx");
            JsonObject item;
            if (me == null || !me.bag.TryGetValue(key, out item) || Int(item, "num") <= 0
                || (Kind(itemId) == "6_2" && MaxAdoptNum + me.adoptCards >= (Level(me) >= 45 ? 12 : 10)))
            {
                Fail(ret, "1");
                return;
            }
            // The last one used leaves the bag: the client has taken it out (BagAction adds back
            // what the answer lists).
            UseDown(me, key, Int(item, "num") - 1);
            JsonObject changed = new JsonObject();
            if (me.bag.ContainsKey(key))
            {
                changed[key] = item.DeepClone();
            }
            ret["bag_data"] = changed;
            switch (Kind(itemId))
            {
                case "2_4":
                case "2_36":
                    Eaten(itemId, Int(req, "pets_id"), ret);
                    break;
                case "2_5":
                case "6_34":
                    // An energy item's power, a double-exp card's hours.
                    UsedOnUser(me, itemId, ret);
                    break;
                case "6_5":
                {
                    string page = Int(req, "bag_type") + "_" + Int(req, "bag_sub");
                    int cells;
                    me.cells.TryGetValue(page, out cells);
                    me.cells[page] = (cells == 0 ? BaseCells : cells) + CardCells;
                    ret["cell_cnt"] = CellTable(me);
                    break;
                }
                case "6_2":
                    me.adoptCards++;
                    ret["user_data"] = UserTable(me);
                    break;
                case "2_13":
                {
                    string[] prize = ItemRow(itemId).Attributes["special_attr"].Value.Split('_');
                    GiveItem(me, prize[0], int.Parse(prize[1], CultureInfo.InvariantCulture), changed);
                    ret["item_id"] = prize[0];
                    ret["num"] = int.Parse(prize[1], CultureInfo.InvariantCulture);
                    Activity(req, "1", me, ret);
                    break;
                }
            }
        }

        /// <summary>
        /// An item's kind: "type_sub" of its hex id (BaseItem.Type and Sub).
        /// </summary>
        private static string Kind(string itemId)
        {
            long id;
            long.TryParse(itemId, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out id);
            return ((id >> 28) & 7) + "_" + ((id >> 20) & 0xFF);
        }

        /// <summary>
        /// bag cmd 9: an item whose expire is past (cfg_item's expire, in days) renewed for four
        /// fifths of its shop price, at least 1 (BagLogic.ItemExpire), its days counted from now.
        /// </summary>
        private void Renew(JsonObject req, Account me, JsonObject ret)
        {
            JsonObject item = null;
            int[] price = null;
            XmlNode row = ItemRow(Str(req, "item_id"));
            if (me == null || row == null || AttrInt(row, "expire") <= 0 || !prices.TryGetValue(Str(req, "item_id"), out price)
                || !me.bag.TryGetValue(Str(req, "item_id") + "_" + Str(req, "idx"), out item) || ParseTime(Str(item, "expire"), DateTime.MinValue) > Clock)
            {
                Fail(ret, "1");
                return;
            }
            if (!Spend(me, price[1] == 0 ? 0 : 1, Math.Max(1, (int)Math.Floor(price[0] * 0.8))))
            {
                Fail(ret, price[1] == 0 ? "10004" : "10003");
                return;
            }
            item["expire"] = Stamp(Clock.AddDays(AttrInt(row, "expire")));
            ret["bag_data"] = item.DeepClone();
            ret["money_data"] = MoneyTable(me);
        }

        /// <summary>
        /// bag cmd 11: two blessings of the entry (item_id, idx) become one of the next stage
        /// (PetDonateMgr.GetUpperStageBlessingItemId) for the fee of that stage, 2 to 6
        /// (xml/donate_fee: feeType 0 gold, 1 bones).
        /// </summary>
        private void Compound(JsonObject req, Account me, JsonObject ret)
        {
            string key = Str(req, "item_id") + "_" + Str(req, "idx");
            long id;
            JsonObject item;
            if (me == null || !me.bag.TryGetValue(key, out item) || Int(item, "num") < 2
                || !long.TryParse(Str(req, "item_id"), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out id))
            {
                Fail(ret, "1");
                return;
            }
            long stage = ((id >> 12) & 0xFF) + 1;
            string upper = Convert.ToString(0x21200000 + (stage << 12) + (id & 0xFFF), 16);
            XmlNode fee = Table("donate_fee").FirstOrDefault(r => AttrInt(r, "id") == Math.Min(Math.Max(stage, 2), 6));
            if (fee == null || ItemRow(upper) == null)
            {
                Fail(ret, "1");
                return;
            }
            if (!Spend(me, AttrInt(fee, "feeType"), AttrInt(fee, "num")))
            {
                Fail(ret, AttrInt(fee, "feeType") == 0 ? "10004" : "10003");
                return;
            }
            UseDown(me, key, Int(item, "num") - 2);
            JsonObject entry = GiveItem(me, upper, 1);
            ret["bag_data"] = new JsonObject { [upper + "_" + Str(entry, "idx")] = entry.DeepClone() };
            ret["money_data"] = MoneyTable(me);
        }

        /// <summary>
        /// The counts of the items sold in the shop, which a shop row's sale_limit ("n|...") caps.
        /// </summary>
        private readonly Dictionary<string, int> sold = new Dictionary<string, int>();

        // The pet shop, which sends the pets bought: its own pet brings each to the buyer's door.
        // The buyer's pet can't: the game keys a pet's actions by its owner and id (PetKey), so a
        // copy of it at the door would share the queues of the pet at home.
        public const int PetShopId = 10000;
        private Account petShop;

        private Account PetShop()
        {
            if (petShop == null)
            {
                petShop = new Account();
                petShop.userId = PetShopId;
                petShop.plate = PetShopId;
                petShop.nickName = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("Pet Shop"));
                petShop.gender = 1;
                petShop.mainPetId = Int(NewPet(petShop, 1, 1, Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("Shopkeeper"))), "pets_id");
            }
            return petShop;
        }

        /// <summary>
        /// shop cmd 2: a good bought (item_id, count) at its price, with its bag index row
        /// (bag_idx_data); cmd 3: a pet's item bought, which comes as a gift from the pet shop with
        /// the next ping (GoodsItemAttr.BuyPetCallBack) and becomes the pet as it is received.
        /// </summary>
        private void Shop(JsonObject req, string cmd, Account me, JsonObject ret)
        {
            if (cmd == "4")
            {
                Exchange(req, me, ret);
                return;
            }
            if (cmd != "2" && cmd != "3")
            {
                return;
            }
            string itemId = Str(req, "item_id");
            int count = Math.Max(1, Int(req, "count"));
            int[] price;
            int limit, had;
            XmlNode row = Table("cfg_shop").FirstOrDefault(r => r.Attributes["item_id"] != null && r.Attributes["item_id"].Value == itemId);
            int.TryParse(row == null || row.Attributes["sale_limit"] == null ? "" : row.Attributes["sale_limit"].Value.Split('|')[0], out limit);
            sold.TryGetValue(itemId, out had);
            if (me == null || !prices.TryGetValue(itemId, out price) || (cmd == "3") != (Kind(itemId) == "6_1") || (limit > 0 && had + count > limit))
            {
                Fail(ret, "1");
                return;
            }
            // currency_type 0 is gold, 1 bones (bound bones are spent first, as the client does).
            int cost = VipPrice(me, price) * count;
            if (!Spend(me, price[1], cost))
            {
                Fail(ret, price[1] == 0 ? "2" : "3");
                return;
            }
            if (price[1] != 0)
            {
                ActivityPoints(me, cost);
            }
            sold[itemId] = had + count;
            ret["money_data"] = MoneyTable(me);
            if (cmd == "3")
            {
                for (int n = 0; n < count; n++)
                {
                    AddGift(me.userId, PetShop().userId, itemId, string.Empty, GiftSent);
                }
                return;
            }
            int add;
            if (!buyAddNum.TryGetValue(itemId, out add))
            {
                add = 1;
            }
            JsonObject items = new JsonObject();
            GiveItem(me, itemId, add * count, items);
            XmlNode itemRow = ItemRow(itemId);
            if (itemRow != null && AttrInt(itemRow, "expire") > 0)
            {
                foreach (string key in items.Select(kv => kv.Key).ToList())
                {
                    me.bag[key]["expire"] = Stamp(Clock.AddDays(AttrInt(itemRow, "expire")));
                    items[key] = me.bag[key].DeepClone();
                }
            }
            ret["bag_data"] = items;
            ret["bag_idx_data"] = BagIdxRow(itemId);
        }

        // ShopItem's off and extreamOff by VIP level, and the bones paid that make each level
        // (UserData.vipArr).
        private static readonly float[] VipOff = { 1, 0.95f, 0.95f, 0.9f, 0.9f, 0.9f, 0.9f };
        private static readonly float[] ExtremeOff = { 1, 0.9f, 0.9f, 0.85f, 0.85f, 0.8f, 0.7f };
        private static readonly int[] VipPaid = { VipBones, 1800, 4800, 12800, 35800, 68000 };

        /// <summary>
        /// A shop price as the buyer pays it (ShopItem.priceAfterOff): a row with vip_off 1 cut by
        /// the off of the buyer's VIP level, or by extreamOff while its extreme card lasts, rounded
        /// as Mathf.RoundToInt (halves to even).
        /// </summary>
        private static int VipPrice(Account me, int[] price)
        {
            int level = VipPaid.Count(b => me.paid >= b);
            if (price[2] != 1 || level == 0)
            {
                return price[0];
            }
            return (int)Math.Round(price[0] * (me.extremeCardExpire > Clock ? ExtremeOff[level] : VipOff[level]), MidpointRounding.ToEven);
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
            int cost = VipPrice(me, price) * count;
            if (!Spend(me, price[1], cost))
            {
                Fail(ret, price[1] == 0 ? "2" : "3");
                return;
            }
            if (price[1] != 0)
            {
                ActivityPoints(me, cost);
            }
            me.gameMoney += gold * count;
            ret["money_data"] = MoneyTable(me);
        }
    }
}
