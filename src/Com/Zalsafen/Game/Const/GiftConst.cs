/*
 * Constants for the gift module: the message value "gift", command codes "1" to "7", payload keys,
 * integer gift states, and one string result code.
 */
using Com.Zalsafen.Common.Const;
///<summary> 礼物礼品类 
namespace Com.Zalsafen.Game.Const {
	public class GiftConst : BaseConst{
		/// <summary>
		/// 消息值
		/// </summary>
		public const string MSG_VAL = "gift";
	
		/// <summary>
		/// 命令集
		/// </summary>
		public const string CMD_GET = "1";
		public const string CMD_SEND = "2";
		public const string CMD_DEL = "3";
		public const string CMD_REC = "4";
		public const string CMD_REFUSE="5";
		public const string CMD_THKS = "6";
		public const string CMD_THKS_OPEN = "7";
		/// <summary>
		/// KEY
		/// </summary>
		public const string MAX_ID = "max_id";
		public const string DATA = "gift_data";
		public const string DATA_JSON = "gift_data_json";
		public const string GIFT_HISTORY="gift_history";
		public const string GIFT_NEW="gift_new";	
		/// KEY
		public const string ID="id";
		
		public const string CNT="cnt";
		
		 public const string STATE="state";
		
		/// 礼物或者礼品的状态
		public const int STATE_SEND=1;
		public const int STATE_REC=2;
		public const int STATE_BACK=3;
		public const int STATE_BACKED=5;
		public const int STATE_BACKED_OPEN=6;
		public const int STATE_REFUSE=4;
		
		public const int STATE_REQ_LA=101;
		public const int STATE_AGREE_LA=102;
		public const int STATE_REFUSE_LA=103;
		
		public const int STATE_REQ_QH=110;
		public const int STATE_AGREE_QH=111;
		public const int STATE_REFUSE_QH=112;
		
		public const string CONTENT = "content";
		public const string PARAM = "param";
		/// <summary>
		/// This result code is a string, so compare it as text.
		/// </summary>
		public const string RET_TYPE_STATE_WRONG="1";
	}
}		
