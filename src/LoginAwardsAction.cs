/*
 * Applies login reward replies. Daily (code 1), thirty-day (code 10) and first-payment (code 3)
 * rewards each refresh the user from user_data and add the bag_data items to the player's own bag.
 * Codes 8 and 9 refresh the user from the whole response, unlisted codes are ignored, and failures
 * go to the inherited handler.
 */
using System.Collections;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Dto;

/// <summary>
/// login awards action.
/// </summary>
public class LoginAwardsAction : Com.Zalsafen.Common.Action.AbstractBaseAction
{

	/// <summary>
	/// On action success.
	/// </summary>
	/// <param name="dto">DTO.</param>
	public override void DoSuccess (BaseDto dto)
	{
		switch (dto.cmd)
		{
		case "1" :
			DoDailyLoginReward(dto);
			break;
		case "10" :
			DoMonthLoginReward(dto);
			break;
		case "3" :
			DoFirstPayReward (dto);
			break;
		case "8":
			// Codes 8 and 9 pass the whole response JSON, not the user_data table, to
			// ParseUserData.
			UserMgr.i.ParseUserData (dto.resposeJSON);
			break;
		case "9":
			UserMgr.i.ParseUserData (dto.resposeJSON);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// 每日领取登陆奖励
	/// </summary>
	/// <param name="dto">Dto.</param>
	private void DoDailyLoginReward(BaseDto dto)
	{
		//user_data
		Hashtable hashUserInfo = dto.resposeJSON.GetRecd<Hashtable> ("user_data");
		UserMgr.i.ParseUserData (hashUserInfo, true);
		
		//bag_data
		Hashtable hashBagData = dto.resposeJSON.GetRecd<Hashtable> ("bag_data");
		// Items go into the bag of strMyUserId, the user id stored at login.
		BagMgr.i.ParseDataAndAddItem (hashBagData, UserMgr.i.strMyUserId, false, false, false);
	}

	/// <summary>
	/// 30天登录
	/// </summary>
	/// <param name="dto">Dto.</param>
	private void DoMonthLoginReward(BaseDto dto)
	{
		//user_data
		Hashtable hashUserInfo = dto.resposeJSON.GetRecd<Hashtable> ("user_data");
		// These are the same two steps as the daily reward; only the command code differs.
		UserMgr.i.ParseUserData (hashUserInfo, true);

		//bag_data
		Hashtable hashBagData = dto.resposeJSON.GetRecd<Hashtable> ("bag_data");
		BagMgr.i.ParseDataAndAddItem (hashBagData, UserMgr.i.strMyUserId, false, false, false);
	}

	/// <summary>
	/// 首次充值
	/// </summary>
	/// <param name="dto">Dto.</param>
	private void DoFirstPayReward(BaseDto dto)
	{
		//user_data
		Hashtable hashUserInfo = dto.resposeJSON.GetRecd<Hashtable> ("user_data");
		UserMgr.i.ParseUserData (hashUserInfo, true);
		
		//bag_data
		Hashtable hashBagData = dto.resposeJSON.GetRecd<Hashtable> ("bag_data");
		BagMgr.i.ParseDataAndAddItem (hashBagData, UserMgr.i.strMyUserId, false, false, false);
	}
}
