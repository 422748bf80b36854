/*
 * Connect message names: MSG_VAL hides the inherited one with "connect", the value
 * SmartEventAction routes on.
 */
namespace Com.Zalsafen.Common.Const
{
    public class ConnectConst : BaseConst
    {
        public new const string MSG_VAL = "connect";

        public const string CMD_CONNECT = "1";
        public const string CMD_LOST_CONNECT = "2";

        public const string REASON = "reason";
        public const string REASON_UNKNOWN = "unknown";
        public const string REASON_IDLE = "idle";
    }
}
