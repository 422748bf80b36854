// Stand-in for the game's server: giving a pet away by its adopt code (msg "pets", cmds 10, 11, 12).
using System;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class GameData
    {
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
        /// cmd 10: the player types the code of another player's pet (AdoptUI); the code that its
        /// owner gave out is the owner's consent, and the pet goes to the player with a new code.
        /// ret_type 1 (PetConst.RET_TYPE_CANT_SEND_MAIN) when it is its owner's main pet, 2 when no
        /// other player's pet has the code.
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
            owner.pets.Remove(petId);
            pet["user_id"] = me.userId.ToString(CultureInfo.InvariantCulture);
            pet["store"] = 1;
            DataJson(pet)["send_code"] = NewSendCode();
            DataJson(pet)["pre_transfer_time"] = Now();
            me.pets[petId] = pet;
            petOwner[petId] = me.userId;
            Console.WriteLine("[GameData.ReqAdopt] pet " + petId + " goes to user " + me.userId);
            ret["pets_data"] = pet.DeepClone();
        }

        /// <summary>
        /// cmds 11 and 12: the owner's answer to a request for its pet, agreeing or refusing. A
        /// code hands its pet over at once (cmd 10), so no request waits for an answer: ret_type 2.
        /// </summary>
        private void AnswerAdopt(JsonObject ret)
        {
            Fail(ret, "2");
        }
    }
}
