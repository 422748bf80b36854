/*
 * Login message names: keys for login requests and replies, command codes, and the string error
 * codes returned on failure. MSG_VAL hides the inherited one with "login".
 */
namespace Com.Zalsafen.Common.Const
{
    public class LoginConst : BaseConst
    {
        //msg
        public new const string MSG_VAL = "login";

        public const string DATA = "login_data";
        
        /// <summary>
        /// CMD_ values reuse "1" to "4" just as RET_TYPE_ does; which set applies depends on the
        /// field being read.
        /// </summary>
        public const string CMD_LOGIN = "1";
        public const string CMD_REGISTER = "2";
        public const string CMD_BIND = "3";
        public const string CMD_ADOPT_PETS = "4";//领取宠物

        public const string SHOW_CONTENT = "show_content";

        public const string USER_NAME = "user_name";
        public const string PWD = "pwd";
        public const string FIND_PWD_EMAIL = "find_pwd_email";
        public const string LOGIN_RAND = "login_rand";
        public const string ROOM_NAME = "room_name";//房间名称
        public const string STATE = "state";
        public const string STATE_CONTENT = "state_content";
        public const string CONTINUE_LOGIN_DAYS = "continue_login_days";
        public const string MONTH_LOGIN_DAYS = "month_login_days";
        public const string ALL_LOGIN_DAYS = "all_login_days";

        /// <summary>
        /// SmartEventAction compares the failure code to these as strings and turns an int code
        /// into text first, so int 3 and "3" both reach RET_TYPE_SYSTEM_BLOCK.
        /// </summary>
        public const string RET_TYPE_NO_EXIST = "1";
        public const string RET_TYPE_USER_NAME_PWD_ERROR = "2";
        public const string RET_TYPE_SYSTEM_BLOCK = "3";
        public const string RET_TYPE_USER_NAME_EXIST = "4";
        public const string RET_TYPE_REGISTER_TOO_MORE = "5";
        public const string RET_TYPE_INVALID_EMAIL = "6";
    }
}
