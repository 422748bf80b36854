/*
 * Message name, command codes and field keys for achievement traffic, plus integer codes for state
 * and reward type. The command codes and ACHIEVEMENT_TYPE_ values are digit strings, while STATE_,
 * REWARD_TYPE_ and TYPE_SYNC values are ints, so each has to be compared in its own form.
 */
using Com.Zalsafen.Common.Const;

namespace Com.Zalsafen.Game.Const
{
    public class AchievementConst : BaseConst
    {
        /// <summary>
        /// Same value as ActTypeConst.ACTTYPE_ACHIEVEMENT.
        /// </summary>
        public const string MSG_VAL = "achieve";
        public const string CMD_GET = "1";
        public const string CMD_UPD = "2";
        public const string CMD_REWARD = "3";

        public const string DATA = "achieve_data";
        public const string DATA_JSON = "achieve_data_json";
        public const string ACHIEVE_ID = "id";
        public const string ACTION = "action";
        public const string ACHIEVE_VAL = "val";

        /// <summary>
        /// The type codes are the strings "1" to "8", not integers.
        /// </summary>
        public const string ACHIEVEMENT_TYPE_1 = "1";
        public const string ACHIEVEMENT_TYPE_2 = "2";
        public const string ACHIEVEMENT_TYPE_3 = "3";
        public const string ACHIEVEMENT_TYPE_4 = "4";
        public const string ACHIEVEMENT_TYPE_5 = "5";
        public const string ACHIEVEMENT_TYPE_6 = "6";
        public const string ACHIEVEMENT_TYPE_7 = "7";
        public const string ACHIEVEMENT_TYPE_8 = "8";

        #region 用户 服务器返回值
        /// <summary>
        /// 奖状状态
        /// </summary>
        public const string STATE = "state";
        /// <summary>
        /// 未完成
        /// </summary>
        public const int STATE_REWARD = 1;
        /// <summary>
        /// 完成
        /// </summary>
        public const int STATE_DONE = 2;
        #endregion

        /// <summary>
        /// 奖励类型-道具
        /// </summary>
        public const int REWARD_TYPE_ITEM = 1;
        /// <summary>
        /// 奖励类型-金钱
        /// </summary>
        public const int REWARD_TYPE_GAME_MONEY = 2;
        /// <summary>
        /// 奖励类型-经验
        /// </summary>
        public const int REWARD_TYPE_EXP = 3;
        /// <summary>
        /// 奖励类型-魔豆
        /// </summary>
        public const int REWARD_TYPE_RMB_MONEY = 4;

        /// <summary>
        /// TYPE_GOODS, TYPE_GOLD and TYPE_EXP below use the same digits as REWARD_TYPE_ITEM,
        /// REWARD_TYPE_GAME_MONEY and REWARD_TYPE_EXP. They are strings, so comparing one with the
        /// int forms will not match without a conversion.
        /// </summary>
        public const int TYPE_SYNC = 1;
        public const int TYPE_NOT_SYNC = 2;

        public const string TYPE_GOODS = "1";
        public const string TYPE_GOLD = "2";
        public const string TYPE_EXP = "3";

    }
}
