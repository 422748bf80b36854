/*
 * Holds one achievement's id, progress and status. They are read from and written back to a table
 * under the keys "id", "val" and "state". A null table leaves all three at 0.
 */
using System.Collections;
using UnityEngine;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Game.Data
{
    /// <summary>
    /// 单个成就数据
    /// </summary>
    public class AchievementData : BaseData
    {
        public int nID; // 成就ID
        public int nProgress; // 成就进度
        public int nStatus; // 成就状态

        public AchievementData()
        {
        }

        public void Parse(Hashtable table)
        {
            if (table == null)
            {
                return;
            }
            this.nID = CommonUtils.GetVal<int>(table, "id");
            // Progress is stored under "val", not "progress". ToLocalTable writes it back under
            // the same key, so a table it produces can be passed to Parse again.
            this.nProgress = CommonUtils.GetVal<int>(table, "val");
            this.nStatus = CommonUtils.GetVal<int>(table, "state");
        }

        public Hashtable ToLocalTable()
        {
            Hashtable table = new Hashtable();
            table["id"] = nID;
            table["val"] = nProgress;
            table["state"] = nStatus;
            return table;
        }
    }
}
