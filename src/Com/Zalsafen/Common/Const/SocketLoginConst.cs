namespace Com.Zalsafen.Common.Const
{
	/// <summary>
	/// socket登陆的常量
	/// </summary>
	public class SocketLoginConst : BaseConst
	{
		/// <summary>
		/// 消息
		/// </summary>
		public const string MSG_VAL = "login";

		/// <summary>
		/// 返回的错误码
		/// </summary>
		public const string ERROR_CODE_SMART = "errorCode";

		/// <summary>
		/// 账户不存在
		/// </summary>
		public const string ERR_NO_EXIST = "1";

		/// <summary>
		/// 密码错误
		/// </summary>
		public const string ERR_BAD_PASSWORD = "3";
	}
}
