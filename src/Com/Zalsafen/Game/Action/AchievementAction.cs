/*
 * Handles achievement server replies and passes each to AchievementMgr by command: 1 loads
 * achievement data, 2 applies progress updates and 3 applies rewards. The base handler runs first,
 * and unknown commands are ignored.
 */
using System;
using Com.Zalsafen.Common.Action;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;

namespace Com.Zalsafen.Game.Action
{
	public class AchievementAction:AbstractBaseAction
	{
		public AchievementAction ()
		{
		}

		public override void DoSuccess (BaseDto dto)
		{
			base.DoSuccess (dto);
			JSONObject json = dto.resposeJSON;
			DebugTool.Log ("接收到成就面板的消息");
			DebugTool.Log ("RecdDataJosn:" + json.RecdDataJosn);
			switch (dto.cmd) {
			case "1":
				// The reply's userId decides whose data this is, so viewing another player's
				// achievements never overwrites the local player's own.
				if ((dto as AchievementDto).userId == UserMgr.i.MyUserId) {
					AchievementMgr.i.ParseGetData (dto as AchievementDto);
				} else {
					//其他用户信息
					AchievementMgr.i.ParseOthersGetData (dto as AchievementDto);
				}
				break;
			case "2":
				AchievementMgr.i.ParseUdpData (dto as AchievementDto);
				break;
			case "3":
				AchievementMgr.i.ParseRewardData (dto as AchievementDto);
				break;
			default:
				break;
			}
		}
	}


}
