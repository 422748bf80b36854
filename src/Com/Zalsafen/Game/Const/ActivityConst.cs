/*
 * Message name, command codes and field keys for the activity message, with integer codes for the
 * type field and for a reply error. The start and end time constants are plain strings; nothing
 * here parses them.
 */
using Com.Zalsafen.Common.Const;

namespace Com.Zalsafen.Game.Const
{
    public class ActivityConst : BaseConst
    {
        #region 活动时间 
        /// <summary>
        /// Same value as ActTypeConst.ACTTYPE_ACTIVITY.
        /// </summary>
        public const string MSG_VAL = "activity";
        public const string ACTIVITY_START_TIME = "2015-01-08";
        public const string ACTIVITY_END_TIME = "2015-01-21";
        public const string CMD_GET = "1";
        /// <summary>
        /// 兑换
        /// </summary>
        public const string CMD_EXCHANGE = "2";
        /// <summary>
        /// 积分转换
        /// </summary>
        public const string CMD_ACTPOINT2ITEM = "3";

        public const string TABLE_NAME = "activity_2015";
        public const string DATA = "activity_data";
        public const string DATA_JSON = "activity_data_json";
        public const string ID = "id";
        /// <summary>
        /// 购买积分
        /// </summary>
        public const string PAY_POINT = "pay_point";
        public const string ACT_POINT = "act_point";
        public const string ACT_POINT_TODAY = "act_point_today";
        public const string EXCHANGE_ID = "exchange_id";
        public const string EXCHANGED = "exchanged";
        public const string TYPE = "type";
        #region p_activity里面的type类型
        /// <summary>
        /// Integer values stored under the TYPE key.
        /// </summary>
        public const int TYPE_RANDOM = 1;
        public const int TYPE_ALL = 2;
        #endregion

        public const int RET_TYPE_NO_ENOUGH_POINT = 1;

        #endregion
    }
}
