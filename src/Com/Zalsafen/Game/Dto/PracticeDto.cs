/*
 * Builds practice requests. Every command starts with pets_id and practice_id. Then "100" adds the
 * Base64-encoded sound key, and "101" and "102" add a cookie flag, an optional item id and a
 * percent value. Any other cmd sends only those base fields.
 */
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Game.Dto
{
	public class PracticeDto : BaseDto
	{
		public int petId;

		public string soundKey;

		public string practiceId;

		public int addNum;

		public bool useCooky;

		public PracticeItem practiceItem;

		public string itemId;

		public ulong idx;

		public PracticeDto()
		{
		}

		public override JSONObject GetSendJSONObject()
		{
			// pets_id and practice_id are included for every cmd, even ones the switch does not
			// handle.
			JSONObject jSONObject = CommonTool.GenJSONObject(msg, cmd, "pets_id", petId, "practice_id", practiceId);
			switch (cmd)
			{
			case "100":
				jSONObject.Add("sound_key", CommonUtils.Base64Encode(soundKey));
				break;
			case "101":
				// The flag is "0" when useCooky is true and "1" when it is false. item_id is added
				// only in the true case.
				jSONObject.Add("if_use_cookie", (!useCooky) ? "1" : "0");
				if (useCooky)
				{
					jSONObject.Add("item_id", itemId);
				}
				jSONObject.Add("sound_percent", addNum);
				break;
			case "102":
				jSONObject.Add("if_use_cookie", (!useCooky) ? "1" : "0");
				// Command "102" sends addNum as gesture_percent, where "101" sends it as
				// sound_percent.
				jSONObject.Add("gesture_percent", addNum);
				if (useCooky)
				{
					jSONObject.Add("item_id", itemId);
				}
				break;
			}
			return jSONObject;
		}
	}
}
