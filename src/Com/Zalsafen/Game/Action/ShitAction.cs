/*
 * Handles the server's replies for this action, choosing the work by dto.cmd. On success, command
 * "1" hands the received "shit_data" table for the target user to ShitMgr.ParseShit. Command "3"
 * parses one record, stores it in ShitMgr under the target user and sets it on the dto's ShitDto.
 * On failure, only command "2" does anything: it queues an alert through
 * client.DispatchToMainThread, so the tip is raised from the main thread. Both overrides run the
 * base implementation before their own switch.
 */
using Com.Zalsafen.Common.Action;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Manager;
namespace Com.Zalsafen.Game.Action
{
    using System.Collections;

    public class ShitAction : AbstractBaseAction
    {
        public ShitAction()
        {

        }


        public override void DoSuccess(BaseDto dto)
        {
            base.DoSuccess(dto);
            // Commands without a case, and any unknown command, fall to default and do nothing
            // beyond the base call.
            switch (dto.cmd)
            {
                case "1": DoGet(dto); break;
                case "2": DoBack(dto); break;
                case "3": DoCreate(dto); break;
                default: break;
            }
        }

        public override void DoFail(BaseDto dto)
        {
            base.DoFail(dto);
            switch (dto.cmd)
            {
                case "1": break;
                case "2": DoBackFail(dto); break;
                case "3": break;
                default: break;
            }
        }

        private void DoGet(BaseDto dto)
        {
            ShitDto d = dto.ParseDto<ShitDto>();
            // The whole "shit_data" table is passed on as is, keyed by d.tUserId, so the records
            // belong to the user the request targeted.
            Hashtable shitDatas = dto.resposeJSON.GetRecd<Hashtable>("shit_data");

            ShitMgr.i.ParseShit(d.tUserId, shitDatas);
        }

        private void DoBack(BaseDto dto)
        {
            ShitDto d = dto.ParseDto<ShitDto>();
        }

        private void DoCreate(BaseDto dto)
        {
            ShitDto d = dto.ParseDto<ShitDto>();
            Hashtable shitData = dto.resposeJSON.GetRecd<Hashtable>("shit_data");
            // When the reply has no "shit_data", nothing is stored and the dto's shit field keeps
            // whatever it held.
            if (shitData != null)
            {
                // The parse happens before AddShitData, because the same ShitData object is both
                // saved under tUserId and placed on the dto.
                ShitData shit = ShitMgr.i.ParseOne(shitData);
                //保存拉屎数据
                ShitMgr.i.AddShitData(d.tUserId, shit);
                //设置拉屎数据
                dto.ParseDto<ShitDto>().shit = shit;
            }
        }

        private void DoBackFail(BaseDto dto)
        {
            // The parameter is null because DoBackFailTip ignores it and only shows a fixed
            // localized message.
            client.DispatchToMainThread(new ParamDtoDelegate(DoBackFailTip), (BaseDto)null);
        }

        private void DoBackFailTip(object param)
        {
            TipMgr.i.Alert(LocalLang.SHIT_ALREADY_BACKED);
        }
    }
}
