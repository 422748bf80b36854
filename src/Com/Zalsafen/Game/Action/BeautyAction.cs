/*
 * Routes beauty-contest replies to BeautyMgr, passing the response JSON: sign-up, list, vote,
 * ranking and vote-info each have their own parser.
 */
using System;
using Com.Zalsafen.Common.Action;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;

namespace Com.Zalsafen.Game.Action
{
	public class BeautyAction:AbstractBaseAction
	{
		public BeautyAction ()
		{
		
		}

		public override void DoSuccess (BaseDto dto)
		{
			DebugTool.Log ("[BeautyAction].DoSuccess");
			JSONObject json = dto.resposeJSON;
			switch (dto.cmd) {
			case "2": //报名
				BeautyMgr.i.ParseBeautySignUpMsg (json);
				break;
			case "1": //获取报名列表
				BeautyMgr.i.ParseBeautyGetMsg (json);
				break;
			case "3": // 投票
				BeautyMgr.i.ParseBeautyVoteMsg (json);
				break;
			case "4": //获取美女排行榜
				BeautyMgr.i.ParseBeautyRankMsg (json);
				break;
			case "5": // 获取美女投票信息
				BeautyMgr.i.ParseGetBeautyVoteInfoMsg (json);
				break;
			}
		}

		/// <summary>
		/// Only a failed sign-up (command 2) is reported to BeautyMgr. Failures of other commands
		/// are just logged.
		/// </summary>
		public override void DoFail (BaseDto dto)
		{
			DebugTool.Log ("[BeautyAction].DoFail");
			switch (dto.cmd) {
			case "2":
				BeautyMgr.i.DoBeautySignUpFail();
				break;
			case "1":

				break;
			}
		}
	}
}
