/*
 * Requests bag index data by sending a BagIdxDto from GameTool.GetDto with cmd "1"; msg is not set
 * here.
 */
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Tool;

namespace Com.Zalsafen.Game.Logic
{
    public class BagIdxLogic : ABaseLogic
    {
        public BagIdxLogic()
        {
        }

        public void ReqGet()
        {
            BagIdxDto dto = GameTool.GetDto<BagIdxDto>();
            dto.cmd = "1";
            SendHTTPRequest(dto);
        }
    }
}
