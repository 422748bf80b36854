namespace Com.Zalsafen.Common.Const
{
	/// <summary>
	/// qq的data数据
	/// </summary>
	public class QQData : PlatConst
	{
		/// <summary>
		/// 消息
		/// </summary>
		public const string MSG_VAL = "qq"; 

		/// <summary>
		/// 发送到空间
		/// </summary>
		public const string QQ_ZONE = "qzone";
	
		/// <summary>
		/// Each _M constant is its base target's value with "_m" appended; keep the pair in step if
		/// one is renamed.
		/// </summary>
		public const string QQ_ZONE_M = "qzone_m";

		/// <summary>
		/// 邀请好友
		/// </summary>
		public const string QQ_PENGYOU = "pengyou";
		public const string QQ_PENGYOU_M = "pengyou_m";

		/// <summary>
		/// 分享好友qplus
		/// </summary>
		public const string QQ_QPLUS = "qplus";
		public const string QQ_QPLUS_M = "qplus_m";

		/// <summary>
		/// 分享tapp
		/// </summary>
		public const string QQ_TAPP = "tapp";
		public const string QQ_TAPP_M = "tapp_m";

		/// <summary>
		/// 显示qq游戏平台
		/// </summary>
		public const string QQ_QQGAME = "qqgame";
		public const string QQ_QQGAME_M = "qqgame_m";

		/// <summary>
		/// 登陆数据值
		/// </summary>
		public const string QQ_LOGON = "lg";
		/// <summary>
		/// Short wire values like "lg" and "buyok" are matched as exact strings, so changing one
		/// changes the protocol.
		/// </summary>
		public const string QQ_BUYOK  = "buyok";
		
		/// <summary>
		/// "data" is the payload key for QQ messages, separate from the MSG_VAL "qq".
		/// </summary>
		public const string QQ_DATA = "data";

		/// <summary>
		/// open id
		/// </summary>
		public const string QQ_OPENID = "openid";

		//登陆中的token
		public const string QQ_OPENKEY = "openkey";
		//登陆中的平台编码
		public const string QQ_PF = "pf";
		//登陆中的平台密钥
		public const string QQ_PFKEY = "pfkey";

		/// <summary>
		/// 发心跳包
		/// </summary>
		public const string CMD_CHECK_WORD = "1";

		/// <summary>
		/// 购买物品
		/// </summary>
		public const string CMD_BUYGOODS = "2";

		//内容
		public const string CONTENT = "content";
	}
}
