/*
 * Applies bag-related server replies to the shared bag, user, task and achievement managers,
 * chosen by the reply's command string. Loading (1), using consumables (5), visiting a room (8),
 * changing clothes (4) and buying extension cards (10) change state. Commands 6, 9 and 11 reach
 * handlers that do nothing. Most handlers first update grid capacity from cell_cnt, then add items
 * from bag_data, then sync user data.
 */
using System;
using System.Collections;
using Com.Zalsafen.Common.Action;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;

namespace Com.Zalsafen.Game.Action
{
	public class BagAction : AbstractBaseAction
	{
		public BagAction ()
		{
		}

		#region use
		public override void DoSuccess(BaseDto dto)
		{
			base.DoSuccess (dto);
			DebugTool.Log ("[BagAction.DoSuccess]");
			switch (dto.cmd) {
			case "1":
				ParseBagData (dto);
				break;
			case "5":
				ParseUseDisposable (dto);
				break;
			case "8"://探房
				ParseUserData (dto);
				break;
			case "6":
				ParsePlacePaint (dto);
				break;
			case "4":
				ParseChgCloth (dto);
				break;
			case "9":
				ParseRepaire (dto);
				break;
			case "10":
				ParaseBuyExtendBagCard(dto);
				break;
			case "11":
				ParseCompoundMsg (dto);
				break;
			}
		}

		void ParseRepaire(BaseDto dto){
		}

		/// <summary>
		/// Updates only items BagMgr already holds under the same key; keys with no matching item
		/// are skipped, not added.
		/// </summary>
		void ParseChgCloth(BaseDto dto){
			Hashtable h = dto.resposeJSON.GetRecd<Hashtable> ("bag_data");
			IDictionaryEnumerator itor = h.GetEnumerator ();
			while (itor.MoveNext ()) {
				string key = itor.Key as string;
				Hashtable value = h.GetVal<Hashtable> (key);
				BagItem item=BagMgr.i.GetItemByKey(key);
				if(item!=null){
					BagMgr.i.ParseBagItem(item,value,UserMgr.i.strMyUserId);
				}
			}
		}

		void ParsePlacePaint(BaseDto dto){
			
		}

		/// <summary>
		/// t_user_id comes from the sent request, not the reply. Visiting your own room counts
		/// toward the gold-gain achievement, while visiting a friend's counts toward both the
		/// help-friend achievement and task. User data is parsed in either case.
		/// </summary>
		void ParseUserData(BaseDto dto){
			if (dto == null) {
				return;
			}
			int tUid = dto.resposeJSON.GetSend<int> ("t_user_id");
			if (tUid == UserMgr.i.MyUserId) {
				AchievementMgr.i.UpdateAchievementProgress (ETaskActionType.E_GAINS_GOLD_NUM, 1, true);
			} else {
				AchievementMgr.i.UpdateAchievementProgress (ETaskActionType.E_HELP_FRD_GAIN_GOLDS, 1, true);	
				TaskMgr.i.UpdateTaskProgress (ETaskActionType.E_HELP_FRD_GAIN_GOLDS, 1);
			}

			UserMgr.i.ParseUserData(dto.resposeJSON);
		}

		/// <summary>
		/// Capacity is updated before items are added, so the new cells exist when AddItem runs.
		/// </summary>
		void ParaseBuyExtendBagCard(BaseDto dto){
			if (dto.resposeJSON.RecdHasKey ("cell_cnt")) {
				BagMgr.i.ParseBagGrid (dto.resposeJSON.GetRecd<Hashtable> ("cell_cnt"));
			}
			Hashtable h = dto.resposeJSON.GetRecd<Hashtable> ("bag_data");
			if (h != null) {
				IDictionaryEnumerator itor = h.GetEnumerator ();
				while (itor.MoveNext ()) {
					string key = itor.Key as string;
					Hashtable value = h.GetVal<Hashtable> (key);
					BagMgr.i.AddItem(value);
				
				}
			}
		}

		/// <summary>
		/// Shared bag and user updates run for every item. The used item's config then picks extra
		/// effects: Sub 4 counts as caring for a sick pet, and Sub 13 re-parses bag, user, pet,
		/// money and activity data. pets_data is applied last whenever present, whatever the item
		/// type.
		/// </summary>
		void ParseUseDisposable(BaseDto dto){
			if (dto.resposeJSON.RecdHasKey ("cell_cnt")) {
				BagMgr.i.ParseBagGrid (dto.resposeJSON.GetRecd<Hashtable> ("cell_cnt"));
			}
			Hashtable h = dto.resposeJSON.GetRecd<Hashtable> ("bag_data");
			if (h != null) {
				IDictionaryEnumerator itor = h.GetEnumerator ();
				while (itor.MoveNext ()) {
					string key = itor.Key as string;
					Hashtable value = h.GetVal<Hashtable> (key);
					BagMgr.i.AddItem(value);

				}
			}
			Hashtable uH = dto.resposeJSON.GetRecd<Hashtable> ("user_data");
			if (uH != null) {
				UserMgr.i.ParseUserData (uH, true);
			}
			// The item id comes from the request-side BagDto, so the config lookup matches the
			// item that was used.
			BagDto dDto = dto.ParseDto<BagDto>();
			StdItem sItem = ItemMgr.i.GetStdItem (dDto.itemId);
			if (sItem.Sub == 4) {
				TaskMgr.i.UpdateTaskProgress (ETaskActionType.E_CARE_ILL_PET_HEALTH, 1);
				AchievementMgr.i.UpdateAchievementProgress (ETaskActionType.E_CARE_ILL_PET_HEALTH, 1, true);
			}
			//提升容量的道具
			if (sItem.Sub == 13) {
				Hashtable bagH = dto.resposeJSON.GetRecd<Hashtable> ("bag_data");
				if (bagH != null) {
					//更新领养背包格子容量
					BagMgr.i.ParseDataAndAddItem (bagH, UserMgr.i.strMyUserId, false, false, true);
				}

				Hashtable userH = dto.resposeJSON.GetRecd<Hashtable> ("user_data");
				if (userH != null) {
					//更新领养背包容量
					UserMgr.i.ParseUserData (userH, true);
				}

				//解析相关的种族
				GameBridge.yxClient.logicMgr.GetLogic <PetLogic> ().ParsePetsData (dto.resposeJSON,UserMgr.i.MyUserData);
				TaskMgr.i.ParseMoneyData(dto.resposeJSON,UserMgr.i.MyUserData);
				
				// Only when activity data comes back is the prize popup shown, using the reply's
				// item_id and num.
				Hashtable actH =dto.GetRecd<Hashtable>("activity_data");
				if(actH!=null)
				{
					ActivityMgr.i.ParseActivityData(actH);
					
					string itemId = dto.GetRecd<string>("item_id");
					int num=dto.GetRecd<int>("num");
					StdItem current = ItemMgr.i.GetStdItem (itemId);
					if (sItem != null)
					{
						UserUpgradeUI.OpenUIStdItem (E_UPGRADE_UI_TYPE.E_GOT_PRIZE, current, string.Empty,num);
					}
				}
			}
			//保险更换成功
			if (dto.resposeJSON.RecdHasKey ("pets_data")) {
				Hashtable h1 = dto.resposeJSON.GetRecd<Hashtable> ("pets_data");
				PetDataMgr.i.ParsePetData (h1, true);
			}
		}

		#endregion

		/// <summary>
		/// bag_data nests the grid counts under cell_cnt and the item list under bag_data_json.
		/// </summary>
		void ParseBagData(BaseDto dto){
			JSONObject json = dto.resposeJSON;
			DebugTool.Log ("[UserAction.ParseBagData]");

			Hashtable h = json.GetRecd<Hashtable> ("bag_data");

			// Grid capacity is applied only when the bag belongs to the local user, so viewing
			// another player's bag leaves your own capacity alone. Items are still parsed under
			// the target user's id.
			if (dto.ParseDto <BagDto> ().tUserId == UserMgr.i.strMyUserId) {
				BagMgr.i.ParseBagGrid(CommonUtils.GetVal<Hashtable> (h,"cell_cnt"));
			}
			Hashtable bagHh = CommonUtils.GetVal<Hashtable> (h,"bag_data_json");
			BagMgr.i.ParseDataAndAddItem (bagHh, (dto as BagDto).tUserId);
		}

		public void ParseCompoundMsg(BaseDto dto){
			JSONObject json = dto.resposeJSON;
		}

		void DoCompoundFail(BaseDto dto){
			JSONObject json = dto.resposeJSON;
		}


		/// <summary>
		/// Only command 11 routes to a handler; all other failures pass silently.
		/// </summary>
		public override void DoFail (BaseDto dto)
		{
			switch (dto.cmd) {
			case "9":
				break;
			case "11":
				DoCompoundFail (dto);
				break;
			}
		}
	}
}
