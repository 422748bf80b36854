/*
 * Builds every pet request, with msg fixed to "pets" by the constructor. A switch on cmd adds the
 * fields each command needs to the object from CommonTool.GenJSONObject. Some commands reuse one
 * key for different fields, such as pets_id holding an int, a list string or an item id. Names are
 * Base64-encoded first. Commands "2" and "4" also let the current platform append its parameters.
 * Fields must be set before the call, and an unmatched cmd sends only the base object.
 */
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Game.Dto
{
    public class PetDto : BaseDto
    {
        public PetData petData;

        public SexChange sexChange;

        public CommonInputAblePair nickyNamePair;

        public int tUserId;

        public int tPetId;

        public int petId;

        public int type;

        public int sex;

        public int GiftId;

        public string strParkPetsId;

        public string petList;

        public string itemType;

        /// <summary>
        /// These four strings start empty rather than null. Commands "3", "11", "12", "17" and "18"
        /// send them unchanged when the caller leaves them unset.
        /// </summary>
        public string sendCode = string.Empty;

        public string petName;

        public string itemId = string.Empty;

        public string itemIdx = string.Empty;

        public string itemLastNum = string.Empty;

        public string store;

        public string floor1;

        public string floor2;

        public int careType;

        public string adoptCode;

        public string strUserId;

        public int happiness;

        public int clean;

        public string petIds;

        public int playCount;

        public int jobId;

        public PetDto()
        {
            // Every PetDto targets the "pets" message unless a caller overwrites msg afterwards.
            msg = "pets";
        }

        public override JSONObject GetSendJSONObject()
        {
            JSONObject jSONObject = CommonTool.GenJSONObject(msg, cmd);
            switch (cmd)
            {
                // Commands "8", "9" and "20" each send just the int petId.
                case "8":
                    jSONObject.Add("pets_id", petId);
                    break;
                case "9":
                    jSONObject.Add("pets_id", petId);
                    break;
                case "6":
                    // Command "6" omits the sender. Command "7" adds the base userId ahead of the
                    // same target pair.
                    jSONObject.Add("t_user_id", tUserId);
                    jSONObject.Add("t_pets_id", tPetId);
                    break;
                case "7":
                    jSONObject.Add("user_id", userId);
                    jSONObject.Add("t_user_id", tUserId);
                    jSONObject.Add("t_pets_id", tPetId);
                    break;
                case "2":
                    // The name passes through CommonUtils.Base64Encode, as in commands "4" and
                    // "19". Raw text never goes into pets_name.
                    jSONObject.Add("pets_name", CommonUtils.Base64Encode(petName));
                    jSONObject.Add("pets_sex", sex);
                    jSONObject.Add("type", type);
                    // The platform object from PrisaLin appends its own parameters to this same
                    // JSON after the pet fields are in place.
                    PrisaLin.GetCurrentPlatform().AddPlatParam(jSONObject);
                    break;
                case "1":
                    jSONObject.Add("t_user_id", tUserId);
                    break;
                case "4":
                    // petData must be set for command "4", because its m_PetId is read without a
                    // null check.
                    jSONObject.Add("pets_id", petData.m_PetId);
                    // Name and sex are added only when their editor objects exist and report a
                    // change. An unchanged edit sends just pets_id plus the platform parameters.
                    if (nickyNamePair != null && nickyNamePair.HasModify())
                    {
                        jSONObject.Add("pets_name", CommonUtils.Base64Encode(nickyNamePair.GetInputValue()));
                    }
                    if (sexChange != null && sexChange.HasModify())
                    {
                        jSONObject.Add("pets_sex", sexChange.GetNewSex());
                    }
                    // A non-null petName adds pets_name whether or not nickyNamePair did, and uses
                    // the same key.
                    if (petName != null)
                    {
                        jSONObject.Add("pets_name", CommonUtils.Base64Encode(petName));
                    }
                    PrisaLin.GetCurrentPlatform().AddPlatParam(jSONObject);
                    break;
                case "3":
                    // Care requests send item id, slot index, pet list, care type and remaining
                    // count as strings. "17" repeats them and adds the int clean value.
                    jSONObject.Add("item_id", itemId);
                    jSONObject.Add("idx", itemIdx);
                    jSONObject.Add("pets_id", petList);
                    jSONObject.Add("care_type", itemType);
                    jSONObject.Add("num", itemLastNum);
                    break;
                case "17":
                    jSONObject.Add("item_id", itemId);
                    jSONObject.Add("idx", itemIdx);
                    jSONObject.Add("pets_id", petList);
                    jSONObject.Add("care_type", itemType);
                    jSONObject.Add("num", itemLastNum);
                    jSONObject.Add("clean", clean);
                    break;
                case "20":
                    jSONObject.Add("pets_id", petId);
                    break;
                case "18":
                    // Unlike "3", command "18" sends care_type from the int careType. It adds
                    // emotion and the ball play count.
                    jSONObject.Add("pets_id", petList);
                    jSONObject.Add("care_type", careType);
                    jSONObject.Add("emotion", happiness);
                    jSONObject.Add("item_id", itemId);
                    jSONObject.Add("idx", itemIdx);
                    jSONObject.Add("num", itemLastNum);
                    jSONObject.Add("max_ball_play_count", playCount);
                    break;
                case "13":
                    // Command "13" uses the integer keys 100, 1 and 2. It skips any value
                    // CommonUtils.IsEmpty reports as empty, so it can send no extra fields at all.
                    if (!CommonUtils.IsEmpty(store))
                    {
                        jSONObject.Add(100, store);
                    }
                    if (!CommonUtils.IsEmpty(floor1))
                    {
                        jSONObject.Add(1, floor1);
                    }
                    if (!CommonUtils.IsEmpty(floor2))
                    {
                        jSONObject.Add(2, floor2);
                    }
                    break;
                case "14":
                    jSONObject.Add("pets_id", petId);
                    jSONObject.Add("care_type", careType);
                    break;
                case "10":
                    // Command "10" sends adoptCode under send_code. "11" and "12" put sendCode
                    // under the same key, along with pet and target user.
                    jSONObject.Add("send_code", adoptCode);
                    break;
                case "11":
                case "12":
                    jSONObject.Add("pets_id", petId);
                    jSONObject.Add("t_user_id", tUserId);
                    jSONObject.Add("send_code", sendCode);
                    break;
                case "15":
                    // Commands "15", "16" and "21" each pass a string id as given: park pets, a
                    // user, or a pet id list.
                    jSONObject.Add("pets_id", strParkPetsId);
                    break;
                case "16":
                    jSONObject.Add("user_id", strUserId);
                    break;
                case "19":
                    // Command "19" sends the gift id, the encoded name and sex, and the string
                    // itemId under pets_id.
                    jSONObject.Add("id", GiftId);
                    jSONObject.Add("pets_name", CommonUtils.Base64Encode(petName));
                    jSONObject.Add("pets_sex", sex);
                    jSONObject.Add("pets_id", itemId);
                    break;
                case "21":
                    jSONObject.Add("pets_id", petIds);
                    break;
                case "23":
                    jSONObject.Add("pets_id", petId);
                    // Command "23" pairs the pet with the int jobId under donate_job.
                    jSONObject.Add("donate_job", jobId);
                    break;
            }
            return jSONObject;
        }
    }
}
