/*
 * Passes message board replies for loading, paging both ways, sending and replying (codes 1 to 4)
 * to the message board manager as a typed dto. A failed code 2 with ret_type 10007 shows the
 * dirty-word alert; other failures are only logged.
 */
namespace Com.Zalsafen.Game.Action
{
	using Com.Zalsafen.Common.JSON;
	using Com.Zalsafen.Common.Action;
	using Com.Zalsafen.Common.Tool;
	using Com.Zalsafen.Game.Dto;
	using Com.Zalsafen.Game.Manager;
	
	public class MsgBoradAction : AbstractBaseAction
	{
		public override void DoSuccess (BaseDto dto)
		{
			base.DoSuccess (dto);
			MsgBoradDto msgBoradDto= dto as MsgBoradDto;
			JSONObject recv = dto.resposeJSON;
			DebugTool.Log ("接收到留言板的消息");
			DebugTool.Log ("RecdDataJosn:" + recv.RecdDataJosn);
			switch (dto.cmd) {
			case "1"://<<<<第一次加载留言板或前滑
			case "2"://>>>>后滑
			case "3"://sned
			case "4"://sendreback
				MsgBoradMgr.i.ParseData (msgBoradDto); 
				break;
			
			
			
			default:
				break;
				
			}
		}
		
		public override void DoFail(BaseDto dto)
		{
			base.DoFail(dto);
			
			JSONObject recv = dto.resposeJSON;
			DebugTool.Log ("接收到留言板失败的消息");
			DebugTool.Log ("RecdDataJosn:" + recv.RecdDataJosn);
			switch (dto.cmd) {
			case "2":
				// retType is turned into text before the comparison with 10007.
				if(dto.retType.ToString() == "10007")
				{
					TipMgr.i.Alert (LocalLang.DIRTY_WORD);
				}
				break;
			}
		}
	}
}
