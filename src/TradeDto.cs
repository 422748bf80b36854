/*
 * Builds requests for the "trade" message set in the constructor. Each command adds its fields
 * from public fields set beforehand. "3" sends a full listing, and other commands send ids, the
 * trade type or the base userId. An unmatched cmd sends only msg and cmd.
 */
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;

public class TradeDto : BaseDto
{
	/// <summary>
	/// A long, so ids beyond the int range pass through unchanged.
	/// </summary>
	public long id;

	public int tradeType;

	public int timeLimit;

	public int petId;

	public int moneyType;

	public int price;

	/// <summary>
	/// These item strings start empty, so a listing without an item sends empty strings.
	/// </summary>
	public string itemId = string.Empty;

	public string itemIdx = string.Empty;

	public string des = string.Empty;

	public TradeDto()
	{
		// Every TradeDto targets the "trade" message unless a caller overwrites msg.
		msg = "trade";
	}

	public override JSONObject GetSendJSONObject()
	{
		JSONObject jSONObject = CommonTool.GenJSONObject(msg, cmd);
		switch (cmd)
		{
		case "1":
			// Commands "1" and "2" send the same id and type pair.
			jSONObject.Add("id", id);
			jSONObject.Add("type", tradeType);
			break;
		case "2":
			jSONObject.Add("id", id);
			jSONObject.Add("type", tradeType);
			break;
		case "3":
			// A listing sends expiry, type, item, pet, price type and price, the description, and
			// id.
			jSONObject.Add("expire", timeLimit);
			jSONObject.Add("type", tradeType);
			jSONObject.Add("item_id", itemId);
			jSONObject.Add("idx", itemIdx);
			jSONObject.Add("pets_id", petId);
			jSONObject.Add("price_type", moneyType);
			jSONObject.Add("price", price);
			jSONObject.Add("des", des);
			jSONObject.Add("id", id);
			break;
		case "4":
			// Commands "4" and "5" pair the base userId with the trade id, while "6" pairs it with
			// the trade type.
			jSONObject.Add("user_id", userId);
			jSONObject.Add("id", id);
			break;
		case "5":
			jSONObject.Add("user_id", userId);
			jSONObject.Add("id", id);
			break;
		case "6":
			jSONObject.Add("user_id", userId);
			jSONObject.Add("type", tradeType);
			break;
		}
		return jSONObject;
	}
}
