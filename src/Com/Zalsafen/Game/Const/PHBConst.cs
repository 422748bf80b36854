/*
 * Constants for the ranking module: the message value "phb", one command, keys, and four integer
 * rank types from 1 to 4. The rank types are declared out of numeric order, with TYPE_MONEY (2)
 * first.
 */
using Com.Zalsafen.Common.Const;
///<summary> 排行榜
namespace Com.Zalsafen.Game.Const {
	public class PHBConst : BaseConst{
		/// <summary>
		/// 消息值
		/// </summary>
		public const string MSG_VAL = "phb";
	
		/// <summary>
		/// 命令集
		/// </summary>
		public const string CMD_GET = "1";

		/// <summary>
		/// KEY
		/// </summary>
		public const string DATA = "phb_data";
		public const string USER_RANK = "user_rank";
		public const string RANK = "rank";
		public const string TYPE = "type";
		
		public const int TYPE_MONEY = 2;
		public const int TYPE_LEVEL=1;
		public const int TYPE_POUP=3;
		public const int TYPE_CARE=4;
	}
}		
