/*
 * Sends login-reward requests over HTTP. Each method stamps the given dto in place with the
 * "login_reward" message and its own command code, then calls SendHTTPRequest. Response handling
 * rests entirely on whatever callbacks the caller has already put on the dto.
 */
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Game.Manager;
using UnityEngine;

namespace Com.Zalsafen.Game.Logic
{
    public class LoginAwardsLogic : ABaseLogic
    {
        public LoginAwardsLogic()
            : base()
        {

        }

        /// <summary>
        /// 每日首次登录
        /// </summary>
        /// <param name="dto"></param>
        public void ReqLoginReward(BaseDto dto)
        {
            dto.msg = "login_reward";
            dto.cmd = "1";
            SendHTTPRequest(dto);
        }

        /// <summary>
        /// 连续登陆
        /// </summary>
        /// <param name="dto"></param>
        public void ReqMonthLoginReward(BaseDto dto)
        {
            // Uses command 10, the highest code here, although it is declared second.
            dto.msg = "login_reward";
            dto.cmd = "10";
            SendHTTPRequest(dto);
        }
        /// <summary>
        /// 领取充值大礼
        /// </summary>
        /// <param name="dto"></param>
        public void ReqGetChargeGifts(BaseDto dto)
        {
            dto.msg = "login_reward";
            dto.cmd = "3";
            SendHTTPRequest(dto);
        }

        /// <summary>
        /// 分享
        /// </summary>
        /// <param name="dto"></param>
        public void ReqInviteFriend(BaseDto dto)
        {
            dto.msg = "login_reward";
            dto.cmd = "4";
            SendHTTPRequest(dto);
        }

        /// <summary>
        /// 领取邀请朋友的奖励
        /// </summary>
        /// <param name="dto"></param>
        public void ReqGetInviteGift(BaseDto dto)
        {
            dto.msg = "login_reward";
            dto.cmd = "5";
            SendHTTPRequest(dto);
        }

        /// <summary>
        /// 领取超级邀请的奖励
        /// </summary>
        /// <param name="dto"></param>
        public void ReqGetSuperInviteGift(BaseDto dto)
        {
            dto.msg = "login_reward";
            dto.cmd = "6";
            SendHTTPRequest(dto);
        }

        /// <summary>
        /// 刷新邀请的好友
        /// </summary>
        /// <param name="dto"></param>
        public void ReqFreshInvitedDatas(BaseDto dto)
        {
            dto.msg = "login_reward";
            dto.cmd = "7";
            SendHTTPRequest(dto);
        }

        /// <summary>
        /// Daily sign-in is command 8; the dto is modified in place and sent as is.
        /// </summary>
        public void DailySign(BaseDto dto)
        {
            dto.msg = "login_reward";
            dto.cmd = "8";
            SendHTTPRequest(dto);
        }

        /// <summary>
        /// Re-signing is command 9, and unlike the other methods it requires a LoginAwardsDto
        /// rather than any BaseDto.
        /// </summary>
        public void DailyReSign(LoginAwardsDto dto)
        {
            dto.msg = "login_reward";
            dto.cmd = "9";
            SendHTTPRequest(dto);
        }
    }
}
