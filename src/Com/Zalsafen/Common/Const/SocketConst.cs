namespace Com.Zalsafen.Common.Const
{
	/// <summary>
	/// msg socket封装的常量数据包
	/// </summary>
	public class SocketConst : BaseConst
	{
		/// <summary>
		/// 消息值
		/// </summary>
		public const string MSG_VAL = "socket_msg";
	}
}
