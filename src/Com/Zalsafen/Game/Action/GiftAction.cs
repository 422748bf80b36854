/*
 * Sends each successful gift reply with codes 1, 2 and 4 to 7 to the gift manager; code 2, giving
 * a gift, also adds one step to the give-gift task and achievement.
 */
namespace Com.Zalsafen.Game.Action
{
	using Com.Zalsafen.Game.Dto;
	using Com.Zalsafen.Game.Manager;
	
	public class GiftAction : Com.Zalsafen.Common.Action.AbstractBaseAction
	{
		public override void DoSuccess (BaseDto dto)
		{
			// BaseDto
			//		cmd:cmd
			//		requsetParams:发送请求时的参数
			//		resposeJSON:响应时的JSONObject对象
			switch (dto.cmd) {
			case "2":
			case "1":
			case "4":
			case "5":
			case "6":
			case "7":
				GiftMgr.i.ParseData(dto as GiftDto);
				if("2"==dto.cmd)
				{
					TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_GIVE_GIFTS, 1, true, string.Empty, false);
					AchievementMgr.i.UpdateAchievementProgress(ETaskActionType.E_GIVE_GIFTS, 1, true);
				}
				break;
			}
		}

		public override void DoFail (BaseDto dto)
		{
			base.DoFail (dto);
			// retType is compared as text, so 10007 on code 2 shows the dirty-word alert.
			if (dto.cmd == "2" && dto.retType.ToString() == "10007")
			{
				TipMgr.i.Alert (LocalLang.DIRTY_WORD);
			}
		}
	}
}
