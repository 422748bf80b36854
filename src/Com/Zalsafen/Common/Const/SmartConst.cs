namespace Com.Zalsafen.Common.Const
{
	/// <summary>
	/// smart fox的常量定义
	/// </summary>
	public class SmartConst : BaseConst
	{
		/// <summary>
		/// 连接smart fox服务器
		/// </summary>
		public const string CMD_CONNECT = "1";

		/// <summary>
		/// 断开smart fox服务器
		/// </summary>
		public const string CMD_DISCONNECT = "2";

		/// <summary>
		/// 登陆smart fox服务器
		/// </summary>
		public const string CMD_LOGIN = "3";

		/// <summary>
		/// user内容
		/// </summary>
		public const string SFS_USER = "user";
	}
}
