namespace Com.Zalsafen.Common.Const
{
	/// <summary>
	/// 平台常量
	/// </summary>
	public class PlatConst : BaseConst
	{
	}
}
