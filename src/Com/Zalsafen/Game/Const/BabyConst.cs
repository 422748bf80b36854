/*
 * Message name, command codes and field keys for the baby message. MSG_VAL matches
 * ActTypeConst.ACTTYPE_BABY, and the commands are the strings "1" and "2".
 */
using Com.Zalsafen.Common.Const;

namespace Com.Zalsafen.Game.Const
{
    public class BabyConst : BaseConst
    {
        public const string MSG_VAL = "baby";

        public const string CMD_GET = "1";
        /// <summary>
        /// 领养
        /// </summary>
        public const string CMD_ADOPT = "2";

        public const string DATA = "baby_data";
        public const string DATA_JSON = "baby_data_json";
        //用户请求消息必须包含此ID
        public const string BABY_ID = "baby_id";
        public const string ADOPT_USER_ID = "adopt_user_id";
        public const string ADOPT_PETS_ID = "adopt_pets_id";
        /// <summary>
        /// 宠物出生时间
        /// </summary>
        public const string BIRTH_TIME = "birth_time";
    }
}
