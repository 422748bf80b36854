/*
 * Builds travel requests. Commands "1" and "2" take the player's id from UserMgr.i.MyUserId.
 * Others send map, pet, shop or bag fields depending on cmd. "6" and unlisted commands send only
 * msg and cmd.
 */
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;

public class TravelDto : BaseDto
{
	/// <summary>
	/// Starts empty and is sent as item_id in "2" but as bag_item_data in "3".
	/// </summary>
	public string strBagItem = string.Empty;

	public int nId;

	public int nIndex;

	public int nMapId;

	public int nPetId;

	public int nEnterType;

	public int nType;

	/// <summary>
	/// An int despite the name, sent as is under repeat.
	/// </summary>
	public int bRepeat;

	/// <summary>
	/// A ulong slot index sent with command "2".
	/// </summary>
	public ulong idx;

	public TravelDto()
	{
	}

	public override JSONObject GetSendJSONObject()
	{
		JSONObject jSONObject = CommonTool.GenJSONObject(msg, cmd);
		switch (cmd)
		{
		case "1":
			jSONObject.Add("user_id", UserMgr.i.MyUserId);
			// nIndex is sent as check_index here but as idx in command "5".
			jSONObject.Add("check_index", nIndex);
			jSONObject.Add("type", nType);
			jSONObject.Add("pets_id", nPetId);
			jSONObject.Add("repeat", bRepeat);
			break;
		case "2":
			jSONObject.Add("user_id", UserMgr.i.MyUserId);
			jSONObject.Add("map_id", nMapId);
			jSONObject.Add("item_id", strBagItem);
			jSONObject.Add("idx", idx);
			jSONObject.Add("enter_type", nEnterType);
			jSONObject.Add("pets_id", nPetId);
			break;
		case "3":
			jSONObject.Add("id", nId);
			jSONObject.Add("bag_item_data", strBagItem);
			jSONObject.Add("map_id", nMapId);
			jSONObject.Add("pets_id", nPetId);
			break;
		case "4":
			jSONObject.Add("map_id", nMapId);
			jSONObject.Add("pets_id", nPetId);
			break;
		case "5":
			// Command "5" reuses nId as shop_id.
			jSONObject.Add("shop_id", nId);
			jSONObject.Add("idx", nIndex);
			jSONObject.Add("pets_id", nPetId);
			break;
		case "6":
			// No extra fields for "6".
			break;
		case "7":
			jSONObject.Add("map_id", nMapId);
			jSONObject.Add("pets_id", nPetId);
			break;
		}
		return jSONObject;
	}
}
