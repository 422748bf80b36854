using UnityEngine;


namespace Com.Zalsafen.Common.Data.Impl
{
	/// <summary>
	/// 握手协议返回的数据
	/// </summary>
	public class HandShakeData : BaseData
	{
		//服务器版本
		public string serverVer;
	}
}
