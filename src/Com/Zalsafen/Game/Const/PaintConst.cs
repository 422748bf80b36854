using Com.Zalsafen.Common.Const;

namespace Com.Zalsafen.Game.Const {
	/// <summary>
	/// Constants for the "paint" channel, which has a single place command.
	/// </summary>
	public class PaintConst : BaseConst{
		/// <summary>
		/// 消息值
		/// </summary>
		public const string MSG_VAL = "paint";
	
		/// <summary>
		/// 命令集
		/// </summary>
		public const string CMD_PLACE = "1";
	
		/// <summary>
		/// KEY
		/// </summary>
		public const string DATA = "paint_data";
		public const string DATA_JSON = "paint_data_json";
		/// <summary>
		/// Lists the paints that changed, so only those need updating.
		/// </summary>
		public const string CHANGED_PAINTS = "changed_paints";
	}
}		
