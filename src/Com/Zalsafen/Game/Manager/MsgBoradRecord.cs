using System;
using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Data;

namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// One user's message board as kept on this device: the messages newest first, the largest
    /// message id seen, and when the board was last fetched.
    /// </summary>
    public class MsgBoradRecord
    {
        public bool init;
        public DateTime lastFreshTime;
        public int maxId;
        public List<MsgBoradData> datas;

        public MsgBoradRecord()
        {
            init = false;
            lastFreshTime = DateTime.MinValue;
            maxId = 0;
            datas = new List<MsgBoradData>();
        }

        /// <summary>
        /// The saved form; messages are keyed by their id.
        /// </summary>
        private Hashtable ToTable()
        {
            Hashtable retTable = new Hashtable();
            retTable["max_id"] = maxId;
            retTable["gmt_create"] = CommonUtils.GetFormatDate(lastFreshTime, "yyyy-MM-dd HH:mm:ss");
            Hashtable innerTable = new Hashtable();
            for (int i = 0; i < datas.Count; i++)
            {
                innerTable[datas[i].id.ToString()] = datas[i].ToLocalTable();
            }
            retTable["msg_data_json"] = innerTable;
            return retTable;
        }

        internal void Save(int userId)
        {
            FileMgr.i.AddVal(MsgBoradMgr.i.GetFileKey(userId), "msg_data", ToTable());
        }
    }
}
