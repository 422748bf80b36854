/*
 * Builds the request for a page of news for the user being visited. Only cmd "1" adds fields: the
 * paging id and the visited user from UserMgr.
 */
using System.Collections.Generic;
using Com.Zalsafen.Game.Manager;

public class FreshNewsDto : BaseDto
{
    public int curMaxId = 0;
    public string content;
    public ParamDtoDelegate uiLocalDataCallback;
    public string type;
    public bool needToLimitTime = true;//当再次下一页时，不需要限时

    static Dictionary<string, int> dicMsg = new Dictionary<string, int>() { { "1", 1 } };
    public FreshNewsDto()
    {

    }

    public override Com.Zalsafen.Common.JSON.JSONObject GetSendJSONObject()
    {
        Com.Zalsafen.Common.JSON.JSONObject jo = Com.Zalsafen.Common.Tool.CommonTool.GenJSONObject(msg, cmd);
        switch (cmd)
        {
            case "1":
                // curMaxId is the paging cursor and starts at 0. The target user always comes from
                // UserMgr.curVisitUserId, not from a field here.
                jo.Add("max_id", curMaxId);
                jo.Add("t_user_id", UserMgr.i.curVisitUserId);
                break;
        }
        return jo;
    }
}
