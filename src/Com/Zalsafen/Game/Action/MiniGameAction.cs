/*
 * Routes successful mini game replies to MiniGameMgr by command code, where each tens digit groups
 * one game and the ones digit picks its step, as the case comments show. Success replies with
 * unknown codes are only logged, and failures change nothing here.
 */
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;
using System;

namespace Com.Zalsafen.Game.Action
{
	using Com.Zalsafen.Common.Action;
	
	public class MiniGameAction : AbstractBaseAction
	{
		public MiniGameAction()
			: base()
		{
			
		}
		
		public override void DoSuccess(BaseDto dto)
		{
			DebugTool.Log("[MiniGameAction].DoSuccess");
			
			// The whole response JSON is handed on, so each parser reads the fields it needs.
			JSONObject recv = dto.resposeJSON;
			
			switch (dto.cmd)
			{
			case "11":	// 翻翻看--抽号
				MiniGameMgr.i.ParseGetItem(recv);
				break;

			case "12":	// 翻翻看--领取奖励
				MiniGameMgr.i.ParseGetAward(recv);
				break;
			
			case "21":	// 翻翻乐--初始化
				MiniGameMgr.i.ParseFanFanLeInit(recv);
				break;

			case "22":	// 翻翻乐--翻牌
				MiniGameMgr.i.ParseFanFanLeAward(recv);
				break;
			
			case "31":	// 许愿喷泉--一次开始
				MiniGameMgr.i.ParseWishFountainStart(recv);
				break;
			
			case "32":	// 许愿喷泉--结束
				MiniGameMgr.i.ParseWishFountain(recv);
				break;
			
			case "41":	// 幸运数字--初始化
				MiniGameMgr.i.ParseLuckyNumberInit(recv);
				break;
			
			case "42":	// 幸运数字--选择数字
				MiniGameMgr.i.ParseLuckyNumberAward(recv);
				break;
			
			case "51":	// 欢乐跳--跳一次协议
				MiniGameMgr.i.ParseJumpMsg(recv);
				break;

			case "52":	// 欢乐跳--领取记录
				MiniGameMgr.i.ParseJumpRecord(recv);
				break;
				
			case "61":	// 玩转宇宙--投色子消耗协议
				MiniGameMgr.i.ParseWZYXConsumeMsg(recv);
				break;
				
			case "62":	// 玩转宇宙--投色子初始化
				MiniGameMgr.i.ParseWZYXInitMsg(recv);
				break;
				
			case "71":	// 环游棋牌--初始化
				MiniGameMgr.i.ParseTravelLuckyNumberInit(recv);
				break;
				
			case "72":	// 环游棋牌--领取记录
				MiniGameMgr.i.ParseTravelLuckyNumberAward(recv);
				break;
				
			default:
				
				break;	
			}
			
		}
		
		
		
		
		/// <summary>
		/// Codes 11, 12 and all others are accepted without any action.
		/// </summary>
		public override void DoFail(BaseDto dto)
		{
			switch (dto.cmd)
			{
			case "11":
				
				break;
				
			case "12":
				
				break;

			default:
				break;	
			}
		}
	}
}
