/*
 * Key names for values kept as client cookie data, such as user id, nickname, platform, game id
 * and version, plus a switch for cookie use.
 */
using UnityEngine;

namespace Com.Zalsafen.Common.Const
{
    class CookieConst : BaseConst
    {
        public const string DATA = "cookie_data";

        public const string COOKIE_USER_ID = "cookie_user_id";
        public const string COOKIE_USER_PLATE = "cookie_user_plate";
        public const string COOKIE_NICK_NAME = "cookie_nick_name";
        public const string COOKIE_PLAT = "cookie_plat";
        public const string COOKIE_LOGIN_RAND = "cookie_login_rand";
        public const string COOKIE_GAME_ID = "cookie_game_id";
        public const string COOKIE_MIEI = "cookie_miei";
        public const string COOKIE_VER = "cookie_ver";

        /// <summary>
        /// A static field, not const, so it is read at run time and can be changed while running.
        /// </summary>
        public static bool USE_COOKIE = true;
    }
}
