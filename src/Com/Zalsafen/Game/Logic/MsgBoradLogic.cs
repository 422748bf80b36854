/*
 * Sends message-board requests over HTTP under the "msg_board" message, using commands 1 to 4.
 * Fetch, post and delete attach MsgBoradMgr.i.GetMaxId() as curMaxId; clear does not. Fetching may
 * answer from local data alone, depending on the dto's time-limit flag.
 */
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.Tool;
using UnityEngine;
namespace Com.Zalsafen.Game.Logic
{
    public class MsgBoradLogic : ABaseLogic
    {

        public MsgBoradLogic()
            : base()
        {

        }

        /// <summary>
        /// 获取留言内容
        /// </summary>
        /// <param name="dto"></param>
        public void GetMsgBoradData(MsgBoradDto dto)
        {
            dto.msg = "msg_board";
            dto.cmd = "1";
            // When set, the local-data callback runs synchronously with the dto before any request
            // is considered, even when no request is sent afterwards.
            if (dto.uiLocalDataCallback != null)
            {
                DebugTool.Log("uiLocalDataCallback: not null ");
                dto.uiLocalDataCallback(dto);
            }
            DebugTool.Log("NeedUpdateUI--------------------------------needToLimitTime:" + dto.needToLimitTime);
            DebugTool.Log("NeedUpdateUI--------------------------------NeedUpdateUI:" + MsgBoradMgr.i.NeedUpdateUI());
            // Equivalent to !needToLimitTime || NeedUpdateUI(): without the limit flag a request
            // always goes out, and with it only when the manager reports an update is due.
            if (dto.needToLimitTime == false || (dto.needToLimitTime == true && MsgBoradMgr.i.NeedUpdateUI()))
            {
                DebugTool.Log("NeedUpdateUI--------------------------------");
                DebugTool.Log("NeedUpdateUI");
                dto.curMaxId = MsgBoradMgr.i.GetMaxId();
                SendHTTPRequest(dto);
            }
        }

        /// <summary>
        /// 添加留言
        /// </summary>
        /// <param name="dto"></param>
        public void LeaveMsg(MsgBoradDto dto)
        {
            dto.msg = "msg_board";
            dto.cmd = "2";
            dto.curMaxId = MsgBoradMgr.i.GetMaxId();
            SendHTTPRequest(dto);
        }

        /// <summary>
        /// 删除留言
        /// </summary>
        /// <param name="dto"></param>
        public void DelMsg(MsgBoradDto dto)
        {
            dto.msg = "msg_board";
            dto.cmd = "3";
            dto.curMaxId = MsgBoradMgr.i.GetMaxId();
            SendHTTPRequest(dto);
        }

        /// <summary>
        /// 清除留言
        /// </summary>
        /// <param name="dto"></param>
        public void ClearMsg(MsgBoradDto dto)
        {
            dto.msg = "msg_board";
            dto.cmd = "4";
            SendHTTPRequest(dto);
        }
        

    }
}
