/*
 * Keeps per-item sale records keyed by item id. ParseALL fills them in bulk, and FreshData
 * refreshes one item at a time, adding a record when none exists.
 */
using System.Collections.Generic;
using System.Collections;
using System;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Tool;

namespace Com.Zalsafen.Game.Manager
{
    public class BagIdxMgr
    {
        #region 初始化和单件
        private static BagIdxMgr _i;
        /// <summary>
        /// Keyed by the item_id inside each record, not by the keys of the incoming table.
        /// </summary>
        private Dictionary<string, BagIdxData> bagIdxDataDict = new Dictionary<string, BagIdxData>();

        private BagIdxMgr()
        {
        }

        public static BagIdxMgr i
        {
            get
            {
                if (_i == null)
                {
                    _i = new BagIdxMgr();
                }
                return _i;
            }
        }
        #endregion

        /// <summary>
        /// 添加道具 
        /// </summary>
        public void AddBagIdx(BagIdxData data)
        {
                // Overwrites any earlier record with the same item id.
                bagIdxDataDict[data.itemId] = data;
        }

        public BagIdxData GetBagIdxData(string itemId)
        {
            if (bagIdxDataDict.ContainsKey(itemId))
            {
                return bagIdxDataDict[itemId];
            }
            return null;
        }

        private BagIdxData ParseDataNEW(Hashtable table)
        {
            BagIdxData bagIdxData = new BagIdxData();
            ParseData(table, bagIdxData);
            return bagIdxData;
        }

        //在购买道具时更新 
        public void FreshData(Hashtable table)
        {
            if (table == null)
            {
                return;
            }
            // An existing record is updated in place, so references held elsewhere see the new
            // values; otherwise a new record is added.
            string itemId = CommonUtils.GetVal<string>(table, "item_id");
            BagIdxData bagIdxData = GetBagIdxData(itemId);
            if (bagIdxData == null)
            {
                bagIdxData = ParseDataNEW(table);
                AddBagIdx(bagIdxData);
            }
            else
            {
                ParseData(table, bagIdxData);
            }
        }

        /// <summary>
        /// Every field is reassigned from the table on each call.
        /// </summary>
        private void ParseData(Hashtable table, BagIdxData data)
        {
            data.itemId = CommonUtils.GetVal<string>(table, "item_id");
            data.idx = CommonUtils.GetVal<int>(table, "idx");
            data.allCnt = CommonUtils.GetVal<int>(table, "all_cnt");
            data.nowSaleCnt = CommonUtils.GetVal<int>(table, "now_sale_cnt");
            data.saleStartTime = CommonUtils.GetVal<DateTime>(table, "sale_start_time");
        }

        /// <summary>
        /// 初始数据 
        /// </summary>
        public void ParseALL(Hashtable table)
        {
            if (table == null)
            {
                return;
            }
            // The outer keys are ignored; each value is parsed and stored under its own item_id,
            // replacing any record with that id.
            IDictionaryEnumerator e = table.GetEnumerator();
            while (e.MoveNext())
            {
                string key = e.Key as string;
                Hashtable dataTable = CommonUtils.GetVal<Hashtable>(table, key);
                BagIdxData bagIdxData = ParseDataNEW(dataTable);
                AddBagIdx(bagIdxData);
            }
        }

        public void SaveToFile()
        {
        }

    }
}
