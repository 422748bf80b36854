/*
 * Passes successful notice replies with command code 1 to the fresh-news manager, which parses
 * them from the typed dto; other codes are only logged, and failures go to the inherited handler.
 */
namespace Com.Zalsafen.Game.Action
{
	using Com.Zalsafen.Common.JSON;
	using Com.Zalsafen.Common.Action;
	using Com.Zalsafen.Common.Tool;
	using Com.Zalsafen.Game.Dto;
	using Com.Zalsafen.Game.Manager;
	
	public class FreshNewsAction : AbstractBaseAction
	{
		public override void DoSuccess (BaseDto dto)
		{
			base.DoSuccess (dto);
			FreshNewsDto freshNewsDto = dto as FreshNewsDto;
			JSONObject recv = dto.resposeJSON;
			DebugTool.Log ("接收到公告的消息");
			DebugTool.Log ("RecdDataJosn:" + recv.RecdDataJosn);
			switch (dto.cmd) {
			case "1":
				FreshNewsMgr.i.ParseData (freshNewsDto); 
				break;
			default:
				break;
				
			}
			
			
			
		}
	}
}
