using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;

/// <summary>
/// Requests of the "activity" module: cmd "1" the recharge activity, "2" claims the recharge
/// award id, "3" exchanges points for the award id's item_id, the one that its slot shows.
/// </summary>
public class ActivityDto : BaseDto
{
    public int id;
    public string itemId;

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
        if (cmd == "3")
        {
            jSONObject.Add("item_id", itemId);
        }
        return jSONObject;
    }
}
