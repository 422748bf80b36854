/*
 * Sends only the msg/cmd envelope that CommonTool.GenJSONObject produces, with no extra fields.
 */
using Com.Zalsafen.Common.Tool;

public class MagicalChestDto : BaseDto
{
	public MagicalChestDto()
	{

	}

	
	
	public override Com.Zalsafen.Common.JSON.JSONObject GetSendJSONObject()
	{
		var result = CommonTool.GenJSONObject(msg, cmd);
		return result;
	}
	
}
