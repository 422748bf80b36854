namespace Com.Zalsafen.Common.Const
{
    /// <summary>
    /// Keys every request and reply carries; each message's const class derives from this and
    /// hides MSG_VAL with its own message name.
    /// </summary>
    public class BaseConst
    {
        public const string MSG = "msg";
        public const string MSG_VAL = "";

        public const string RET_VAL = "ret_val";
        public const string RET_VAL_SUCCESS = "0";
        public const string RET_VAL_FAIL = "1";

        public const string ERR_CODE = "err_code";
        public const string ERROR_CODE = "error_code";

        public const string USER = "user";
    }
}
