/*
 * Handles public notice responses. Cmd 1 and 2 pass the dto to PublicNoticeMgr.ParseData, cmd 3
 * deletes a message, and any other cmd is ignored. Both success and failure log the received
 * record first. On failure only cmd 2 is handled, showing the dirty-word alert when retType reads
 * 10007.
 */
namespace Com.Zalsafen.Game.Action
{
    using Com.Zalsafen.Common.Action;
    using Com.Zalsafen.Common.JSON;
    using Com.Zalsafen.Common.Tool;
    using Com.Zalsafen.Game.Dto;
    using Com.Zalsafen.Game.Manager;
    using System;

    public class PublicNoticeAction : AbstractBaseAction
    {
        public override void DoSuccess(BaseDto dto)
        {
            base.DoSuccess(dto);
            JSONObject resposeJSON = dto.resposeJSON;
            DebugTool.Log(new object[] { "接收到公告的消息" });
            DebugTool.Log(new object[] { "RecdDataJosn:" + resposeJSON.RecdDataJosn });
            string cmd = dto.cmd;
            switch (cmd)
            {
                case "1":
                case "2":
                    PublicNoticeMgr.i.ParseData(dto as PublicNoticeDto);
                    // Cmd 2 shares parsing with cmd 1, but also counts one sent notice toward both
                    // the achievement and the task of type E_SEND_GLOBAL_NOTICE.
                    if ("2" == dto.cmd)
                    {
                        AchievementMgr.i.UpdateAchievementProgress(ETaskActionType.E_SEND_GLOBAL_NOTICE, 1, true);
                        TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_SEND_GLOBAL_NOTICE, 1, true, string.Empty, false);
                    }
                    break;

                case "3":
                    // The as-cast yields null when the dto is not a PublicNoticeDto.
                    PublicNoticeMgr.i.DelMsg(dto as PublicNoticeDto);
                    break;
            }
        }

        public override void DoFail(BaseDto dto)
        {
            base.DoFail(dto);
            JSONObject resposeJSON = dto.resposeJSON;
            DebugTool.Log(new object[] { "接收到公告失败的消息" });
            DebugTool.Log(new object[] { "RecdDataJosn:" + resposeJSON.RecdDataJosn });
            string cmd = dto.cmd;
            switch (cmd)
            {
                case "2":
                    if (dto.retType.ToString() == "10007")
                    {
                        TipMgr.i.Alert(LocalLang.DIRTY_WORD);
                    }
                    break;
            }
        }
    }
}
