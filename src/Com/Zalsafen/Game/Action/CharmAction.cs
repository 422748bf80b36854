/*
 * Routes pet-primping replies to PetPrimpMgr, each given the response JSON: command 1 refreshes
 * and command 2 applies a score.
 */
using System;
using Com.Zalsafen.Common.Action;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;

namespace Com.Zalsafen.Game.Action
{
	public class CharmAction:AbstractBaseAction
	{
		public CharmAction ()
		{
		}

		public override void DoSuccess (BaseDto dto)
		{
			DebugTool.Log ("[CharmAction].DoSuccess");
			JSONObject json = dto.resposeJSON;
			switch (dto.cmd) {
			case "1":      //刷新
				PetPrimpMgr.i.ParseRefrashMsg (json);
				break;
			case "2":       //评分
				PetPrimpMgr.i.ParseScoreMsg (json);
				break;
			// Reward replies (3) and every failure command reach empty branches, so nothing
			// changes on them.
			case "3":       //领奖
				break;
			}
		}

		public override void DoFail (BaseDto dto)
		{
			switch (dto.cmd) {
			case "1":
				break;
			case "2":
				break;
			case "3":
				break;
			}
		}
	}
				
}
