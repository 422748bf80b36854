/*
 * Builds GiftDto requests with msg "gift". GetFreshNewsData mirrors the fresh-news flow: it first
 * invokes any local-data callback, then sends only when time limiting is off or
 * GiftMgr.i.NeedUpdateUI() is true.
 */
#region using

using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Manager;

#endregion

namespace Com.Zalsafen.Game.Logic
{
    public class GiftLogic : ABaseLogic
    {
        public void SendGift(GiftDto dto)
        {
            dto.msg = "gift";
            dto.cmd = "2";
            SendHTTPRequest(dto);
        }

        public void GetFreshNewsData(GiftDto dto)
        {
            dto.msg = "gift";
            dto.cmd = "1";
            if (dto.uiLocalDataCallback != null)
            {
                DebugTool.Log("uiLocalDataCallback: not null ");
                dto.uiLocalDataCallback.Invoke(dto);
            }

            if (!dto.needToLimitTime || (dto.needToLimitTime && GiftMgr.i.NeedUpdateUI()))
            {
                SendHTTPRequest(dto);
            }
        }

        public void ThksBack(GiftDto dto)
        {
            dto.msg = "gift";
            dto.cmd = "6";
            SendHTTPRequest(dto);
        }

        public void OpenGift(GiftDto giftDto)
        {
            // No cmd is set here, so the request uses whatever cmd the caller already put on
            // giftDto.
            giftDto.msg = "gift";
            SendHTTPRequest(giftDto);
        }
    }
}
