/*
 * On a cmd 2 success response, hands the same dto in turn to the message, gift, interaction,
 * friend-online and public-notice managers, each reading its own part. The notice manager receives
 * only the gg_data record.
 */
namespace Com.Zalsafen.Game.Action
{
    using Com.Zalsafen.Common.Action;
    using Com.Zalsafen.Game.Manager;
    using System;
    using System.Collections;

    public class PingPongAction : AbstractBaseAction
    {
        public override void DoSuccess(BaseDto dto)
        {
            base.DoSuccess(dto);
            string cmd = dto.cmd;
            switch (cmd)
            {
                case "2":
                    this.pingPongData(dto);
                    break;
            }
        }

        private void pingPongData(BaseDto dto)
        {
            MsgMgr.i.ParseMsgData(dto);
            GiftMgr.i.ParseMsgData(dto);
            InterMgr.i.ParseGetFromPingPong(dto);
            FrdMgr.i.ParseOnline(dto);
            PublicNoticeMgr.i.ParseRecord(dto.GetRecd<Hashtable>("gg_data"));
        }
    }
}
