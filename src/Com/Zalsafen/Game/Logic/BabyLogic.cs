/*
 * Sends baby requests with msg "baby". GetBaby takes a BabyDto from dtoMgr, sends cmd "1" and
 * calls BabyMgr.i.Check on success. Adopt sends cmd "2" on the caller's dto without setting a
 * callback.
 */
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;
using System.Security;
using UnityEngine;

namespace Com.Zalsafen.Game.Logic
{
    public class BabyLogic : ABaseLogic
    {
        public BabyLogic()
        {
        }

        // 请求获取宝贝
        public void GetBaby()
        {
            BabyDto dto = dtoMgr.GetDto<BabyDto>();
            dto.msg = "baby";
            dto.cmd = "1";
			dto.netResponseCallback = GetBabyCallBack;
            SendHTTPRequest(dto);
        }

		// http 请求的回调
		private void GetBabyCallBack(BaseDto dto)
		{
			// Failed responses are ignored here, and Check runs only on success.
			if(dto.IsSuccess)
			{
				// 检查宝贝
				BabyMgr.i.Check();
			}
		}
		// 正式领取宝贝
		public void Adopt(BabyDto babyDto)
		{
			babyDto.msg = "baby";
			babyDto.cmd = "2";
			SendHTTPRequest(babyDto);
		}
    }
}
