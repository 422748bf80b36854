/*
 * Builds the outgoing JSON for the contest requests listed in msgBagSet, which cover entry times,
 * signing up and voting. GetSendJSONObject adds the fields for cmd "1" to "4" to the msg/cmd
 * envelope. Any other cmd sends the envelope alone.
 */
using System.Collections.Generic;
using UnityEngine;

public class BeautyDto : BaseDto
{
    /// <summary>
    /// 潘多拉之心消息
    /// </summary>
    public int petId = 0;
    public int requestIdx = 0;
    public string itemId = string.Empty;
    public string itemIdx = string.Empty;
    public int currentId = 0;
    public int signUpId = 0;
    public int votedUserId = 0;
    public int maxId = 0;
    public string clothes;


    static Dictionary<string, int> msgBagSet = new Dictionary<string, int>() {
	{"1",1},//请求潘多拉之心中的参赛时间
	{"2",1},//参赛
	{"3",1},//投票
	{"4",1},
};
    public BeautyDto()
    {
        
    }


    public override Com.Zalsafen.Common.JSON.JSONObject GetSendJSONObject()
    {
        Com.Zalsafen.Common.JSON.JSONObject jo = Com.Zalsafen.Common.Tool.CommonTool.GenJSONObject(msg, cmd);
        switch (cmd)
        {
            // requestIdx is sent under the key sign_id here and again in cmd "4". signUpId fills
            // that same key only when voting.
            case "1": jo.Add("sign_id", requestIdx); break;
            case "2":
                // The sign-up sends the entering user, the pet and the clothes string. The clothes
                // string is sent as it is, with no encoding.
                jo.Add("user_id", userId);
                jo.Add("pets_id",petId);
                jo.Add("clothes", clothes);
                break;
            case "3":
                // A vote names the voted user and the sign-up entry, plus the item spent. The item
                // goes as two strings, itemId and itemIdx.
                jo.Add("t_user_id", votedUserId);
                jo.Add("sign_id", signUpId);
                jo.Add("item_id", itemId);
                jo.Add("idx", itemIdx);
                break;
            case "4":
                // maxId together with sign_id forms the paging request. Both default to 0.
                jo.Add("max_id", maxId);
                jo.Add("sign_id", requestIdx);
                break;
            default: break;
        }
        return jo;
    }
}
