/*
 * Builds the handshake request JSON, but only for cmd "1", which adds plat, miei, game_id, the
 * configured version and the handshake server URL.
 */
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Plat;

namespace Com.Zalsafen.Common.Dto.Impl
{
	/// <summary>
	/// 握手协议dto
	/// </summary>
	public class HandShakeDto : BaseDto
	{
		public override JSONObject GetSendJSONObject()
		{
			JSONObject ret = null;
			switch(cmd)
			{
				//握手数据包
				case "1":
					ret = CommonTool.GenJSONObject(
						msg, cmd,
						"plat", PrisaLin.GetPlat(),
						"miei", PrisaLin.GetMIEI(),
						"game_id", PrisaLin.GameId,
						"ver", PrisaLin.yxClient.yxCfgData.intVer,
						"url", PrisaLin.yxClient.yxCfgData.handShakeServer
					);
					break;
			}
			// Any cmd other than "1" leaves ret null, so callers must check for it.
			return ret;
		}
	}
}
