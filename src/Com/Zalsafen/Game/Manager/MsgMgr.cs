/*
 * Turns the message part of a server reply into MsgData records, keeping only those newer than any
 * seen before and handling them in ascending id order. maxId is the state carried between calls:
 * each call drops messages at or below it, raises it message by message, then lifts it to the
 * server's reported maximum. Each new message goes to DealMsg, which queues the UI work through
 * DispatchToMainThread rather than calling it directly.
 */
using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Const;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Tool;

namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// The system messages that come with each ping-pong reply: kept in id order, and shown by
    /// their handling mode (display as a note, alert as a tip; sync ones are kept only).
    /// </summary>
    public class MsgMgr
    {
        /// <summary>
        /// The single shared instance; its maxId and msgList carry over from reply to reply.
        /// </summary>
        public static MsgMgr i = new MsgMgr();

        //最大消息id
        private int maxId = 0;

        //消息记录
        private List<MsgData> msgList = new List<MsgData>();

        /// <summary>
        /// Reads the reply's "msg_data"; a message already seen (id not above maxId) is skipped.
        /// </summary>
        public void ParseMsgData(BaseDto dto)
        {
            Hashtable table = dto.GetRecd<Hashtable>(MsgConst.DATA);
            if (table == null)
            {
                return;
            }
            Hashtable datas = CommonUtils.GetVal<Hashtable>(table, MsgConst.DATA_JSON);
            if (datas == null)
            {
                return;
            }
            List<MsgData> news = new List<MsgData>();
            foreach (object val in datas.Values)
            {
                Hashtable data = val as Hashtable;
                if (data == null)
                {
                    continue;
                }
                MsgData msg = new MsgData();
                msg.id = CommonUtils.GetVal<int>(data, MsgConst.ID);
                // Example: with maxId 5 and ids 3, 6 and 7 in the batch, 3 is dropped and 6 and 7
                // are handled.
                if (msg.id <= maxId)
                {
                    continue;
                }
                msg.msgId = CommonUtils.GetVal<string>(data, MsgConst.MSG_ID);
                msg.type = CommonUtils.GetVal<int>(data, MsgConst.TYPE);
                msg.tUserId = CommonUtils.GetVal<int>(data, "t_user_id");
                ArrayList param = CommonUtils.GetVal<ArrayList>(data, MsgConst.PARAM);
                // A missing or non-list param gives an empty array, so param is never null.
                msg.param = param == null ? new object[0] : param.ToArray();
                msg.data = data;
                news.Add(msg);
            }
            // Hashtable values come in no fixed order; sorting handles messages oldest first and
            // leaves maxId at the highest id.
            news.Sort((a, b) => a.id.CompareTo(b.id));
            foreach (MsgData msg in news)
            {
                maxId = msg.id;
                // Sync messages still move maxId and still go to DealMsg; they are only left out
                // of msgList.
                if (msg.type != MsgConst.TYPE_SYNC_NO_RECODE)
                {
                    msgList.Add(msg);
                }
                DealMsg(msg);
            }
            int serverMaxId = CommonUtils.GetVal<int>(table, MsgConst.MAX_ID);
            // The server's maximum can be above the last id delivered; lifting maxId to it skips
            // later messages at or below it, so a server value of 10 after last id 7 drops a later
            // 9.
            if (serverMaxId > maxId)
            {
                maxId = serverMaxId;
            }
        }

        private void DealMsg(MsgData msg)
        {
            DebugTool.Log("[MsgMgr.DealMsg] id : ", msg.id, " msg id : ", msg.msgId, " type : ", msg.type);
            switch (msg.type)
            {
                case MsgConst.TYPE_DISPLAY:
                    GameBridge.yxClient.DispatchToMainThread(ShowNote, msg.content);
                    break;
                case MsgConst.TYPE_ALERT:
                    GameBridge.yxClient.DispatchToMainThread(ShowAlert, msg.content);
                    break;
            }
        }

        private void ShowNote(object content)
        {
            NoticeUI.GenerateUI();
            NoticeUI.INote(content as string);
        }

        private void ShowAlert(object content)
        {
            TipMgr.i.Alert(content as string);
        }
    }
}
