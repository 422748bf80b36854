// Stand-in for the game's server: the pets' interactions, the intimacy between two pets (msg "inter").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class GameData
    {
        // InterMgr.InterLevels: the intimacy runs from the lowest band (-40) up.
        public const int InterMinVal = -40;

        /// <summary>
        /// The intimacy of two pets, the same for both (the smaller pet id first): value and state.
        /// </summary>
        private readonly Dictionary<(int, int), int[]> interPairs = new Dictionary<(int, int), int[]>();

        private static (int, int) PairKey(int a, int b)
        {
            return a < b ? (a, b) : (b, a);
        }

        /// <summary>
        /// cmd 1: the intimacies of one of the player's pets (all of them for pets_id 0); 2: a new
        /// value for a pair (the client sends the total when the band changes); 3 and 16 end a
        /// relation; the other cmds answer the pair as it stands.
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
            if (cmd == "1")
            {
                JsonObject all = new JsonObject();
                foreach (int id in me.pets.Keys.Where(id => petId == 0 || id == petId))
                {
                    all[id.ToString(CultureInfo.InvariantCulture)] = InterOfPet(me, id, -1);
                }
                ret["inter_data"] = all;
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
            switch (cmd)
            {
                case "2":
                {
                    int[] pair;
                    if (!interPairs.TryGetValue(key, out pair))
                    {
                        pair = new int[2];
                        interPairs[key] = pair;
                    }
                    pair[0] = Math.Max(InterMinVal, Int(req, "val"));
                    break;
                }
                case "3":
                case "16":
                    interPairs.Remove(key);
                    break;
            }
            ret["inter_data"] = InterOfPet(me, petId, tPetId);
        }

        /// <summary>
        /// One pet's relations as InterRecordOnePet reads them: pets_id, user_id and
        /// inter_data_json by the other pet's id (that pet's table, its owner's nick and id, val,
        /// state); tPetId -1 for every relation of the pet.
        /// </summary>
        private JsonObject InterOfPet(Account me, int petId, int tPetId)
        {
            JsonObject rows = new JsonObject();
            foreach (KeyValuePair<(int, int), int[]> kv in interPairs)
            {
                int other = kv.Key.Item1 == petId ? kv.Key.Item2 : kv.Key.Item2 == petId ? kv.Key.Item1 : 0;
                int owner;
                JsonObject pet;
                if (other == 0 || (tPetId != -1 && other != tPetId) || !petOwner.TryGetValue(other, out owner) || !Get(owner).pets.TryGetValue(other, out pet))
                {
                    continue;
                }
                JsonObject row = (JsonObject)pet.DeepClone();
                row["nick_name"] = Get(owner).nickName;
                row["user_id"] = owner;
                row["val"] = kv.Value[0];
                row["state"] = kv.Value[1];
                row["xxoo_cnt"] = 0;
                row["baby"] = 0;
                row["baby_rate"] = 0;
                row["gift_id"] = 0;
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
