/*
 * Builds requests where cmd "1" adds type and rank. isMust is never sent, and other commands send
 * only msg and cmd.
 */
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;


public class PhbDto : BaseDto
{
	public int type;

	public bool isMust;

	public int rank;

	public PhbDto()
	{
	}

	public override JSONObject GetSendJSONObject()
	{
		JSONObject jSONObject = CommonTool.GenJSONObject(msg, cmd);
		if (cmd == "1")
        {
			jSONObject.Add("type", type);
			jSONObject.Add("rank", rank);
		}
		return jSONObject;
	}
}
