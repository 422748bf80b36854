/*
 * Builds the outgoing JSON for gift requests. Every request carries max_id from GiftMgr, not from
 * curMaxId. Sending a gift and replying Base64-encode the message, and only sending adds the
 * platform's own keys.
 */
using System.Collections.Generic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;

public class GiftDto : BaseDto
{
    public int curMaxId = 0;
    public int tUserId = 0;
    public string itemId;
    public string sendWord;
    public int id;
    //此参数没用yxclient处理
    public ParamDtoDelegate uiLocalDataCallback;
    public string type;
    public bool needToLimitTime = true;//当再次下一页时，不需要限时

    static Dictionary<string, int> dicMsg = new Dictionary<string, int>() { { "1", 1 }, { "4", 1 }, { "5", 1 }, { "6", 1 }, { "7", 1 } };
    public GiftDto()
    {

    }

    public override JSONObject GetSendJSONObject()
    {
        JSONObject jo = Com.Zalsafen.Common.Tool.CommonTool.GenJSONObject(msg, cmd);
        // max_id is read from GiftMgr at call time and sent for every cmd.
        jo.Add("max_id", GiftMgr.i.GetMaxId());
        switch (cmd)
        {
            case "2":
                // Sending a gift names the recipient and the item, Base64-encodes the words and
                // appends the platform's keys to the same object.
                jo.Add("t_user_id", tUserId);
                jo.Add("item_id", itemId);
                jo.Add("content", CommonUtils.Base64Encode(sendWord));
                Com.Zalsafen.Common.Plat.PrisaLin.GetCurrentPlatform().AddPlatParam(jo);
                break;
            case "1":
                break;
            case "6":
                // A reply sends the gift id, the user and the encoded text. cmd "4", "5" and "7"
                // send only the gift id.
                jo.Add("id", id);
                jo.Add("t_user_id", tUserId);
                jo.Add("content", CommonUtils.Base64Encode(sendWord));
                break;
            case "5":
            case "4":
            case "7":
                jo.Add("id", id);
                break;
        }
        return jo;
    }


}
