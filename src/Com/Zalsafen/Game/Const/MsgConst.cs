/*
 * Constants for the message module: three static message-kind strings, the message value "msg",
 * two commands, payload keys, integer delivery types, a default count, and numeric-string message
 * IDs. There are two unrelated TYPE sets: the static strings "0" to "2" here, and the const ints 1
 * to 4 that go with the key "type".
 */
using Com.Zalsafen.Common.Const;
namespace Com.Zalsafen.Game.Const {
	public class MsgConst : BaseConst{
		/// <summary>
		/// 消息对应的ID出现公告
		/// </summary>
		public static string TYPE_MSG_BORAD="0";
		/// <summary>
		/// 消息对应的ID出现新鲜事
		/// </summary>
		public static string TYPE_FRESH_NEWS="1";
		/// <summary>
		/// 消息为送礼
		/// </summary>
		public static string TYPE_SEND_GIFT="2";
	
		/// 服务器端与客户端消息值
		public const string MSG_VAL = "msg";
		public const string CMD_GET = "1";
		public const string CMD_DEL = "2";
		
		/// KEY
		public const string DATA = "msg_data";
		public const string MAX_ID = "max_id";
		public const string DATA_JSON = "msg_data_json";
		public const string HISTORY_MSG="history_msg";
		public const string NEW_MSG="new_msg";
		public const string ID="id";
		public const string MSG_ID = "msg_id";
		public const string TYPE = "type";
		/// <summary>
		/// The delivery types run from 1 (TYPE_DISPLAY) to 4 (TYPE_SYNC_NO_RECODE). They are ints,
		/// unlike the static string TYPE_ fields above.
		/// </summary>
		public const int TYPE_DISPLAY=1;
		public const int TYPE_ALERT=2;
		public const int TYPE_SYNC=3;
		public const int TYPE_SYNC_NO_RECODE=4;
		public const string PARAM = "param";
		public const int DFT_MSG_COUNT=100;
		
		/// <summary>
		/// The message IDs are five-digit strings between "10001" and "10026", with gaps.
		/// Declaration order is not numeric (10025 and 10026 come before 10022), so check the whole
		/// list before choosing a new value.
		/// </summary>
		public const string MSG_ID_10001="10001";// 治疗通知 重绑宠物ID
		public const string MSG_ID_10002="10002";// 先天属性通知 重绑宠物ID
		public const string MSG_ID_10003="10003";// 先天属性通知 重绑宠物ID
		public const string MSG_ID_10004="10004";// 登陆流程通知 重新拉取用户相关信息
		public const string MSG_ID_10005="10005";// 登陆其它设备通知 重绑宠物ID
		
		/////////////////摆摊通知
		public const string MSG_ID_10010="10010";// 摆摊竞败通知
		public const string MSG_ID_10011="10011";// 摆摊询价信息
		public const string MSG_ID_10012="10012";// 摆摊物品到期通知
		public const string MSG_ID_10013="10013";// 摆摊物品成功售出
		public const string MSG_ID_10014="10014";// 摆摊拍卖时间到期通知
		public const string MSG_ID_10015="10015";// 摆摊询价过期通知
		public const string MSG_ID_10016="10016";// 游戏公告
		public const string MSG_ID_10017="10017";// 游戏公告
		public const string MSG_ID_10018="10018";// 闪图加速上行通知
		public const string MSG_ID_10019="10019";// 有人在麦社提交稿件通知
		public const string MSG_ID_10020="10020";// 麦社帖子回复通知
		public const string MSG_ID_10021="10021";//福利卡码
		public const string MSG_ID_10025="10025";//系统消息播报
		public const string MSG_ID_10026="10026";//商城购买物品获得优惠券通知
		///////////////
		public const string MSG_ID_10022="10022";// 红点通知
		public const string MSG_ID_10023="10023";// 麦社回复tab红点通知
		public const string MSG_ID_10024="10024";// 麦社我的tab红点通知
		
	}
}		
