/*
 * Applies the results of practice commands 100 to 103 to user, pet and bag state, then recomputes
 * training task progress for the trained pet. PetAction forwards these same commands here.
 */
namespace Com.Zalsafen.Game.Action
{
    using Com.Zalsafen.Common.Action;
    using Com.Zalsafen.Common.JSON;
    using Com.Zalsafen.Common.Tool;
    using Com.Zalsafen.Game.Manager;
    using Com.Zalsafen.Game.Tool;
    using System;
    using System.Collections;

    public class PracticeAction : AbstractBaseAction
    {
        public override void DoSuccess(BaseDto dto)
        {
            string cmd = dto.cmd;
            switch (cmd)
            {
                case "100":
                case "101":
                case "102":
                case "103":
                    UserMgr.i.ParseUserData(dto.resposeJSON);
                    PetDataMgr.i.ParsePetData(dto.resposeJSON);
                    // The bag update is skipped when the response has no bag_data, while user and
                    // pet data are parsed on every practice command.
                    if (dto.resposeJSON.GetRecd<Hashtable>("bag_data") != null)
                    {
                        BagMgr.i.UpdateItem(dto.resposeJSON.GetRecd<Hashtable>("bag_data"), UserMgr.i.strMyUserId);
                    }
                    this.ParsePracticeDataForTask(dto.resposeJSON);
                    break;
            }
        }

        /// <summary>
        /// Only retType 10005 is handled: it shows LocalLang.ENERGY_SHORTAGE through NoticeUI on
        /// the main thread. Other failures are silent.
        /// </summary>
        public override void DoFail(BaseDto dto)
        {
            if (dto.retType.ToString() == "10005")
            {
                GameBridge.yxClient.DispatchToMainThread(delegate (object param) {
                    NoticeUI.INote(LocalLang.ENERGY_SHORTAGE);
                }, null);
            }
        }

        /// <summary>
        /// A null json returns without change. Reads pets_id from pets_data and, only for a pet
        /// owned by the local user, sends IsFinishRankActionNum for ranks "1", "2" and "3" as
        /// progress to the three star-level training tasks.
        /// </summary>
        public void ParsePracticeDataForTask(JSONObject json)
        {
            if (json == null)
            {
                return;
            }
            Hashtable recd = json.GetRecd<Hashtable>("pets_data");
            int val = CommonUtils.GetVal<int>(recd, "pets_id");
            PetData data = PetDataMgr.i.GetPetData(val);
            if ((data != null) && (data.userId == UserMgr.i.MyUserId))
            {
                TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_TRAIN_PET_1STAR_ALL_COMPLETE, data.IsFinishRankActionNum("1"), true, string.Empty, false);
                TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_TRAIN_PET_2STAR_ALL_COMPLETE, data.IsFinishRankActionNum("2"), true, string.Empty, false);
                TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_TRAIN_PET_3STAR_ALL_COMPLETE, data.IsFinishRankActionNum("3"), true, string.Empty, false);
            }
        }
    }
}
