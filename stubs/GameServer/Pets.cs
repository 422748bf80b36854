// Stand-in for the game's server: pets (msg "pets").
// A pet's blood line (pets_data_json blood_line_data): a pet chosen, bought or found as a new pet
// is pure, its purity (chunzhong) 100 and its mixed degree (hunxue) 0. A baby's purity is the mean
// of what each parent gives of the baby's own type (that parent's purity when of that type, else 0),
// and its mixed degree the rest of 100: two pure parents of one type give a pure baby, of two
// types a baby of mixed degree 50.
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
        /// Adopt cards used (each a pet place more for good) and the deferred cards that a respite
        /// gave (user_data_json deferred_card, each a place until its expire).
        /// </summary>
        public int adoptCards;
        public Dictionary<string, JsonObject> deferredCards = new Dictionary<string, JsonObject>();
    }

    public partial class GameData
    {
        // PetInfoUI.GET_TO_HOME_BONE: bones for bringing another player's pet home, where it stays
        // FosterHours (PetAction); RecyclePetUI.RESPITE_BONE: bones for a respite, which gives a
        // deferred card (cfg_item's row, its expire in days).
        public const int GetToHomeBones = 5;
        public const int FosterHours = 12;
        public const int RespiteBones = 100;
        public const string DeferredCard = "61e00001";

        private JsonObject NewPet(Account acc, int type, int sex, string name)
        {
            JsonObject pet = new JsonObject();
            int petId = nextPetId++;
            pet["pets_id"] = petId;
            pet["user_id"] = acc.userId.ToString(CultureInfo.InvariantCulture);
            pet["type"] = type;
            pet["pets_sex"] = sex;
            pet["pets_name"] = name;
            pet["birthday"] = Now();
            pet["exp"] = 0;
            pet["level"] = 1;
            pet["store"] = 1;
            pet["pets_data_json"] = new JsonObject { ["send_code"] = NewSendCode(), ["blood_line_data"] = BloodLine(type) };
            acc.pets[petId] = pet;
            petOwner[petId] = acc.userId;
            return pet;
        }

        /// <summary>
        /// The blood line of a pet of the type with the parents (none: a new pet), by the rule at
        /// the top of this file.
        /// </summary>
        private static JsonObject BloodLine(int type, params JsonObject[] parents)
        {
            int pure = 100;
            if (parents.Length > 0)
            {
                pure = parents.Sum(p => Int(p, "type") == type ? Int(DataJson(p)["blood_line_data"] as JsonObject, "chunzhong") : 0) / parents.Length;
            }
            return new JsonObject { ["hunxue"] = 100 - pure, ["chunzhong"] = pure };
        }

        /// <summary>
        /// The account's pets and the pets it fosters, by pet id.
        /// </summary>
        private JsonObject PetsTable(Account acc)
        {
            JsonObject p = new JsonObject();
            foreach (JsonObject pet in acc.pets.Values.Concat(accounts.Values.SelectMany(a => a.pets.Values).Where(x => Fosterer(x) == acc.userId)))
            {
                p[Str(pet, "pets_id")] = Cared(pet).DeepClone();
            }
            return p;
        }

        /// <summary>
        /// The user who fosters the pet (adopt_user_id), 0 when none or once its adopt_end_time is
        /// past, which ends the foster.
        /// </summary>
        private static int Fosterer(JsonObject pet)
        {
            JsonObject j = DataJson(pet);
            if (Int(j, "adopt_user_id") != 0 && ParseTime(Str(j, "adopt_end_time"), DateTime.MinValue) > Clock)
            {
                return Int(j, "adopt_user_id");
            }
            j.Remove("adopt_user_id");
            j.Remove("adopt_user_name");
            j.Remove("adopt_end_time");
            return 0;
        }

        /// <summary>
        /// cmd 6: another player's pet (t_user_id, t_pets_id), not its main one nor one fostered,
        /// brought home for GetToHomeBones when its care type lets the player (1 none, 2 the
        /// owner's friends only). cmd 7: the owner takes its pet back from t_user_id.
        /// </summary>
        private void Foster(JsonObject req, string cmd, Account me, JsonObject ret)
        {
            Account owner = cmd == "6" ? Get(Int(req, "t_user_id")) : me;
            JsonObject pet = null;
            if (me == null || owner == null || !owner.pets.TryGetValue(Int(req, "t_pets_id"), out pet)
                || Fosterer(pet) != (cmd == "6" ? 0 : Int(req, "t_user_id")) || (cmd == "6" && (owner == me || owner.mainPetId == Int(pet, "pets_id"))))
            {
                Fail(ret, "2");
                return;
            }
            JsonObject j = DataJson(pet);
            if (cmd == "6")
            {
                int care = Int(j, "care_type");
                if (care == 1 || (care == 2 && !owner.friends.Contains(me.userId)))
                {
                    Fail(ret, "3");
                    return;
                }
                if (!Spend(me, 1, GetToHomeBones))
                {
                    Fail(ret, "10003");
                    return;
                }
                j["adopt_user_id"] = me.userId;
                j["adopt_user_name"] = me.nickName;
                j["adopt_end_time"] = Stamp(Clock.AddHours(FosterHours));
                ret["money_data"] = MoneyTable(me);
            }
            else
            {
                j["adopt_end_time"] = Now();
                Fosterer(pet);
            }
            ret["pets_data"] = Cared(pet).DeepClone();
        }

        /// <summary>
        /// cmd 16: the main pet of each user of user_id ("id_id"), keyed by user id, as the race and
        /// the gifts read them.
        /// </summary>
        private void MainPets(JsonObject req, JsonObject ret)
        {
            JsonObject p = new JsonObject();
            foreach (string id in Str(req, "user_id").Split('_', StringSplitOptions.RemoveEmptyEntries))
            {
                int userId;
                Account acc = int.TryParse(id, out userId) ? Get(userId) : null;
                JsonObject pet;
                if (acc != null && acc.pets.TryGetValue(acc.mainPetId, out pet))
                {
                    p[id] = Cared(pet).DeepClone();
                }
            }
            ret["pets_data"] = p;
        }

        /// <summary>
        /// cmd 19: the player's gift (id) of a pet item (cfg_pettype's itemid) becomes a pet of
        /// that type with the name and sex given, once.
        /// </summary>
        private void ReceiveGiftPet(JsonObject req, Account me, JsonObject ret)
        {
            Gift g = gifts.FirstOrDefault(x => me != null && x.id == Int(req, "id") && x.to == me.userId && !x.given);
            XmlNode row = g == null ? null : Table("cfg_pettype").FirstOrDefault(r => r.Attributes["itemid"] != null && r.Attributes["itemid"].Value == g.itemId);
            if (row == null)
            {
                Fail(ret, "1");
                return;
            }
            g.given = true;
            g.state = GiftOpened;
            ret["pets_data"] = NewPet(me, AttrInt(row, "petid"), Int(req, "pets_sex"), Str(req, "pets_name")).DeepClone();
        }

        /// <summary>
        /// cmd 22: a respite for RespiteBones: a deferred card, one pet place more until its days
        /// are over.
        /// </summary>
        private void Respite(Account me, JsonObject ret)
        {
            if (me == null || !Spend(me, 1, RespiteBones))
            {
                Fail(ret, "10003");
                return;
            }
            JsonObject card = new JsonObject();
            card["item_id"] = DeferredCard;
            card["idx"] = nextIdx++;
            card["user_id"] = me.userId.ToString(CultureInfo.InvariantCulture);
            card["num"] = 1;
            card["expire"] = Stamp(Clock.AddDays(AttrInt(ItemRow(DeferredCard), "expire")));
            me.deferredCards[DeferredCard + "_" + Str(card, "idx")] = card;
            ret["user_data"] = UserTable(me);
            ret["money_data"] = MoneyTable(me);
        }

        /// <summary>
        /// The player's pet places (user_data_json max_adopt_num, each adopt card one more) and the
        /// deferred cards that have not expired.
        /// </summary>
        private void AdoptFields(Account acc, JsonObject j)
        {
            j["max_adopt_num"] = MaxAdoptNum + acc.adoptCards;
            JsonObject cards = new JsonObject();
            foreach (KeyValuePair<string, JsonObject> kv in acc.deferredCards.Where(c => ParseTime(Str(c.Value, "expire"), DateTime.MinValue) > Clock))
            {
                cards[kv.Key] = kv.Value.DeepClone();
            }
            j["deferred_card"] = cards;
        }

        /// <summary>
        /// The row of xml/cfg_item for the item, or null.
        /// </summary>
        private static XmlNode ItemRow(string itemId)
        {
            return Table("cfg_item").FirstOrDefault(r => r.Attributes["item_id"] != null && r.Attributes["item_id"].Value == itemId);
        }

        private void Pets(JsonObject req, string cmd, Account me, JsonObject ret)
        {
            switch (cmd)
            {
                case "15": ParkPets(req, ret); break;
                case "16": MainPets(req, ret); break;
                case "6":
                case "7": Foster(req, cmd, me, ret); break;
                case "19": ReceiveGiftPet(req, me, ret); break;
                case "22": Respite(me, ret); break;
                case "14":
                {
                    JsonObject pet;
                    if (me == null || !me.pets.TryGetValue(Int(req, "pets_id"), out pet))
                    {
                        Fail(ret, "2");
                        return;
                    }
                    DataJson(pet)["care_type"] = Int(req, "care_type");
                    break;
                }
                case "1":
                {
                    Account t = Get(Int(req, "t_user_id"));
                    if (t == null)
                    {
                        Fail(ret, "2");
                        return;
                    }
                    ret["pets_data"] = PetsTable(t);
                    break;
                }
                case "2":
                {
                    // The player chooses the main pet: its type, name and sex.
                    JsonObject pet;
                    if (me == null || !me.pets.TryGetValue(me.mainPetId, out pet))
                    {
                        Fail(ret, "2");
                        return;
                    }
                    pet["type"] = Int(req, "type");
                    pet["pets_sex"] = Int(req, "pets_sex");
                    pet["pets_name"] = Str(req, "pets_name");
                    ret["pets_data"] = Cared(pet).DeepClone();
                    break;
                }
                case "4":
                {
                    JsonObject pet;
                    if (me == null || !me.pets.TryGetValue(Int(req, "pets_id"), out pet))
                    {
                        Fail(ret, "2");
                        return;
                    }
                    if (req.ContainsKey("pets_name"))
                    {
                        pet["pets_name"] = Str(req, "pets_name");
                    }
                    if (req.ContainsKey("pets_sex"))
                    {
                        pet["pets_sex"] = Int(req, "pets_sex");
                    }
                    ret["pets_data"] = Cared(pet).DeepClone();
                    break;
                }
                case "10": ReqAdopt(req, me, ret); break;
                case "11":
                case "12": AnswerAdopt(ret); break;
                case "21": Recycle(req, me, ret); break;
                case "23": Donate(req, me, ret); break;
                case "13":
                {
                    // Pets moved to the storage (100), the first floor (1) or the second (2): comma
                    // separated pet ids under those keys.
                    if (me == null)
                    {
                        Fail(ret, "2");
                        return;
                    }
                    foreach (string place in new string[] { "100", "1", "2" })
                    {
                        foreach (string id in Str(req, place).Split(',', StringSplitOptions.RemoveEmptyEntries))
                        {
                            JsonObject pet;
                            int petId;
                            if (int.TryParse(id, out petId) && me.pets.TryGetValue(petId, out pet))
                            {
                                pet["store"] = int.Parse(place, CultureInfo.InvariantCulture);
                            }
                        }
                    }
                    ret["pets_data"] = PetsTable(me);
                    break;
                }
                case "3":
                case "8":
                case "9":
                case "17":
                case "18":
                case "20":
                case "100":
                case "101":
                case "102":
                case "103":
                    PetCare(req, cmd, me, ret);
                    break;
            }
        }
    }
}
