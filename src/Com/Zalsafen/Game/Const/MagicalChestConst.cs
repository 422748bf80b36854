/*
 * Constants for the magical chest module: the message value, two command codes, and keys that use
 * the mlyc_ prefix.
 */
using Com.Zalsafen.Common.Const;

namespace Com.Zalsafen.Game.Const {
	public class MagicalChestConst : BaseConst{
		/// <summary>
		/// 消息值
		/// </summary>
		public const string MSG_VAL = "magical_chest";
	
		/// 客户端关键字
		public const string DATA = "mlyc_data";
		public const string DATA_JSON = "mlyc_data_json";
		public const string CMD_INIT = "1";
		public const string CMD_PLAY = "2";
		
		 public const string PLAY_COUNT="mlyc_play_count";
	}
}
