// Stand-in for the game's server: selling from the bag (msg "bag" cmd 3) and the market where players put items and pets on sale (msg "trade").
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
        /// <summary>
        /// When the account last put something on sale with the day's gold fee (fee 0).
        /// </summary>
        public DateTime lastFirstTrade = DateTime.MinValue;
        /// <summary>
        /// The cells of the bag's pages by "type_sub", past the BaseCells each page has.
        /// </summary>
        public Dictionary<string, int> cells = new Dictionary<string, int>();
    }

    public partial class GameData
    {
        // What a sold bag entry pays in gold: the price that BagMgr.SaleItem's confirm quotes.
        public const int SalePrice = 10;
        // The listings one account may have on the market (TradeMgr.MaxMyItemNum without VIP).
        public const int MaxTrades = 5;
        // Listings in one answer of cmd 1 or 2 (a page of TradeMgr).
        public const int TradePage = 20;
        // The cells of a bag page (BagMgr.GetBagGrid's default), and those one bag card adds; the
        // card that the bag's "+" cell buys.
        public const int BaseCells = 15;
        public const int CardCells = 5;
        public const string BagCard = "60500001";

        /// <summary>
        /// One listing: its owner, what is sold (a bag entry or a pet), its price and its end.
        /// </summary>
        private class Trade
        {
            public long id;
            public int owner;
            public int type;
            public int priceType;
            public int price;
            public string des = string.Empty;
            public DateTime expire;
            public JsonObject item;
            public JsonObject pet;
        }

        private readonly List<Trade> trades = new List<Trade>();
        private long nextTradeId = 1;

        /// <summary>
        /// The market fee table (xml/marketFee): by id the hours on sale, the fee currency (1 gold,
        /// 2 bones) and its count.
        /// </summary>
        private Dictionary<int, int[]> fees;

        /// <summary>
        /// bag cmd 3: the entries "itemId_idx,..." leave the bag; each pays SalePrice gold.
        /// </summary>
        private void SellItems(JsonObject req, Account me, JsonObject ret)
        {
            if (me == null)
            {
                Fail(ret, "2");
                return;
            }
            int sold = 0;
            foreach (string key in Str(req, "item_id").Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                if (me.bag.Remove(key))
                {
                    sold++;
                }
            }
            me.gameMoney += sold * SalePrice;
            ret["money_data"] = MoneyTable(me);
        }

        /// <summary>
        /// bag cmd 10: a bag card for the page (bag_type, bag_sub) bought at its shop price, which
        /// gives the page CardCells more.
        /// </summary>
        private void BuyCells(JsonObject req, Account me, JsonObject ret)
        {
            int[] price;
            if (me == null || !prices.TryGetValue(BagCard, out price))
            {
                Fail(ret, "1");
                return;
            }
            if (!Spend(me, price[1] == 1 ? 1 : 0, price[0]))
            {
                Fail(ret, price[1] == 1 ? "10003" : "10004");
                return;
            }
            string page = Int(req, "bag_type") + "_" + Int(req, "bag_sub");
            int cells;
            me.cells.TryGetValue(page, out cells);
            me.cells[page] = (cells == 0 ? BaseCells : cells) + CardCells;
            ret["cell_cnt"] = CellTable(me);
            ret["money_data"] = MoneyTable(me);
        }

        private static JsonObject CellTable(Account acc)
        {
            JsonObject o = new JsonObject();
            foreach (KeyValuePair<string, int> kv in acc.cells)
            {
                o[kv.Key] = kv.Value;
            }
            return o;
        }

        private void Trades(JsonObject req, string cmd, Account me, JsonObject ret)
        {
            if (me == null)
            {
                Fail(ret, "2");
                return;
            }
            DateTime now = Clock;
            switch (cmd)
            {
                case "1":
                case "2":
                {
                    // 1: the newest listings above the id the client holds; 2: the older ones below it.
                    long id = Long(req, "id");
                    int type = Int(req, "type");
                    IEnumerable<Trade> found = trades.Where(t => t.type == type && t.expire > now);
                    found = cmd == "1" ? found.Where(t => t.id > id) : found.Where(t => id == 0 || t.id < id);
                    ret["trade_data"] = TradeList(found.OrderByDescending(t => t.id).Take(TradePage));
                    break;
                }
                case "3":
                    PutOnSale(req, me, now, ret);
                    break;
                case "4":
                {
                    Trade t = trades.FirstOrDefault(x => x.id == Long(req, "id"));
                    if (t == null || t.expire <= now)
                    {
                        Fail(ret, "1");
                        return;
                    }
                    if (t.owner == me.userId)
                    {
                        Fail(ret, "3");
                        return;
                    }
                    // A price in bones comes from the paid bones alone, as the game checks it.
                    if (!Spend(me, t.priceType == 2 ? 2 : 0, t.price))
                    {
                        Fail(ret, t.priceType == 2 ? "10003" : "10004");
                        return;
                    }
                    Account seller = Get(t.owner);
                    if (seller != null)
                    {
                        if (t.priceType == 2)
                        {
                            seller.rmbMoney += t.price;
                        }
                        else
                        {
                            seller.gameMoney += t.price;
                        }
                    }
                    trades.Remove(t);
                    TradeBack(t, me, ret);
                    ret["money_data"] = MoneyTable(me);
                    break;
                }
                case "5":
                {
                    Trade t = trades.FirstOrDefault(x => x.id == Long(req, "id"));
                    if (t == null)
                    {
                        Fail(ret, "1");
                        return;
                    }
                    if (t.owner != me.userId)
                    {
                        Fail(ret, "3");
                        return;
                    }
                    trades.Remove(t);
                    TradeBack(t, me, ret);
                    break;
                }
                case "6":
                    ret["trade_data"] = TradeList(trades.Where(t => t.owner == me.userId));
                    break;
            }
        }

        /// <summary>
        /// cmd 3: one unit of a bag entry (or a pet) goes on sale for the hours of the fee chosen
        /// (sent as "expire"), the fee paid; fee 0 is gold and once a day.
        /// </summary>
        private void PutOnSale(JsonObject req, Account me, DateTime now, JsonObject ret)
        {
            int[] fee;
            if (!Fees().TryGetValue(Int(req, "expire"), out fee))
            {
                Fail(ret, "3");
                return;
            }
            if (Int(req, "expire") == 0 && me.lastFirstTrade.Date == now.Date)
            {
                Fail(ret, "5");
                return;
            }
            if (trades.Count(t => t.owner == me.userId) >= MaxTrades)
            {
                Fail(ret, "4");
                return;
            }
            Trade trade = new Trade();
            trade.type = Int(req, "type");
            trade.owner = me.userId;
            trade.priceType = Int(req, "price_type") == 2 ? 2 : 1;
            trade.price = Int(req, "price");
            trade.des = Str(req, "des");
            JsonObject entry = null;
            JsonObject pet = null;
            if (trade.type == 1)
            {
                me.bag.TryGetValue(Str(req, "item_id") + "_" + Str(req, "idx"), out entry);
            }
            else if (trade.type == 2 && Int(req, "pets_id") != me.mainPetId)
            {
                me.pets.TryGetValue(Int(req, "pets_id"), out pet);
            }
            if ((entry == null && pet == null) || trade.price <= 0 || (entry != null && Int(entry, "num") <= 0))
            {
                Fail(ret, "3");
                return;
            }
            // A fee in bones comes from the paid bones alone, as the game checks it.
            if (!Spend(me, fee[1] == 2 ? 2 : 0, fee[2]))
            {
                Fail(ret, fee[1] == 2 ? "10003" : "10004");
                return;
            }
            if (entry != null)
            {
                // One unit leaves the bag; the listing keeps it as an entry of its own.
                trade.item = (JsonObject)entry.DeepClone();
                trade.item["num"] = 1;
                entry["num"] = Int(entry, "num") - 1;
                if (Int(entry, "num") <= 0)
                {
                    me.bag.Remove(Str(entry, "item_id") + "_" + Str(entry, "idx"));
                }
                else
                {
                    trade.item["idx"] = nextIdx++;
                }
            }
            else
            {
                me.pets.Remove(Int(req, "pets_id"));
                trade.pet = pet;
            }
            if (Int(req, "expire") == 0)
            {
                me.lastFirstTrade = now;
            }
            trade.id = nextTradeId++;
            trade.expire = now.AddHours(fee[0]);
            trades.Add(trade);
            ret["trade_data"] = TradeTable(trade);
            ret["money_data"] = MoneyTable(me);
            ret["user_data"] = UserTable(me);
        }

        /// <summary>
        /// What a listing gives back when bought or withdrawn: the item into the bag (bag_data)
        /// or the pet to the account (pets_data).
        /// </summary>
        private void TradeBack(Trade t, Account to, JsonObject ret)
        {
            if (t.item != null)
            {
                JsonObject item = (JsonObject)t.item.DeepClone();
                item["user_id"] = to.userId.ToString(CultureInfo.InvariantCulture);
                item["pets_id"] = 0;
                // A unit of a stacking item joins the entry of that item that the bag holds.
                JsonObject entry = Stacks(Str(item, "item_id")) ? to.bag.Values.FirstOrDefault(i => Str(i, "item_id") == Str(item, "item_id")) : null;
                if (entry != null)
                {
                    entry["num"] = Int(entry, "num") + Int(item, "num");
                    item = entry;
                }
                else
                {
                    to.bag[Str(item, "item_id") + "_" + Str(item, "idx")] = item;
                }
                ret["bag_data"] = item.DeepClone();
            }
            if (t.pet != null)
            {
                t.pet["user_id"] = to.userId.ToString(CultureInfo.InvariantCulture);
                to.pets[Int(t.pet, "pets_id")] = t.pet;
                petOwner[Int(t.pet, "pets_id")] = to.userId;
                ret["pets_data"] = t.pet.DeepClone();
            }
        }

        private JsonObject TradeList(IEnumerable<Trade> list)
        {
            JsonObject o = new JsonObject();
            foreach (Trade t in list)
            {
                o[t.id.ToString(CultureInfo.InvariantCulture)] = TradeTable(t);
            }
            return o;
        }

        /// <summary>
        /// A listing as TradeMgr.ParseTradeData reads it.
        /// </summary>
        private JsonObject TradeTable(Trade t)
        {
            JsonObject o = new JsonObject();
            o["id"] = t.id;
            o["type"] = t.type;
            o["expire"] = t.expire.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            o["price_type"] = t.priceType;
            o["price"] = t.price;
            JsonObject j = new JsonObject();
            j["des"] = t.des;
            if (t.item != null)
            {
                j["bag_data"] = t.item.DeepClone();
            }
            if (t.pet != null)
            {
                j["pets_data"] = t.pet.DeepClone();
            }
            Account owner = Get(t.owner);
            if (owner != null)
            {
                j["user_data"] = UserTable(owner);
            }
            o["trade_data_json"] = j;
            return o;
        }

        /// <summary>
        /// Takes count of gold (currency 0), of bones (1, the bound ones first) or of paid bones
        /// (2); false, and nothing taken, when the account has less.
        /// </summary>
        private static bool Spend(Account acc, int currency, int count)
        {
            if (currency == 2)
            {
                if (acc.rmbMoney < count)
                {
                    return false;
                }
                acc.rmbMoney -= count;
                return true;
            }
            if (currency == 0)
            {
                if (acc.gameMoney < count)
                {
                    return false;
                }
                acc.gameMoney -= count;
                return true;
            }
            if (acc.bindMoney + acc.rmbMoney < count)
            {
                return false;
            }
            int fromBind = Math.Min(acc.bindMoney, count);
            acc.bindMoney -= fromBind;
            acc.rmbMoney -= count - fromBind;
            return true;
        }

        private Dictionary<int, int[]> Fees()
        {
            if (fees == null)
            {
                fees = new Dictionary<int, int[]>();
                foreach (XmlNode node in Table("marketFee"))
                {
                    fees[AttrInt(node, "id")] = new int[] { AttrInt(node, "time"), AttrInt(node, "type"), AttrInt(node, "count") };
                }
            }
            return fees;
        }

        /// <summary>
        /// The rows of one of the game's tables copied beside the build (tables/name.xml).
        /// </summary>
        private static List<XmlNode> Table(string name)
        {
            List<XmlNode> rows = new List<XmlNode>();
            string path = Path.Combine(AppContext.BaseDirectory, "tables", name + ".xml");
            if (!File.Exists(path))
            {
                return rows;
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                if (node.Attributes != null)
                {
                    rows.Add(node);
                }
            }
            return rows;
        }
    }
}
