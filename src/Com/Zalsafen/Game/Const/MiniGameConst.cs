/*
 * Constants for the mini-game module: the message value "minigame", two-digit command codes,
 * payload keys, six integer game IDs, and integer option sets. Command codes come in pairs or
 * triples that share a tens digit, such as "51", "52" and "53" for the jump commands. A new
 * command for an existing group takes the next units digit, and a new group takes an unused tens
 * digit.
 */
using Com.Zalsafen.Common.Const;
namespace Com.Zalsafen.Game.Const {
	public class MiniGameConst : BaseConst{
		/// <summary>
		/// 消息值
		/// </summary>
		public const string MSG_VAL = "minigame";
	
		/// <summary>
		/// 命令集
		/// </summary>
		public const string CMD_GETITEM = "11";
		public const string CMD_GETAWARD = "12";

		public const string CMD_FANFANLE_INIT = "21";
		public const string CMD_FANFANLE_AWARD = "22";
		public const string CMD_XYC_START = "31";
		public const string CMD_XYC_GET = "32";
		public const string CMD_XYSZ_INIT = "41";
		public const string CMD_XYSZ_AWARD = "42";
		public const string CMD_JUMP_SEND = "51";
		public const string CMD_GET_JUMP_RECORD = "52";
		public const string CMD_GET_JUMP_RANK = "53";
		public const string CMD_WZYX_CONSUME = "61";
		public const string CMD_WZYX_INIT = "62";
		public const string CMD_LY_INIT = "71";
		public const string CMD_LY_AWARD = "72";
		/// <summary>
		/// KEY
		/// </summary>
		public const string DATA = "minigame_data";
		/// <summary>
		/// The key is "jump_rank_data_json", not the minigame_ prefix that DATA uses.
		/// </summary>
		public const string DATA_JSON = "jump_rank_data_json";
		
		public const string RANK_DATA = "rank_data";
		
		/// <summary>
		/// Both the constant name and the key keep the spelling MINIMGAME. The game IDs run from 1
		/// to 6.
		/// </summary>
		public const string MINIMGAME_ID="minigame_id";
		// 打地鼠
		public const int MINIMGAME_ID_1=1;
		// 翻翻乐
		public const int MINIMGAME_ID_2=2;
		// 幸运池
		public const int MINIMGAME_ID_3=3;
		// 效益森林
		public const int MINIMGAME_ID_4=4;
		// 星际跳跳
		public const int MINIMGAME_ID_5=5;
		// 五子仰卧棋
		public const int MINIMGAME_ID_6=6;
		public const string ALL_ITEM="all_item";
		public const string AWARD_ITEM="award_item";
		public const string ABANDON_ITEM="abandon_item";
		public const string ABANDON_COUNT="abandon_count";
		public const string FANFANLE_ALL_NUMBERS="fanfanle_all_numbers";
		public const string FANFANLE_AWARD_NUMBER="fanfanle_award_number";
		public const string XYC_NUMBER="xyc_number";
		public const string XYSZ_MY_BOX_NUM="xysz_my_box_num";
		public const string XYSZ_OTHER_BOX="xysz_other_box";
		public const string XYSZ_AWARD="xysz_award";
		public const string  JUMP_RECORD="jump_record";
		public const string  JUMP_LENGTH="jump_length";
		public const string WZYX_CONSUME_ID="wzyx_consume_id";

		public const string WZYX_RECORD = "wzyx_record";
		public const string WZYX_GAME_ID = "wzyx_game_id";
		public const string WZYX_RESULT_ID = "wzyx_result_id";// 0 为和棋，1 为黑棋胜利，2 为白棋胜利

		/// <summary>
		/// The consume types (1 to 8) and operate IDs (1 to 5) are plain numbers. This class gives
		/// them no further meaning.
		/// </summary>
		public const int WZYX_CONSUME_TYPE_1=1;
		public const int WZYX_CONSUME_TYPE_2=2;
		public const int WZYX_CONSUME_TYPE_3=3;
		public const int WZYX_CONSUME_TYPE_4=4;
		public const int WZYX_CONSUME_TYPE_5=5;
		public const int WZYX_CONSUME_TYPE_6=6;
		public const int WZYX_CONSUME_TYPE_7=7;
		public const int WZYX_CONSUME_TYPE_8=8;


		public const int WZYX_OPERATE_ID_1=1;
		public const int WZYX_OPERATE_ID_2=2;
		public const int WZYX_OPERATE_ID_3=3;
		public const int WZYX_OPERATE_ID_4=4;
		public const int WZYX_OPERATE_ID_5=5;
	}
}			
