/*
 * Handles activity requests and panel updates. Panel refreshes and the point query go straight to
 * ActivityMgr.i. Each send method writes msg "activity" and its own cmd ("1", "2" or "3") onto the
 * caller's dto, then passes it to SendHTTPRequest.
 */
using Com.Zalsafen.Common.Logic;
using UnityEngine;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Manager;
/// <summary>
/// 请求数据handler
/// </summary>
public class ActivityLogic : ABaseLogic
{

	public ActivityLogic()
	{

	}

	
	public void UpdateRechargePanel()
	{
		ActivityMgr.i.UpdateRechargePanel();
	}
	public void UpdateExchangePanel()
	{
		ActivityMgr.i.UpdateExchangePanel();
	}
	//获取用户当前积分
	public int GetMyActPoint()
	{
		return ActivityMgr.i.GetMyActPoint();
	}
	public void SendGetRechargeMsg(ActivityDto dto)
	{
		// These fields are written on the caller's dto, so any msg or cmd it already held is
		// replaced before sending.
		dto.msg = "activity";
		dto.cmd = "1";
		SendHTTPRequest(dto);
	}

	public void SendGetRechageItemMsg(ActivityDto dto)
	{
		dto.msg = "activity";
			dto.cmd = "2";
		SendHTTPRequest(dto);
	}
	public void SendExchangeItem(ActivityDto dto)
	{
		dto.msg = "activity";
			dto.cmd = "3";
		SendHTTPRequest(dto);
	}

}
