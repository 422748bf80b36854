/*
 * Reacts to pay command results according to the code in dto.cmd. On success, command 2 removes
 * its content from PayLogic and rechecks the remaining contents, and command 5 goes to ParsePayYL.
 * Every command then dispatches PAY_SUCCESS and hands the dto to the current platform's
 * DoProcessServer. Failure handling acts only on command 2.
 */
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Enum;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Tool;
using System;
using Com.Zalsafen.Common.Dto.Impl;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Logic;

namespace Com.Zalsafen.Common.Action.Impl
{
	public class PayAction : AbstractBaseAction
	{
		public PayAction()
		{
		}

		public override void DoSuccess(BaseDto dto)
		{
			base.DoSuccess(dto);
			
			switch (dto.cmd)
			{
			case "2":
				// The removal comes before CheckPayContentIPhone, so the check no longer sees the
				// content the server just acknowledged.
				PrisaLin.yxClient.logicMgr.GetLogic<PayLogic>().RemoveContentIPhone(dto.ParseDto<PayDto>().content);
				PrisaLin.yxClient.logicMgr.GetLogic<PayLogic>().CheckPayContentIPhone();
				break;
			case "1001":
				break;
			case "5":
				ParsePayYL(dto);
				break;
			}
			actionMgr.client.DispatchEvent(YxEventType.PAY_SUCCESS, dto);
			PrisaLin.GetCurrentPlatform().DoProcessServer(dto);
		}

		public override void DoFail(BaseDto dto)
		{
			base.DoFail(dto);
			switch (dto.cmd)
			{
			case "2":
				string strRetType = dto.GetRecd<string>("ret_type");
				switch (strRetType)
				{
				// Only ret_type 1 or 3 drops the receipt, and the player is told that it paid
				// nothing. Any other failure leaves it pending for a later check.
				case "1":
				case "3":
					PrisaLin.yxClient.logicMgr.GetLogic<PayLogic>().RemoveContentIPhone(dto.ParseDto<PayDto>().content);
					PrisaLin.yxClient.logicMgr.GetLogic<PayLogic>().CheckPayContentIPhone();
					TipMgr.i.Alert(LocalLang.OPT_FAIL_TRY_LATE);
					break;
				}
				break;
			case "1001":
				break;
			case "5":
                    break;
			}
		}

		public override void DoNative(BaseDto dto)
		{
			base.DoNative(dto);
			// A native result for any cmd triggers nothing beyond the base handling.
			switch (dto.cmd)
			{
			case "2":
				string strRetType = dto.GetRecd<string>("ret_type");
				switch (strRetType)
				{
				case "1":
				case "2":
					break;
				}
				break;
			case "1001":
				break;
			case "5":
                    break;
			}
		}

	
		private void ParsePayYL(BaseDto dto)
		{
		}
	}
}
