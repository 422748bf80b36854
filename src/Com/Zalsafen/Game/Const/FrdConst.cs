/*
 * Constants for the friend module: the message value "frd", seven command codes written as
 * strings, list keys, and five integer list types.
 */
using Com.Zalsafen.Common.Const;

namespace Com.Zalsafen.Game.Const {
	public class FrdConst : BaseConst{
		/// <summary>
		/// 消息值
		/// </summary>
		public const string MSG_VAL = "frd";
	
		/// 客户端关键字
		public const string DATA = "frd_data";
		public const string DATA_JSON = "frd_data_json";
		public const string CMD_GET = "1";
		public const string CMD_ADD = "2";
		public const string CMD_DEL = "3";
		public const string CMD_BLACK = "4";
		public const string CMD_ACCEPT = "5";
		public const string CMD_GET_NEAR = "6";
		public const string CMD_ADD_SUCC = "7";
		
		public const string FRD_LIST = "frd_list";
		public const string BLACK_LIST = "black_list";
		public const string BLACKED_LIST = "blacked_list";
		public const string VISIT = "visit";
		public const string NEAR_LIST = "near_list";
		public const string TABLE_A="table_a";
		/// <summary>
		/// This integer sits among the string keys. Nothing in this class links it to TABLE_A or
		/// TABLE_B.
		/// </summary>
		public const int T_YX_USER_ID= 10000;
		public const string TABLE_B="table_b";
		/// <summary>
		/// The list types 1 to 5 are ints and form a separate set from the string command codes,
		/// even where the digits coincide.
		/// </summary>
		public const int TYPE_FRD = 1;
		public const int TYPE_NEAR=2;
		public const int TYPE_BLACK=3;
		public const int TYPE_BLACKED=4;
		public const int TYPE_OTHER=5;
	}
}
