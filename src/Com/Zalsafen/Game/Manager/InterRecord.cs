/*
 * Holds interaction records per int key, together with the last refresh time. It serializes them
 * into a hashtable stored under InterMgr's file key as "inter_data".
 */
using System;
using System.Collections;
using Com.Zalsafen.Common.Tool;
using System.Collections.Generic;
using Com.Zalsafen.Common.Manager;
namespace Com.Zalsafen.Game.Manager {
    /// <summary>
    /// 互动消息数据
    /// </summary>
    public class InterRecord {

        public Dictionary<int, InterRecordOnePet> interDict;

        public System.DateTime lastFreshTime;

        public InterRecord() {
            interDict = new Dictionary<int, InterRecordOnePet>();
            lastFreshTime = DateTime.MinValue;
        }

        public Hashtable ToTable() {
            Hashtable root = new Hashtable();
            Hashtable datas = new Hashtable();
            // A record that was never refreshed writes DateTime.MinValue in this format.
            root["gmt_create"] = CommonUtils.GetFormatDate(lastFreshTime, "yyyy-MM-dd HH:mm:ss");

            foreach (int key in interDict.Keys) {
                datas[key] = interDict[key].ToTable();
            }
            root["inter_data"] = datas;
            return root;
        }


        public void Save() {
            FileMgr.i.AddVal(InterMgr.i.GetFileKey(), "inter_data", ToTable());
        }
        /// <summary>
        /// 数据或者时间有问题
        /// </summary>
        /// <returns></returns>
        public bool IsInvalid() {
            // True when the record was never refreshed or holds no entries.
            return lastFreshTime == DateTime.MinValue || interDict.Count == 0;
        }

        /// <summary>
        /// Resetting the time as well makes IsInvalid return true after clearing.
        /// </summary>
        public void Clear() {
            if (interDict != null) {
                interDict.Clear();
                lastFreshTime = DateTime.MinValue;
            }
        }

    }
}
