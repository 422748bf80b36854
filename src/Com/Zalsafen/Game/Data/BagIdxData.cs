/*
 * Describes one bag slot: the item id, slot index, total count, count sold so far and sale start
 * time. ToTable turns these into a table with snake_case keys. No parser for the table is defined
 * here.
 */
using System;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Tool;
using Hashtable = System.Collections.Hashtable;
namespace Com.Zalsafen.Game.Data
{
    public class BagIdxData : BaseData
    {
        public string itemId;
        public int idx;
        public int allCnt;
        public int nowSaleCnt;
        public DateTime saleStartTime;

        public BagIdxData()
        {
        }

        public Hashtable ToTable()
        {
            Hashtable table = new Hashtable();
            table["item_id"] = itemId;
            table["idx"] = idx;
            table["all_cnt"] = allCnt;
            table["now_sale_cnt"] = nowSaleCnt;
            // The format uses a 24-hour clock (HH) and zero-padded fields, so every written time
            // has the same fixed width.
            table["sale_start_time"] = CommonUtils.GetFormatDate(saleStartTime, "yyyy-MM-dd HH:mm:ss");
            return table;
        }
    }
}
