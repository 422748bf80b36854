/*
 * Keeps leaderboard records per board type, loads each one from a local file the first time it is
 * asked for, refreshes it from server responses and writes it back. GetRecord creates a PhbRecord
 * on demand and fills it through InitLocalData. Parse takes a response, replaces or extends the
 * entries through ParseDatas, stamps the refresh time and calls Save. Save stores ToTable under
 * the key from GetFileKey, and the fields ToTable writes (gmt_create, type, user_rank, phb_data)
 * are the ones InitLocalData reads back. PhbRecord.NeedUpdate judges staleness against a daily
 * 04:30 cutoff.
 */
using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Data;
using System;

namespace Com.Zalsafen.Game.Manager
{
    public class PhbRecord
    {
        /// <summary>
        /// 方根类型对应PhbMgr.PhbType值
        /// </summary>
        public int type;
        /// <summary>
        /// 我的排名
        /// </summary>
        public int myRank;

        /// <summary>
        /// 排行榜数据
        /// </summary>
        public List<PhbData> datas;
        /// <summary>
        /// Reads datas directly, so it depends on datas staying non-null, as the constructor sets
        /// it.
        /// </summary>
        public int Count { get { return datas.Count; } }
        /// <summary>
        /// 刷新时间
        /// </summary>
        public DateTime lastFreshTime;

        /// <summary>
        /// Treats 04:30 as the daily refresh point. On the same calendar day the record is stale
        /// only when the last refresh came before 04:30 and now is 04:30 or later. On any other day
        /// it is stale unless the last refresh was on the previous day of the same year and now is
        /// before 04:30. Example: refreshed at 05:00, checked at 04:10 the next day gives false,
        /// and at 04:31 gives true. Across a year change the day-of-year test is skipped, so the
        /// result is true.
        /// </summary>
        public bool NeedUpdate{
            get{
                bool result = true;
                if (CommonUtils.IsSameDay(DateTime.Now, lastFreshTime))
                {
                    if (lastFreshTime.Hour > 4 || (lastFreshTime.Hour == 4 && lastFreshTime.Minute >= 30))
                    {
                        result = false;
                    }
                    else
                    {
                        if (DateTime.Now.Hour < 4 || (DateTime.Now.Hour == 4 && DateTime.Now.Minute < 30))
                        {
                            result = false;
                        }
                    }
                }
                else
                {
                    if (DateTime.Now.Year == lastFreshTime.Year)
                    {
                        if (DateTime.Now.DayOfYear - lastFreshTime.DayOfYear == 1) // 昨天
                        {
                            if (DateTime.Now.Hour < 4 || (DateTime.Now.Hour == 4 && DateTime.Now.Minute < 30))
                            {
                                result = false;
                            }
                        }
                    }
                }
                return result;
            }
        }

        public PhbRecord()
        {
            // MinValue never falls on the same day or year as now, so a record with nothing loaded
            // reports NeedUpdate as true.
            this.lastFreshTime = DateTime.MinValue;
            this.datas = new List<PhbData>();
            this.type = 0;
        }

        private Hashtable ToTable()
        {
            Hashtable ht = new Hashtable();
            // Stored as text; InitLocalData turns it back into lastFreshTime with
            // CommonUtils.DateParse.
            ht["gmt_create"] = CommonUtils.GetFormatDate(lastFreshTime, "yyyy-MM-dd HH:mm:ss");
            ht["type"] = type;
            ht["user_rank"] = myRank;
            ArrayList datas = new ArrayList();
            foreach (var data in this.datas)
            {
                datas.Add(data.ToTable());
            }
            ht["phb_data"] = datas;
            return ht;
        }

        internal void Save()
        {
            // Uses the same key and field name that InitLocalData registers and reads, so a saved
            // record is what the next load of this type finds.
            FileMgr.i.AddVal(PhbMgr.i.GetFileKey(type), "phb_data", ToTable());
        }
    }
    
    public class PhbMgr
    {

        public enum PhbType
        {
            LEVEL = 1,
            COIN = 2,
            POUP = 3,
            CARE = 4,
        }

        private const string FILE_NAME = "phb";

        // 排行榜 type 对应 records
        public Dictionary<int, PhbRecord> records2Type;
        // 记录每种排行榜的 title （各种数据格式不一样）
        public Dictionary<int, List<string>> titles2Type;
        private const int REQUEST_MAX_INTERVAL = 5;
        private const int COUNT_LIMIT = 200;

        private static PhbMgr _i;


        PhbMgr()
        {
            records2Type = new Dictionary<int, PhbRecord>();
            titles2Type = new Dictionary<int, List<string>>();
            List<string> titles2Coin = new List<string>();
            titles2Coin.AddRange(new string[] { LocalLang.ShowTime.MLXC_RANK, LocalLang.ShowTime.MLXC_PLATE, LocalLang.ShowTime.MLXC_USER_NAME, LocalLang.LEVEl });
        }

        public static PhbMgr i
        {
            get
            {
                // Created on first access.
                if (_i == null)
                    _i = new PhbMgr();
                return _i;
            }
        }

        /// <summary>
        /// 如果没有相应记录会创建
        /// </summary>
        /// <param name="type">PhbMgr.PhbType</param>
        /// <returns></returns>
        public PhbRecord GetRecord(int type)
        {
            // A new record gets its type before InitLocalData runs, because the file key and file
            // name are both built from record.type.
            if (records2Type.ContainsKey(type))
            {
                return records2Type[type];
            }
            records2Type[type] = new PhbRecord();
            records2Type[type].type = type;
            InitLocalData(records2Type[type]);
            return records2Type[type];
        }

        public bool NeedUpdateUI(int type)
        {
            PhbRecord record = this.GetRecord(type);
            // Compares calendar days only, without the 04:30 cutoff that PhbRecord.NeedUpdate
            // uses.
            return !CommonUtils.IsSameDay(record.lastFreshTime, DateTime.Now);
        }

        public void InitLocalData(PhbRecord record)
        {
            // Registers the type's file with FileMgr under the key that GetVal uses on the next
            // line.
            FileMgr.i.AddFile(GetFileKey(record.type), PrisaLin.rwPath + GetFileName(record.type));
            Hashtable phbTable = FileMgr.i.GetVal<Hashtable>(GetFileKey(record.type), "phb_data");
            // With no stored table the record keeps its defaults: no entries, myRank 0 and
            // lastFreshTime MinValue.
            if (phbTable == null) return;
            string lastRequeatTime = phbTable.GetVal<string>("gmt_create");
            record.lastFreshTime = CommonUtils.DateParse(lastRequeatTime);
            record.myRank = phbTable.GetVal<int>("user_rank");
            ArrayList datas = phbTable.GetVal<ArrayList>("phb_data");
            if (datas != null)
            {
                // false replaces any entries already in the record.
                ParseDatas(datas, record, false);
            }
        }

        private void ParseDatas(ArrayList datas, PhbRecord phbRecord, bool isAdd = false)
        {
            if (datas == null || phbRecord == null)
            {
                return;
            }
            // Ranks are 1-based and follow list order. Appending continues from the current count:
            // with 3 entries and 2 new rows, the new rows get ranks 4 and 5. Otherwise the list is
            // cleared and numbering restarts at 1.
            int rank = 0;
            if (isAdd == true)
            {
                rank = phbRecord.Count;
            }
            else
            {
                phbRecord.datas.Clear();
            }

            // The foreach casts each element to Hashtable, so an element of any other type throws
            // InvalidCastException.
            foreach (Hashtable ht in datas)
            {
                rank++;
                PhbData data = new PhbData();
                data.rank = rank;
                data.Parese(ht, phbRecord.type);
                phbRecord.datas.Add(data);
            }
        }
        private string GetFileName(int type)
        {
            // The client version is part of the file name, so each client version keeps its own
            // cache; type 2 gives phb/phb_2_ followed by that version.
            return "phb/phb_" + type + "_" + BaseData.clientNativeVer;
        }

        internal string GetFileKey(int type)
        {
            // Type 3 gives the key phb3.
            return FILE_NAME + type;
        }

        public void GC()
        {
            // Drops the singleton, so the next access to i builds a fresh instance whose records
            // are loaded again from the files.
            _i = null;
        }

        public void Parse(PhbDto dto)
        {
            if (dto == null)
                return;

            PhbRecord record = GetRecord(dto.type);
            // The refresh time comes from the local clock, whatever the response contains.
            record.lastFreshTime = DateTime.Now;
            // Set to -1 when the response has no user_rank.
            record.myRank = dto.resposeJSON.GetRecd<int>("user_rank", -1);
            ArrayList datas = dto.resposeJSON.GetRecd<ArrayList>("phb_data");
            if (datas != null)
            {
                // isMust chooses between appending to the existing entries (true) and replacing
                // them (false).
                ParseDatas(datas, record, dto.isMust);
            }
            // Saved even when phb_data is missing, so the new time and rank are kept together with
            // the previous entries.
            record.Save();
        }
    }
}
