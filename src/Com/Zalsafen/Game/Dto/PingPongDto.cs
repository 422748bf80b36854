/*
 * Builds the ping-pong request. Only cmd "2" produces JSON: the pingPongCnt counter, the newest
 * gift id from GiftMgr and, on the street, a friend id. Every other cmd returns null, so callers
 * must not send this DTO with another command.
 */
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;

namespace Com.Zalsafen.Game.Dto
{
	public class PingPongDto : BaseDto
	{
		/// <summary>
		/// Starts as an empty string, so frd_list is left out until a friend id is assigned.
		/// </summary>
		public string frdUserId = string.Empty;

		private long _pingPongCnt;

		public long pingPongCnt
		{
			get
			{
				return _pingPongCnt;
			}
			set
			{
				_pingPongCnt = value;
			}
		}

		public PingPongDto()
		{
		}

		/// <summary>
		/// Lets callers set msg and cmd at construction instead of assigning them afterwards.
		/// </summary>
		public PingPongDto(string msg, string cmd)
		{
			this.msg = msg;
			this.cmd = cmd;
		}

		public override JSONObject GetSendJSONObject()
		{
			JSONObject jSONObject = null;
			if (cmd == "2")
            {
				// GiftMgr.i.GetNewMaxId() is read at build time, so the value reflects the gift
				// state at the moment of sending.
				jSONObject = CommonTool.GenJSONObject(msg, cmd, "ping_pong_cnt", _pingPongCnt, "gift_max_id", GiftMgr.i.GetNewMaxId());
				// frd_list is added only while GlobalParameters.CurLocation is Location.Street and
				// frdUserId is not empty.
				if (GlobalParameters.CurLocation == Location.Street && !CommonUtils.IsEmpty(frdUserId))
                {
					jSONObject.Add("frd_list", frdUserId);
				}
			}
			return jSONObject;
		}
	}
}
