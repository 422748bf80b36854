/*
 * Builds the outgoing JSON for achievement requests. GetSendJSONObject starts from the msg/cmd
 * envelope made by CommonTool.GenJSONObject and then adds at most one field, picked by cmd.
 */
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;
using System.Collections.Generic;
using UnityEngine;
using Com.Zalsafen.Game.Dto;

public class AchievementDto : BaseDto
{
    public int id = 0;
    public int userId;
    static Dictionary<string, int> msgAchievementSet;
    public string strRewardAchieve = string.Empty;
    public string strUpdateAchieve = string.Empty;

    public AchievementDto()
	{

	}

    public override JSONObject GetSendJSONObject()
    {
        JSONObject jo = Com.Zalsafen.Common.Tool.CommonTool.GenJSONObject(msg,cmd);
        // Each cmd adds its own field: "1" adds the target user as t_user_id, "2" adds
        // strUpdateAchieve as val, and "3" adds id. Any other cmd sends the envelope alone.
        switch(cmd)
        {
            case "1": jo.Add("t_user_id", userId); break;
            case "2": jo.Add("val", strUpdateAchieve); break;
            case "3": jo.Add("id", id); break;
            default: break;
        }
        return jo;
    }
}
