/*
 * Key names and flag values for handshake data: version numbers, resource folders, a download
 * address, display text and feature switches. MSG_VAL hides the inherited one with "handshake".
 * The switches mix types: IGNORE_ONLINE uses the strings "1" and "2", while the later flags are
 * ints.
 */
namespace Com.Zalsafen.Common.Const
{
    public class HandShakeConst : BaseConst
    {
        public new const string MSG_VAL = "handshake";

        /// <summary>
        /// "1" is also LoginConst.CMD_LOGIN and ConnectConst.CMD_CONNECT, so a command value has
        /// meaning only together with its message type.
        /// </summary>
        public const string CMD_HANDSHAKE = "1";

        public const string DATA = "handshake_data";

        public const string DYNAMIC_VER = "dynamic_ver";

        public const string RES_UPD_VER = "res_upd_ver";
        public const string IMG_FOLDER = "img_folder";
        public const string FILE_FOLDER = "file_folder";
        public const string CUR_ROOT_VER = "cur_root_ver";
        public const string DOWN_URL = "down_url";


        public const string HAND_CONTENT = "hand_content";
        public const string SHOW_CONTENT = "show_content";

        public const string IGNORE_ONLINE = "ignore_online";
        public const string IGNORE_ONLINE_YES = "1";
        public const string IGNORE_ONLINE_NO = "2";

        public const string CLIENT_NATIVE_VER = "client_native_ver";
        public const string CLIENT_NATIVE_VER_GG = "client_native_ver_gg";

        public const string CLIENT_FIRST_PAY_DOUBLE = "first_pay_double";
        /// <summary>
        /// Unlike BONE_N_DAY, STAR_5 and GIFT_PACKAGE_VIEW below, where 1 means yes, here 0 means
        /// yes and 1 means no.
        /// </summary>
        public const int CLIENT_FIRST_PAY_DOUBLE_NO = 1;
        public const int CLIENT_FIRST_PAY_DOUBLE_YES = 0;
        



        public const string BONE_N_DAY = "bone_n_day";
        public const int BONE_N_DAY_NO = 0;
        public const int BONE_N_DAY_YES = 1;

        public const string STAR_5 = "star_5";
        public const int STAR_5_NO = 0;
        public const int STAR_5_YES = 1;

        public const string GIFT_PACKAGE_VIEW = "gift_package_view";
        public const int GIFT_PACKAGE_VIEW_NO = 0;
        public const int GIFT_PACKAGE_VIEW_YES = 1;

        public const string ACT_START_TIME = "act_start_time";
        public const string ACT_END_TIME = "act_end_time";

        public const string CLIENT_RW_PATH_VER = "client_rw_path_ver";
        public const string CLIENT_RW_PATH_VER_VAL = "20150403";//rw 功能版本控制
    }
}
