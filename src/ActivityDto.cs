using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;

/// <summary>
/// Requests of the "activity" module: cmd "1" the recharge activity, "2" claims the recharge
/// award id, "3" exchanges points for the award id.
/// </summary>
public class ActivityDto : BaseDto
{
    public int id;

    public ActivityDto()
    {
    }

    public override JSONObject GetSendJSONObject()
    {
        JSONObject jSONObject = CommonTool.GenJSONObject(msg, cmd);
        // Only the claim and the exchange name an award.
        if (cmd == "2" || cmd == "3")
        {
            jSONObject.Add("id", id);
        }
        return jSONObject;
    }
}
