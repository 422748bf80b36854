/*
 * Constants for the login reward module: the message value "login_reward", command codes "1" to
 * "10", payload keys, four integer reward types, and five string invite results.
 */
using Com.Zalsafen.Common.Const;
///<summary> 签到有奖励系统
namespace Com.Zalsafen.Game.Const {
	public class LoginAwardsConst : BaseConst{
		/// <summary>
		/// 消息值
		/// </summary>
		public const string MSG_VAL = "login_reward";
	
		/// <summary>
		/// 命令集
		/// </summary>
		public const string CMD_DAILY_LOGIN_REWARD = "1";
		public const string CMD_MONTH_LOGIN_REWARD = "2";
		public const string CMD_FIRST_PAY_REWARD = "3";
		public const string CMD_INVITE_FRIEND = "4";
		//["invite_user_accont":"myemail","day_list":[0,1...]]
		public const string CMD_GET_INVITE_GIFT = "5";
		public const string CMD_GET_SUPER_INVITE_GIFT = "6";
		public const string CMD_FRESH_INVITED_DATAS="7";
		
		public const string CMD_DAILY_SIGN="8";
		public const string CMD_DAILY_RESIGN="9";
		// 新月签奖
		public const string CMD_NEW_MONTH_LOGIN_REWARD = "10";
		
		/// <summary>
		/// KEY
		/// </summary>
		public const string DAILY_LOGIN_REWARD_IDX = "daily_reward_id";
		public const string MONTH_LOGIN_REWARD_IDX = "mon_reward_idx";
		public const string GET_SUPER_INVITE_GIFTS_IDX = "get_super_invite_gifts_idx";
		// 补签标记
		public const string MONTH_AWARDS_ID = "month_awards_id";
		// 0 为日签成功， 1 为日签补签
		public const string INDEX = "index";
		public const string GET_AWARD_INDEX = "get_award_index";
		public const string INVITE_USER_ACCONT = "invite_user_accont";
		public const string DATA = "login_reward_data";
		public const string DATA_JSON = "login_reward_data_json";
		public const string INVITED_FRIEND_DATAS="invited_friends_data";
		/// <summary>
		/// The reward types are ints from 1 to 4, while the invite results below are strings from
		/// "0" to "4", with "0" as the success case. The two sets cannot be swapped for each other,
		/// even where the digits match.
		/// </summary>
		public const int REWARD_TYPE_ITEM=1;
		public const int REWARD_TYPE_GAME_MONEY = 2;
		public const int REWARD_TYPE_RMB_MONEY = 3;
		public const int REWARD_TYPE_EXP = 4;	
		
		public const string INVITE_RET_TYPE_SUCESS = "0";
		public const string INVITE_RET_TYPE_INVITED = "1";
		public const string INVITE_RET_TYPE_OLD_USER = "2";
		public const string INVITE_RET_TYPE_USED_MACHINE = "3";
		public const string INVITE_RET_TYPE_NOT_EXITS = "4";
	}
}		
