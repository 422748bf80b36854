// Stand-in for the game's server: giving a pet away by its adopt code (msg "pets", cmds 10, 11, 12).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class GameData
    {
        /// <summary>
        /// Adopt requests waiting for the owner's answer: pet id -> the users who asked for it.
        /// </summary>
        private readonly Dictionary<int, List<int>> adoptRequests = new Dictionary<int, List<int>>();

        /// <summary>
        /// A pet's adopt code (pets_data_json send_code), which its owner reads in PetInfoUI and
        /// gives to the one who shall adopt it: six digits, one pet each.
        /// </summary>
        private string NewSendCode()
        {
            string code;
            do
            {
                code = random.Next(100000, 1000000).ToString(CultureInfo.InvariantCulture);
            }
            while (PetBySendCode(code) != null);
            return code;
        }

        private JsonObject PetBySendCode(string code)
        {
            if (code.Length == 0)
            {
                return null;
            }
            return accounts.Values.SelectMany(a => a.pets.Values).FirstOrDefault(p => Str(DataJson(p), "send_code") == code);
        }

        /// <summary>
        /// cmd 10: the player asks for the pet whose code was typed (AdoptUI). ret_type 1
        /// (PetConst.RET_TYPE_CANT_SEND_MAIN) when it is its owner's main pet, 2 when no other
        /// player's pet has the code.
        /// </summary>
        private void ReqAdopt(JsonObject req, Account me, JsonObject ret)
        {
            JsonObject pet = PetBySendCode(Str(req, "send_code"));
            int petId = pet == null ? 0 : Int(pet, "pets_id");
            Account owner = pet == null ? null : Get(petOwner[petId]);
            if (me == null || owner == null || owner == me)
            {
                Fail(ret, "2");
                return;
            }
            if (owner.mainPetId == petId)
            {
                Fail(ret, "1");
                return;
            }
            List<int> users;
            if (!adoptRequests.TryGetValue(petId, out users))
            {
                users = adoptRequests[petId] = new List<int>();
            }
            if (!users.Contains(me.userId))
            {
                users.Add(me.userId);
            }
            Console.WriteLine("[GameData.ReqAdopt] user " + me.userId + " asks for pet " + petId);
        }

        /// <summary>
        /// cmds 11 and 12: the owner agrees to a request for the pet (pets_id, with its send_code)
        /// from t_user_id, and the pet goes to that player with a new code; or refuses it. Both
        /// answer the pet's table.
        /// </summary>
        private void AnswerAdopt(JsonObject req, string cmd, Account me, JsonObject ret)
        {
            int petId = Int(req, "pets_id");
            Account asker = Get(Int(req, "t_user_id"));
            JsonObject pet;
            List<int> users;
            if (me == null || asker == null || !me.pets.TryGetValue(petId, out pet) || Str(DataJson(pet), "send_code") != Str(req, "send_code")
                || !adoptRequests.TryGetValue(petId, out users) || !users.Contains(asker.userId))
            {
                Fail(ret, "2");
                return;
            }
            if (cmd == "12")
            {
                users.Remove(asker.userId);
            }
            else
            {
                adoptRequests.Remove(petId);
                me.pets.Remove(petId);
                pet["user_id"] = asker.userId.ToString(CultureInfo.InvariantCulture);
                pet["store"] = 1;
                DataJson(pet)["send_code"] = NewSendCode();
                DataJson(pet)["pre_transfer_time"] = Now();
                asker.pets[petId] = pet;
                petOwner[petId] = asker.userId;
                Console.WriteLine("[GameData.AnswerAdopt] pet " + petId + " goes to user " + asker.userId);
            }
            ret["pets_data"] = pet.DeepClone();
        }
    }
}
