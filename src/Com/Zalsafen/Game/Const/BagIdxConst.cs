/*
 * Keys for the bag_idx message, whose value matches ActTypeConst.ACTTYPE_BAG_IDX. It has a single
 * get command plus field names for item stock counts and sale start.
 */
using Com.Zalsafen.Common.Const;

namespace Com.Zalsafen.Game.Const
{
    public class BagIdxConst : BaseConst
    {
        public const string MSG_VAL = "bag_idx";

        public const string CMD_GET = "1";
        public const string DATA = "bag_idx_data";
        public const string IDX = "idx";
        public const string ALL_CNT = "all_cnt";
        public const string NOW_SALE_CNT = "now_sale_cnt";
        /// <summary>
        /// 物品限量上架时间
        /// </summary>
        public const string SALE_START_TIME = "sale_start_time";
    }
}
