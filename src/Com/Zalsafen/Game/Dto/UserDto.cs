/*
 * Builds user requests. A switch on cmd adds the needed fields to the msg/cmd object from
 * CommonTool.GenJSONObject. Location is scaled to whole numbers, visits go to a user or a pet by a
 * flag, and profile edits send only changed values, Base64-encoded, followed by platform
 * parameters. Several commands reuse the base userId under different keys. A cmd not listed sends
 * just the base object.
 */
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Tool;
using System;

namespace Com.Zalsafen.Game.Dto
{
    public class UserDto : BaseDto
    {
        public int visitId;

        public int petId;

        /// <summary>
        /// For command "3", true sends visitId as t_user_id and false sends petId as t_pets_id.
        /// Only one of the two is sent.
        /// </summary>
        public bool isVisitByUserId;

        public int shitId;

        public ShitData shitData;

        /// <summary>
        /// Floats scaled by 100000 and rounded up before sending in command "1".
        /// </summary>
        public float latitude;

        public float longitude;

        public int userExp;

        public string petsId;

        public string petsExp;

        public string userCoin;

        public int userCare;

        public string robotType;

        public string batteryId;

        public int robotFuncType;

        public ulong batteryIndx;

        public string inputValue;

        public SexChange sexChange;

        /// <summary>
        /// The sign is Base64-encoded like the other profile strings when it reports a change.
        /// </summary>
        public ChangeAbleInput sign;

        public InputAblePair nickName;

        public InputAblePair address;

        public InputAblePair birthday;

        public UserDto()
        {
        }

        public override JSONObject GetSendJSONObject()
        {
            JSONObject jSONObject = CommonTool.GenJSONObject(msg, cmd);
            switch (cmd)
            {
                case "1":
                    // Scales by 100000 and rounds up with Math.Ceiling, giving a double. For
                    // example, 0.123456 becomes 12345.6, which becomes 12346, and -0.000015
                    // becomes -1.5, which becomes -1 (toward zero).
                    jSONObject.Add("pos_x", Math.Ceiling((latitude * 100000f)));
                    jSONObject.Add("pos_y", Math.Ceiling((longitude * 100000f)));
                    break;
                case "3":
                    if (isVisitByUserId)
                    {
                        jSONObject.Add("t_user_id", visitId);
                    }
                    else
                    {
                        jSONObject.Add("t_pets_id", petId);
                    }
                    break;
                case "5":
                    // shitId is sent under item_id, with visitId as the target user.
                    jSONObject.Add("t_user_id", visitId);
                    jSONObject.Add("item_id", shitId);
                    break;
                case "12":
                case "13":
                    // Commands "12", "13" and "6" send the base userId under t_user_id, not
                    // visitId.
                    jSONObject.Add("t_user_id", userId);
                    break;
                case "6":
                    jSONObject.Add("t_user_id", userId);
                    break;
                case "4":
                    jSONObject.Add("user_id", userId);
                    break;
                case "10":
                    jSONObject.Add("user_id", userId);
                    // Command "10" sends the user's exp as an int. petsId and petsExp go as
                    // strings under pets_id and exp.
                    jSONObject.Add("user_exp", userExp);
                    jSONObject.Add("pets_id", petsId);
                    jSONObject.Add("exp", petsExp);
                    break;
                case "11":
                    jSONObject.Add("user_id", userId);
                    jSONObject.Add("user_coin", userCoin);
                    break;
                case "17":
                    jSONObject.Add("user_id", userId);
                    jSONObject.Add("user_care", userCare);
                    break;
                case "7":
                    // Each profile value is added only when its editor exists and HasModify is
                    // true. An edit that changes nothing sends just msg, cmd and the platform
                    // parameters.
                    if (nickName != null && nickName.HasModify())
                    {
                        jSONObject.Add("nick_name", CommonUtils.Base64Encode(nickName.GetNewValue()));
                    }
                    if (sexChange != null && sexChange.HasModify())
                    {
                        // The sex change is sent as the value GetNewSex returns, without Base64
                        // encoding.
                        jSONObject.Add("user_gender", sexChange.GetNewSex());
                    }
                    if (sign != null && sign.HasModify())
                    {
                        jSONObject.Add("sign", CommonUtils.Base64Encode(sign.GetNewValue()));
                    }
                    if (address != null && address.HasModify())
                    {
                        jSONObject.Add("address", CommonUtils.Base64Encode(address.GetNewValue()));
                    }
                    if (birthday != null && birthday.HasModify())
                    {
                        jSONObject.Add("birthday", CommonUtils.Base64Encode(birthday.GetNewValue()));
                    }
                    // The platform object appends its parameters after the profile fields.
                    PrisaLin.GetCurrentPlatform().AddPlatParam(jSONObject);
                    break;
                case "14":
                    // Command "14" sends robot type and function, plus the battery item's string
                    // id and ulong slot index.
                    jSONObject.Add("robot_type", robotType);
                    jSONObject.Add("robot_func_type", robotFuncType);
                    jSONObject.Add("item_id", batteryId);
                    jSONObject.Add("idx", batteryIndx);
                    break;
                case "15":
                    jSONObject.Add("user_id", userId);
                    break;
                case "19":
                    jSONObject.Add("user_id", userId);
                    break;
                case "22":
                    // Command "22" passes inputValue as given under gift_package.
                    jSONObject.Add("gift_package", inputValue);
                    break;
            }
            return jSONObject;
        }
    }
}
