/*
 * Holds the 360 platform's message value and data key.
 */
namespace Com.Zalsafen.Common.Const
{
	/// <summary>
	/// 360数据包
	/// </summary>
	public class QiHooData : PlatConst
	{
		public const string MSG_VAL = "360";
		public const string DATA = "qihoo_data";
	}
}
