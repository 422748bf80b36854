/*
 * Holds the string and int constants for the "user" message group. MSG_VAL names the group and
 * each CMD_* value is a string code for one request in it. The other string constants are the
 * exact field names for user data, and the int constants are the allowed values of flag fields.
 * WeatherConst at the end does the same for a separate "weather" group. AbstractRecordData.Parse
 * uses the literals "head_img", "head_img_ver" and "user_gender" directly, so changing HEAD_IMG,
 * HEAD_IMG_VER or GENDER here will not change what that method reads.
 */
using UnityEngine; 

namespace Com.Zalsafen.Game.Const
{
    /// <summary>
    /// Contains only const members, so every value is fixed at compile time. Code that refers to a
    /// constant gets the value built into it, and a changed value only reaches code that is
    /// rebuilt.
    /// </summary>
    public class UserConst : Com.Zalsafen.Common.Const.BaseConst
    {
        #region  cmd

        /// <summary>
        /// The CMD_* codes below run as strings from "1" to "22" with no gaps or repeats. They are
        /// compared as text, so "10" is its own code and not a number next to "9".
        /// </summary>
        public const string MSG_VAL = "user";
        //获取自己信息
        public const string CMD_GET = "1";
        //获取在线用户
        public const string CMD_ONLINE_USER = "2";
        //访问某人
        public const string CMD_VISIT = "3";
        //上传头像
        public const string CMD_UPLOAD_HEAD = "4";
        //完成清洁
        public const string CMD_HELP_CLEAN = "5";
        //获取用户信息
        public const string CMD_GET_USER_INFO = "6";
        //修改用户信息
        public const string CMD_CHG_INFO = "7";
        //说说
        public const string CMD_SHUOSHUO = "8";
        //updGps
        public const string CMD_UPDGPS = "9";
        //take exp
        public const string CMD_EXP = "10";
        //烦恼币
        public const string CMD_COIN = "11";
        //领取VIP 每日礼包
        public const string CMD_VIP_DAILY_PACKAGE = "12";
        //领取每日元气+
        public const string CMD_GET_DAILY_POWER = "13";
        //启动机器人
        public const string CMD_ROBOT = "14";
        //获取问号
        public const string CMD_QUESTION_MARK = "15";
        //获取宝箱
        public const string CMD_TREASURES = "16";
        //获取爱心
        public const string CMD_USER_CARE = "17";

        /// <summary>
        /// Carries no comment of its own. It fills slot "18" between CMD_USER_CARE ("17") and
        /// CMD_UPD_SVIP_MONTH ("19").
        /// </summary>
        public const string CMD_MLYC_PLAY = "18";
        //CMD_UPD_SVIP_MONTH
        public const string CMD_UPD_SVIP_MONTH = "19";
        //新手标记
        public const string CMD_STAR_FIVE = "20";
        //新年标记
        public const string CMD_FOR_NEW_YEAR = "21";
        //领取礼包 福卡和乐卡
        public const string CMD_GIFT_PACKAGE = "22";
        #endregion

        #region datas

        /// <summary>
        /// The data keys from here on are literal field names. A key only matches when the string
        /// is exactly the same, including the "user_" prefix some of them carry.
        /// </summary>
        public const string DATA = "user_data";
        public const string PLATE = "plate";
        //昵称及描述
        public const string NICK_NAME_DES = "nick_name_des";
        //等级
        public const string LEVEL = "user_level";
        //经验
        public const string EXP = "user_exp";
        //烦恼币
        public const string COIN = "user_coin";
        //升级时间
        public const string LEVEL_UP_TIME = "level_up_time";
        //上次刷新时间
        public const string LAST_RESET_TIME = "last_reset_time";
        //主宠id
        public const string MAIN_PETS_ID = "main_pets_id";
        //主宠类型
        public const string MAIN_PETS_TYPE = "main_pets_type";
        //主宠装扮
        public const string MAIN_PETS_CLOTHES = "main_pets_clothes";

        /// <summary>
        /// Values stored under GENDER use the three ints below. 0 means not set, and it is also the
        /// default an int has before anything is assigned.
        /// </summary>
        public const string GENDER = "user_gender"; // 0：未知 1：男 2：女
        public const int GENDER_NONE = 0; // 0：未知
        public const int GENDER_MALE = 1; // 1：男
        public const int GENDER_FEMALE = 2; // 2：女
        //是否在线
        public const string ONLINE = "user_online";
        //家族id
        public const string FAMILY_ID = "family_id";
        //家族职务
        public const string FAMILY_POSITION = "family_position";
        //家族名称
        public const string FAMILY_NAME = "family_name";
        //x坐标
        public const string POS_X = "pos_x";
        //y坐标
        public const string POS_Y = "pos_y";
        //是否播放背景
        public const string IS_PLAY_SOUND = "IsPlaySound";
        //是否播放音效
        public const string IS_PLAY_EFFECT = "IsPlayEffect";
        //头像图片
        public const string HEAD_IMG = "head_img";
        //头像图片版本号
        public const string HEAD_IMG_VER = "head_img_ver";
        //爱心
        public const string CARE = "user_care";
        //人气
        public const string POPULAR = "user_popu";
        //vip
        public const string VIP = "vip";
        //漫游经验
        public const string TRAVEL_EXP = "travel_exp";

        /// <summary>
        /// This is the generic string "id", the same key AchievementData and AbstractRecordData
        /// read. Which table it is looked up in decides what it means.
        /// </summary>
        public const string BATTERY_ID = "id";
        //极品vip到期时间
        public const string EXTREME_CARD_EXPIRE = "extreme_card_expire";
        //json格式的数据
        public const string USER_DATA_JSON = "user_data_json";
        //烦恼币操作标记
        public const string STROKE_COINS = "stroke_coins";
        /// <summary>
        /// These keys, like STROKE_COINS, are coin operation markers under the comment above.
        /// BTY_CNT is the only one of them that holds a count rather than coins.
        /// </summary>
        public const string CARE_COINS = "care_coins";
        public const string SETTLE_COINS = "settle_coins";
        public const string BTY_COINS = "bty_coins";
        public const string BTY_CNT = "bty_cnt";
        //玩家经验池
        public const string USER_EXP_POOL = "user_exp_pool";
        //宠物经验池
        public const string PETS_EXP_POOL = "pets_exp_pool";
        //爱心池
        public const string USER_CARE_POOL = "user_care_pool";
        //VIP每日礼包是否领取标记
        public const string VIP_DAILY_PACKAGE = "vip_daily_package";
        /// <summary>
        /// Values of the VIP_DAILY_PACKAGE flag: 0 means not yet claimed and 1 means claimed.
        /// DAILY_POWER_NO/YES use the same 0/1 pattern.
        /// </summary>
        public const int VIP_DAILY_PACKAGE_NONE = 0;
        public const int VIP_DAILY_PACKAGE_GET = 1;
        //每日元气+
        public const string VIP_DAILY_POWER = "daily_power";
        //每日元气+ 未领取
        public const int DAILY_POWER_NO = 0;
        //每日元气+ 已经领取
        public const int DAILY_POWER_YES = 1;
        //魔灵闯劫是否领取标识
        public const string VIP_DAILY_MLXC = "vip_daily_mlxc";
        /// <summary>
        /// Has no comment of its own. It shares the "vip_daily_" key prefix with VIP_DAILY_MLXC.
        /// </summary>
        public const string VIP_DAILY_YGDF = "vip_daily_ygdf";
        //元气值
        public const string POWER = "power";
        /// <summary>
        /// Sits next to POWER, but its string is "max_power", which differs from POWER only by the
        /// "max_" prefix.
        /// </summary>
        public const string MAX_POWER = "max_power";
        //登陆奖励领取次数
        public const string LOGIN_REWARD_CNT = "login_reward_cnt";
        //登陆奖励每日领取数量限制值
        public const int LOGIN_REWARD_CNT_VAL = 2;
        //连续签到获取日期
        public const string DAILY_SIGN_ALL_TIMES = "daily_sign_all_times";
        //连续签到领取标记
        public const string MONTH_LOGIN_DAYS_REWARD = "month_login_days_reward";
        //连续签到日期
        public const string DAILY_SIGN_DAYS = "daily_sign_days";
        //上次领取时间
        public const string LAST_REWARDS_TIME = "last_rewards_time";
        //补签次数
        public const string DAILY_RESIGNED_TIMES = "daily_resign_times";
        //已购置的礼包
        public const string FIRST_CHARGE_PACK_IDS = "first_charge_pack_ids";
        //充值首次发放礼包标记(功能一家庭里的红点)
        public const string FIRST_PAY_REWARD_GET = "first_pay_reward_get";
        /// <summary>
        /// Values of the FIRST_PAY_REWARD_GET flag, 0 for no and 1 for yes.
        /// </summary>
        public const int FIRST_PAY_REWARD_GET_NO = 0;
        public const int FIRST_PAY_REWARD_GET_YES = 1;
        //上次发起首次交易的时间 
        public const string LAST_FIRST_TRADE_TIME = "last_first_trade_time";
        //默认初始化的烦恼币数量
        public const int INIT_STROKE_COINS_VAL = 400;
        //坐标换算精度
        public const int POS_MULITY = 100000;
        //胜利一次奖励2步 总共4能量
        public const int BAINIAN_ENERGY = 4;
        #endregion

        #region 事件类型

        // 用户主动请求 功能操作, 功能type从 1 开始 , 0 为无效值.

        public const string RET_TYPE_NO_USER = "1";
        /// <summary>
        /// These result codes continue the string numbering after RET_TYPE_NO_USER ("1"), running
        /// to "4". As strings, they must be compared as text.
        /// </summary>
        public const string RET_TYPE_NO_EXTREME_VIP = "2";
        public const string RET_TYPE_NO_CNT = "3";
        public const string RET_TYPE_ALREADY_GET = "4";

        /// <summary>
        /// "5" and "6" carry on the same sequence for the code-related results, so a new result
        /// code would take "7".
        /// </summary>
        public const string RET_TYPE_CODE_ERR = "5";
        public const string RET_TYPE_CODE_USED = "6";

        /// <summary>
        /// The key string "bg_grid_nm" is abbreviated differently from the constant's name. Code
        /// that uses the raw string must spell it exactly this way.
        /// </summary>
        public const string BAG_GRID_NUM = "bg_grid_nm";

        /// <summary>
        /// 聊天气泡的类型
        /// </summary>
        public const string CHAT_BUBBLE_TYPE = "bubble_type";
        #endregion

        #region 宠物灯精灵(vip)

        /// <summary>
        /// The stored key starts with "db_", not "dbl_" as the constant's name suggests. Use the
        /// constant rather than retyping the string.
        /// </summary>
        public const string DBL_EXP_END_TM = "db_exp_end_tm";

        #endregion

        #region 投喂精灵

        /// <summary>
        /// FEED_ROBOT_EXPIRE and DEFEND_ROBOT_EXPIRE are both the bare string "expire". As strings
        /// they are the same, and only the table they are read from tells them apart.
        /// </summary>
        public const string FEED_ROBOT = "feed_robot";
        public const string FEED_ROBOT_EXPIRE = "expire";

        #endregion

        #region 机器人功能TYPE
        //机器人功能类型
        public const string ROBOT_FUNC_TYPE = "robot_func_type";
        //机器人类型


        public const string ROBOT_TYPE = "robot_type";

        /// <summary>
        /// The int values 1 to 3 listed under the robot function type region. They have no names
        /// beyond their numbers.
        /// </summary>
        public const int ROBOT_FUNC_TYPE_1 = 1;
        public const int ROBOT_FUNC_TYPE_2 = 2;
        public const int ROBOT_FUNC_TYPE_3 = 3;

        #endregion

        #region 保护精灵

        /// <summary>
        /// DEFEND_ROBOT_TYPE is the plain string "type", the same key AbstractRecordData reads for
        /// a record's type. Like "expire", it only means something relative to the table holding
        /// it.
        /// </summary>
        public const string DEFEND_ROBOT = "defend_robot";
        public const string DEFEND_ROBOT_EXPIRE = "expire";
        public const string DEFEND_ROBOT_TYPE = "type";

        #endregion

        /// <summary>
        /// 小精灵领养数组
        /// </summary>
        public const string ADOPT_ARR = "adopt_arr";
        /// <summary>
        /// 小精灵最大领养数
        /// </summary>
        public const string MAX_ADOPT_NUM = "max_adopt_num";

        //延长精灵卡状态
        public const string DEFERRED_CARD = "deferred_card";
        //宠物寄存最大格子数
        public const string MAX_DEPOT_NUM = "max_depot_num";

        #region 个人信息设置
        //个性签名
        public const string SIGN = "sign";
        //地址
        public const string ADDRESS = "address";
        //生日
        public const string BIRTHDAY = "birthday";
        //街景 树阵大小（总格子）
        public const string STREET = "street";
        //房子 房子大小（总格子）
        public const string HOUSE = "house";
        //窗子 窗子大小（一个窗子，左右 没超级VIP只能用一半）
        public const string WINDOW = "window";
        //门 门大小（总格子）
        public const string DOOR = "door";
        //楼层 玻璃格子大小 如：2*2(六方格)
        public const string FLOOR = "floor";
        //植物 植物(获得数量)（消耗后，总数-1）
        public const string PLANT = "plant";
        //度空间 度空间（1代表拥有二楼 0未拥有）
        public const string STREET_PLATE = "street_plate";
        //灯 灯（1代表拥有 0未拥有）
        public const string LAMP = "lamp";
        //栅栏 栅栏（1代表拥有 0未拥有）
        public const string FENCE = "fence";

        #endregion

        #region 帐号记忆

        /// <summary>
        /// Unlike the snake_case data keys, these two are camelCase. A renamed key would no longer
        /// match a value saved under the old name.
        /// </summary>
        public const string PREFS_REMEMBER_ACCOUNT = "prefsRememberAccount";
        public const string PREFS_REMEMBER_PWD = "prefsRememberPWD";

        #endregion

        //收养数量
        public const int INIT_ADOPT_NUM = 2;
        //问号
        public const string QUESTION_MARK_CNT = "question_mark_cnt";
        //问号事件标记
        public const string QUESTION_EVENT_ID = "question_event_id";
        //大街小巷的宝箱
        public const string STREET_TRESURE_CASE_CNT = "street_treasure_cnt";
        /// <summary>
        /// 问号事件标记
        /// </summary>
        public const int QUESTION_EVENT_MINIGAMES = 1;
        /// <summary>
        /// Question event ids run from 1 (MINIGAMES) to 4 (MYSTERIOUS_SHOP). QUESTION_EVENT_MAX_CNT
        /// is 5, one past the highest id.
        /// </summary>
        public const int QUESTION_EVENT_TASK = 2;
        public const int QUESTION_EVENT_MINISTORY = 3;
        public const int QUESTION_EVENT_MYSTERIOUS_SHOP = 4;
        public const int QUESTION_EVENT_MAX_CNT = 5;
        //魔灵异次元
        public const string MLYC_PLAY_COUNT = "mlyc_play_count";
        //最大玩球次数
        public const string MAX_BALL_PLAY_COUNT = "max_ball_play_count";
        //昵称修改
        public const string NICK_NAME_CHGED = "nick_name_chged";
        /// <summary>
        /// Values of NICK_NAME_CHGED, 0 for not changed and 1 for changed.
        /// </summary>
        public const int NICK_NAME_CHGED_NO = 0;
        public const int NICK_NAME_CHGED_YES = 1;
        //是否领取过五星家族
        public const string STAR_FIVE = "star_five";
        /// <summary>
        /// YES is declared before NO here, but the values still follow the file's 0 = no, 1 = yes
        /// pattern.
        /// </summary>
        public const int STAR_FIVE_YES = 1;
        public const int STAR_FIVE_NO = 0;
        //礼包领取种类 福卡和乐卡
        public const string GIFT_PACKAGE = "gift_package";
        /// <summary>
        /// Values of GIFT_PACKAGE. Only 0 and 1 are defined.
        /// </summary>
        public const int GIFT_PACKAGE_NONE = 0;
        public const int GIFT_PACKAGE_ONE = 1;

        /// <summary>
        /// STREET_PLATE's comment describes the same second-floor space as ownership, where 1 means
        /// owned. This int is the level tied to unlocking it, compared with a level such as the one
        /// stored under LEVEL.
        /// </summary>
        public const int SECOND_FLOOR_LV_LIMIT = 45; // 解锁度空间的等级
    }

    /// <summary>
    /// A separate group with its own MSG_VAL. Its codes "10" and "11" are the same strings as
    /// UserConst's CMD_EXP and CMD_COIN, so a code only tells commands apart together with the
    /// group name.
    /// </summary>
    public class WeatherConst : Com.Zalsafen.Common.Const.BaseConst
    {
        public const string MSG_VAL = "weather";
        public const string CMD_GET_WOEID = "10";
        public const string CMD_GET_WEATHER = "11";
    }
}
