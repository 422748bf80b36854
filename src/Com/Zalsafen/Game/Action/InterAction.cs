/*
 * Handles replies for pet interaction requests. Code 1 reloads the interaction list, code 3
 * deletes on success, and the other listed codes go through DoUpd, which merges the returned
 * interaction, user, bag and pet data and advances tasks. On failure a known ret_type first queues
 * a localized alert on the main thread, then the same parsing runs, with code 3 sent to DoUpd
 * instead of a delete.
 */
namespace Com.Zalsafen.Game.Action
{
	using Com.Zalsafen.Common.Action;
	using Com.Zalsafen.Common.Tool;
	using Com.Zalsafen.Game.Dto;
	using Com.Zalsafen.Game.Manager;
	using Com.Zalsafen.Game.Tool;
	
	public class InterAction : AbstractBaseAction
	{

		public override void DoSuccess (BaseDto dto)
		{
			// BaseDto
			//		cmd:cmd
			//		requsetParams:发送请求时的参数
			//		resposeJSON:响应时的JSONObject对象
			base.DoSuccess(dto);
			switch (dto.cmd) {
			case "1":
				DoGet (dto);
				break;
			case "5":
			case "8":
			case "6":
			case "9":
			case "16":
			case "4":
			case "7":
			case "2":
			case "15":
			case "10":
			case "11":
			case "12":
			case "13":
			case "14":
			case "17":
				DoUpd (dto);
				break;
			case "3":
				InterMgr.i.Del (dto as InterDto);
				break;
			}
		}
		
		public override void DoFail (BaseDto dto)
		{
			string hintWord = null;
			// retType is compared as a number here; unlisted values leave hintWord null, so no
			// alert is shown.
			int retType = dto.retType;
			switch (retType) {
			case 1:
				hintWord = LocalLang.INTER_STATE_ERR;
				break;
			case 8:
				hintWord = LocalLang.INTER_BABY_TIME_NO_REACHED;
				break;
			case 10:
				hintWord = LocalLang.INTER_HAVING_BABY;
				break;
			case 7:
				hintWord = LocalLang.INTER_NEED_REST;
				break;
			case 6:
				hintWord = LocalLang.INTER_NO_CNT;
				break;
			case 3:
				hintWord = LocalLang.INTER__NO_LOVE;
				break;
			case 5:
				hintWord = LocalLang.INTER_NOT_HIT_RATE;
				break;
			case 9:
				hintWord = LocalLang.INTER_SEX_SAME;
				break;
			case 2:
				hintWord = LocalLang.INTER_VAL_NO_ENOUGH;
				break;
			case 11:
				hintWord = LocalLang.TOO_MORE_OTHER_RELATIVE;
				break;
			case 12:
				hintWord = LocalLang.HAS_BLOOD_RELATION;
				break;
			}
			
			if(hintWord != null)
			{
				// The lambda captures hintWord, so the alert shows the text chosen above when the
				// main thread runs it.
				GameBridge.yxClient.DispatchToMainThread((param) =>{TipMgr.i.Alert(hintWord);}, null);
			}
			
			base.DoFail(dto);
			
			switch (dto.cmd) {
			case "1":
				DoGet (dto);
				break;
			case "5":
			case "8":
			case "6":
			case "9":
			case "16":
			case "4":
			case "7":
			case "2":
			case "15":
			case "10":
			case "11":
			case "12":
			case "13":
			case "14":
			case "17":
			case "3":
				DoUpd (dto);
				break;
			}
		}
		
		private void DoUpd (BaseDto dto)
		{
			InterDto interDto = dto as InterDto;

			
			Com.Zalsafen.Common.JSON.JSONObject recv = dto.resposeJSON;
			InterMgr.i.ParseUpd (recv);
			UserMgr.i.ParseUserData (recv);
			BagMgr.i.ParseDataAndAddItem (dto.resposeJSON.GetRecd<System.Collections.Hashtable>("bag_data"), UserMgr.i.strMyUserId, false, false, false);
			PetDataMgr.i.ParsePetData (recv);

			// pets_id is read from the sent request, so the pet checked is the one the player
			// acted on; conceive progress counts only if that pet now conceives and the request
			// named a target pet.
			int pet_id = dto.resposeJSON.GetSend<int>("pets_id");
			PetData pet = PetDataMgr.i.GetPetData(pet_id);
			if(pet != null && pet.IsConceive && interDto.tPetId != 0)
			{
				TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_CONCEIVE, 1, true, string.Empty, false);
			}

			switch (dto.cmd) {
			case "2":
				break;
			case "15":
				TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_BEAR, 1, true, string.Empty, false);
				AchievementMgr.i.UpdateAchievementProgress(ETaskActionType.E_BEAR, 1, true);
				break;
			case "4":
				break;
			case "5":
				TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_SAY_LOVE, 1, true, string.Empty, false);
				break;
			case "8":
				TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_PROPOSE, 1, true, string.Empty, false);
				break;
			default:
				break;
			}
			// Every DoUpd call ends here, failures included; for example a successful code 15 adds
			// one to the bear task and achievement and then one to say-hello.
			TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_SAY_HELLO, 1, true, string.Empty, false);

		}
		
		private void DoGet (BaseDto dto)
		{
			InterMgr.i.ParseGet (dto, true);
		}
	}
}
