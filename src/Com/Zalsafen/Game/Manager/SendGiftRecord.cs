/*
 * Holds the sent-gift message list with its largest id and last refresh time, and turns it into a
 * table stored under "gift_data" in the file whose key GiftMgr supplies. It has the same layout as
 * the news record, but it uses gift_data_json and has no type field or user id.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Game.Data;


namespace Com.Zalsafen.Game.Manager
{
    public class SendGiftRecord
    {
        public bool init;//是否本地初始化
        public bool isNull;//本地是否没有记录
        public DateTime lastFreshTime;//上次刷新时间
        public int maxId = 0;//保存消息的最大Id
        public List<GiftData> datas;//消息列表

        public SendGiftRecord()
        {
            init = false;
            isNull = false;
            lastFreshTime = DateTime.MinValue;
            maxId = 0;
            datas = new List<GiftData>();
        }

        /// <summary>
        /// A record that has never been refreshed writes DateTime.MinValue in this same text
        /// format.
        /// </summary>
        private Hashtable ToTable()
        {
            Hashtable retTable = new Hashtable();
            retTable["max_id"] = maxId;
            retTable["gmt_create"] = CommonUtils.GetFormatDate(lastFreshTime, "yyyy-MM-dd HH:mm:ss");

            Hashtable innerTable = new Hashtable();
            for (int i = 0; i < datas.Count; i++)
            {
                GiftData news = datas[i];
                innerTable[news.id] = news.ToLocalTable();
            }
            retTable["gift_data_json"] = innerTable;
            return retTable;
        }

        /// <summary>
        /// A single file key from GiftMgr, shared by every record; FileMgr must already know that
        /// key.
        /// </summary>
        internal void Save()
        {
            FileMgr.i.AddVal(GiftMgr.i.GetFileKey(), "gift_data", ToTable());
        }
    }
}
