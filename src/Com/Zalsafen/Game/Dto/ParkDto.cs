/*
 * Builds park requests from the msg/cmd object that CommonTool.GenJSONObject returns. It then adds
 * only the fields the current cmd needs, read from public fields the caller sets beforehand. Any
 * cmd not listed in the switch sends just that base object. So every field a command reads must be
 * filled before GetSendJSONObject is called.
 */
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Game.Dto
{
	public class ParkDto : BaseDto
	{
		public int tUserId;

		public int facilities_id;

		public int petId;

		public string position;

		public string petsClothes;

		public string putOnCloths;

		public string putOffCloths;

		public int bubbleType;

		public int fireworkId;

		public string interCmd;

		public int interVal;

		public int itemId;

		public string bagItemId;

		public bool IsLeaveBreak;

		public ParkDto()
		{
		}

		public override JSONObject GetSendJSONObject()
		{
			JSONObject jSONObject = CommonTool.GenJSONObject(msg, cmd);
			switch (cmd)
			{
			case "2":
				// Commands "2" and "6" send the same three fields: the sender from the base
				// userId, the target user and the facility.
				jSONObject.Add("user_id", userId);
				jSONObject.Add("t_user_id", tUserId);
				jSONObject.Add("facilities_id", facilities_id);
				break;
			case "3":
				// Here item_id comes from the int itemId. Command "13" sends the string bagItemId
				// under the same key.
				jSONObject.Add("item_id", itemId);
				jSONObject.Add("user_id", userId);
				jSONObject.Add("t_user_id", tUserId);
				break;
			case "4":
				jSONObject.Add("pets_id", petId);
				// petsClothes is sent as given, with no encoding. The string form is whatever the
				// caller built.
				jSONObject.Add("cloth", petsClothes);
				break;
			case "6":
				jSONObject.Add("user_id", userId);
				jSONObject.Add("t_user_id", tUserId);
				jSONObject.Add("facilities_id", facilities_id);
				break;
			case "7":
				jSONObject.Add("user_id", userId);
				// position is a preformatted string. Command "10" sends it too, next to the
				// firework id.
				jSONObject.Add("position", position);
				break;
			case "8":
				jSONObject.Add("user_id", userId);
				jSONObject.Add("on_cloth", putOnCloths);
				jSONObject.Add("off_cloth", putOffCloths);
				break;
			case "9":
				jSONObject.Add("user_id", userId);
				jSONObject.Add("bubble_type", bubbleType);
				break;
			case "10":
				jSONObject.Add("user_id", userId);
				jSONObject.Add("firework_id", fireworkId);
				jSONObject.Add("position", position);
				break;
			case "11":
			// Commands "11" and "12" share one body. "14" repeats the same user_id/t_user_id pair
			// in its own case.
			case "12":
				jSONObject.Add("user_id", userId);
				jSONObject.Add("t_user_id", tUserId);
				break;
			case "13":
				jSONObject.Add("user_id", userId);
				jSONObject.Add("t_user_id", tUserId);
				jSONObject.Add("inter_cmd", interCmd);
				jSONObject.Add("inter_value", interVal);
				jSONObject.Add("item_id", bagItemId);
				break;
			case "14":
				jSONObject.Add("user_id", userId);
				jSONObject.Add("t_user_id", tUserId);
				break;
			}
			return jSONObject;
		}
	}
}
