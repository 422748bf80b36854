/*
 * Submits the list of changed paint items in a new PaintDto with message "paint" and command "1"
 * over HTTP; its UI callback, OnSubmitCall, does nothing with the response.
 */
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Game.Manager;
using System.Collections.Generic;

namespace Com.Zalsafen.Game.Logic
{
    public class PaintLogic : ABaseLogic
    {
        public PaintLogic()
            : base()
        {

        }

        public void SubmitPlace(List<BagItem> ls)
        {
            PaintDto dto = new PaintDto();
            dto.changedPaints = ls;
            dto.msg = "paint";
            dto.cmd = "1";
            dto.uiCallback = OnSubmitCall;
            SendHTTPRequest(dto);
        }


        private void OnSubmitCall(BaseDto baseDto)
        {

        }
    }
}
