namespace Com.Zalsafen.Common.Const
{
	/// <summary>
	/// miui包常量
	/// </summary>
	public class MiuiData : PlatConst
	{
		/// <summary>
		/// 消息
		/// </summary>
		public const string MSG_VAL = "miui"; 

		/// <summary>
		/// 数据
		/// </summary>
		public const string DATA = "minu_data"; 
	}
}
