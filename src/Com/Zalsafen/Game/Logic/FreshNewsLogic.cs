/*
 * Loads fresh-news data under msg "msg". Any local-data callback is invoked first, then a server
 * request follows unless time limiting is on and FreshNewsMgr says no update is due.
 */
#region using

using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Manager;

#endregion

namespace Com.Zalsafen.Game.Logic
{
    public class FreshNewsLogic : ABaseLogic
    {
        public void GetFreshNewsData(FreshNewsDto dto)
        {
            dto.msg = "msg";
            dto.cmd = "1";
            if (dto.uiLocalDataCallback != null)
            {
                DebugTool.Log("uiLocalDataCallback: not null ");
                dto.uiLocalDataCallback.Invoke(dto);
            }

            if (!dto.needToLimitTime || (dto.needToLimitTime && FreshNewsMgr.i.NeedUpdateUI()))
            {
                // curMaxId is read from FreshNewsMgr right before sending.
                dto.curMaxId = FreshNewsMgr.i.GetMaxId();
                SendHTTPRequest(dto);
            }
        }
    }
}
