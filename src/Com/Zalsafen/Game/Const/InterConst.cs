/*
 * Constants for the interaction module: the message value "inter", seventeen numeric-string
 * command codes, payload keys, integer relation and baby state sets, chat-menu indices, integer
 * result codes, string action commands, and level thresholds. Several sets reuse the same small
 * integers, so a number means nothing until you know which set it came from. For example, 2 is
 * STATE_T_GB, BABY_REQ_U_U, INTER_INDEX_NONE, RET_TYPE_VAL_NO_ENOUGH and INTER_MENU_INTIMACY all
 * at once.
 */
using Com.Zalsafen.Common.Const;
namespace Com.Zalsafen.Game.Const {
	public class InterConst : BaseConst{
		/////////////////////////值/////////////////////////	
		public const string MSG_VAL = "inter";
		public const string CMD_GET = "1";
		public const string CMD_UPD = "2";
		public const string CMD_DEL= "3";
		public const string CMD_REQ_LA= "4";
		public const string CMD_AGREEN_LA= "5";
		public const string CMD_REFUSE_LA = "6";
		public const string CMD_REQ_LOVE = "7";
		public const string CMD_AGREEN_LOVE="8";
		public const string CMD_REFUSE_LOVE="9";
		public const string CMD_REQ_BABY="10";
		public const string CMD_AGREE_BABY="11";
		public const string CMD_REFUSE_BABY="12";
		public const string CMD_ADD_BABY_RATE="13";
		public const string CMD_XXOO="14";
		public const string CMD_BABY="15";
		public const string CMD_REMOVE="16";
		public const string CMD_XXOO_FAIL = "17";
		
	
		/// <summary>
		/// KEY
		/// </summary>
		public const string DATA = "inter_data";
		public const string DATA_JSON = "inter_data_json";
		public const string BABY="baby";
		public const string XO_CNT="xxoo_cnt";
		public const string XO_TIME="xxoo_time";
		public const string GIFT_ID="gift_id";
		public const string BABY_RATE="baby_rate";
		public const string VAL="val";
		public const string STATE="state";
		public const string BABY_REQ_TIME="baby_req_time";
		
		//当前状态
		public const int STATE_NONE=0;
		public const int STATE_GB=1;
		public const int STATE_T_GB=2;
		public const int STATE_LA=3;
		public const int STATE_QH=4;
		public const int STATE_T_QH=5;
		public const int STATE_LOVER=6;
		public const int STATE_ACCEPT_QH=7;
		
		//宝宝状态		
		public const int BABY_ZERO=0;
		public const int BABY_NONE=1;
		public const int BABY_REQ_U_U=2;
		public const int BABY_REQ_U_T=3;
		public const int BABY_REQ_T_U=4;
		public const int BABY_REQ_T_T=5;
		public const int BABY_ACCEPT_U=6;
		public const int BABY_ACCEPT_T=7;
		public const int BABY_HAVE_U=8;
		public const int BABY_HAVE_T=9;
		
		//聊天界面菜单		
		public const int INTER_INDEX_NONE=2;
		public const int INTER_INDEX_FRD=3;
		public const int INTER_INDEX_GOOD_FRD=4;
		public const int INTER_INDEX_INTIMATE = 5;
		public const int INTER_INDEX_LOVING=6;
		public const int INTER_INDEX_LOVER=7;
		public const int GIFT_CON_GB=15;
		public const int GIFT_CON_QH=16;
		
		/// <summary>
		/// The result codes are ints from 1 to 12. They overlap the state values numerically, so
		/// keep them apart by context.
		/// </summary>
		public const int RET_TYPE_STATE_ERR=1;
		public const int RET_TYPE_VAL_NO_ENOUGH=2;
		public const int RET_TYPE_NO_LOVE=3;
		public const int RET_TYPE_BABY_ERR=4;
		public const int RET_TYPE_NOT_HIT_RATE=5;
		public const int RET_TYPE_NO_CNT=6;
		public const int RET_TYPE_NEED_REST=7;
		public const int RET_TYPE_BABY_TIME_NO_REACHED=8;
		
		public const int RET_TYPE_SEX_SAME=9;	
		public const int RET_TYPE_HAVING_BABY=10;	
		public const int RET_TYPE_TOO_MORE_RELATIVE=11;		
		public const int RET_TYPE_HAS_BLOOD_RELATION=12;	
		/// <summary>
		/// These are action command strings. Some values differ from their names, such as
		/// CMD_IA_RENLI being "cmd_ia_standup" and CMD_IA_FRIGHTEN being "cmd_ia_cow". The string
		/// value is what names the action.
		/// </summary>
		public const string CMD_IA_HELLO="cmd_ia_hello";
		public const string CMD_IA_SMELL="cmd_ia_smell";
		public const string CMD_IA_RENLI="cmd_ia_standup";
		public const string CMD_IA_ZHUANQUAN="cmd_ia_circle";
		public const string CMD_IA_FOOD="cmd_ia_take_food";
		public const string CMD_IA_WATER="cmd_ia_take_water";
		public const string CMD_IA_HUG="cmd_ia_hug";
		public const string CMD_IA_LICK="cmd_ia_lick";
		public const string CMD_IA_INTIMATE="cmd_ia_intimate";//亲昵
		public const string CMD_IA_XXOO="cmd_ia_xxoo";
		public const string CMD_IA_FRIGHTEN="cmd_ia_cow";//吓唬
		public const string CMD_IA_FIGHT="cmd_ia_fight";
		public const string CMD_IA_BITE="cmd_ia_bite";
		
		public const string INTER_STATE="inter_state";
		/// <summary>
		/// These thresholds are static fields rather than const, so they can be reassigned at run
		/// time and cannot be used as switch case labels. Their values rise as 5, 18 and 25.
		/// </summary>
		public static int INTER_OPEN_LVL = 5;
		public static int INTER_OPEN_HUG_LVL = 18;
		public static int INTER_LAST_OPEN_LVL = 25;
		/// <summary>
		/// Unlike the static thresholds around it, this one is const, so its value of 30 is
		/// compiled into callers.
		/// </summary>
		public const int RELATION_LIMIT =  30;
		public static int INTER_MENU_INTIMACY = 2;
	}
}		
