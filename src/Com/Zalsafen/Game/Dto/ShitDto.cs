/*
 * Builds requests for the "shit" message set in the constructor. Each case makes one
 * CommonTool.GenJSONObject call with key-value pairs after msg and cmd. Any cmd other than "1",
 * "2" or "3" returns null.
 */
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;
using UnityEngine;

namespace Com.Zalsafen.Game.Dto
{
    public class ShitDto : BaseDto
    {
        public int tUserId;

        public int id;

        public int petsId;

        public Vector3 pos;

        /// <summary>
        /// Holds a ShitData that is not read when building the request.
        /// </summary>
        public ShitData shit;

        public ShitDto()
        {
            msg = "shit";
        }

        public override JSONObject GetSendJSONObject()
        {
            JSONObject result = null;
            switch (cmd)
            {
                case "1":
                    result = CommonTool.GenJSONObject(msg, cmd, "t_user_id", tUserId);
                    break;
                case "2":
                    // Command "2" adds the record id to the target user, and "3" adds the pet and
                    // its Vector3 position instead.
                    result = CommonTool.GenJSONObject(msg, cmd, "t_user_id", tUserId, "id", id);
                    break;
                case "3":
                    result = CommonTool.GenJSONObject(msg, cmd, "t_user_id", tUserId, "pets_id", petsId, "pos", pos);
                    break;
            }
            return result;
        }
    }
}
