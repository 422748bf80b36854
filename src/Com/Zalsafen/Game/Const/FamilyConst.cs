/*
 * Lists the family module's constants: the message value "family", command codes written as
 * numeric strings, payload keys, three integer gameplay limits and integer result codes. Command
 * codes are strings and result codes are ints, so each must be compared with a value of the same
 * type. No two command strings are equal, and a new command must take an unused value.
 */
using Com.Zalsafen.Common.Const;
namespace Com.Zalsafen.Game.Const {
	public class FamilyConst : BaseConst {
		/////////////////////////值/////////////////////////	
		public const string MSG_VAL = "family";
		/// <summary>
		/// Command codes run from "1" to "30" and "25" is not assigned, so code that loops over
		/// them cannot assume a contiguous range.
		/// </summary>
		public const string CMD_GET = "1";
		public const string CMD_SEARCH = "2";	
		public const string CMD_CREATE = "3";
		public const string CMD_JOIN = "4";
		public const string CMD_GET_FAMILY_INFO = "5";
		public const string CMD_DONATE = "6";
		public const string CMD_PUBLIC_DECLARATION = "7";
		public const string CMD_GET_NOTICE="8";
		public const string CMD_PUBLIC_NOTICE= "9";
		public const string CMD_PUBLIC_MSG= "10";
		public const string CMD_GET_MSG_BORAD ="11";
		public const string CMD_GET_DYNAMIC= "12";
		public const string CMD_GET_MEM= "13";
		public const string CMD_FIRE_MEM= "14";
		public const string CMD_RAISE_POSITION= "15";
		public const string CMD_DEMOTION_POSITION= "16";
		public const string CMD_GET_REQUEST="17";
		public const string CMD_DISMISSS_FAMILY="18";
		public const string CMD_EXIT_FAMILY="19";
		public const string CMD_AGREEE_REQUEST="20";
		public const string CMD_IGNORE_REQUEST="21";		
		public const string CMD_UPGRATE_FAMILY = "22";	
		public const string CMD_MODIFY_FAMILY_NAME = "23";
		public const string CMD_TRANSFER_FAMILY = "24";
		public const string CMD_MODIFY_FAMILY_POSITION_NAME="26";
		public const string CMD_UPGRATE_FAMILY_STORAGE="27";
		public const string CMD_SET_USE_STORAGE_LIMIT="28";
		public const string CMD_OPEN_STORAGE="29";
		public const string CMD_SAVE_STORAGE_PETS="30";
		/////////////////////////关键字/////////////////////////
		public const string DATA = "family_data";
		public const string FAMILY_MEM_DATA="family_mem_data";
		public const string CONTENT = "content";
		public const string DONATE_MONEY="donate_money";
		public const string LIVENESS="liveness";
		public const string ID="id";
		public const string FAMILY_NAME="family_name";
		public const string POSITION="position";
		/// <summary>
		/// The name says a number, but the key is "mem_data_cnt". The string is what counts:
		/// renaming the constant leaves the key unchanged, while editing the string gives a
		/// different key.
		/// </summary>
		public const string MEM_NUM="mem_data_cnt";
		public const string DECLARATION="declaration";
		public const string DATA_JSON = "family_data_json";
		public const string TYPE="type";
		public const string PARAM="param";
		/// <summary>
		/// The key is the plain "level", without the family_ prefix its constant name suggests.
		/// </summary>
		public const string FAMILY_LEVEL="level";
		public const string SHOP_LEVEL="shop_level";
		public const string STORAGE_LEVEL="storage_level";
		public const string STORAGE_DUE_TIME="storage_due_time";
		public const string STORAGE_CONTRIBUTION_LIMIT="contribution_limit";
		public const string COUNT="count";
		public const string NOTICE_DATA="notice_data";
		public const string DYNAMIC_DATA="dynamic_data";
		public const string MSG_BOARD_DATA="msg_board_data";
		public const string MEM_DATA="mem_data";
		public const string REQUEST_DATA="request_data";
		public const string DYNAMIC_TXT_PREFIX = "FAMILY_DYNAMIC_";
		/// <summary>
		/// These three limits are const ints, so their values are compiled into callers and a
		/// change needs a rebuild of each user.
		/// </summary>
		public const int OPEN_STORAGE_BONE = 20;//默认开启仓库需要多少骨头
		public const int TODAY_LIVENESS_MAX = 50;//每天最大活动度
		public const int LIMIT_TRANSFER_LEVEL = 35;//转让庄主时的宠物等级限制
		//////////////////////////////////////////////////////////////////////		
		public const int RET_TYPE_NULL_FAMILY = 101;	//不存在的家族	
		public const int RET_TYPE_REPEAT_FAMILY = 102;	//有重复的家族
		public const int RET_TYPE_NO_AUTHORITY = 103;	//无权限
		public const int RET_TYPE_NULL_MEM = 104;	//族员不存在。被移除、离开家族等
		public const int RET_TYPE_FULLL_MEM = 105;//家族人数已满
		public const int RET_TYPE_UPGRATE_FAIL = 106;//家族提升失败
		public const int RET_TYPE_NO_DONATE_MONEY = 107;//贡献资金不足
		public const int RET_TYPE_NO_LIVENESS = 108;//贡献活动度不足
		public const int RET_TYPE_UNREACH_SOTRAGE_LIMIT = 109;//操作家族仓库时未达到最低门槛
		public const int RET_TYPE_EXIST_FAMILY = 110;	//玩家已有家族	       
	}
}		
