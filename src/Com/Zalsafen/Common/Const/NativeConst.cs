/*
 * String names for calls between Unity code and native platform code: a callback target, bridge
 * entry names, the method names passed through them, and the parameter keys and values those calls
 * carry. Those cover payment types and choices, dialog text, speech commands, file saving and
 * connection settings. Most members are const and are copied into callers at compile time. The
 * static ones are read at run time and can be reassigned, and those can't serve as switch case
 * labels.
 */
namespace Com.Zalsafen.Common.Const
{
    public class NativeConst : BaseConst
    {
        /// <summary>
        /// Plain strings, so renaming the object or method they name is not checked by the
        /// compiler.
        /// </summary>
        public const string NATIVE_TO_UNITY_OBJ = "Global";
        public const string NATIVE_TO_UNITY_METHOD = "NativeCallBack";

        public const string PLAT_IFLYTECK = "android_iflytek";

        /// <summary>
        /// One shared zero-length array. Because the field is static and not readonly, assigning it
        /// changes the default for every later reader.
        /// </summary>
        public static string[] NATIVE_DFT_PARAM = new string[] { };

        public const string KEY_METHOD = "method";
        public const string KEY_PARAM = "param";

        /// <summary>
        /// VOID and RET pair with plain and JSON to give four distinct entry names.
        /// </summary>
        public const string PLAT_NATIVE_METHOD_VOID = "callNative";
        public const string PLAT_NATIVE_METHOD_RET = "callNativeRet";

        public const string PLAT_NATIVE_METHOD_JSON_VOID = "callNativeJSON";
        public const string PLAT_NATIVE_METHOD_JSON_RET = "callNativeJSONRet";

        public const string METHOD_TEST = "test";
        public const string METHOD_INIT = "init";
        public const string METHOD_GET_PHOTO = "getPhoto";//获取照片

        public const string METHOD_GET_MIEI = "getMiei";
        public const string METHOD_GET_SYS_LANGUAGE = "getSysLanguage";

        public const string METHOD_USER_INFO = "userInfo";

        public const string METHOD_HAS_SDCARD = "hasSDCard";

        public const string METHOD_PAY = "pay";
        public const string METHOD_BUY = "buy";
        public const string METHOD_PAY_CHOOSE = "payChoose";

        public const string METHOD_SET_PAY_SAVE_FILE = "setPaySaveFile";

        public const string METHOD_GET_SYS_VER = "getSysVer";
        public const string METHOD_SAVE_TO_ALBUM = "saveToAblum";

        public const string METHOD_GET_TOKEN = "getToken";
        public const string METHOD_FRESH_PAGE = "freshPage";

        public const string METHOD_LOGIN = "login";
        public const string METHOD_LOGOUT = "logout";

        public const string METHOD_RECOVER_MUSIC = "recoverMusic";

        public const string METHOD_EXIT = "exit";
        public const string METHOD_AUTOLOGIN = "autoLogin";
        public const string METHOD_SWITCH_ACCOUNT = "switchAccount"; //切换账号
        public const string METHOD_PLAT_SWITCH_ACCOUNT = "platSwitchAccount";
        public const string METHOD_IS_TOKEN_VALID = "isTokenValid";
        public const string METHOD_PLAT_EXIT = "platExit";
        public const string METHOD_CHECK_COOKIE = "checkCookie";//cookie检查

        /// <summary>
        /// This name, "mail_sms" and the sm_ names use underscores, unlike the camel-case method
        /// names above; each must be matched exactly as written.
        /// </summary>
        public const string METHOD_FRESH_MONEY = "fresh_money";//刷新金钱

        //sem feed back
        public const string METHOD_MAIL_SMS = "mail_sms";

        //smart连接 
        public const string METHOD_SMART_CONNECT = "sm_connect";
        public const string METHOD_SMART_LOGIN = "sm_login";
        public const string METHOD_SMART_JOIN_ROOM = "sm_join_room";
        public const string METHOD_SMART_EXTENSION = "sm_extension";
        public const string METHOD_SMART_EXIT_ROOM = "sm_exit_room";
        public const string METHOD_SMART_DISCONNECT = "sm_disconnect";

        public const string SMART_IP = "ip";
        public const string SMART_PORT = "port";

        public const string SMART_LOGIN_NAME = "login_name";
        public const string SMART_LOGIN_pwd = "login_pwd";
        public const string SMART_ZONE = "zone";

        //test
        public const string METHOD_OPEN_SYNTHESIZER = "showSpeechSynthesizer";
        public const string METHOD_OPEN_LISTENER = "OpenListener";
        public const string METHOD_READ_RECORD = "readRecord";
        public const string METHOD_CLOSE_SPEECK = "closeSpeeck";
        public const string METHOD_CANCEL_SPEECK = "cancelSpeeck";//停止语音合成
        public const string METHOD_SPEECH_SYNTHESIZER = "SpeechSynthesizer";
        public const string METHOD_SUBMIT_INFO = "submitInfo";

        public const string METHOD_SHOW_GAME_CENTER = "showGameCenter";

        //general
        public const string PLATE = "plate";
        
        /// <summary>
        /// These are strings, not bools: a bool needs converting first, and under ordinal
        /// comparison "True" does not equal HAS_SDCARD_TRUE.
        /// </summary>
        public const string HAS_SDCARD_TRUE = "true";
        public const string HAS_SDCARD_FLASE = "false";

        //pay
        public const string PAY_TYPE = "pay_type";

        /// <summary>
        /// PAY_TYPE values are strings "1" to "12" and form a separate scale from the int
        /// PAY_CHOOSE values: PAY_TYPE_ALI is "1", while PAY_CHOOSE_ALI is 0.
        /// </summary>
        public const string PAY_TYPE_ALI = "1";
        public const string PAY_TYPE_GG = "2";
        public const string PAY_TYPE_IPHONE = "3";
        public const string PAY_TYPE_YL = "4";
        public const string PAY_TYPE_CHOOSE_ALI_YL = "5";
        public const string PAY_TYPE_PINGAN = "6";
        public const string PAY_TYPE_WEB_QQ = "7";
        public const string PAY_TYPE_PLAT_PLUGIN = "8";
        public const string PAY_TYPE_WEB_QQ_PAY = "9";

        //YD
        public const string PAY_TYPE_YI_DONG = "10";
        //DX 电信
        public const string PAY_TYPE_DIAN_XIN = "11";
        //LT 联通
        public const string PAY_TYPE_UNICOM = "12";

        public const string FILE_PATH = "file_path";
        public const string FILE_PARAM = "file_param"; //文件读写操作，在setPaySaveFile，会根据传进去的file_param操作，写入文件（传多个参数则，多行写）

        //for alipay or yl
        public const string PAY_CHOOSE = "choose"; //用户选择 支付宝支付或者银联支付
        /// <summary>
        /// PAY_CHOOSE values are ints 0 to 4 under the "choose" key, so comparing them to strings
        /// never matches.
        /// </summary>
        public const int PAY_CHOOSE_ALI = 0; //支付宝支付
        public const int PAY_CHOOSE_YL = 1; //银联支付
        public const int PAY_CHOOSE_YI_DONG = 2; //移动积分
        public const int PAY_CHOOSE_DIAN_XIN = 3; //电信积分
        public const int PAY_CHOOSE_UNICOM = 4; //联通积分

        public const string PAY_SIGNATURE = "signature";
        public const string PAY_SIGNED_DATA = "signed_data";
        public const string PAY_SUCCESS = "pay_success";

        public const string TOKEN = "token";//切换账号时

        public const string PLAT_ID = "plat_id";
        public const string ORDER_ID = "order_id";
        public const string TIMESTAMP = "timestamp";//时间戳
        /// <summary>
        /// Holds "user_name", the same string as LoginConst.USER_NAME.
        /// </summary>
        public const string USER_NAME = "user_name";
        public const string API_KEY = "api_key";//密钥，这里传什么没影响
        public const string CM_FLAG = "cm_flag";
        public const string NATFLAG = "natflag";
        public const string SIGN = "sign";
        public const string PAY_SERVER = "pay_server";
        public const string HTTP_SERVER = "http_server";

        public const string DEBUG = "debug";

        public const string LEVEL = "level";
        public const string GENDER = "gender";

        public const string WIDTH = "width";
        public const string HEIGHT = "height";

        /// <summary>
        /// These LOGIN_TYPE members are static strings, not const, so they can be reassigned and
        /// can't serve as case labels. The types run from "1" for GAME_CENTER to "4" for
        /// SWITCH_ACCOUNT.
        /// </summary>
        public static string LOGIN_TYPE = "login_type";
        public static string LOGIN_TYPE_GAME_CENTER = "1";
        public static string LOGIN_TYPE_STAND_ALONE = "2";
        public static string LOGIN_TYPE_LOGIN = "3";
        public static string LOGIN_TYPE_SWITCH_ACCOUNT = "4";

        public const string ITEM_NAME = "item_name";
        public const string ITEM_DES = "item_des";
        public const string PRICE = "price";

        public const string SYSTEM_LANGUAGE = "sysLanguage";

        /// <summary>
        /// Same string as METHOD_HAS_SDCARD.
        /// </summary>
        public const string HAS_SDCARD = "hasSDCard";

        public const string REQ_TIME = "req_time";//记录游戏次数

        public const string SOUND_KEY = "sound_key";

        public const string SAVE_PATH = "save_path";

        public const string PRODUCT_ID = "product_id";


        /// <summary>
        /// Also static rather than const, so its value can be replaced at run time.
        /// </summary>
        public static string JAVA_PAY_SAVE_FILE_GG_NAME = "gg_pay_1";

        //会话框中
        public const string TITLE = "title";
        public const string CONTENT = "content";
        public const string OPTIONS = "options";
        public const string TXT_OK = "txt_ok";
        public const string TXT_CANCEL = "txt_cancel";
        public const string TXT_RESET = "txt_reset";

        public const string PAY_URL = "pay_url";

        /// <summary>
        /// Same strings as PayConst's YL_ constants; changing one set without the other makes them
        /// disagree.
        /// </summary>
        public const string YL_LANCH_PAY_REQ_DATA = "yl_lanch_data";
        public const string YL_MERCHANT_ORDER_ID = "yl_order_id";
        public const string YL_MERCHANT_ORDER_TIME = "yl_order_time";


        public const string CMD_IFLY_SPEEK = "speek";
        public const string CMD_IFLY_CHECK = "check";
        public const string CMD_IFLY_WEATHER = "weather";
        public const string CMD_IFLY_VOLUME_CHANGE = "volumeChange";

        public const string IFLY_STATUS = "status";
        public const string IFLY_TEXT = "text";
        /// <summary>
        /// The key is "avgVolume", separate from IFLY_VOLUME's "volume".
        /// </summary>
        public const string IFLY_ARG_VOLUME = "avgVolume";
        public const string IFLY_VOLUME = "volume";

        /// <summary>
        /// Same string as METHOD_RECOVER_MUSIC.
        /// </summary>
        public const string RECOVER_MUSIC = "recoverMusic";
    }
}
