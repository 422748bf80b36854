/*
 * Defines the street message value, its two command codes, plate and search field names, record
 * counts, and item ids as strings, in a class derived from BaseConst.
 */
using Com.Zalsafen.Common.Const;

namespace Com.Zalsafen.Game.Const
{
	public class StreetConst : BaseConst
	{
		public const string MSG_VAL = "street";
		public const string DATA = "street_data";
		public const string NEAR = "near";
		public const string DATA_JSON = "street_data_json";
		
		public const string CMD_GET = "1";
		public const string CMD_GET_ONLINE = "2";
		
		public const string START_PLATE = "start_plate";
		public const string MAX_PLATE = "max_plate";
		public const string MIN_PLATE = "min_plate";
		public const string LAST_RQ_VAL = "last_rq_val";
		public const string ZONE_LIST = "zone_list";
		public const string FIND_RQ_PLATE = "find_rq_plate";
		public const string FIND_RQ_CNT = "find_rq_cnt";
		public const string OPENED_RAND_CASES = "opened_rand_cases";
		
		public const int RECORD_CNT = 20;
		public const int RECORD_START = 10000;
		
		/// <summary>
		/// Item ids are strings with letters in them, so match them exactly, as text.
		/// </summary>
		public const string GOLD_ITEM_ID = "60a00101";
		public const string BONE_ITEM_ID = "60b00101";
		public const string BIND_BONE_ITEM_ID = "60c00101";
	}
}
