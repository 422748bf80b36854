namespace Com.Zalsafen.Common.Const
{
	/// <summary>
	/// huawei包常量
	/// </summary>
	public class HuaWeiData : PlatConst
	{
		/// <summary>
		/// 消息
		/// </summary>
		public const string MSG_VAL = "huawei"; 

		/// <summary>
		/// 数据
		/// </summary>
		public const string DATA = "huawei_data"; 
	}
}
