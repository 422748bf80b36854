/*
 * Routes activity replies to ActivityMgr by command, each given the whole response JSON: 1 parses
 * activity data, 2 recharge data and 3 exchange data. Unknown commands are ignored, and failures
 * have no handling.
 */
using System;
using Com.Zalsafen.Common.Action;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;

namespace Com.Zalsafen.Game.Action
{
	public class ActivityAction: AbstractBaseAction
	{
		public ActivityAction ()
		{
		}

		public override void DoSuccess (BaseDto dto)
		{
			DebugTool.Log ("[BeautyAction].DoSuccess");
			JSONObject json = dto.resposeJSON;
			switch (dto.cmd) {
			case "1": 
				ActivityMgr.i.ParseActivityData (json);
				break;
			case "2": 
				ActivityMgr.i.ParseActivityRechargeData (json);
				break;
			case "3": 
				ActivityMgr.i.ParseActivityExchangeData (json);
				break;
			}
		}

		public override void DoFail (BaseDto dto)
		{
		
		}
	}
}
