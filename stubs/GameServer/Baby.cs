// Stand-in for the game's server: the babies a pair of pets has, and taking one (msg "baby").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class GameData
    {
        // BabyData.baby: the babies of a pair.
        private const int BabyOfPair = 8;
        // The partner's owner takes first after these days (BabyData.CanChoose).
        private const int BabyWaitDays = 3;

        /// <summary>
        /// Births waiting to be taken by baby id, as BabyMgr reads them: user_id the owner of the
        /// pet that bore them, t_user_id the partner's owner, adopt_user_id and adopt_pets_id the
        /// first one who took a baby and which, pets_data the babies.
        /// </summary>
        private readonly Dictionary<int, JsonObject> babies = new Dictionary<int, JsonObject>();
        private int nextBabyId = 1;

        /// <summary>
        /// The birth of the pair's babies, one of each parent's type, for the owners of both to
        /// take one each; its record, as the birth's answer carries it (baby_data), or null when
        /// a pet is unknown.
        /// </summary>
        public JsonObject Birth(int petId, int partnerPetId)
        {
            lock (sync)
            {
                int ownerId, partnerOwnerId;
                if (!petOwner.TryGetValue(petId, out ownerId) || !petOwner.TryGetValue(partnerPetId, out partnerOwnerId))
                {
                    return null;
                }
                JsonObject[] parents = { Get(ownerId).pets[petId], Get(partnerOwnerId).pets[partnerPetId] };
                JsonArray parentsData = new JsonArray();
                foreach (JsonObject parent in parents)
                {
                    JsonObject p = (JsonObject)parent.DeepClone();
                    p.Remove("pets_data_json");
                    parentsData.Add(p);
                }
                int generation = parents.Max(p => Int(DataJson(p), "generation")) + 1;
                JsonObject pets = new JsonObject();
                for (int n = 0; n < parents.Length; n++)
                {
                    JsonObject baby = new JsonObject();
                    int babyPetId = nextPetId++;
                    baby["pets_id"] = babyPetId;
                    baby["user_id"] = ownerId.ToString(CultureInfo.InvariantCulture);
                    baby["type"] = Int(parents[n], "type");
                    baby["pets_sex"] = n + 1;
                    baby["pets_name"] = string.Empty;
                    baby["birthday"] = Now();
                    baby["exp"] = 0;
                    baby["level"] = 1;
                    baby["store"] = 1;
                    JsonObject data = new JsonObject();
                    data["parents_data"] = parentsData.DeepClone();
                    data["generation"] = generation;
                    data["blood_line_data"] = BloodLine(Int(parents[n], "type"), parents);
                    baby["pets_data_json"] = data;
                    pets[babyPetId.ToString(CultureInfo.InvariantCulture)] = baby;
                }
                JsonObject record = new JsonObject();
                record["baby_id"] = nextBabyId++;
                record["user_id"] = ownerId;
                record["t_user_id"] = partnerOwnerId;
                record["baby"] = BabyOfPair;
                record["adopt_user_id"] = 0;
                record["adopt_pets_id"] = 0;
                record["birth_time"] = Now();
                record["pets_data"] = pets;
                babies[Int(record, "baby_id")] = record;
                Console.WriteLine("[GameData.Birth] baby " + Str(record, "baby_id") + " of pets " + petId + " and " + partnerPetId);
                return (JsonObject)record.DeepClone();
            }
        }

        private void Baby(JsonObject req, string cmd, Account me, JsonObject ret)
        {
            if (me == null)
            {
                Fail(ret, "2");
                return;
            }
            switch (cmd)
            {
                case "1":
                {
                    // The births of the player's pets with a baby left for the player.
                    JsonObject list = new JsonObject();
                    foreach (KeyValuePair<int, JsonObject> kv in babies)
                    {
                        JsonObject b = kv.Value;
                        if ((Int(b, "user_id") == me.userId || Int(b, "t_user_id") == me.userId) && Int(b, "adopt_user_id") != me.userId)
                        {
                            list[kv.Key.ToString(CultureInfo.InvariantCulture)] = b.DeepClone();
                        }
                    }
                    JsonObject bd = new JsonObject();
                    bd["baby_data_json"] = list;
                    ret["baby_data"] = bd;
                    break;
                }
                case "2":
                    TakeBaby(req, me, ret);
                    break;
            }
        }

        /// <summary>
        /// cmd 2: the player takes a baby (pets_id) of a birth (baby_id) and names it: the bearer's
        /// owner first, the partner's owner once the first is taken or the wait is over; the
        /// other baby stays for the other owner.
        /// </summary>
        private void TakeBaby(JsonObject req, Account me, JsonObject ret)
        {
            JsonObject b;
            int babyPetId = Int(req, "pets_id");
            string name = Str(req, "pets_name");
            if (!babies.TryGetValue(Int(req, "baby_id"), out b))
            {
                // The birth's own answer carries one record without its id (Birth.FreshUI): the
                // birth of that baby.
                b = babies.Values.FirstOrDefault(r => ((JsonObject)r["pets_data"]).ContainsKey(babyPetId.ToString(CultureInfo.InvariantCulture)));
            }
            if (b == null || name.Length == 0)
            {
                Fail(ret, "2");
                return;
            }
            int taker = Int(b, "adopt_user_id");
            bool mine = Int(b, "user_id") == me.userId || Int(b, "t_user_id") == me.userId;
            bool waited = (DateTime.Now - DateTime.Parse(Str(b, "birth_time"), CultureInfo.InvariantCulture)).TotalDays > BabyWaitDays;
            bool turn = taker != 0 || Int(b, "user_id") == me.userId || waited;
            JsonObject baby = ((JsonObject)b["pets_data"])[babyPetId.ToString(CultureInfo.InvariantCulture)] as JsonObject;
            if (!mine || taker == me.userId || !turn || baby == null || babyPetId == Int(b, "adopt_pets_id"))
            {
                Fail(ret, "2");
                return;
            }
            JsonObject pet = (JsonObject)baby.DeepClone();
            pet["user_id"] = me.userId.ToString(CultureInfo.InvariantCulture);
            pet["pets_name"] = name;
            pet["birthday"] = Now();
            DataJson(pet)["send_code"] = NewSendCode();
            me.pets[babyPetId] = pet;
            petOwner[babyPetId] = me.userId;
            if (taker == 0)
            {
                b["adopt_user_id"] = me.userId;
                b["adopt_pets_id"] = babyPetId;
            }
            else
            {
                babies.Remove(Int(b, "baby_id"));
            }
            ret["pets_data"] = pet.DeepClone();
            Console.WriteLine("[GameData.TakeBaby] user " + me.userId + " takes pet " + babyPetId);
        }
    }
}
