/*
 * Sends a park lobby request holding only msg and cmd. None of the class's own fields are written
 * into the outgoing JSON.
 */
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;
using System.Collections.Generic;

namespace Com.Zalsafen.Game.Dto
{
	public class ParkLobbyDto : BaseDto
	{
		public int houseId;

		public List<ParkHouseData> retData;

		public int quickEnterHouseId;

		public bool enterParkRet;

		public int faceId;

		public ParkLobbyDto()
		{
		}

		public override JSONObject GetSendJSONObject()
		{
			JSONObject jSONObject = CommonTool.GenJSONObject(msg, cmd);
			return jSONObject;
		}
	}
}
