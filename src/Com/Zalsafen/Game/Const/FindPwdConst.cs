/*
 * Constants for the find-password module: the message value "find", command codes "1" to "3",
 * request keys, and five result codes.
 */
using Com.Zalsafen.Common.Const;

namespace Com.Zalsafen.Game.Const {
	public class FindPwdConst : BaseConst{
		/// <summary>
		/// 消息值
		/// </summary>
		public const string MSG_VAL = "find";
	
		/// <summary>
		/// 命令集
		/// </summary>
		public const string CMD_GET = "1";
		public const string CMD_FIND = "2";
		
		public const string CMD_CHG = "3";
		
		/// <summary>
		/// KEY
		/// </summary>
		public const string DATA = "find_data";
		public const string USER_NAME = "user_name";
		public const string PWD = "pwd";
		public const string RAND = "rand";
		
		public const string DATA_JSON = "find_data_json";
		
		/// <summary>
		/// 返回值类型
		/// </summary>
		public const string RET_TYPE_SEND_MAIL_FAIL = "1";
		public const string RET_TYPE_RAND_ERR = "2";
		public const string RET_TYPE_RAND_EXPIRE = "3";
		public const string RET_TYPE_FIND_LT_1MIN = "4";
		public const string RET_TYPE_FIND_CNT_MORE5 = "5";
	}
}
