/*
 * Constants for the park module: the message value "park", command codes "1" to "14", keys for
 * clothing, house, interaction, facility and firework data, and one integer level limit.
 */
using Com.Zalsafen.Common.Const;
///<summary> 家园模块的
namespace Com.Zalsafen.Game.Const
{
	public class ParkConst : BaseConst
	{
		/// <summary>
		/// 消息值
		/// </summary>
		public const string MSG_VAL = "park";
	
		/// <summary>
		/// 命令集
		/// </summary>
		public const string CMD_GET_LOBBY_DATAS = "1";

		public const string CMD_USE_FACILITIES = "2";

		public const string CMD_USE_ITEM = "3";

		public const string CMD_SYNC_DATA = "4";

		public const string CMD_EXIT_ROOM = "5";

		public const string CMD_END_USE_FACILITIES = "6";

		public const string CMD_RUN = "7";

		public const string CMD_CLOTH = "8";

		public const string CMD_SET_BUBBLE_TYPE = "9";

		public const string CMD_FIREWORK = "10";

		public const string CMD_ADD_BLOCK = "11";

		public const string CMD_REMOVE_BLOCK = "12";

		public const string CMD_START_INTER="13";
		
		public const string CMD_END_INTER_FOOD ="14";
		
		public const string CLOTH="cloth";
		/// <summary>
		/// The keys are "on_cloth" and "off_cloth", which are shorter than the constant names. The
		/// string is the key.
		/// </summary>
		public const string PUT_ON_CLOTH="on_cloth";
		public const string PUT_OFF_CLOTH="off_cloth";	
		/// <summary>
		/// KEY
		/// </summary>
		public const string HOUSE_ID = "house_id";
		public const string DATA = "park_data";
		public const string HOUSE_DATA_JSON = "house_data_json";
		
		/// <summary>
		/// The key strings here match their constant names in lower case. Editing a string gives a
		/// new key, while renaming a constant does not.
		/// </summary>
		public const string INTER_CMD = "inter_cmd";
		public const string INTER_VALUE = "inter_value";
		
		public const string FACILITIES_ID = "facilities_id";
		public const string POSITION = "position";
		
		public const string FIREWORK_ID = "firework_id";
		
		/// <summary>
		/// This is the only integer in the class. As a const, its value of 10 is compiled into
		/// every caller.
		/// </summary>
		public const int LEVEL_ENTER_PARK_LIMIT = 10;
	}
}		
