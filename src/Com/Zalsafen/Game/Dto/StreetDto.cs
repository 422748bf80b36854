/*
 * Builds street requests. Command "1" sends one GenJSONObject call holding plate and search
 * counters, the main pet and its clothes, the position, a fixed try count and StreetMgr's last
 * request value. Command "2" sends only the position. Any other cmd returns null.
 */
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;
using UnityEngine;

namespace Com.Zalsafen.Game.Dto
{
    public class StreetDto : BaseDto
    {
        public bool isFirst;

        /// <summary>
        /// These counters default to -1 and are sent as -1 when the caller leaves them unset.
        /// </summary>
        public int m_nRecord = -1;

        public int m_nCnt = -1;

        public int m_nPlate = -1;

        public int petsId;

        /// <summary>
        /// Starts empty, so main_pets_clothes is an empty string until assigned.
        /// </summary>
        public string petsClothes = string.Empty;

        public int mainPetsType;

        public int latitude;

        public int longitude;

        public StreetDto()
        {
        }

        public override JSONObject GetSendJSONObject()
        {
            JSONObject result = null;
            if (cmd == "1")
            {
                // latitude goes to pos_x and longitude to pos_y. try_total_cnt is always 5 here,
                // and last_rq_val is read from StreetMgr.i at build time.
                result = CommonTool.GenJSONObject(msg, cmd, "start_plate", m_nRecord, "find_rq_cnt", m_nCnt, "find_rq_plate", m_nPlate, "pets_id", petsId, "main_pets_type", mainPetsType, "main_pets_clothes", petsClothes, "pos_x", latitude, "pos_y", longitude, "try_total_cnt", 5, "last_rq_val", StreetMgr.i.lastReqVal);
            }
            else if (cmd == "2")
            {
                result = CommonTool.GenJSONObject(msg, cmd, "pos_x", latitude, "pos_y", longitude);
            }
            return result;
        }
    }
}
