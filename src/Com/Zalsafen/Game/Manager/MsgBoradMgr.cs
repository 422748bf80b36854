using System;
using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Const;
using Com.Zalsafen.Game.Data;

namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// Keeps the message boards of the users visited, in memory and in a local file per user, and
    /// merges the server's replies (msg_board cmds 1-4, under msg_board_data) into them. The lists are newest first.
    /// </summary>
    public class MsgBoradMgr
    {
        private const string FILE_NAME = "msg_borad";

        /// <summary>
        /// Minutes after which a board is fetched again.
        /// </summary>
        private const int REQUEST_MAX_INTERVAL = 5;

        /// <summary>
        /// Messages kept on the device for one board.
        /// </summary>
        private const int COUNT_LIMIT = 200;

        private static MsgBoradMgr _i;

        private Dictionary<int, MsgBoradRecord> record2UserId;

        private MsgBoradMgr()
        {
            record2UserId = new Dictionary<int, MsgBoradRecord>();
        }

        public static MsgBoradMgr i
        {
            get
            {
                if (_i == null)
                {
                    _i = new MsgBoradMgr();
                }
                return _i;
            }
        }

        /// <summary>
        /// A userId of -1 means the user being visited; a board is read from its file the first
        /// time it is asked for.
        /// </summary>
        public MsgBoradRecord GetRecord(int userId = -1)
        {
            if (userId == -1)
            {
                userId = UserMgr.i.curVisitUserId;
            }
            if (record2UserId.ContainsKey(userId))
            {
                return record2UserId[userId];
            }
            MsgBoradRecord record = new MsgBoradRecord();
            InitLocalData(userId, record);
            record2UserId[userId] = record;
            return record;
        }

        public int GetMaxId()
        {
            return GetRecord().maxId;
        }

        /// <summary>
        /// True when the visited user's board was never fetched or was fetched more than
        /// REQUEST_MAX_INTERVAL minutes ago.
        /// </summary>
        public bool NeedUpdateUI()
        {
            MsgBoradRecord record = GetRecord(-1);
            if (record.lastFreshTime == DateTime.MinValue)
            {
                return true;
            }
            return (DateTime.Now - record.lastFreshTime).TotalMinutes > REQUEST_MAX_INTERVAL;
        }

        /// <summary>
        /// Removes a message from the visited user's board.
        /// </summary>
        public void DelData(int id)
        {
            int userId = UserMgr.i.curVisitUserId;
            MsgBoradRecord record = GetRecord(userId);
            for (int j = record.datas.Count - 1; j >= 0; j--)
            {
                if (record.datas[j].id == id)
                {
                    record.datas.RemoveAt(j);
                }
            }
            record.Save(userId);
        }

        void InitLocalData(int userId, MsgBoradRecord record)
        {
            InitFiles(userId);
            Hashtable retTable = FileMgr.i.GetVal<Hashtable>(GetFileKey(userId), "msg_data");
            record.init = true;
            if (retTable == null)
            {
                return;
            }
            record.maxId = CommonUtils.GetVal<int>(retTable, "max_id");
            record.lastFreshTime = CommonUtils.DateParse(CommonUtils.GetVal<string>(retTable, "gmt_create"));
            Hashtable valueTable = CommonUtils.GetVal<Hashtable>(retTable, "msg_data_json");
            if (valueTable != null)
            {
                ParseDatas(valueTable, record.datas);
            }
        }

        /// <summary>
        /// Merges messages into a list kept in descending id order; a known id is replaced in
        /// place, and past COUNT_LIMIT the oldest are dropped.
        /// </summary>
        void ParseDatas(Hashtable datas, List<MsgBoradData> listData)
        {
            IDictionaryEnumerator iter = datas.GetEnumerator();
            while (iter.MoveNext())
            {
                Hashtable table = iter.Value as Hashtable;
                if (table == null)
                {
                    continue;
                }
                MsgBoradData data = new MsgBoradData();
                data.Parse(table);
                bool hasAdd = false;
                for (int j = 0; j < listData.Count; j++)
                {
                    if (data.id > listData[j].id)
                    {
                        listData.Insert(j, data);
                        hasAdd = true;
                        break;
                    }
                    if (data.id == listData[j].id)
                    {
                        listData[j] = data;
                        hasAdd = true;
                        break;
                    }
                }
                if (!hasAdd)
                {
                    listData.Add(data);
                }
            }
            if (listData.Count > COUNT_LIMIT)
            {
                listData.RemoveRange(COUNT_LIMIT, listData.Count - COUNT_LIMIT);
            }
            for (int j = 0; j < listData.Count; j++)
            {
                listData[j].realIndex = j;
            }
        }

        /// <summary>
        /// Merges a reply into the board of the user it names (user_id, the visited user when
        /// missing). A clear (cmd 4) empties the board first.
        /// </summary>
        public void ParseData(MsgBoradDto dto)
        {
            if (dto == null || dto.resposeJSON == null)
            {
                return;
            }
            Hashtable table = dto.resposeJSON.GetRecd<Hashtable>(MsgBoardConst.DATA);
            int userId = table == null ? -1 : CommonUtils.GetVal<int>(table, "user_id", -1);
            if (userId == -1)
            {
                userId = UserMgr.i.curVisitUserId;
            }
            MsgBoradRecord record = GetRecord(userId);
            if (dto.cmd == "4")
            {
                record.datas.Clear();
            }
            if (table != null)
            {
                int maxId = CommonUtils.GetVal<int>(table, "max_id");
                if (maxId > record.maxId)
                {
                    record.maxId = maxId;
                }
                Hashtable valueTable = CommonUtils.GetVal<Hashtable>(table, MsgBoardConst.DATA_JSON);
                if (valueTable != null)
                {
                    ParseDatas(valueTable, record.datas);
                }
            }
            record.lastFreshTime = DateTime.Now;
            record.Save(userId);
        }

        private string GetFileName(int userId)
        {
            return String.Concat(FILE_NAME, "/", userId, "_", BaseData.clientNativeVer);
        }

        internal string GetFileKey(int userId)
        {
            return FILE_NAME + "_" + userId;
        }

        void InitFiles(int userId)
        {
            FileMgr.i.AddFile(GetFileKey(userId), PrisaLin.rwPath + GetFileName(userId));
        }

        public void GC()
        {
            _i = null;
        }
    }
}
