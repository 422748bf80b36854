using Com.Zalsafen.Common.Const;
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Common.Logic.Impl
{
    /// <summary>
    /// The first request of a session: it tells the server the client's platform, device and
    /// version, and gets back the versions, folders and switches (HandShakeAction reads them).
    /// </summary>
    public class HandShakeLogic : ABaseLogic
    {
        public void HandShake(BaseDto dto)
        {
            DebugTool.Log("[HandShakeLogic.HandShake]");
            dto.msg = HandShakeConst.MSG_VAL;
            dto.cmd = HandShakeConst.CMD_HANDSHAKE;
            SendHTTPRequest(dto);
        }
    }
}
