// Stand-in for the game's server: the home and pet care (pets cmds 3, 8, 9, 17, 18, 20), practice
// (pets cmds 100-103) and its power, droppings (msg "shit"), clothes worn (bag cmd 4), paints placed
// (bag cmd 6) and the bag index (msg "bag_idx").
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
        /// Power for practice, and when it last began to come back.
        /// </summary>
        public int power = GameData.MaxPower;
        public DateTime powerTime = DateTime.MinValue;
        /// <summary>
        /// Droppings in the account's house by id: "id" and "pos".
        /// </summary>
        public Dictionary<int, JsonObject> shits = new Dictionary<int, JsonObject>();
    }

    public partial class GameData
    {
        // Practice power (user_data_json power, max_power): a step costs one, one comes back each
        // PowerMinutes, as the game counts it (Global.PingPong1Min, each fifth minute).
        // PracticeAction reads "10005" as too little power.
        public const int MaxPower = 20;
        public const int PowerMinutes = 5;
        // One-key clean costs bones (BatheUI checks 3).
        public const int OneKeyCleanBones = 3;
        // Care lost each hour; health falls by HealthLoss an hour for each of eat, drink and clean
        // under a tenth of its maximum. A sick pet (health under 30) is cured after an hour asleep.
        private static readonly Dictionary<string, int> careLoss = new Dictionary<string, int>
        {
            { "eat", 5 }, { "drink", 6 }, { "clean", 8 }, { "emotion", 6 }
        };
        public const int HealthLoss = 4;
        public const int SickHealth = 30;

        private int nextShitId = 1;
        private Dictionary<string, int> trainMax;

        /// <summary>
        /// The pet's care values brought to now: set on first sight (half of each maximum, full
        /// health), then lowered for each whole hour since "care_time". The pet itself is returned.
        /// </summary>
        public static JsonObject Cared(JsonObject pet)
        {
            JsonObject j = DataJson(pet);
            DateTime now = DateTime.Now;
            if (!j.ContainsKey("eat"))
            {
                foreach (string key in careLoss.Keys)
                {
                    j[key] = CareMax(pet, key) / 2;
                }
                j["health"] = 100;
                j["care_time"] = Stamp(now);
            }
            DateTime last = ParseTime(Str(j, "care_time"), now);
            int hours = (int)Math.Floor((now - last).TotalHours);
            if (hours > 0)
            {
                int low = 0;
                foreach (string key in new[] { "eat", "drink", "clean" })
                {
                    if (Int(j, key) < CareMax(pet, key) / 10)
                    {
                        low++;
                    }
                }
                foreach (KeyValuePair<string, int> loss in careLoss)
                {
                    j[loss.Key] = Math.Max(0, Int(j, loss.Key) - loss.Value * hours);
                }
                j["health"] = Math.Max(0, Int(j, "health") - low * HealthLoss * hours);
                j["care_time"] = Stamp(last.AddHours(hours));
            }
            string sleep = Str(j, "sick_sleep_time");
            if (sleep.Length > 0 && ParseTime(sleep, now).AddHours(1) <= now)
            {
                j["health"] = 100;
                j["sick_sleep_time"] = string.Empty;
            }
            return pet;
        }

        /// <summary>
        /// The account's pets as if their care had last been counted the given hours earlier: they
        /// lose what those hours take (a test's own call, in place of the clock).
        /// </summary>
        public void AgePets(int userId, int hours)
        {
            lock (sync)
            {
                Account acc = Get(userId);
                foreach (JsonObject pet in acc == null ? new List<JsonObject>() : acc.pets.Values.ToList())
                {
                    JsonObject j = DataJson(Cared(pet));
                    j["care_time"] = Stamp(ParseTime(Str(j, "care_time"), DateTime.Now).AddHours(-hours));
                    if (Str(j, "sick_sleep_time").Length > 0)
                    {
                        j["sick_sleep_time"] = Stamp(ParseTime(Str(j, "sick_sleep_time"), DateTime.Now).AddHours(-hours));
                    }
                    Cared(pet);
                }
            }
        }

        /// <summary>
        /// One care value of the account's pet set (a test's own call).
        /// </summary>
        public void SetPetCare(int userId, int petId, string key, int value)
        {
            lock (sync)
            {
                Account acc = Get(userId);
                JsonObject pet;
                if (acc != null && acc.pets.TryGetValue(petId, out pet))
                {
                    SetCare(Cared(pet), key, value);
                }
            }
        }

        /// <summary>
        /// The maximum of a care value for the pet's level (PetConst's MAX_*_VALS by level band).
        /// </summary>
        public static int CareMax(JsonObject pet, string key)
        {
            int level = Int(pet, "level");
            int band = level <= 10 ? 0 : level <= 15 ? 1 : level <= 20 ? 2 : 3;
            switch (key)
            {
                case "eat": return new[] { 100, 150, 200, 300 }[band];
                case "drink": return new[] { 100, 120, 150, 180 }[band];
                case "clean": return new[] { 200, 300, 400, 600 }[band];
                case "emotion": return 180;
                default: return 100;
            }
        }

        private static JsonObject DataJson(JsonObject pet)
        {
            JsonObject j = pet["pets_data_json"] as JsonObject;
            if (j == null)
            {
                j = new JsonObject();
                pet["pets_data_json"] = j;
            }
            return j;
        }

        private static string Stamp(DateTime t)
        {
            return t.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        private static DateTime ParseTime(string s, DateTime dft)
        {
            DateTime t;
            return DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out t) ? t : dft;
        }

        private static void AddCare(JsonObject pet, string key, int val)
        {
            JsonObject j = DataJson(pet);
            j[key] = Math.Max(0, Math.Min(CareMax(pet, key), Int(j, key) + val));
        }

        private static void SetCare(JsonObject pet, string key, int val)
        {
            DataJson(pet)[key] = Math.Max(0, Math.Min(CareMax(pet, key), val));
        }

        /// <summary>
        /// A pet by id, whoever owns it (care is given to visited pets too).
        /// </summary>
        private JsonObject AnyPet(int petId)
        {
            int owner;
            Account acc;
            JsonObject pet;
            if (petOwner.TryGetValue(petId, out owner) && accounts.TryGetValue(owner, out acc) && acc.pets.TryGetValue(petId, out pet))
            {
                return Cared(pet);
            }
            return null;
        }

        /// <summary>
        /// The item is used down to the count the client reports (never up); gone at 0. Returns the
        /// number used, or -1 when the account has no such item.
        /// </summary>
        private static int UseDown(Account me, string key, int left)
        {
            JsonObject item;
            if (!me.bag.TryGetValue(key, out item))
            {
                return -1;
            }
            int had = Int(item, "num");
            left = Math.Max(0, Math.Min(had, left));
            item["num"] = left;
            if (left == 0)
            {
                me.bag.Remove(key);
            }
            return had - left;
        }

        private void PetCare(JsonObject req, string cmd, Account me, JsonObject ret)
        {
            if (me == null)
            {
                Fail(ret, "2");
                return;
            }
            if (cmd == "100" || cmd == "101" || cmd == "102" || cmd == "103")
            {
                Practice(req, cmd, me, ret);
                return;
            }
            List<JsonObject> pets = new List<JsonObject>();
            foreach (string id in Str(req, "pets_id").Split('_', StringSplitOptions.RemoveEmptyEntries))
            {
                int petId;
                JsonObject p;
                if (int.TryParse(id, out petId) && (p = AnyPet(petId)) != null)
                {
                    pets.Add(p);
                }
            }
            if (pets.Count == 0)
            {
                Fail(ret, "1");
                return;
            }
            JsonObject pet = pets[0];
            switch (cmd)
            {
                case "3":
                {
                    // Food or water from a pot: what the pot lost since it was set down goes to each
                    // pet that ate from it, in the care bits of its attribute (1 eat, 2 drink,
                    // 4 clean, 8 emotion).
                    int used = UseDown(me, Str(req, "item_id") + "_" + Str(req, "idx"), Int(req, "num"));
                    if (used < 0)
                    {
                        Fail(ret, "1");
                        return;
                    }
                    int bits = Int(req, "care_type");
                    foreach (JsonObject p in pets)
                    {
                        string[] keys = { "eat", "drink", "clean", "emotion" };
                        for (int b = 0; b < keys.Length; b++)
                        {
                            if ((bits & (1 << b)) != 0)
                            {
                                AddCare(p, keys[b], used);
                            }
                        }
                    }
                    ret["pets_data"] = PetMap(pets);
                    break;
                }
                case "8":
                    // A sick pet goes to sleep; an hour later it wakes cured (Cared).
                    if (Int(DataJson(pet), "health") < SickHealth)
                    {
                        DataJson(pet)["sick_sleep_time"] = Now();
                    }
                    ret["pets_data"] = pet.DeepClone();
                    break;
                case "9":
                    ret["pets_data"] = pet.DeepClone();
                    break;
                case "17":
                {
                    // A bath: the soaps and brushes used down to the counts reported, and the
                    // cleanliness the bath reached.
                    string[] ids = Str(req, "item_id").Split('_');
                    string[] idxs = Str(req, "idx").Split('_');
                    string[] nums = Str(req, "num").Split('_');
                    for (int n = 0; n < ids.Length && n < idxs.Length && n < nums.Length; n++)
                    {
                        int left;
                        if (int.TryParse(nums[n], out left))
                        {
                            UseDown(me, ids[n] + "_" + idxs[n], left);
                        }
                    }
                    SetCare(pet, "clean", Int(req, "clean"));
                    ret["pets_data"] = pet.DeepClone();
                    ret["user_data"] = UserTable(me);
                    break;
                }
                case "18":
                {
                    // Touching or playing (a ball, a yard toy: care_type 8): the mood the client
                    // reached; a ball is used down; a toy's play count beyond the account's best
                    // becomes the best.
                    if (Str(req, "item_id").Length > 0)
                    {
                        UseDown(me, Str(req, "item_id") + "_" + Str(req, "idx"), Int(req, "num"));
                    }
                    if (req.ContainsKey("emotion"))
                    {
                        SetCare(pet, "emotion", Int(req, "emotion"));
                    }
                    me.maxBallPlayCount = Math.Max(me.maxBallPlayCount, Int(req, "max_ball_play_count"));
                    FillPools(me);
                    ret["pets_data"] = PetMap(pets);
                    ret["pets_exp_pool"] = me.petsExpPool;
                    ret["user_exp_pool"] = me.userExpPool;
                    break;
                }
                case "20":
                {
                    // One-key clean: bound bones first, then bones; the pet clean to its maximum and
                    // exp for the dirt washed away.
                    if (!Spend(me, 1, OneKeyCleanBones))
                    {
                        Fail(ret, "3");
                        return;
                    }
                    int dirt = CareMax(pet, "clean") - Int(DataJson(pet), "clean");
                    SetCare(pet, "clean", CareMax(pet, "clean"));
                    ret["exp"] = Math.Max(1, dirt / 10);
                    ret["pets_data"] = pet.DeepClone();
                    ret["user_data"] = UserTable(me);
                    ret["money_data"] = MoneyTable(me);
                    break;
                }
            }
        }

        /// <summary>
        /// bag cmd 5 with a full meal (type 2, sub 4) or the amulet (sub 36): the pet's needs to the
        /// top and full health; the amulet also drops its coins and exp (special_attr
        /// "gold_exp"), which the player picks up (user cmds 10 and 11).
        /// </summary>
        private void Eaten(string itemId, int petId, JsonObject ret)
        {
            JsonObject pet = AnyPet(petId);
            if (pet == null)
            {
                return;
            }
            foreach (string key in careLoss.Keys)
            {
                SetCare(pet, key, CareMax(pet, key));
            }
            DataJson(pet)["health"] = 100;
            ret["pets_data"] = pet.DeepClone();
            if (Kind(itemId) == "2_36")
            {
                string[] drop = ItemRow(itemId).Attributes["special_attr"].Value.Split('_');
                ret["game_money"] = int.Parse(drop[0], CultureInfo.InvariantCulture);
                ret["user_exp"] = int.Parse(drop[1], CultureInfo.InvariantCulture);
            }
        }

        private static JsonObject PetMap(List<JsonObject> pets)
        {
            JsonObject map = new JsonObject();
            foreach (JsonObject p in pets)
            {
                map[Str(p, "pets_id")] = p.DeepClone();
            }
            return map;
        }

        #region practice

        /// <summary>
        /// The account's power brought to the server's clock: one point back each PowerMinutes up
        /// to MaxPower.
        /// </summary>
        public static int Power(Account acc)
        {
            DateTime now = Clock;
            if (acc.power >= MaxPower)
            {
                acc.power = MaxPower;
                acc.powerTime = now;
                return acc.power;
            }
            int back = (int)((now - acc.powerTime).TotalMinutes / PowerMinutes);
            if (back > 0)
            {
                acc.power = Math.Min(MaxPower, acc.power + back);
                acc.powerTime = acc.powerTime.AddMinutes(back * PowerMinutes);
            }
            return acc.power;
        }

        /// <summary>
        /// The practices' train_max from the game's practice table copied beside the build.
        /// </summary>
        private int TrainMax(string practiceId)
        {
            if (trainMax == null)
            {
                trainMax = new Dictionary<string, int>();
                string file = Path.Combine(AppContext.BaseDirectory, "tables", "cfg_practice.xml");
                if (File.Exists(file))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(file);
                    foreach (XmlNode node in doc.DocumentElement.ChildNodes)
                    {
                        if (node.Attributes != null && node.Attributes["id"] != null)
                        {
                            trainMax[node.Attributes["id"].Value] = AttrInt(node, "train_max");
                        }
                    }
                }
            }
            int max;
            return trainMax.TryGetValue(practiceId, out max) ? max : 0;
        }

        /// <summary>
        /// cmd 100 records the word of a practice, 101 and 102 add to its sound or gesture count (up
        /// to train_max), 103 erases the word. A step costs one power, or with a treat
        /// (if_use_cookie "0") the treat's price instead.
        /// </summary>
        private void Practice(JsonObject req, string cmd, Account me, JsonObject ret)
        {
            JsonObject pet;
            string practiceId = Str(req, "practice_id");
            if (!me.pets.TryGetValue(Int(req, "pets_id"), out pet) || TrainMax(practiceId) <= 0)
            {
                Fail(ret, "1");
                return;
            }
            bool cookie = Str(req, "if_use_cookie") == "0";
            if (cmd != "103" && !cookie && Power(me) <= 0)
            {
                Fail(ret, "10005");
                return;
            }
            if (cookie && !Pay(me, Str(req, "item_id")))
            {
                Fail(ret, "2");
                return;
            }
            JsonObject practices = DataJson(Cared(pet))["practice_data"] as JsonObject;
            if (practices == null)
            {
                practices = new JsonObject();
                DataJson(pet)["practice_data"] = practices;
            }
            JsonObject row = practices[practiceId] as JsonObject;
            if (row == null)
            {
                row = new JsonObject { ["practice_id"] = practiceId, ["sound_percent"] = 0, ["gesture_percent"] = 0, ["sound_key"] = string.Empty };
                practices[practiceId] = row;
            }
            switch (cmd)
            {
                case "100":
                    row["sound_key"] = Str(req, "sound_key");
                    break;
                case "101":
                    row["sound_percent"] = Math.Min(TrainMax(practiceId), Int(row, "sound_percent") + Int(req, "sound_percent"));
                    break;
                case "102":
                    row["gesture_percent"] = Math.Min(TrainMax(practiceId), Int(row, "gesture_percent") + Int(req, "gesture_percent"));
                    break;
                case "103":
                    row["sound_key"] = string.Empty;
                    row["sound_percent"] = 0;
                    break;
            }
            if (cmd != "103" && !cookie)
            {
                if (me.power >= MaxPower)
                {
                    me.powerTime = Clock;
                }
                me.power--;
            }
            ret["pets_data"] = pet.DeepClone();
            ret["user_data"] = UserTable(me);
            ret["money_data"] = MoneyTable(me);
        }

        /// <summary>
        /// Pays the shop price of one item (gold, or bound bones then bones); false when it isn't
        /// sold or the money is short.
        /// </summary>
        private bool Pay(Account me, string itemId)
        {
            int[] price;
            return prices.TryGetValue(itemId, out price) && Spend(me, price[1], price[0]);
        }

        #endregion

        #region droppings

        /// <summary>
        /// cmd 1 lists the droppings in a house, 2 cleans one away, 3 drops one (the pet's
        /// shit_time is today then).
        /// </summary>
        private void Shit(JsonObject req, string cmd, Account me, JsonObject ret)
        {
            Account house = Get(Int(req, "t_user_id"));
            if (me == null || house == null)
            {
                Fail(ret, "2");
                return;
            }
            switch (cmd)
            {
                case "1":
                {
                    JsonObject all = new JsonObject();
                    foreach (KeyValuePair<int, JsonObject> kv in house.shits)
                    {
                        all[kv.Key.ToString(CultureInfo.InvariantCulture)] = kv.Value.DeepClone();
                    }
                    ret["shit_data"] = new JsonObject { ["shit_data_json"] = all };
                    break;
                }
                case "2":
                    // ShitAction: a dropping already cleaned away.
                    if (!house.shits.Remove(Int(req, "id")))
                    {
                        Fail(ret, "1");
                    }
                    break;
                case "3":
                {
                    JsonObject pet = AnyPet(Int(req, "pets_id"));
                    if (pet == null)
                    {
                        Fail(ret, "1");
                        return;
                    }
                    DataJson(pet)["shit_time"] = Now();
                    JsonObject shit = new JsonObject { ["id"] = nextShitId++, ["pos"] = Str(req, "pos") };
                    house.shits[Int(shit, "id")] = shit;
                    ret["shit_data"] = shit.DeepClone();
                    break;
                }
            }
        }

        #endregion

        #region clothes, paints, bag index

        /// <summary>
        /// After bag cmd 4: each pet's "clothes" (the item ids it wears) and the main pet's in the
        /// user's main_pets_clothes, as others see them.
        /// </summary>
        private static void DressPets(Account me)
        {
            foreach (KeyValuePair<int, JsonObject> kv in me.pets)
            {
                List<string> ids = me.bag.Values.Where(i => Int(i, "pets_id") == kv.Key).Select(i => Str(i, "item_id")).ToList();
                DataJson(kv.Value)["clothes"] = string.Join("_", ids);
            }
        }

        /// <summary>
        /// bag cmd 6: paints placed, moved or taken off ("itemId_idx_pos_angle_location;..."; a
        /// location of 0 takes the paint back into the bag).
        /// </summary>
        private void PlacePaints(JsonObject req, Account me, JsonObject ret)
        {
            if (me == null)
            {
                Fail(ret, "2");
                return;
            }
            JsonObject changed = new JsonObject();
            foreach (string entry in Str(req, "changed_paints").Split(';', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = entry.Split('_');
                JsonObject item;
                if (parts.Length < 5 || !me.bag.TryGetValue(parts[0] + "_" + parts[1], out item))
                {
                    continue;
                }
                item["pos"] = parts[2];
                item["angle"] = parts[3];
                item["location"] = int.Parse(parts[4], CultureInfo.InvariantCulture);
                changed[parts[0] + "_" + parts[1]] = item.DeepClone();
            }
            ret["bag_data"] = changed;
        }

        /// <summary>
        /// msg "bag_idx" cmd 1: a row for each item anyone holds or the shop sells.
        /// </summary>
        private void BagIdx(string cmd, JsonObject ret)
        {
            if (cmd != "1")
            {
                return;
            }
            JsonObject all = new JsonObject();
            foreach (string itemId in IndexedItems())
            {
                all[itemId] = BagIdxRow(itemId);
            }
            ret["bag_idx_data"] = all;
        }

        private List<string> IndexedItems()
        {
            return accounts.Values.SelectMany(a => a.bag.Values).Select(i => Str(i, "item_id")).Concat(prices.Keys).Distinct().OrderBy(i => i).ToList();
        }

        /// <summary>
        /// An item's bag index row: how many there are among all the accounts (all_cnt, which
        /// lowers a cloth's rarity), how many the shop sold (now_sale_cnt, which a sale_limit caps)
        /// and since when.
        /// </summary>
        private JsonObject BagIdxRow(string itemId)
        {
            List<JsonObject> held = accounts.Values.SelectMany(a => a.bag.Values).Where(i => Str(i, "item_id") == itemId).ToList();
            int soldCnt;
            sold.TryGetValue(itemId, out soldCnt);
            return new JsonObject
            {
                ["item_id"] = itemId,
                ["idx"] = IndexedItems().IndexOf(itemId) + 1,
                ["all_cnt"] = held.Sum(i => Int(i, "num")),
                ["now_sale_cnt"] = soldCnt,
                ["sale_start_time"] = held.Count == 0 ? Now() : held.Min(i => Str(i, "gmt_create")),
            };
        }

        #endregion
    }
}
