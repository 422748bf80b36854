/*
 * Handles task panel replies. Commands "1", "2" and "4" pass the dto as a TaskDto to
 * TaskMgr.ParseData. Command "3" parses the same way. Then, if the committed task string contains
 * 100021, it queues a fireworks launch on the main thread. The launch is attached to the bound
 * object of the currently selected own pet. When ParkFireWorkUI is open, a play message with the
 * other-player position is also sent.
 */
using Com.Zalsafen.Game.Tool;
using UnityEngine;

namespace Com.Zalsafen.Game.Action
{
    using Common.Action;
    using Common.Tool;
    using Common.JSON;
    using Dto;
    using Manager;

    public class TaskAction : AbstractBaseAction
    {
        public override void DoSuccess(BaseDto dto)
        {
            base.DoSuccess(dto);
            JSONObject resp = dto.resposeJSON;
            DebugTool.Log("接收到任务面板的消息");
            DebugTool.Log("RecdDataJosn:" + resp.RecdDataJosn);
            switch (dto.cmd)
            {
                case "1":
                // The "as" cast yields null when the dto is not a TaskDto, and that null is what
                // ParseData then receives.
                case "4": TaskMgr.i.ParseData(dto as TaskDto); break;
                case "2": TaskMgr.i.ParseData(dto as TaskDto); break;
                case "3":
                    TaskDto d = dto as TaskDto;
                    TaskMgr.i.ParseData(d);
                    if (!CommonUtils.IsEmpty(d.strCommitTask))
                    {
                        // This is a substring test on strCommitTask, so it passes whenever those
                        // digits appear anywhere in the string.
                        if (d.strCommitTask.Contains(100021.ToString()))
                        {
                            // FireworksMgr.curPlayFireId is read when the dispatch is queued and
                            // arrives as param. The launch uses that id even if the field changes
                            // before the lambda runs.
                            GameBridge.yxClient.DispatchToMainThread((param) =>
                            {
                                int id = (int)param;
                                // 自动放烟花
                                FireworksMgr.i.PlayFireWork(id, PetAICtrl.i.GetBind(GlobalParameters.CurSelectedMyPetData.PetKey).gameObject);
                                // The play message is sent only when a ParkFireWorkUI instance
                                // exists. The firework itself plays either way.
                                if (ParkFireWorkUI.i != null)
                                {
                                    //发送CPU放烟花缓冲更新
                                    ParkFireWorkUI.i.SendPlayFireWorkMsg(id, FireworksMgr.i.GetOtherPlayPositon(PetAICtrl.i.GetBind(GlobalParameters.CurSelectedMyPetData.PetKey).gameObject));
                                }
                            }, FireworksMgr.curPlayFireId);
                        }
                    }
                    break;
            }
        }
    }
}
