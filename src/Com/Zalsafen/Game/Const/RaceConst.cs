/*
 * Defines the command codes, field names and fixed numbers for race messages, in one class derived
 * from BaseConst. Commands are strings "1" to "5", while race types, rank scopes, attempt limits,
 * point thresholds and bet currencies are ints. The int groups reuse small numbers, so a value of
 * 2 means something different in each group.
 */
using Com.Zalsafen.Common.Const;
namespace Com.Zalsafen.Game.Const
{
	public class RaceConst : BaseConst
	{
		// 协议值
		public const string MSG_VAL = "race";
		// 命令
		public const string CMD_GET_INFO = "1";
		public const string CMD_SEND_RESULT = "2";
		public const string CMD_GET_RANK = "3";
		public const string CMD_SEND_BET = "4";
		public const string CMD_SEND_HURDLE = "5";
		// 结构体
		public const string DATA = "race_data";
		public const string DATA_JSON = "race_data_json";
		public const string DATA_RANK = "race_data_rank";
		public const string RACE_TYPE = "race_type";
		public const string RACE_RANK_TYPE = "race_rank_type";
		public const string RACE_PLACE = "race_place";
		public const string RACE_CHALLENGE_LAST_NUM = "race_challenge_last_num";
		public const string RACE_PROMOTION_LAST_NUM = "race_promotion_last_num";
		public const string RACE_PROMOTION_POINT = "race_promotion_point";
		public const string RACE_HURDlE_LAST_NUM = "race_hurdle_last_num";
		public const string RACE_HURDLE_BEST_DISTANCE = "race_hurdle_best_distance";
		public const string COLLECTED_COIN_NUM = "collected_coin_num";
		public const string COLLECTED_BONE_NUM = "collected_bone_num";
		public const string COLLECTED_ENERGY_NUM = "collected_energy_num";
		public const string HURDLE_RANDOM_FACTOR = "hurdle_random_factor";
		public const string HURDLE_COLLECT_COUNT = "hurdle_collect_count";
		public const string HURDLE_RANK = "rank";
		/// <summary>
		/// The string is "fresh_hundle_time", which doesn't match the constant's name, so search by
		/// this value when tracing it.
		/// </summary>
		public const string LAST_HURDLE_RACE_TIME = "fresh_hundle_time";
		public const string RACE_BET_MONEY_TYPE = "race_bet_money_type";
		public const string RACE_BET_MONEY_AMOUNT = "race_bet_money_amount";
		public const string RACE_BET_PET_IDX = "race_bet_pet_idx";
		public const string RACE_BET_WINNER_IDX = "race_bet_winner_idx";

		public const int RACE_LOWEST_LEVEL = 15;
		/// <summary>
		/// Race types run 1 to 7 with no gaps. RACE_HURDlE and RACE_HURDlE_MAX_NUM keep a
		/// lower-case l in their names.
		/// </summary>
		public const int RACE_CHALLENGE = 1;
		public const int RACE_PROMOTIONPRIMARY = 2;
		public const int RACE_PROMOTIONINTERMEDIATE = 3;
		public const int RACE_PROMOTIONADVANCED = 4;
		public const int RACE_PROMOTIONPROFESSION = 5;
		public const int RACE_HURDlE = 6; 
		public const int RACE_BET = 7; 

		public const int RACE_RANK_FRIEND = 1;
		public const int RACE_RANK_ALL = 2;

		public const int RACE_CHALLENGE_MAX_NUM = 5;
		public const int RACE_PROMOTION_MAX_NUM = 3;
		public const int RACE_HURDlE_MAX_NUM = 2;
		
		public const int HURDLE_MAX_RANDOM_NUM = 10;
		
		/// <summary>
		/// The thresholds rise 0, 20, 60, 120, in the same order as promotion types 2 to 5. For
		/// example, 70 points reaches the 60 threshold but not 120.
		/// </summary>
		public const int RACE_PROMOTIONPRIMARY_POINT = 0;
		public const int RACE_PROMOTIONINTERMEDIATE_POINT = 20;
		public const int RACE_PROMOTIONADVANCED_POINT = 60;
		public const int RACE_PROMOTIONPROFESSION_POINT = 120;

		/// <summary>
		/// Bet currencies 1 and 2 form their own small code set, separate from the race types
		/// above.
		/// </summary>
		public const int RACE_BET_COIN = 1;
		public const int RACE_BET_BONE = 2;
	}
}
