/*
 * Builds shop requests. Command "1" sends only msg and cmd. "2", "3" and "4" each add the same
 * item_id and count pair. retData is not read when sending.
 */
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;
using System.Collections.Generic;

namespace Com.Zalsafen.Game.Dto
{
	public class ShopDto : BaseDto
	{
		public string itemId;

		public int count;

		public List<BagItem> retData;

		public ShopDto()
		{
		}

		public override JSONObject GetSendJSONObject()
		{
			JSONObject jSONObject = CommonTool.GenJSONObject(msg, cmd);
			switch (cmd)
			{
			// No extra fields for "1". The empty case keeps it separate from the commands that do
			// add fields.
			case "1":
				break;
			case "2":
				jSONObject.Add("item_id", itemId);
				// count is sent as an int, so it stays 0 unless the caller sets it.
				jSONObject.Add("count", count);
				break;
			case "3":
				jSONObject.Add("item_id", itemId);
				jSONObject.Add("count", count);
				break;
			case "4":
				jSONObject.Add("item_id", itemId);
				jSONObject.Add("count", count);
				break;
			}
			return jSONObject;
		}
	}
}
