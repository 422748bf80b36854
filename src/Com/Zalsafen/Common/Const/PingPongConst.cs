namespace Com.Zalsafen.Common.Const
{
	/// <summary>
	/// ping pong数据包常量信息
	/// </summary>
	internal class PingPongConst : BaseConst
	{
		/// <summary>
		/// 消息
		/// </summary>
		public const string MSG_VAL = "ping_pong";

		/// <summary>
		/// 数据
		/// </summary>
		public const string DATA = "ping_pong_data";

		/// <summary>
		/// ping
		/// </summary>
		public const string CMD_PING = "1";

		/// <summary>
		/// 数据
		/// </summary>
		public const string CMD_DATA = "2";

		/// <summary>
		/// 次数
		/// </summary>
		public const string PING_PONG_CNT = "ping_pong_cnt"; 

		/// <summary>
		/// 礼物id最大的
		/// </summary>
		public const string GIFT_MAX_ID = "gift_max_id";


		/// <summary>
		/// Key and value go out as a pair; the value is a byte, unlike the string CMD_ codes above.
		/// </summary>
		public const string PING_PONG_KEY = "p";
		public const byte PING_PONG_VALUE = 1;

		//第一次数据，客户端通知服务器发hand
		public const string HANDSHAKE_AGTER_PING = "hand_after_ping";

		/// <summary>
		/// TYPE values are ordinal codes, not minute counts: the 30-minute type is sent as "3", not
		/// "30".
		/// </summary>
		public const string TYPE = "type";
		public const string TYPE_1_MIN = "1";
		public const string TYPE_10_MIN = "2";
		public const string TYPE_30_MIN = "3";

		//好友列表
		public const string FRD_LIST = "frd_list"; 

		//好友列表数据位置
		public const string FRD_ONLINE = "frd_online";

		//在线数据用户列表
		public const string ONLINE_DATA = "online_data";
		public const string ONLINE_DATA_ALL = "online_data_all";
	}
}
