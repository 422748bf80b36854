namespace Com.Zalsafen.Common.Dto.Impl
{
	/// <summary>
	/// smart fox服务器dto
	/// </summary>
	public class SmartDto : BaseDto
	{
		//服务器
		public string ip = "192.168.1.204";

		//区域
		public string zone = "101";

		//端口
		public int port = 9933;

		//登陆随机数（目前为密码，和服务器登陆时验证）
		public int loginRand;

		//房间id
		public string roomId = "1";

		//进入游戏后加入类型，如1v1
		public JoinRoomType joinRoomType;
	}
}
