/*
 * Keeps a per-user cache of friend news messages, loaded from a local file on first access and
 * merged with server responses. GetRecord creates each user's FreshNewsRecord on demand: it
 * registers that user's file with FileMgr and reads the saved "msg_data" table into the record.
 * ParseData merges a server response through ParseDatas, which keeps the list in descending id
 * order, replaces duplicates and trims it to COUNT_LIMIT. It then stamps the refresh time and
 * saves the record back. NeedUpdateUI uses that timestamp to allow a refresh only after
 * REQUEST_MAX_INTERVAL minutes.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Game.Data;


namespace Com.Zalsafen.Game.Manager
{
    //记录表结构
    public class FreshNewsRecord
    {
        public int type; //好友动态类型
        public bool init;//是否本地初始化
        public bool isNull;//本地是否没有记录
        public DateTime lastFreshTime;//上次刷新时间
        public int maxId = 0;//保存消息的最大Id
        /// <summary>
        /// ParseDatas keeps this list in descending id order, with at most COUNT_LIMIT entries.
        /// </summary>
        public List<FreshNewsData> datas;//消息列表

        public FreshNewsRecord()
        {
            init = false;
            isNull = false;
            lastFreshTime = DateTime.MinValue;
            maxId = 0;
            datas = new List<FreshNewsData>();
            type = 0;
        }

        /// <summary>
        /// Writes the same key names that InitLocalData reads (max_id, gmt_create, msg_data_json),
        /// with one inner entry per message keyed by its id; type is written but InitLocalData does
        /// not read it.
        /// </summary>
        private Hashtable ToTable()
        {
            Hashtable retTable = new Hashtable();
            retTable["max_id"] = maxId;
            retTable["gmt_create"] = CommonUtils.GetFormatDate(lastFreshTime, "yyyy-MM-dd HH:mm:ss");
            retTable["type"] = type;
            Hashtable innerTable = new Hashtable();
            for (int i = 0; i < datas.Count; i++)
            {
                FreshNewsData news = datas[i];
                innerTable[news.id] = news.ToLocalTable();
            }
            retTable["msg_data_json"] = innerTable;
            return retTable;
        }

        /// <summary>
        /// The file key must already be registered with FileMgr; GetRecord does this through
        /// InitLocalData and InitFiles before it hands out a record.
        /// </summary>
        internal void Save(int userId)
        {
            FileMgr.i.AddVal(FreshNewsMgr.i.GetFileKey(userId), "msg_data", ToTable());
        }
    }

    public class FreshNewsMgr
    {
        private const string FILE_NAME = "fresh_news";//文件保存名称

        public enum FreshNewsType
        {
            FreshNews = 1,  //动态
            SendGift = 2    //索取记录
        }

        private const int REQUEST_MAX_INTERVAL = 5;//请求时间间隔 单位分钟

        /// <summary>
        /// 本地保存消息数量
        /// </summary>
        private const int COUNT_LIMIT = 200;

        /// <summary>
        /// Created on first access of i; GC sets it back to null, so the next access builds a new
        /// instance with an empty per-user cache.
        /// </summary>
        private static FreshNewsMgr _i;
        /// <summary>
        /// Filled only by GetRecord, so each user id gets one record object that is shared by every
        /// later call.
        /// </summary>
        private Dictionary<int, FreshNewsRecord> record2UserId;
        private List<String> toRemoveIDs;

        private FreshNewsMgr()
        {
            this.toRemoveIDs = new List<String>();
            this.record2UserId = new Dictionary<int, FreshNewsRecord>();
        }

        /// <summary>
        /// 单例
        /// </summary>
        public static FreshNewsMgr i
        {
            get
            {
                if (_i == null)
                {
                    _i = new FreshNewsMgr();
                }
                return _i;
            }
        }

        /// <summary>
        /// -1 means the user currently being visited. A cached record is returned as is; otherwise
        /// the record is loaded from the local file once and then cached.
        /// </summary>
        public FreshNewsRecord GetRecord(int userId = -1)
        {
            if (userId == -1)
            {
                userId = UserMgr.i.curVisitUserId;
            }
            if (record2UserId.ContainsKey(userId))
            {
                return record2UserId[userId];
            }
            FreshNewsRecord freshNewsRecord = new FreshNewsRecord();
            InitLocalData(userId, freshNewsRecord);
            record2UserId[userId] = freshNewsRecord;
            return freshNewsRecord;
        }

        public int GetMaxId()
        {
            FreshNewsRecord record = GetRecord();
            return record.maxId;
        }

        /// <summary>
        /// 是否需要更新UI
        /// </summary>
        public bool NeedUpdateUI()
        {
            FreshNewsRecord record = GetRecord(-1);
            // The cast truncates the minutes: a refresh 7 min 30 s ago gives 7, which is above 5,
            // so this returns true; 5 min 59 s gives 5, so it returns false.
            int subMinutes = (int)(DateTime.Now - record.lastFreshTime).TotalMinutes;
            DebugTool.Log("------------------------------subMinutes:" + subMinutes);

            // MinValue means the record has never been refreshed (no saved file, or a new record),
            // so a refresh is always allowed.
            return record.lastFreshTime == DateTime.MinValue ? true : subMinutes > REQUEST_MAX_INTERVAL;
        }

        /// <summary>
        /// 初始化记录
        /// </summary>
        /// <param name="userId">User identifier.</param>
        /// <param name="record">News record.</param>
        public void InitLocalData(int userId, FreshNewsRecord record)
        {
            // The file must be registered before GetVal so that the key resolves to this user's
            // file.
            InitFiles(userId);
            Hashtable retTable = FileMgr.i.GetVal<Hashtable>(GetFileKey(userId), "msg_data");
            // init becomes true even when no saved data exists.
            record.init = true;
            // With no saved table the record keeps its constructor defaults: maxId 0,
            // lastFreshTime MinValue and an empty list.
            if (retTable == null)
            {
                return;
            }
            String timeStr = CommonUtils.GetVal<String>(retTable, "gmt_create");
            record.maxId = CommonUtils.GetVal<int>(retTable, "max_id");
            record.lastFreshTime = CommonUtils.DateParse(timeStr);

            Hashtable valueTable = CommonUtils.GetVal<Hashtable>(retTable, "msg_data_json");
            if (valueTable != null)
            {
                ParseDatas(valueTable, record.datas);
            }
        }

        /// <summary>
        /// Merges each entry of the table into listData and keeps the list in descending id order;
        /// entries with an empty key are skipped.
        /// </summary>
        private void ParseDatas(Hashtable datas, List<FreshNewsData> listData)
        {
            IDictionaryEnumerator iter = datas.GetEnumerator();
            while (iter.MoveNext())
            {
                String key = iter.Key as String;
                if (CommonUtils.IsEmpty(key))
                {
                    continue;
                }
                FreshNewsData news = new FreshNewsData();
                news.Parse(datas[key] as Hashtable);
                bool hasAdd = false;

                // Example: the list has ids [9,5,2] and 7 arrives. 7 is not above 9, and 7>5 gives
                // an insert at index 1, so the list becomes [9,7,5,2]. A second 5 replaces the
                // existing entry. An id of 1 matches nothing and is appended.
                for (int i = 0; i < listData.Count; i++)
                {
                    if (news.id > listData[i].id)
                    {
                        hasAdd = true;
                        listData.Insert(i, news);
                        break;
                    }
                    else if (listData[i].id == news.id)
                    {
                        hasAdd = true;
                        listData[i] = news;
                        break;
                    }
                }

                if (!hasAdd)
                {
                    listData.Add(news);
                }

                // Trimming removes from the tail, so the lowest ids are dropped: 201 entries means
                // one entry is removed from index 200.
                if (listData.Count > COUNT_LIMIT)
                {
                    int removeCount = listData.Count - COUNT_LIMIT;
                    listData.RemoveRange(COUNT_LIMIT, removeCount);
                }
            }
        }

        /// <summary>
        /// The client version is part of the path, so each client version reads and writes its own
        /// file.
        /// </summary>
        private String GetFileName(int userId)
        {
            return String.Concat(FILE_NAME, "/", userId, "_", BaseData.clientNativeVer);
        }

        /// <summary>
        /// Key that FileMgr uses for this user; unlike the file path, it does not include the
        /// version.
        /// </summary>
        internal string GetFileKey(int userId)
        {
            return FILE_NAME + "_" + userId;
        }

        public void InitFiles(int userId)
        {
            FileMgr.i.AddFile(GetFileKey(userId), PrisaLin.rwPath + GetFileName(userId));
        }

        public void ParseData(FreshNewsDto freshNewsDto)
        {
            if (freshNewsDto == null)
            {
                return;
            }
            Hashtable table = freshNewsDto.resposeJSON.GetRecd<Hashtable>("msg_data");
            if (table == null)
            {
                return;
            }
            // A missing user_id gives -1, which GetRecord maps to the user currently being
            // visited.
            int userId = CommonUtils.GetVal<int>(table, "user_id", -1);
            FreshNewsRecord record = GetRecord(userId);
            // The server's max_id replaces the local value before the messages are merged.
            record.maxId = CommonUtils.GetVal<int>(table, "max_id");
            Hashtable valueTable = CommonUtils.GetVal<Hashtable>(table, "msg_data_json");

            this.toRemoveIDs.Clear();

            if (valueTable != null)
            {
                ParseDatas(valueTable, record.datas);
            }
            // The timestamp is set even when the response held no messages, so NeedUpdateUI
            // throttles after any response that contains msg_data.
            record.lastFreshTime = DateTime.Now;
            record.Save(userId);
        }

        /// <summary>
        /// 回收
        /// </summary>
        public void GC()
        {
            _i = null;
        }

    }
}
