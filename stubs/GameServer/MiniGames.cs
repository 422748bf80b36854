// Stand-in for the game's server: the mini games (msg "minigame": 1x the surprise cards, 2x the card flip, 3x the wishing well, 4x the lucky number, 6x the story game, 7x the travel lucky number) and the coins found in a paint (bag cmds 7, 8).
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
        /// Each mini game's current round, as the server dealt it; an award is paid once, from it.
        /// </summary>
        public List<string> miniCards;
        public List<int> miniFlip;
        public List<int> miniFlipPaid = new List<int>();
        public List<int> miniWish;
        public int miniWishShown;
        public List<int> miniLucky;
        public List<int> miniTravelLucky;
        /// <summary>
        /// The story game's record: story id to its process ids joined by "_".
        /// </summary>
        public Dictionary<string, string> miniStories = new Dictionary<string, string>();
    }

    public partial class GameData
    {
        // A throw into the wishing well costs 2 bones (WishFountainUI takes them too).
        public const int WishBones = 2;
        // Boxes of the lucky numbers: my box 1-9, at most this many of the four others win.
        public const int LuckyMaxWins = 2;

        /// <summary>
        /// tables/miniGames.xml: game 1 the costs of dropping cards by tier (gold, bone) and its
        /// prizes, games 2 and 3 the numbers by id, game 4 the lucky amounts and their weights;
        /// tables/travelMiniGames.xml the travel lucky number's items by id; the story game's
        /// gold by consume id (tables/miniStoryConsume.xml, price).
        /// </summary>
        private Dictionary<int, int[]> miniTiers;
        private List<string> miniPrizes;
        private Dictionary<int, int> miniFlipNumbers;
        private Dictionary<int, int> miniWishNumbers;
        private Dictionary<int, int> miniLuckyWeights;
        private Dictionary<int, XmlNode> miniTravelItems;
        private Dictionary<int, int> miniStoryGold;

        private void ReadMiniTables()
        {
            if (miniTiers != null)
            {
                return;
            }
            miniTiers = new Dictionary<int, int[]>();
            miniPrizes = new List<string>();
            miniFlipNumbers = new Dictionary<int, int>();
            miniWishNumbers = new Dictionary<int, int>();
            miniLuckyWeights = new Dictionary<int, int>();
            miniTravelItems = new Dictionary<int, XmlNode>();
            miniStoryGold = new Dictionary<int, int>();
            foreach (XmlNode game in TableRows("miniGames.xml"))
            {
                int id = AttrInt(game, "id");
                foreach (XmlNode row in game.ChildNodes.OfType<XmlNode>().Where(n => n.Attributes != null))
                {
                    if (game.Name == "prizes")
                    {
                        miniPrizes.Add(row.Attributes["item_id"].Value);
                    }
                    else if (id == 1)
                    {
                        miniTiers[AttrInt(row, "id")] = new int[] { AttrInt(row, "gold"), AttrInt(row, "bone") };
                    }
                    else if (id == 2 || id == 3)
                    {
                        (id == 2 ? miniFlipNumbers : miniWishNumbers)[AttrInt(row, "id")] = AttrInt(row, "number");
                    }
                    else if (id == 4)
                    {
                        double p;
                        double.TryParse(row.Attributes["probality"].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out p);
                        miniLuckyWeights[AttrInt(row, "num")] = (int)Math.Round(p * 100);
                    }
                }
            }
            foreach (XmlNode game in TableRows("travelMiniGames.xml"))
            {
                foreach (XmlNode row in game.ChildNodes.OfType<XmlNode>().Where(n => n.Attributes != null))
                {
                    miniTravelItems[AttrInt(row, "id")] = row;
                }
            }
            foreach (XmlNode row in TableRows("miniStoryConsume.xml"))
            {
                miniStoryGold[AttrInt(row, "id")] = AttrInt(row, "price");
            }
        }

        private void MiniGame(JsonObject req, string cmd, Account me, JsonObject ret)
        {
            if (me == null)
            {
                Fail(ret, "2");
                return;
            }
            ReadMiniTables();
            switch (cmd)
            {
                case "11":
                    // Six cards dealt from the prizes.
                    me.miniCards = Enumerable.Range(0, 6).Select(n => miniPrizes[random.Next(miniPrizes.Count)]).ToList();
                    ret["all_item"] = string.Join("_", me.miniCards);
                    break;
                case "12":
                    TurnCards(req, me, ret);
                    break;
                case "21":
                    // Nine pots, each a number's id.
                    List<int> flipIds = miniFlipNumbers.Keys.ToList();
                    me.miniFlip = Enumerable.Range(0, 9).Select(n => flipIds[random.Next(flipIds.Count)]).ToList();
                    me.miniFlipPaid.Clear();
                    ret["fanfanle_all_numbers"] = string.Join("_", me.miniFlip);
                    break;
                case "22":
                {
                    // A number found in three pots wins its number of bones, once a round.
                    int id = Int(req, "fanfanle_award_number");
                    if (me.miniFlip == null || me.miniFlipPaid.Contains(id) || me.miniFlip.Count(n => n == id) < 3)
                    {
                        Fail(ret, "1");
                        return;
                    }
                    me.miniFlipPaid.Add(id);
                    me.bindMoney += miniFlipNumbers[id];
                    ret["money_data"] = MoneyTable(me);
                    break;
                }
                case "31":
                    List<int> wishIds = miniWishNumbers.Keys.ToList();
                    me.miniWish = Enumerable.Range(0, 9).Select(n => wishIds[random.Next(wishIds.Count)]).ToList();
                    me.miniWishShown = 0;
                    ret["xyc_number"] = string.Join("_", me.miniWish);
                    break;
                case "32":
                    Wish(me, ret);
                    break;
                case "41":
                case "71":
                {
                    // My box and the winning boxes: lucky amounts (41) or travel item ids (71).
                    List<int> wins = new List<int>();
                    for (int n = random.Next(LuckyMaxWins + 1); n > 0; n--)
                    {
                        wins.Add(cmd == "41" ? Weighted(miniLuckyWeights) : miniTravelItems.Keys.ElementAt(random.Next(miniTravelItems.Count)));
                    }
                    if (cmd == "41")
                    {
                        me.miniLucky = wins;
                    }
                    else
                    {
                        me.miniTravelLucky = wins;
                    }
                    ret["xysz_my_box_num"] = random.Next(1, 10).ToString(CultureInfo.InvariantCulture);
                    ret["xysz_other_box"] = string.Join("_", wins);
                    break;
                }
                case "42":
                case "72":
                    LuckyAward(req, cmd, me, ret);
                    break;
                case "61":
                    StoryConsume(req, me, ret);
                    break;
                case "62":
                {
                    JsonObject record = new JsonObject();
                    foreach (KeyValuePair<string, string> kv in me.miniStories)
                    {
                        record[kv.Key] = kv.Value;
                    }
                    ret["wzyx_record"] = record;
                    break;
                }
            }
        }

        /// <summary>
        /// The cards dropped ("_" separated) cost the tiers 1..n of game 1; one of the cards left
        /// is the prize, into the bag. ret_type 2 not enough gold, 3 not enough bones.
        /// </summary>
        private void TurnCards(JsonObject req, Account me, JsonObject ret)
        {
            if (me.miniCards == null)
            {
                Fail(ret, "1");
                return;
            }
            List<string> left = new List<string>(me.miniCards);
            string[] dropped = Str(req, "abandon_item").Split('_', StringSplitOptions.RemoveEmptyEntries);
            if (dropped.Length >= left.Count || dropped.Any(d => !left.Remove(d)))
            {
                Fail(ret, "1");
                return;
            }
            int gold = 0;
            int bone = 0;
            for (int n = 1; n <= dropped.Length; n++)
            {
                gold += miniTiers[n][0];
                bone += miniTiers[n][1];
            }
            if (me.gameMoney < gold)
            {
                Fail(ret, "2");
                return;
            }
            if (me.bindMoney + me.rmbMoney < bone)
            {
                Fail(ret, "3");
                return;
            }
            Spend(me, 0, gold);
            Spend(me, 1, bone);
            me.miniCards = null;
            string prize = left[random.Next(left.Count)];
            JsonObject entry = GiveItem(me, prize, 1);
            JsonObject bag = new JsonObject();
            bag[prize + "_" + Str(entry, "idx")] = entry.DeepClone();
            ret["award_item"] = prize;
            ret["bag_data"] = bag;
            ret["money_data"] = MoneyTable(me);
        }

        /// <summary>
        /// One throw: 2 bones, and the next pot of the round shows its id; each second time a
        /// number shows wins its number of bones (MiniGameMgr counts it again after a win).
        /// </summary>
        private void Wish(Account me, JsonObject ret)
        {
            if (me.miniWish == null || me.miniWishShown >= me.miniWish.Count)
            {
                Fail(ret, "1");
                return;
            }
            if (!Spend(me, 1, WishBones))
            {
                Fail(ret, "3");
                return;
            }
            int id = me.miniWish[me.miniWishShown++];
            int number = miniWishNumbers[id];
            if (me.miniWish.Take(me.miniWishShown).Count(n => miniWishNumbers[n] == number) % 2 == 0)
            {
                me.bindMoney += number;
            }
            ret["xyc_number"] = id.ToString(CultureInfo.InvariantCulture);
            ret["money_data"] = MoneyTable(me);
        }

        /// <summary>
        /// A winning box opened: its amount in bones (42) or its travel item (72), each box once.
        /// </summary>
        private void LuckyAward(JsonObject req, string cmd, Account me, JsonObject ret)
        {
            List<int> wins = cmd == "42" ? me.miniLucky : me.miniTravelLucky;
            int award = Int(req, "xysz_award");
            if (wins == null || !wins.Remove(award))
            {
                Fail(ret, "1");
                return;
            }
            if (cmd == "42")
            {
                me.bindMoney += award;
            }
            else
            {
                ret["bag_data"] = TravelGive(me, miniTravelItems[award].Attributes["item"].Value, AttrInt(miniTravelItems[award], "num"));
            }
            ret["money_data"] = MoneyTable(me);
        }

        /// <summary>
        /// A story's consume or award (its gold, a price below 0 a cost); the end of a story
        /// (wzyx_game_id) is kept in the record with its processes. pets_data: the pet that plays.
        /// </summary>
        private void StoryConsume(JsonObject req, Account me, JsonObject ret)
        {
            int gold;
            if (!miniStoryGold.TryGetValue(Int(req, "wzyx_consume_id"), out gold) || me.gameMoney + gold < 0)
            {
                Fail(ret, "1");
                return;
            }
            me.gameMoney += gold;
            string story = Str(req, "wzyx_game_id");
            if (story.Length > 0)
            {
                me.miniStories[story] = Str(req, "wzyx_result_id");
            }
            ret["user_data"] = UserTable(me);
            JsonObject pet;
            if (me.pets.TryGetValue(Int(req, "pets_id"), out pet))
            {
                ret["pets_data"] = Cared(pet).DeepClone();
            }
            ret["money_data"] = MoneyTable(me);
        }

        /// <summary>
        /// bag cmd 7: a paint of t_user_id's house (paint_key) found at find_level
        /// (tables/cfg_paint_find.xml): its price in gold and a power, the paint keeping its finder
        /// until its minutes are over; one find at a time. bag cmd 8: a find that is over
        /// harvested, its coins dropped for the harvester, once. ret_type 1 no such paint or find,
        /// 2 gold.
        /// </summary>
        private void FindPaint(JsonObject req, string cmd, Account me, JsonObject ret)
        {
            Account owner = Get(Int(req, "t_user_id")) ?? me;
            JsonObject paint = null;
            if (me == null || owner == null || !owner.bag.TryGetValue(Str(req, "paint_key"), out paint))
            {
                Fail(ret, "1");
                return;
            }
            bool finding = Str(paint, "find_user_id").Length > 0;
            XmlNode row = TableRows("cfg_paint_find.xml").FirstOrDefault(r => AttrInt(r, "id") == (cmd == "7" ? Int(req, "find_level") : Int(paint, "find_id")));
            DateTime end;
            if (row == null || finding == (cmd == "7") || (cmd == "8" && (!DateTime.TryParse(Str(paint, "find_end_time"), CultureInfo.InvariantCulture, DateTimeStyles.None, out end) || end > DateTime.Now)))
            {
                Fail(ret, "1");
                return;
            }
            if (cmd == "7")
            {
                if (!Spend(me, 0, AttrInt(row, "price")))
                {
                    Fail(ret, "2");
                    return;
                }
                me.power = Math.Max(0, Power(me) - 1);
                paint["find_id"] = AttrInt(row, "id");
                paint["find_end_time"] = DateTime.Now.AddMinutes(AttrInt(row, "minutes")).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                paint["find_user_id"] = me.userId.ToString(CultureInfo.InvariantCulture);
                paint["find_nick_name"] = me.nickName;
            }
            else
            {
                // The coins drop for the harvester to pick up, which pays them (user cmd 11, the
                // day's settle_coins); a visitor's interaction level from 3 (lovers and up) adds
                // its share (BagConst.EXTEND_MONEY).
                int level = req.ContainsKey("inter_level") ? Int(req, "inter_level") : -1;
                int extend = level >= 3 && level <= 7 ? AttrInt(row, "harvest") * new[] { 10, 15, 20, 25, 40 }[level - 3] / 100 : 0;
                ret["game_money"] = AttrInt(row, "harvest") + extend;
                if (extend > 0)
                {
                    ret["inter_level"] = level;
                    ret["extend_money"] = extend;
                }
                ret["user_data"] = UserTable(me);
                foreach (string key in new[] { "find_id", "find_end_time", "find_user_id", "find_nick_name" })
                {
                    paint.Remove(key);
                }
            }
            ret["bag_data"] = paint.DeepClone();
            ret["money_data"] = MoneyTable(me);
        }

        /// <summary>
        /// A key drawn by its weight.
        /// </summary>
        private int Weighted(Dictionary<int, int> weights)
        {
            int roll = random.Next(weights.Values.Sum());
            foreach (KeyValuePair<int, int> kv in weights)
            {
                roll -= kv.Value;
                if (roll < 0)
                {
                    return kv.Key;
                }
            }
            return weights.Keys.First();
        }
    }
}
