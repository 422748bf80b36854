/*
 * Turns park server responses into park scene updates: DoSuccess picks a parser by the cmd string.
 * The parser reads the "park_data" record and copies the fields it needs into a ParkDto or
 * ParkSyncDto obtained from GameBridge.dtoMgr. It then sets a Park or ParkFireWorkUI method as
 * uiCallback and runs ExecuteUICallback. The lobby list is the exception: it is written onto the
 * incoming dto's retData and no callback runs. Some parsers first compare user ids with
 * UserMgr.i.MyUserId, to skip the local user's echoes or messages aimed at someone else. Exit,
 * sync and block messages also update UserMgr or ParkMgr state.
 */
namespace Com.Zalsafen.Game.Action
{
    using Com.Zalsafen.Common.Action;
    using Com.Zalsafen.Common.JSON;
    using Com.Zalsafen.Common.Tool;
    using Com.Zalsafen.Game.Dto;
    using Com.Zalsafen.Game.Manager;
    using Com.Zalsafen.Game.Tool;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    public class ParkAction : AbstractBaseAction
    {
        /// <summary>
        /// Logs the raw response, then dispatches on cmd; a cmd with no case here falls out of the
        /// switch and nothing happens. Each parser reads only its own park_data keys, so a new
        /// command needs a case plus a parser that sets the fields its handler reads.
        /// </summary>
        public override void DoSuccess(BaseDto dto)
        {
            DebugTool.Log(new object[] { dto.resposeJSON });
            string cmd = dto.cmd;
            switch (cmd)
            {
                case "3":
                    this.ParseUseItem(dto);
                    break;

                case "4":
                    this.ParseSyncData(dto);
                    break;

                case "5":
                    this.ParseExitRoom(dto);
                    break;

                case "6":
                    this.ParseEndUseFacilities(dto);
                    break;

                case "1":
                    this.ParseParkLobbyHouseData(dto);
                    break;

                case "2":
                    this.ParseUseFacilities(dto);
                    break;

                case "7":
                    this.ParseRun(dto);
                    break;
                case "8":
                    this.ParseClothes(dto);
                    break;
                case "9":
                    this.ParseSetBubbleType(dto);
                    break;
                case "10":
                    this.ParseFireWork(dto);
                    break;

                case "11":
                    this.ParseAddBlock(dto);
                    break;

                case "12":
                    this.ParseRemoveBlock(dto);
                    break;
                    
                case "13":
                    this.ParseStartInter(dto);
                    break;

                case "14":
                    this.ParseEndInterFood(dto);
                    break;
            }
        }

        /// <summary>
        /// Fills every interaction field before checking the sender, then returns when user_id is
        /// the local user, so Park.ins.StartInter only runs for interactions started by other
        /// players. Example: a message with user_id 5 is dropped on user 5's client, but on user
        /// 9's client it reaches StartInter with tUserId, interCmd, interVal and bagItemId set.
        /// </summary>
        private void ParseStartInter(BaseDto dto)
        {
            JSONObject jSONObject = dto.resposeJSON;
            System.Collections.Hashtable table = jSONObject.GetRecd<System.Collections.Hashtable>("park_data");
            ParkDto dto2 = GameBridge.dtoMgr.GetDto<ParkDto>();
            dto2.userId = CommonUtils.GetVal<int>(table, "user_id");
            dto2.tUserId = CommonUtils.GetVal<int>(table, "t_user_id");
            dto2.interCmd = CommonUtils.GetVal<string>(table, "inter_cmd");
            dto2.interVal = CommonUtils.GetVal<int>(table, "inter_value");
            dto2.bagItemId = CommonUtils.GetVal<string>(table, "item_id");
            if (dto2.userId == UserMgr.i.MyUserId)
            {
                return;
            }
            dto2.uiCallback = new ParamDtoDelegate(Park.ins.StartInter);
            dto2.ExecuteUICallback();
        }

        /// <summary>
        /// Uses the same sender filter as ParseStartInter, but only the two ids are copied before
        /// Park.ins.EndInterFood runs.
        /// </summary>
        private void ParseEndInterFood(BaseDto dto)
        {
            JSONObject jSONObject = dto.resposeJSON;
            System.Collections.Hashtable table = jSONObject.GetRecd<System.Collections.Hashtable>("park_data");
            ParkDto dto2 = GameBridge.dtoMgr.GetDto<ParkDto>();
            dto2.userId = CommonUtils.GetVal<int>(table, "user_id");
            dto2.tUserId = CommonUtils.GetVal<int>(table, "t_user_id");
            if (dto2.userId == UserMgr.i.MyUserId)
            {
                return;
            }
            dto2.uiCallback = new ParamDtoDelegate(Park.ins.EndInterFood);
            dto2.ExecuteUICallback();
        }

        /// <summary>
        /// The check here is on the target, not the sender: only the client whose user is t_user_id
        /// acts. The block list is refreshed through Park.ins.FreshBlock only when
        /// ParkMgr.i.RemoveBlockData returns true, so a message that changes nothing in ParkMgr
        /// leaves the UI alone.
        /// </summary>
        private void ParseRemoveBlock(BaseDto dto)
        {
            JSONObject jSONObject = dto.resposeJSON;
            System.Collections.Hashtable table = jSONObject.GetRecd<System.Collections.Hashtable>("park_data");
            ParkDto dto2 = GameBridge.dtoMgr.GetDto<ParkDto>();
            dto2.userId = CommonUtils.GetVal<int>(table, "user_id");
            dto2.tUserId = CommonUtils.GetVal<int>(table, "t_user_id");
            if (dto2.tUserId != UserMgr.i.MyUserId)
            {
                return;
            }
            if (ParkMgr.i.RemoveBlockData(dto2.userId, dto2.tUserId))
            {
                dto2.uiCallback = new ParamDtoDelegate(Park.ins.FreshBlock);
                dto2.ExecuteUICallback();
            }
        }

        /// <summary>
        /// Mirrors ParseRemoveBlock for adding: only the target acts, and FreshBlock runs only when
        /// ParkMgr.i.AddBlock returns true.
        /// </summary>
        private void ParseAddBlock(BaseDto dto)
        {
            JSONObject jSONObject = dto.resposeJSON;
            System.Collections.Hashtable table = jSONObject.GetRecd<System.Collections.Hashtable>("park_data");
            ParkDto dto2 = GameBridge.dtoMgr.GetDto<ParkDto>();
            dto2.userId = CommonUtils.GetVal<int>(table, "user_id");
            dto2.tUserId = CommonUtils.GetVal<int>(table, "t_user_id");
            if (dto2.tUserId != UserMgr.i.MyUserId)
            {
                return;
            }
            if (ParkMgr.i.AddBlock(dto2.userId, dto2.tUserId))
            {
                dto2.uiCallback = new ParamDtoDelegate(Park.ins.FreshBlock);
                dto2.ExecuteUICallback();
            }
        }

        /// <summary>
        /// Every firework message reaches ParkFireWorkUI.i.FireWorkCallBack, whoever sent it. Task
        /// progress is scheduled as well only when the sender is the local user and fireworkId
        /// resolves to a FireWorkEffectItem. An unknown id skips the tasks but still runs the UI
        /// callback.
        /// </summary>
        private void ParseFireWork(BaseDto dto)
        {
            JSONObject jSONObject = dto.resposeJSON;
            System.Collections.Hashtable table = jSONObject.GetRecd<System.Collections.Hashtable>("park_data");
            ParkDto dto2 = GameBridge.dtoMgr.GetDto<ParkDto>();
            dto2.userId = CommonUtils.GetVal<int>(table, "user_id");
            dto2.position = CommonUtils.GetVal<string>(table, "position");
            dto2.fireworkId = CommonUtils.GetVal<int>(table, "firework_id");
            if (dto2.userId == UserMgr.i.MyUserId)
            {
                FireWorkEffectItem fireWorkItem = FireworksMgr.i.GetFireWorkItem(dto2.fireworkId);
                if (fireWorkItem != null)
                {
                    // Unity coroutines have to be started from the main thread, so the
                    // StartCoroutine call is wrapped in DispatchToMainThread. The lambda captures
                    // fireWorkItem, so its cost is read when the dispatch runs.
                    GameBridge.yxClient.DispatchToMainThread(new ParamDtoDelegate(delegate (BaseDto a)
                    {
                        GameBridge.yxClient.StartCoroutine(WaitForSomeTimeToPopTask(fireWorkItem.cost));
                    }), (BaseDto) null);
                }
            }
            dto2.uiCallback = new ParamDtoDelegate(ParkFireWorkUI.i.FireWorkCallBack);
            dto2.ExecuteUICallback();
        }

        /// <summary>
        /// Counts one play of any firework right away, then after a three-second WaitForSeconds
        /// (scaled game time) counts the cost-specific task. Cost 5 advances
        /// E_PARK_PLAY_5BONE_FIRE, cost 20 advances E_PARK_PLAY_20BONE_FIRE, and any other cost
        /// adds nothing more. Example: a cost-20 firework gives the generic task +1 at once and the
        /// cost-20 task +1 three seconds later.
        /// </summary>
        private System.Collections.IEnumerator WaitForSomeTimeToPopTask(int nCost)
        {
            TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_PARK_PLAY_ANY_FIRE, 1, true, string.Empty, false);
            yield return new WaitForSeconds(3f);
            if (nCost == 5)
            {
                TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_PARK_PLAY_5BONE_FIRE, 1, true, string.Empty, false);
            }
            else if (nCost == 20)
            {
                TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_PARK_PLAY_20BONE_FIRE, 1, true, string.Empty, false);
            }
        }

        /// <summary>
        /// Bubble, clothes and run updates apply no user filter, so the local user's own echoed
        /// message reaches the static Park handler just like other players' messages.
        /// </summary>
        private void ParseSetBubbleType(BaseDto baseDto)
        {
            JSONObject jSONObject = baseDto.resposeJSON;
            System.Collections.Hashtable recd = jSONObject.GetRecd<System.Collections.Hashtable>("park_data");
            ParkDto dto = GameBridge.dtoMgr.GetDto<ParkDto>();
            dto.userId = CommonUtils.GetVal<int>(recd, "user_id");
            dto.bubbleType = CommonUtils.GetVal<int>(recd, "bubble_type");
            dto.uiCallback = new ParamDtoDelegate(Park.OnBubble);
            dto.ExecuteUICallback();
        }

        /// <summary>
        /// Carries the cloth string unparsed; Park.OnCloth receives it along with the user id.
        /// </summary>
        private void ParseClothes(BaseDto baseDto)
        {
            JSONObject jSONObject = baseDto.resposeJSON;
            System.Collections.Hashtable recd = jSONObject.GetRecd<System.Collections.Hashtable>("park_data");
            ParkDto dto = GameBridge.dtoMgr.GetDto<ParkDto>();
            dto.userId = CommonUtils.GetVal<int>(recd, "user_id");
            dto.petsClothes = CommonUtils.GetVal<string>(recd, "cloth");
            dto.uiCallback = new ParamDtoDelegate(Park.OnCloth);
            dto.ExecuteUICallback();
        }

        /// <summary>
        /// Position stays a string here, and Park.OnUseRun gets it as sent; ParseSyncData, by
        /// contrast, converts positions to Vector3.
        /// </summary>
        private void ParseRun(BaseDto baseDto)
        {
            JSONObject jSONObject = baseDto.resposeJSON;
            System.Collections.Hashtable recd = jSONObject.GetRecd<System.Collections.Hashtable>("park_data");
            ParkDto dto = GameBridge.dtoMgr.GetDto<ParkDto>();
            dto.userId = CommonUtils.GetVal<int>(recd, "user_id");
            dto.position = CommonUtils.GetVal<string>(recd, "position");
            dto.uiCallback = new ParamDtoDelegate(Park.OnUseRun);
            dto.ExecuteUICallback();
        }

        public override void DoFail(BaseDto dto)
        {
            string cmd = dto.cmd;
            switch (cmd)
            {
                case "1":
                    break;
            }
        }

        /// <summary>
        /// The keys of park_data are the ids, as strings, of users who left; the values are never
        /// read. Each key other than the local user's string id is queued separately to the main
        /// thread for RemoveUser. Removals therefore happen after this method returns, one dispatch
        /// per user.
        /// </summary>
        public void ParseExitRoom(BaseDto dto)
        {
            System.Collections.Hashtable recd = dto.resposeJSON.GetRecd<System.Collections.Hashtable>("park_data");
            IDictionaryEnumerator enumerator = recd.GetEnumerator();
            while (enumerator.MoveNext())
            {
                string userIdKey = enumerator.Key as string;
                if (userIdKey == UserMgr.i.strMyUserId)
                {
                    continue;
                }
                GameBridge.yxClient.DispatchToMainThread(new CallFunc(this.RemoveUser), userIdKey);
            }
        }

        /// <summary>
        /// Main-thread end of ParseExitRoom's dispatch: param is the user id string queued there,
        /// and it is handed on to Park.RemoveLeaveUser.
        /// </summary>
        private void RemoveUser(object param)
        {
            string userId = param as string;
            Park.RemoveLeaveUser(userId);
        }

        /// <summary>
        /// No UI callback runs here: the list is stored on the incoming dto. Because of the cast,
        /// the dto must be a ParkLobbyDto, or an InvalidCastException is thrown.
        /// </summary>
        private void ParseParkLobbyHouseData(BaseDto dto)
        {
            JSONObject josn = dto.resposeJSON;
            DebugTool.Log(new object[] { "[ParkAction.ParseParkLobbyHouseData]" });
            Hashtable recd = josn.GetRecd<System.Collections.Hashtable>("park_data");
            ((ParkLobbyDto) dto).retData = this.ParseParkLobbyHouseDataList(recd);
        }

        /// <summary>
        /// Merges server counts with the default house set. Each key of table is a house id; if the
        /// prototype table knows it, its curNumber is set from the value and it is added. Each
        /// default from GetDefTenPrototype whose id is not yet listed is then appended unchanged,
        /// and the list is sorted with ParkHouseData.Compare. Example: table {"3": "8"} with
        /// defaults 1, 2, 3 yields house 3 with curNumber 8, plus houses 1 and 2 as the defaults
        /// give them, then sorted. A null table yields only the defaults, and ids without a
        /// prototype are dropped.
        /// </summary>
        private List<ParkHouseData> ParseParkLobbyHouseDataList(Hashtable table)
        {
            List<ParkHouseData> list = new List<ParkHouseData>();
            if (table != null)
            {
                foreach (string str in table.Keys)
                {
                    int id = CommonUtils.ParseInt(str);
                    ParkHouseData prototype = ParkLobbyHousePrototypeTable.i.GetPrototype(id);
                    if (prototype != null)
                    {
                        prototype.curNumber = CommonUtils.ParseInt(table[str] as string);
                        list.Add(prototype);
                    }
                }
            }
            List<ParkHouseData> defTenPrototype = ParkLobbyHousePrototypeTable.i.GetDefTenPrototype();
            for (int i = 0; i < defTenPrototype.Count; i++)
            {
                ParkHouseData item = defTenPrototype[i];
                bool flag = false;
                for (int j = 0; j < list.Count; j++)
                {
                    ParkHouseData data2 = list[j];
                    if (data2.id == item.id)
                    {
                        flag = true;
                        break;
                    }
                }
                if (!flag)
                {
                    list.Add(item);
                }
            }
            list.Sort(new Comparison<ParkHouseData>(ParkHouseData.Compare));
            return list;
        }

        private ParkHouseData ParseParkHouseData(string houseId, int curNumber)
        {
            ParkHouseData prototype = null;
            int id = CommonUtils.ParseInt(houseId);
            prototype = ParkLobbyHousePrototypeTable.i.GetPrototype(id);
            prototype.id = id;
            prototype.curNumber = curNumber;
            ParkHouseData data2 = ParkLobbyHousePrototypeTable.i.GetPrototype(prototype.id);
            prototype.name = data2.name;
            prototype.maxNumberNoneVip = data2.maxNumberNoneVip;
            prototype.maxNumberVip = data2.maxNumberVip;
            return prototype;
        }

        /// <summary>
        /// A missing park_data returns before any callback. Each value is one user's record: it is
        /// parsed into a UserData, and its park fields pets_id, cloth and position (converted by
        /// CommonUtils.ParseVector3) are set. ParkMgr.i.AddParkState then registers the user, and
        /// the full list goes to Park.OnSyncDataArrive.
        /// </summary>
        private void ParseSyncData(BaseDto dto)
        {
            JSONObject josn = dto.resposeJSON;
            System.Collections.Hashtable recd = josn.GetRecd<System.Collections.Hashtable>("park_data");
            if (recd == null)
            {
                return;
            }
            List<UserData> list = new List<UserData>();
            foreach (System.Collections.Hashtable table2 in recd.Values)
            {
                UserData item = UserMgr.i.ParseUserData(table2, false);
                // For the local user, the freshly parsed object is swapped for
                // UserMgr.i.MyUserData. The park fields below are therefore written onto the
                // existing local profile, and the list holds that same object.
                if (item.userId.ToString() == UserMgr.i.strMyUserId)
                {
                    item = UserMgr.i.MyUserData;
                }
                item.parkCurSelPetId = CommonUtils.GetVal<int>(table2, "pets_id");
                item.cloth = CommonUtils.GetVal<string>(table2, "cloth");
                string str = CommonUtils.GetVal<string>(table2, "position");
                item.parkPostion = CommonUtils.ParseVector3(str);
                list.Add(item);
                ParkMgr.i.AddParkState(item.userId);
            }
            ParkSyncDto dto2 = GameBridge.dtoMgr.GetDto<ParkSyncDto>();
            dto2.userList = list;
            dto2.uiCallback = new ParamDtoDelegate(Park.OnSyncDataArrive);
            dto2.ExecuteUICallback();
        }

        /// <summary>
        /// There is no sender filter, so item uses by the local user also come back through
        /// Park.OnUseItemMsgArrive.
        /// </summary>
        private void ParseUseItem(BaseDto baseDto)
        {
            JSONObject josn = baseDto.resposeJSON;
            System.Collections.Hashtable recd = josn.GetRecd<System.Collections.Hashtable>("park_data");
            ParkDto dto = GameBridge.dtoMgr.GetDto<ParkDto>();
            dto.userId = CommonUtils.GetVal<int>(recd, "user_id");
            dto.tUserId = CommonUtils.GetVal<int>(recd, "t_user_id");
            dto.itemId = CommonUtils.GetVal<int>(recd, "item_id");
            dto.uiCallback = new ParamDtoDelegate(Park.OnUseItemMsgArrive);
            dto.ExecuteUICallback();
        }

        /// <summary>
        /// Start and end of facility use (cmd 2 and 6) fill the same three fields and differ only
        /// in the Park handler they call.
        /// </summary>
        private void ParseUseFacilities(BaseDto baseDto)
        {
            JSONObject josn = baseDto.resposeJSON;
            System.Collections.Hashtable recd = josn.GetRecd<System.Collections.Hashtable>("park_data");
            ParkDto dto = GameBridge.dtoMgr.GetDto<ParkDto>();
            dto.userId = CommonUtils.GetVal<int>(recd, "user_id");
            dto.tUserId = CommonUtils.GetVal<int>(recd, "t_user_id");
            dto.facilities_id = CommonUtils.GetVal<int>(recd, "facilities_id");
            dto.uiCallback = new ParamDtoDelegate(Park.OnUseFacilitiesMsgArrive);
            dto.ExecuteUICallback();
        }

        private void ParseEndUseFacilities(BaseDto baseDto)
        {
            JSONObject josn = baseDto.resposeJSON;
            System.Collections.Hashtable recd = josn.GetRecd<System.Collections.Hashtable>("park_data");
            ParkDto dto = GameBridge.dtoMgr.GetDto<ParkDto>();
            dto.userId = CommonUtils.GetVal<int>(recd, "user_id");
            dto.tUserId = CommonUtils.GetVal<int>(recd, "t_user_id");
            dto.facilities_id = CommonUtils.GetVal<int>(recd, "facilities_id");
            dto.uiCallback = new ParamDtoDelegate(Park.OnEndUseFacilitiesMsgArrive);
            dto.ExecuteUICallback();
        }
    }
}
