// Stand-in for the game's server: pets (msg "pets").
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
            pet["pets_data_json"] = new JsonObject { ["send_code"] = NewSendCode() };
            acc.pets[petId] = pet;
            petOwner[petId] = acc.userId;
            return pet;
        }

        private static JsonObject PetsTable(Account acc)
        {
            JsonObject p = new JsonObject();
            foreach (KeyValuePair<int, JsonObject> kv in acc.pets)
            {
                p[kv.Key.ToString(CultureInfo.InvariantCulture)] = Cared(kv.Value).DeepClone();
            }
            return p;
        }

        private void Pets(JsonObject req, string cmd, Account me, JsonObject ret)
        {
            switch (cmd)
            {
                case "15": ParkPets(req, ret); break;
                case "1":
                case "16":
                {
                    Account t = Get(Int(req, "t_user_id")) ?? Get(Int(req, "user_id"));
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
                case "12": AnswerAdopt(req, cmd, me, ret); break;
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
