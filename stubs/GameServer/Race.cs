// Stand-in for the game's server: the race (msg "race": 1 the day's races, 2 a race's result, 3 the hurdle records, 4 a bet, 5 a hurdle race's end).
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
        /// The races run on raceDay (challenge, promotion, hurdle), the promotion points, and the
        /// best hurdle distance with its time.
        /// </summary>
        public DateTime raceDay = DateTime.MinValue;
        public int raceChallenges;
        public int racePromotions;
        public int raceHurdles;
        public int racePoints;
        public float raceBest;
        public DateTime raceBestTime;
    }

    public partial class GameData
    {
        // A day's races (RaceUI: 5 challenges, 3 promotions, 2 hurdle races); a challenge or a
        // promotion takes 3 power; the bet race has three racers.
        public const int RaceChallengesADay = 5;
        public const int RacePromotionsADay = 3;
        public const int RaceHurdlesADay = 2;
        public const int RacePower = 3;
        public const int BetRacers = 3;

        private void Race(JsonObject req, string cmd, Account me, JsonObject ret)
        {
            if (me == null)
            {
                Fail(ret, "2");
                return;
            }
            if (me.raceDay != Clock.Date)
            {
                me.raceDay = Clock.Date;
                me.raceChallenges = 0;
                me.racePromotions = 0;
                me.raceHurdles = 0;
            }
            int type = Int(req, "race_type");
            switch (cmd)
            {
                case "2":
                    if (!RaceResult(req, me, type, ret))
                    {
                        return;
                    }
                    break;
                case "3":
                {
                    // The hurdle records of the player and friends (1) or of everybody (2).
                    JsonObject rows = new JsonObject();
                    foreach (Account a in accounts.Values.Where(a => a == me || (a.raceBest > 0 && (Int(req, "race_rank_type") == 2 || me.friends.Contains(a.userId)))))
                    {
                        JsonObject u = UserTable(a);
                        JsonObject row = new JsonObject();
                        foreach (string key in new[] { "user_id", "nick_name", "plate", "user_gender", "head_img", "head_img_ver" })
                        {
                            row[key] = u[key].DeepClone();
                        }
                        row["race_hurdle_best_distance"] = a.raceBest;
                        rows[a.userId.ToString(CultureInfo.InvariantCulture)] = row;
                    }
                    ret["race_data"] = rows;
                    return;
                }
                case "4":
                {
                    // A bet of gold (1) or bones (2, not the bound ones) on one of the racers: the
                    // place it comes is drawn; first wins the bet again, any other place loses it.
                    int amount = Int(req, "race_bet_money_amount");
                    bool bones = Int(req, "race_bet_money_type") == 2;
                    int idx = Int(req, "race_bet_pet_idx");
                    if (amount <= 0 || idx < 1 || idx > BetRacers || amount > (bones ? me.rmbMoney : me.gameMoney))
                    {
                        Fail(ret, "3");
                        return;
                    }
                    int place = random.Next(1, BetRacers + 1);
                    int change = place == 1 ? amount : -amount;
                    if (bones)
                    {
                        me.rmbMoney += change;
                    }
                    else
                    {
                        me.gameMoney += change;
                    }
                    ret["race_place"] = place;
                    ret["money_data"] = MoneyTable(me);
                    Console.WriteLine("[GameData.Race] user " + me.userId + " bets " + amount + " on racer " + idx + ", which comes " + place);
                    return;
                }
                case "5":
                {
                    // A hurdle race's end: its distance (the best kept), the gold and bound bones
                    // picked up on the way, its energy back as power; answered with the
                    // player's place among the records, 0 the first.
                    if (me.raceHurdles >= RaceHurdlesADay)
                    {
                        Fail(ret, "4");
                        return;
                    }
                    me.raceHurdles++;
                    float distance = (float)Double(req, "race_hurdle_best_distance");
                    if (distance > me.raceBest)
                    {
                        me.raceBest = distance;
                        me.raceBestTime = Clock;
                    }
                    me.gameMoney += Math.Max(0, Int(req, "collected_coin_num"));
                    me.bindMoney += Math.Max(0, Int(req, "collected_bone_num"));
                    Power(me);
                    me.power = Math.Min(MaxPower, me.power + Math.Max(0, Int(req, "collected_energy_num")));
                    ret["rank"] = accounts.Values.Where(a => a.raceBest > 0).OrderByDescending(a => a.raceBest).ThenBy(a => a.raceBestTime).ToList().IndexOf(me);
                    ret["user_data"] = UserTable(me);
                    ret["money_data"] = MoneyTable(me);
                    break;
                }
            }
            JsonObject j = new JsonObject();
            j["race_challenge_last_num"] = me.raceChallenges;
            j["race_promotion_last_num"] = me.racePromotions;
            j["race_hurdle_last_num"] = me.raceHurdles;
            j["race_promotion_point"] = me.racePoints;
            j["fresh_hundle_time"] = Time(Clock.Date);
            JsonObject data = new JsonObject();
            data["race_hurdle_best_distance"] = me.raceBest;
            data["race_data_json"] = j;
            ret["race_data"] = data;
        }

        /// <summary>
        /// cmd 2: the place of the player's pet in a challenge (type 1) or promotion (2-5): the
        /// award of race_award for the type and place (gold, and exp to the player), the race
        /// counted and its power taken; a promotion's first three places give 3, 2, 1 points.
        /// </summary>
        private bool RaceResult(JsonObject req, Account me, int type, JsonObject ret)
        {
            int place = Int(req, "race_place");
            bool promotion = type >= 2 && type <= 5;
            if (!me.pets.ContainsKey(Int(req, "pets_id")) || place < 1 || (type != 1 && !promotion)
                || (type == 1 && me.raceChallenges >= RaceChallengesADay) || (promotion && me.racePromotions >= RacePromotionsADay))
            {
                Fail(ret, "4");
                return false;
            }
            if (promotion)
            {
                me.racePromotions++;
                me.racePoints += Math.Max(0, 4 - place);
            }
            else
            {
                me.raceChallenges++;
            }
            Power(me);
            me.power = Math.Max(0, me.power - RacePower);
            foreach (XmlNode group in TableRows("race_award.xml").Where(g => AttrInt(g, "id") == type))
            {
                foreach (XmlNode item in group.ChildNodes.OfType<XmlNode>().Where(n => n.Attributes != null && AttrInt(n, "id") == place))
                {
                    me.gameMoney += AttrInt(item, "gold");
                    me.userExp += AttrInt(item, "exp");
                }
            }
            ret["user_data"] = UserTable(me);
            ret["money_data"] = MoneyTable(me);
            Console.WriteLine("[GameData.RaceResult] user " + me.userId + " comes " + place + " in a race of type " + type);
            return true;
        }
    }
}
