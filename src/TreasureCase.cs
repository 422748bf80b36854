/*
 * Tapping a treasure case first checks bag space for one item. While the user's case count is
 * under 3 it sends the open request, notifies StreetMgr and removes the case; otherwise it shows
 * the used-up alert.
 */
using UnityEngine;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;

public class TreasureCase : MonoBehaviour 
{
	public void OnTap()
	{
		if(BagMgr.i.IsHasSpace("60700001", 1) == false) 
		{
			TipMgr.i.Alert(string.Empty, LocalLang.BAG_NO_MORE_SPACE, LocalLang.CONFIRM);
			return;
		} 
		
		// A count of 0, 1 or 2 opens the case.
		if(UserMgr.i.MyUserData.TreasureCaseCnt < 3)
		{
			//发包
			UserDto dto = new UserDto();
		   GameBridge.logicMgr.GetLogic<UserLogic>().SendTreasureCase(dto);
			StreetMgr.i.OnClickOneCase();
			
			Destroy(gameObject);
		}
		else
		{
			TipMgr.i.Alert(string.Empty, LocalLang.OPEN_CASE_NUM_HAVE_USE_UP, LocalLang.CONFIRM);
		}
	}
}
