// Stand-in for the game's server: the pets' interactions, the intimacy and love between two pets, their baby and its birth (msg "inter").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class GameData
    {
        // InterMgr.InterLevels: the intimacy bands; the lowest is the floor of the value.
        private static readonly int[] InterLevels = { -40, -15, 0, 15, 100, 250, 450, 750 };
        public const int InterMinVal = -40;
        // The bands a love step needs: sweethearts from good friends (4), engaged from the top (7).
        private const int BandGoodFriend = 4;
        private const int BandLover = 7;

        // InterConst's states, as the pet that asked sees them (the other sees 2 and 5).
        private const int StateNone = 0;
        private const int StateAsked = 1;
        private const int StateSweethearts = 3;
        private const int StateEngageAsked = 4;
        private const int StateLovers = 6;

        // InterConst's baby states, as the pet that asked for the baby sees them.
        private const int BabyNone = 1;
        private const int BabyAskedFirstMe = 2;
        private const int BabyAskedFirstOther = 3;
        private const int BabyAgreedFirstMe = 6;
        private const int BabyAgreedFirstOther = 7;
        private const int BabyHadFirstMe = 8;

        // GiftState: the gift that asks to be sweethearts, and the one that asks to get engaged.
        private const int GiftAskSweethearts = 101;
        private const int GiftAskEngaged = 110;

        // PetConst.BABY_TIME_VAL: the minutes from conception to birth (three days).
        private const int BabyTimeVal = 4320;
        // PetBirthUI: a pill's bones and what it adds to the rate; InterData: tries a day and the rest between.
        private const int PillBones = 5;
        private const int PillRate = 10;
        private const int TriesPerDay = 5;
        private const int RestMinutes = 45;

        /// <summary>
        /// Two pets' relation, one for both: the value, the love state and who asked, the baby
        /// state and who asked for it, the tries at a baby.
        /// </summary>
        private class InterPair
        {
            public int val;
            public int state;
            public int asker;
            public int baby = BabyNone;
            public int babyBy;
            public int babyRate;
            public int tries;
            public DateTime triedAt = DateTime.MinValue;
            public DateTime babyAskedAt = DateTime.MinValue;
            public int giftId;
        }

        /// <summary>
        /// The pairs by their pet ids, the smaller first.
        /// </summary>
        private readonly Dictionary<(int, int), InterPair> interPairs = new Dictionary<(int, int), InterPair>();

        /// <summary>
        /// The players' pets whose relations another player changed since their last ping.
        /// </summary>
        private readonly Dictionary<int, HashSet<int>> interNews = new Dictionary<int, HashSet<int>>();

        private static (int, int) PairKey(int a, int b)
        {
            return a < b ? (a, b) : (b, a);
        }

        private static int Band(int val)
        {
            for (int i = InterLevels.Length - 1; i >= 0; i--)
            {
                if (val >= InterLevels[i])
                {
                    return i;
                }
            }
            return 0;
        }

        /// <summary>
        /// The minutes left until a pet's birth, as a test sets them by its own call in place of
        /// the three days.
        /// </summary>
        public void SetBabyTime(int petId, int minutes)
        {
            lock (sync)
            {
                JsonObject pet = PetOf(petId);
                if (pet != null)
                {
                    DataJson(pet)["baby_time"] = minutes;
                    DataJson(pet)["conceive_time"] = Now();
                }
            }
        }

        private JsonObject PetOf(int petId)
        {
            int owner;
            JsonObject pet;
            return petOwner.TryGetValue(petId, out owner) && Get(owner) != null && Get(owner).pets.TryGetValue(petId, out pet) ? pet : null;
        }

        /// <summary>
        /// The minutes left of the pet's pregnancy, counted down by the clock since it was set;
        /// -1 when it carries none.
        /// </summary>
        private static int BabyLeft(JsonObject pet)
        {
            JsonObject j = DataJson(pet);
            if (!j.ContainsKey("baby_time"))
            {
                return -1;
            }
            DateTime since;
            if (!DateTime.TryParse(Str(j, "conceive_time"), CultureInfo.InvariantCulture, DateTimeStyles.None, out since))
            {
                since = Clock;
            }
            int left = Math.Max(0, Int(j, "baby_time") - (int)Math.Max(0, (Clock - since).TotalMinutes));
            j["baby_time"] = left;
            j["conceive_time"] = Now();
            return left;
        }

        private void InterNews(int petId)
        {
            int owner;
            if (!petOwner.TryGetValue(petId, out owner))
            {
                return;
            }
            HashSet<int> pets;
            if (!interNews.TryGetValue(owner, out pets))
            {
                pets = new HashSet<int>();
                interNews[owner] = pets;
            }
            pets.Add(petId);
        }

        /// <summary>
        /// A ping brings the relations of the player's pets that others changed.
        /// </summary>
        private void InterOnPing(Account me, JsonObject ret)
        {
            HashSet<int> pets;
            if (me == null || !interNews.TryGetValue(me.userId, out pets))
            {
                return;
            }
            interNews.Remove(me.userId);
            JsonObject all = new JsonObject();
            foreach (int id in pets.Where(id => me.pets.ContainsKey(id)))
            {
                all[id.ToString(CultureInfo.InvariantCulture)] = InterOfPet(me, id, -1);
            }
            ret["inter_data"] = all;
        }

        /// <summary>
        /// cmd 1: the relations of one of the player's pets (all of them for pets_id 0); 2: a new
        /// value (the client sends the total when the band changes); 3 ends a relation, 16 ends
        /// the love; 4 and 7 ask with a gift to be sweethearts or engaged, 5/6 and 8/9 answer by
        /// the gift; 10 asks for a baby, 11/12 answer; 13 a pill, 14 and 17 a try that made a baby
        /// or not; 15 the birth.
        /// </summary>
        private void Inter(JsonObject req, string cmd, Account me, JsonObject ret)
        {
            if (me == null)
            {
                Fail(ret, "2");
                return;
            }
            int petId = Int(req, "pets_id");
            int tPetId = Int(req, "t_pets_id");
            switch (cmd)
            {
                case "1":
                {
                    JsonObject all = new JsonObject();
                    foreach (int id in me.pets.Keys.Where(id => petId == 0 || id == petId))
                    {
                        all[id.ToString(CultureInfo.InvariantCulture)] = InterOfPet(me, id, -1);
                    }
                    ret["inter_data"] = all;
                    return;
                }
                case "5":
                case "6":
                case "8":
                case "9":
                    AnswerAsk(req, cmd, me, ret);
                    return;
                case "15":
                    GiveBirth(petId, me, ret);
                    return;
            }
            int owner;
            if (!me.pets.ContainsKey(petId) || !petOwner.TryGetValue(tPetId, out owner) || owner == me.userId)
            {
                // InterAction: "1" the relation's state does not allow it.
                Fail(ret, "1");
                return;
            }
            (int, int) key = PairKey(petId, tPetId);
            InterPair pair;
            if (!interPairs.TryGetValue(key, out pair))
            {
                // Only a value starts a relation.
                pair = new InterPair();
                if (cmd == "2")
                {
                    interPairs[key] = pair;
                }
            }
            string err = null;
            switch (cmd)
            {
                case "2":
                    pair.val = Math.Max(InterMinVal, Int(req, "val"));
                    break;
                case "3":
                    SetPartner(petId, tPetId, false);
                    interPairs.Remove(key);
                    break;
                case "16":
                    SetPartner(petId, tPetId, false);
                    pair.state = StateNone;
                    pair.baby = BabyNone;
                    pair.babyBy = 0;
                    ret["pets_data"] = me.pets[petId].DeepClone();
                    break;
                case "4":
                case "7":
                    err = AskWithGift(req, cmd, me, pair, petId, tPetId);
                    break;
                case "10":
                case "11":
                case "12":
                    err = AskBaby(req, cmd, pair, petId, tPetId);
                    break;
                case "13":
                case "14":
                case "17":
                    err = TryBaby(req, cmd, me, pair, petId, tPetId, ret);
                    break;
            }
            if (err != null)
            {
                Fail(ret, err);
            }
            else
            {
                InterNews(tPetId);
            }
            ret["inter_data"] = InterOfPet(me, petId, tPetId);
        }

        private static bool SameSex(JsonObject a, JsonObject b)
        {
            return Int(a, "pets_sex") == Int(b, "pets_sex");
        }

        private static bool HasPartner(JsonObject pet)
        {
            return Int(DataJson(pet), "par_pet_id") != 0;
        }

        /// <summary>
        /// cmd 4: sweethearts asked of a good friend of the other sex; cmd 7: engaged asked of a
        /// pet at the top band (sweethearts first when of the other sex). The gift goes to the
        /// other's owner, paid as a gift, and names both pets.
        /// </summary>
        private string AskWithGift(JsonObject req, string cmd, Account me, InterPair pair, int petId, int tPetId)
        {
            JsonObject pet = me.pets[petId];
            JsonObject tPet = PetOf(tPetId);
            bool same = SameSex(pet, tPet);
            bool engage = cmd == "7";
            if (!engage && same)
            {
                return "9";
            }
            if (Band(pair.val) < (engage ? BandLover : BandGoodFriend))
            {
                return "2";
            }
            if (pair.state != (engage && !same ? StateSweethearts : StateNone) || (!engage && (HasPartner(pet) || HasPartner(tPet))))
            {
                return "1";
            }
            int[] price;
            if (!GiftPrices().TryGetValue(Str(req, "item_id"), out price))
            {
                return "1";
            }
            if (!Spend(me, price[1] == 1 ? 1 : 0, price[0]))
            {
                return price[1] == 1 ? "10003" : "10004";
            }
            pair.state = engage ? StateEngageAsked : StateAsked;
            pair.asker = petId;
            Gift g = AddGift(petOwner[tPetId], me.userId, Str(req, "item_id"), Str(req, "content"), engage ? GiftAskEngaged : GiftAskSweethearts);
            g.param = petId + "|" + tPetId + "|" + Str(pet, "pets_name") + "|" + Str(tPet, "pets_name");
            pair.giftId = g.id;
            return null;
        }

        /// <summary>
        /// cmds 5/6 and 8/9: the asked player agrees to or refuses what the gift (id) asked; an
        /// agreed gift's item reaches the bag; engaged pets are lovers and each other's partner.
        /// </summary>
        private void AnswerAsk(JsonObject req, string cmd, Account me, JsonObject ret)
        {
            bool engage = cmd == "8" || cmd == "9";
            bool agree = cmd == "5" || cmd == "8";
            Gift g = gifts.FirstOrDefault(x => x.id == Int(req, "id") && x.to == me.userId && x.state == (engage ? GiftAskEngaged : GiftAskSweethearts));
            string[] ids = g == null || g.param == null ? new string[0] : g.param.Split('|');
            InterPair pair = null;
            int asker = ids.Length == 4 ? int.Parse(ids[0], CultureInfo.InvariantCulture) : 0;
            int asked = ids.Length == 4 ? int.Parse(ids[1], CultureInfo.InvariantCulture) : 0;
            if (g == null || !me.pets.ContainsKey(asked) || !interPairs.TryGetValue(PairKey(asker, asked), out pair)
                || pair.asker != asker || pair.state != (engage ? StateEngageAsked : StateAsked))
            {
                Fail(ret, "1");
                return;
            }
            g.state = GiftOpened;
            JsonObject bag = new JsonObject();
            if (agree)
            {
                JsonObject entry = GiveItem(me, g.itemId, 1);
                bag[Str(entry, "item_id") + "_" + Str(entry, "idx")] = entry.DeepClone();
            }
            g.given = true;
            JsonObject pet = me.pets[asked];
            bool same = SameSex(pet, PetOf(asker));
            pair.state = agree ? (engage ? StateLovers : StateSweethearts) : (engage && !same ? StateSweethearts : StateNone);
            if (agree && engage)
            {
                SetPartner(asked, asker, true);
            }
            InterNews(asker);
            ret["inter_data"] = InterOfPet(me, asked, asker);
            ret["pets_data"] = pet.DeepClone();
            ret["bag_data"] = bag;
        }

        private void SetPartner(int a, int b, bool on)
        {
            JsonObject pa = PetOf(a);
            JsonObject pb = PetOf(b);
            foreach (JsonObject[] p in new[] { new[] { pa, pb }, new[] { pb, pa } })
            {
                JsonObject j = DataJson(p[0]);
                if (on)
                {
                    j["par_pet_id"] = Int(p[1], "pets_id");
                    j["par_pet_name"] = Str(p[1], "pets_name");
                }
                else if (Int(j, "par_pet_id") == Int(p[1], "pets_id"))
                {
                    j.Remove("par_pet_id");
                    j.Remove("par_pet_name");
                }
            }
        }

        /// <summary>
        /// cmd 10: lovers of the other sex ask for a baby (baby 2: the asker's owner takes first,
        /// 3: the other's); 11 and 12: the other agrees or refuses what its partner asked.
        /// </summary>
        private string AskBaby(JsonObject req, string cmd, InterPair pair, int petId, int tPetId)
        {
            if (cmd == "10")
            {
                int first = Int(req, "baby");
                if (pair.state != StateLovers)
                {
                    return "3";
                }
                if (SameSex(PetOf(petId), PetOf(tPetId)))
                {
                    return "9";
                }
                if ((pair.baby != BabyNone && pair.baby < BabyHadFirstMe) || IsConceived(petId) || IsConceived(tPetId))
                {
                    return "10";
                }
                if (first != BabyAskedFirstMe && first != BabyAskedFirstOther)
                {
                    return "4";
                }
                pair.baby = first;
                pair.babyBy = petId;
                pair.babyAskedAt = Clock;
                return null;
            }
            if (pair.babyBy != tPetId || (pair.baby != BabyAskedFirstMe && pair.baby != BabyAskedFirstOther))
            {
                return "4";
            }
            pair.baby = cmd == "11" ? pair.baby + (BabyAgreedFirstMe - BabyAskedFirstMe) : BabyNone;
            return null;
        }

        private bool IsConceived(int petId)
        {
            JsonObject pet = PetOf(petId);
            return pet != null && BabyLeft(pet) >= 0;
        }

        /// <summary>
        /// cmds 13, 14 and 17 of a pair that agreed to a baby: 13 a pill (bones) raises the
        /// pair's rate; 14 the try made a baby: the female pet of the pair conceives; 17 it did
        /// not. A try counts towards the day's tries and needs a rest after the last.
        /// </summary>
        private string TryBaby(JsonObject req, string cmd, Account me, InterPair pair, int petId, int tPetId, JsonObject ret)
        {
            if (pair.baby != BabyAgreedFirstMe && pair.baby != BabyAgreedFirstOther)
            {
                return "4";
            }
            if (IsConceived(petId) || IsConceived(tPetId))
            {
                return "10";
            }
            if (cmd == "13")
            {
                if (!Spend(me, 1, PillBones))
                {
                    return "10003";
                }
                pair.babyRate = Math.Min(100, pair.babyRate + PillRate);
                ret["baby_rate"] = pair.babyRate;
                ret["money_data"] = MoneyTable(me);
                return null;
            }
            if (pair.triedAt.Date != Clock.Date)
            {
                pair.tries = 0;
            }
            if (pair.tries >= TriesPerDay)
            {
                return "6";
            }
            if ((Clock - pair.triedAt).TotalMinutes < RestMinutes)
            {
                return "7";
            }
            pair.tries++;
            pair.triedAt = Clock;
            if (cmd == "14")
            {
                JsonObject pet = me.pets[petId];
                JsonObject mother = Int(pet, "pets_sex") == 2 ? pet : PetOf(tPetId);
                SetBabyTime(Int(mother, "pets_id"), BabyTimeVal);
                pair.babyRate = Math.Min(100, pair.babyRate + Math.Max(0, Int(req, "baby_rate")));
                ret["pets_data"] = mother.DeepClone();
            }
            return null;
        }

        /// <summary>
        /// cmd 15: the pregnant pet (pets_id, the player's or its partner the player's) gives birth
        /// once its time is up; the owner who was given the first choice takes first.
        /// </summary>
        private void GiveBirth(int petId, Account me, JsonObject ret)
        {
            JsonObject mother = PetOf(petId);
            int partnerId = mother == null ? 0 : Int(DataJson(mother), "par_pet_id");
            if (mother == null || !(me.pets.ContainsKey(petId) || me.pets.ContainsKey(partnerId)) || BabyLeft(mother) < 0)
            {
                Fail(ret, "1");
                return;
            }
            InterPair pair;
            if (PetOf(partnerId) == null || !interPairs.TryGetValue(PairKey(petId, partnerId), out pair) || pair.state != StateLovers)
            {
                Fail(ret, "3");
                return;
            }
            if (BabyLeft(mother) > 0)
            {
                Fail(ret, "8");
                return;
            }
            // Who was given the first choice: the asker (2, 6) or the other (3, 7).
            bool askerFirst = pair.baby == BabyAgreedFirstMe;
            int first = askerFirst ? pair.babyBy : (pair.babyBy == petId ? partnerId : petId);
            JsonObject record = Birth(first, first == petId ? partnerId : petId);
            DataJson(mother).Remove("baby_time");
            DataJson(mother).Remove("conceive_time");
            pair.baby = askerFirst ? BabyHadFirstMe : BabyHadFirstMe + 1;
            pair.babyRate = 0;
            int mine = me.pets.ContainsKey(petId) ? petId : partnerId;
            InterNews(mine == petId ? partnerId : petId);
            ret["baby_data"] = record;
            ret["pets_data"] = mother.DeepClone();
            ret["inter_data"] = InterOfPet(me, mine, mine == petId ? partnerId : petId);
        }

        /// <summary>
        /// The state as the pet sees it: who asked sees 1 or 4, the other 2 or 5; the baby state
        /// the same way (InterConst: 2/5 and 3/4 asked, 6/7 agreed, 8/9 had).
        /// </summary>
        private static int[] ViewOf(InterPair pair, int petId)
        {
            int state = pair.state;
            if ((state == StateAsked || state == StateEngageAsked) && pair.asker != petId)
            {
                state++;
            }
            int baby = pair.baby;
            if (pair.babyBy != 0 && pair.babyBy != petId)
            {
                switch (baby)
                {
                    case 2: baby = 5; break;
                    case 3: baby = 4; break;
                    case 6: baby = 7; break;
                    case 7: baby = 6; break;
                    case 8: baby = 9; break;
                    case 9: baby = 8; break;
                }
            }
            return new[] { state, baby };
        }

        private static string InterTime(DateTime t)
        {
            return t == DateTime.MinValue ? string.Empty : Time(t);
        }

        /// <summary>
        /// One pet's relations as InterRecordOnePet reads them: pets_id, user_id and
        /// inter_data_json by the other pet's id (that pet's table, its owner's nick and id, val,
        /// state, baby...); tPetId -1 for every relation of the pet.
        /// </summary>
        private JsonObject InterOfPet(Account me, int petId, int tPetId)
        {
            JsonObject rows = new JsonObject();
            foreach (KeyValuePair<(int, int), InterPair> kv in interPairs)
            {
                int other = kv.Key.Item1 == petId ? kv.Key.Item2 : kv.Key.Item2 == petId ? kv.Key.Item1 : 0;
                int owner;
                JsonObject pet = PetOf(other);
                if (other == 0 || (tPetId != -1 && other != tPetId) || pet == null || !petOwner.TryGetValue(other, out owner))
                {
                    continue;
                }
                InterPair pair = kv.Value;
                int[] view = ViewOf(pair, petId);
                BabyLeft(pet);
                JsonObject row = (JsonObject)pet.DeepClone();
                row["nick_name"] = Get(owner).nickName;
                row["user_id"] = owner;
                row["val"] = pair.val;
                row["state"] = view[0];
                row["baby"] = view[1];
                row["baby_rate"] = pair.babyRate;
                row["xxoo_cnt"] = pair.triedAt.Date == Clock.Date ? pair.tries : 0;
                row["xxoo_time"] = InterTime(pair.triedAt);
                row["baby_req_time"] = InterTime(pair.babyAskedAt);
                row["gift_id"] = pair.giftId;
                // The client keeps a value it already holds and sends totals when a band changes.
                row["inter_state"] = "false";
                rows[other.ToString(CultureInfo.InvariantCulture)] = row;
            }
            JsonObject o = new JsonObject();
            o["pets_id"] = petId;
            o["user_id"] = me.userId;
            o["inter_data_json"] = rows;
            return o;
        }
    }
}
