/*
 * Holds the command codes, field names and fixed values for public notice messages, in one class
 * derived from BaseConst.
 */
using Com.Zalsafen.Common.Const;
namespace Com.Zalsafen.Game.Const
{
	public class PublicNoticeConst : BaseConst
	{
		// 协议值
		public const string MSG_VAL = "gg";
		// 命令
		public const string CMD_GET = "1";
		public const string CMD_SEND = "2";
		public const string CMD_DEL = "3";
		// 结构体
		public const string DATA = "gg_data";
		public const string MAX_ID = "max_id";
		public const string TYPE = "type";
		/// <summary>
		/// Notice types are numeric strings while the LANTERN values are ints, so each needs its
		/// own kind of comparison.
		/// </summary>
		public const string TYPE_SYSTEM = "1";
		public const string TYPE_CITY = "2";
		public const string TYPE_FRD = "3";
		public const string TYPE_MARRY = "4";
		public const string DATA_JSON = "gg_data_json";
		public const string ID = "id";
		public const string CONTENT = "content";
		public const string PUBLISH_TIME = "publish_time";
		public const string LANTERN = "lantern";
		public const int LANTERN_FALSE = 0;
		public const int LANTERN_TRUE = 1;
		public const int BONE_IN_PUBLISH = 5;
		
	}
}
