/*
 * Constants for the message board module: the message value "msg_board", command codes "1" to "4",
 * and keys. DATA has the same string, "msg_board_data", as FamilyConst.MSG_BOARD_DATA.
 */
using Com.Zalsafen.Common.Const;
namespace Com.Zalsafen.Game.Const {
	public class MsgBoardConst : BaseConst{
		/// <summary>
		/// 消息值
		/// </summary>
		public const string MSG_VAL = "msg_board";
	
		/// <summary>
		/// 命令集
		/// </summary>
		public const string CMD_GET = "1";
		public const string CMD_SEND = "2";
		public const string CMD_DEL = "3";
		public const string CMD_CLEAR = "4";
		/// <summary>
		/// KEY
		/// </summary>
		public const string DATA = "msg_board_data";
		public const string MAX_ID = "max_id";
		public const string DATA_JSON = "msg_board_data_json";
		
		/// KEY
		public const string ID="id";
		public const string CONTENT = "content";
		
	}
}		
