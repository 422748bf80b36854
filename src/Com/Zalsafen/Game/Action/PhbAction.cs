/*
 * Passes cmd 1 responses to PhbMgr.i.Parse after an as-cast to PhbDto, which yields null for any
 * other dto type; other commands are ignored.
 */
namespace Com.Zalsafen.Game.Action
{
    using Com.Zalsafen.Common.Action;
    using Com.Zalsafen.Game.Dto;
    using Com.Zalsafen.Game.Manager;
    using System;

    public class PhbAction : AbstractBaseAction
    {
        public override void DoSuccess(BaseDto dto)
        {
            string cmd = dto.cmd;
            switch (cmd)
            {
                case "1":
                    PhbMgr.i.Parse(dto as PhbDto);
                    break;
            }
        }
    }
}
