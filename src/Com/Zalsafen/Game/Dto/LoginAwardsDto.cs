/*
 * Builds the outgoing JSON for login-award requests, covering sign-ins, first-charge gifts,
 * invitations, sharing and monthly rewards. Commands with no case, such as "1", "2", "7" and "8",
 * send only the envelope. The day field is never sent.
 */
using System.Collections.Generic;

namespace Com.Zalsafen.Game.Dto
{
    public class LoginAwardsDto : BaseDto
    {
        public int monthRewarIdx;
        public int inviteIndex;
        public string inviteUserAccont;
        public int resignDays;
        public int nAwardsId;
        public int day;
        public string awardUserId;
        public int superAwardIndex;

        /// <summary>
        /// 子码命令合集 msg = "award"
        /// </summary>
        static Dictionary<string, int> msgAwardSet = new Dictionary<string, int>() {
		{"1",1},//查看每日签到
		{"2",1},//领取每日签到奖励
		{"3",1},//请求首充礼

		{"4",1},//请求邀请信息
		{"5",1},//领取分享奖励
		{"6",1},//领取好友邀请奖励
		{"7",1},//领取小号分享奖励

		{"8",1},//请求幸运转盘数据
		{"9",1},//补签每日签到
		{"10",1},//领取月签到奖励
	};

        public LoginAwardsDto()
        {
        }

        public override Com.Zalsafen.Common.JSON.JSONObject GetSendJSONObject()
        {
            Com.Zalsafen.Common.JSON.JSONObject jo = Com.Zalsafen.Common.Tool.CommonTool.GenJSONObject(msg, cmd);
            switch (cmd)
            {
                case "1": break;
                case "10":
                    // The monthly reward sends both its index and its awards id.
                    jo.Add("mon_reward_idx", monthRewarIdx); jo.Add("month_awards_id", nAwardsId);
                    break;
                case "3":
                    // For the first-charge request, monthRewarIdx is reused under
                    // first_charge_pack_ids.
                    jo.Add("first_charge_pack_ids", monthRewarIdx);
                    break;
                case "4":
                    // cmd "4" and cmd "6" both use the key index, but fill it from different
                    // fields: inviteIndex and superAwardIndex.
                    jo.Add("index", inviteIndex);
                    jo.Add("invite_user_accont", inviteUserAccont);
                    break;
                case "5":
                    jo.Add("t_user_id", awardUserId);
                    break;
                case "6":
                    jo.Add("index", superAwardIndex);
                    break;
                case "9":
                    // A make-up sign-in sends the number of days to sign in again, taken from
                    // resignDays.
                    jo.Add("daily_sign_days", resignDays);
                    break;
            }
            return jo;
        }

    }
}
