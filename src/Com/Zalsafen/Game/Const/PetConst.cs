/*
 * Collects the string names, command codes and fixed numbers used for pet messages, in one class
 * derived from BaseConst. Command codes are numeric strings: the care commands run "1" to "23" and
 * the practice commands start at "100". Lower-case strings such as "pets_data" or "eat" name data
 * fields, and the int values are codes stored under some of them. Nearly every member is const,
 * but six are static fields, so they hold one shared, writable copy rather than compiled-in
 * values.
 */
using UnityEngine;
using Com.Zalsafen.Common.Const;

namespace Com.Zalsafen.Game.Const
{
	public class PetConst : BaseConst
	{
		public const string MSG_VAL = "pets";
		// 操作码
		public const string CMD_GET = "1";
		public const string CMD_CHOOSE = "2";
		public const string CMD_CARE = "3";
		public const string CMD_CHANGE_PET_INFO = "4";
		public const string CMD_CHANGE_SEX = "5";
		public const string CMD_ADOPT_FRIEND_PET = "6";
		public const string CMD_ADOPT_BACK_MY_PET = "7";
		public const string CMD_SICK_SLEEP = "8";
		public const string CMD_FRESH = "9";
		public const string CMD_REQ_SEND = "10";
		public const string CMD_AGREE_SEND = "11";
		public const string CMD_REFUSE_SEND = "12";
		public const string CMD_STORE = "13";
		public const string CMD_CHANGE_ADOPT_CARE_TYPE = "14";
		public const string CMD_GET_All_PETS = "15";
		public const string CMD_GET_All_PETS_BY_USERID = "16";
		public const string CMD_PET_BATH = "17";
		public const string CMD_PET_TOUCH = "18";
		public const string CMD_PET_GET_FROM_GIFT = "19";
		public const string CMD_PET_ONE_KEY_CLEAN = "20";
		
		public const string CMD_RECYCLE_PET = "21";
        public const string CMD_RESPITE_PET = "22";
        public const string CMD_DONATION = "23";

        /// <summary>
        /// These are static fields, not constants: one array is shared, and a write to any element
        /// is seen by every reader. Each of the three arrays has four entries, so an index into
        /// them must be 0 to 3. Index 2, for example, gives eat 200, drink 150 and clean 400.
        /// </summary>
        public static int[] MAX_EAT_VALS = { 100, 150, 200, 300 };
		public static int[] MAX_DRINK_VALS = { 100, 120, 150, 180 };
		public static int[] MAX_CLEAN_VALS = { 200, 300, 400, 600 };
		/// <summary>
		/// A single cap, unlike the four-entry arrays above, so it doesn't vary by index.
		/// </summary>
		public static int MAX_EMOTION_VALS = 180;
		public static int EMOTION_ADD_SPEED = 6;
		public static int PET_DONATE_LEVEL = 15;

		// 领养类型
		public const string ADOPT_CARE_TYPE = "care_type";
		public const int ADOPT_CARE_TYPE_NONE = 0;
		public const int ADOPT_CARE_TYPE_NO_ONE = 1;
		public const int ADOPT_CARE_TYPE_ONLY_FRD = 2;

		//录音记录
		public const string CMD_PRACTICE_RECODE_SOUND_KEY = "100";
		public const string CMD_PRACTICE_SOUND = "101";
		public const string CMD_PRACTICE_GESTURE = "102";
		public const string CMD_PRACTICE_CLEAR = "103";

		// 宠物结构体
		public const string DATA = "pets_data";
		public const string TYPE = "type";
		public const int TYPE_NONE = 0;
		public const string LEVEL = "level";
		public const string EXP = "exp";
		public const string BIRTHDAY = "birthday";
		public const string PETS_NAME_DES = "pets_name_des";
		//宠物位置
		public const string STORE = "store";
		/// <summary>
		/// The two floors are 1 and 2, while the other places use 100, 200 and 300, so each code
		/// names exactly one place.
		/// </summary>
		public const int STORE_FLOOR_1 = 1;
		public const int STORE_FLOOR_2 = 2;
		public const int STORE_STORE = 100;		//在仓库的
		public const int STORE_FAMILY_STORE = 200; // 几乎不用了
		public const int STORE_TRADE = 300;		//托管交易所
		// 宠物性别
		public const string PETS_SEX = "pets_sex";
		public const int PETS_SEX_NONE = 0;
		public const string PETS_CHGED_SEX = "chged_sex";			// 是否改变过性别了
		public const int PETS_CHGED_SEX_NO = 0;	
		public const int PETS_CHGED_SEX_YES = 1;
		public const string DATA_JSON = "pets_data_json";
		//是否使用cookie
		public const string IF_USE_COOKIE = "if_use_cookie";
		/// <summary>
		/// Use is "0" and not-use is "1"; compare against these strings rather than reading the
		/// value as a true or false flag.
		/// </summary>
		public const string USE_COOKIE = "0";
		public const string NOT_USE_COOKIE = "1";

		// 返回码
		public const int RET_TYPE_CANT_SEND_MAIN 	= 1;

		//兽皮返回消息宠物领养类型
		public const string CARE_TYPE = "care_type";
		public const string CARE_VAL = "care_val";
		//类型值
		public const int CARE_TYPE_EAT = 1;
		public const int CARE_TYPE_DRINK = 2;
		public const int CARE_TYPE_CLEAN = 4;
		public const int CARE_TYPE_EMOTION = 8;
		//道具兑换过期时间
		public const string BOON_EXPIRE = "boon_expire";
		// 宠物属性
		public const string EAT = "eat";
		public const string DRINK = "drink";
		public const string CLEAN = "clean";
		public const string EMOTION = "emotion";
		public const string HEALTH = "health";
		public const string SICK_SLEEP_TIME = "sick_sleep_time";
		public const string SHIT_TIME = "shit_time";
		// 宠物皮肤
		public const string SKIN = "skin";
		public const string SKIN_BASE = "base";
		public const string SKIN_BLEND = "blend";
		public const string SKIN_EYEBALL = "eyeball";
		public const string SKIN_ALPHA = "alpha";
		public const string SKIN_MASK = "mask";
		public const string SKIN_MASK_COLOR = "mask_color";
		public const string SKIN_SIGN = "sign";
		public const string SKIN_SIGN_COLOR = "sign_color";
		public const string SKIN_PARTICLE = "particle";
		public const string SKIN_PARTICLE_COlOR = "particle_color";
		public const string SKIN_FOOT_COlOR = "foot_color";
		// 血脉
		public const string BLOOD_LINE_DATA = "blood_line_data";
		public const string HUNXUE = "hunxue";
		public const string CHUNZHONG = "chunzhong";
		// 父母
		public const string PARTENER_PET_ID = "par_pet_id";
		public const string PARTENER_PET_NAME = "par_pet_name";
		public const string PARENTS_DATA = "parents_data";
		//死亡
		public const string PET_IS_DIE = "die";
		// 第几代
		public const string GENERATION = "generation";
		// 领养人
		public const string ADOPT_USER_ID = "adopt_user_id";
		public const string ADOPT_USER_NAME = "adopt_user_name";
		public const string ADOPT_END_TIME = "adopt_end_time";
		// 是否成年
		public const string B_GROW = "b_grow";
		// 宠物oldSize(PetFbx)
		public const string PET_FBX_SCALE = "fbx_scale";
		//送宠物
		public const string SEND_CODE = "send_code";

		public const string BABY_TIME = "baby_time";
		/// <summary>
		/// If the trailing comment's 3 days is right, the unit is minutes: 3 × 24 × 60 = 4320.
		/// </summary>
		public const int BABY_TIME_VAL = 4320;		//3天
		/// <summary>
		/// At 100000 this is far above BABY_TIME_VAL (4320), so the two values never collide.
		/// </summary>
		public const int BABY_TIME_NONE = 100000;		//什么也不是

		public const string BABY_DATA = "baby_data";
		
		// 练习数据
		public const string PRACTICE_DATA = "practice_data";		
		public const string PRACTICE_ID = "practice_id";
		public const string SOUND_PERCENT = "sound_percent";		
		public const string GESTURE_PERCENT = "gesture_percent";	
		public const string SOUND_KEY = "sound_key";				
		
		public const string PRE_HEALTH = "pre_health";				// 术前健康值
		public const string CLOTHES = "clothes"; 					// 服饰
		public const string GESTURE_RECORD = "gesture_record";		// 手势记录
		public const string AXIS_X = "x";
		public const string AXIS_Y = "y";
		public const string DONATE_JOB = "donate_job";		//捐血用
		public const string PRE_TRANSFRE_TIME = "pre_transfer_time";		//小宠物转大时间
	}
}
