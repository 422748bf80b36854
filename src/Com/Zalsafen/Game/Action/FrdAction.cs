/*
 * Handles server replies for friend requests. On success it reads the target user id from the data
 * that was sent and hands the reply to the friend manager or the friend logic by command code. It
 * then marks the friend data as changed, whatever the code was. Failures are logged with the
 * target id and otherwise have no effect for any code.
 */
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
namespace Com.Zalsafen.Game.Action
{
	public class FrdAction : Com.Zalsafen.Common.Action.AbstractBaseAction
	{
		public override void DoSuccess (BaseDto dto)
		{
			base.DoSuccess (dto);
			DebugTool.Log ("[FrdAction.DoSuccess]");
			
			JSONObject recv = dto.resposeJSON;

			DebugTool.Log ("发送数据: ", recv.SendDataJosn);
			DebugTool.Log ("收到数据: ", recv.RecdDataJosn);
			
			// t_user_id comes from the request's own parameters, not from the reply, so each
			// handler below knows which user the request was about.
			int tUserId = recv.GetSend<int> ("t_user_id");
			DebugTool.Log ("目标UserId: ", tUserId);
			
			switch (dto.cmd) {
			case "1":// 朋友列表
				FrdMgr.i.ParseFrdGet (recv);
				break;
			case "6":// 附近列表
				FrdMgr.i.ParseFrdGetNear (recv);
				break;
			case "2":
				ParseAdd(recv, tUserId);
				break;
			case "3":
				ParseDel(recv, tUserId);
				break;
			case "4":
				ParseBlack(recv, tUserId);
				break;
			case "5":
				ParseAccept(recv, tUserId);
				break;
			case "7":
				ParseAddSucc(recv, tUserId);
				break;
			default:
				break;	
			}
			// This runs after every command, unknown codes included, so the changed mark is set
			// even when no case parsed anything.
			FrdMgr.i.SetChanged ();
		}
		
		private void ParseAdd (JSONObject json, int tUserId)
		{
			FrdMgr.i.AddSend (tUserId);
			// The answer holds the lists as the server now keeps them, the new friend among them.
			FrdMgr.i.ParseFrdGet (json);

			DebugTool.Log ("发送好友申请成功");
			// One add-friend task step is counted each time a friend request succeeds.
			TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_ADD_FRIEND, 1, true, string.Empty, false);

		}
		
		private void ParseDel (JSONObject json, int tUserId)
		{
			GameBridge.logicMgr.GetLogic<FrdLogic>().DoDelete (tUserId);
		}
		
		private void ParseBlack (JSONObject json, int tUserId)
		{
			GameBridge.logicMgr.GetLogic<FrdLogic>().DoBlack (tUserId);
		}

		private void ParseAccept (JSONObject json, int tUserId)
		{
			GameBridge.logicMgr.GetLogic<FrdLogic>().DoAddFrd (tUserId, json);
		}

		/// <summary>
		/// This is the same call as ParseAccept: both accepting a request and the add-success
		/// notice add the friend through DoAddFrd with the reply data.
		/// </summary>
		private void ParseAddSucc (JSONObject json, int tUserId)
		{
			GameBridge.logicMgr.GetLogic<FrdLogic>().DoAddFrd (tUserId, json);
		}

		public override void DoFail (BaseDto dto)
		{
			base.DoFail (dto);
			
			DebugTool.Log ("[FrdAction.DoFail]");
			JSONObject recv = dto.resposeJSON;
			int tUserId = recv.GetSend<int> ("t_user_id");
			DebugTool.Log ("目标UserId: ", tUserId);
			
			switch (dto.cmd) {
			case "1":
				break;
			case "6":
				break;
			case "2":
				break;
			case "3":
				break;
			case "4":
				break;
			case "5":
				break;
			case "7":
				break;
			default:
				break;	
			}
		}
	}
}
