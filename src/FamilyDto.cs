/*
 * Builds the outgoing JSON for family commands "1" to "30". Every request carries the family id.
 * Free text is always Base64-encoded, and some commands reuse fields for other keys: word, userId
 * and donateMoney each feed several keys. Commands with no case, or an empty one, send only the
 * envelope and id.
 */
using System.Collections.Generic;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using UnityEngine;

public class FamilyDto : BaseDto
{
    //服务器返回数据的key
    public const string family_data = "family_data";
    public const string Tab_DataJson = "family_data_json";
    public int familyId = 0;
    //私聊和搜索用到的户名/昵称
    public string word = null;
    public int donateMoney;
    //创建家族要用到
    public string familyName;
    public string familyDeclaration = null;
    public FamilyMemRequestType reqMemType;
    public int familyLv = 0;
    public int familyStorageLv = 0;
    public string changePetIds;
    public int count;//请求数量
    public int toPosition = 0;//晋升职位
    public bool endFresh = false;//是否申请信息更新完毕
    static Dictionary<string, int> msgFamilySet;
    public List<YxWrapItemData> wrapDatas = new List<YxWrapItemData>();//一个引擎列表ui的数据

    public FamilyDto()
    {

    }

    public override Com.Zalsafen.Common.JSON.JSONObject GetSendJSONObject()
    {
        Com.Zalsafen.Common.JSON.JSONObject jo = CommonTool.GenJSONObject(msg, cmd);
        // The id is added for every cmd. It goes even when familyId is still 0, as it is on
        // creation.
        jo.Add("id", familyId);
        switch (cmd)
        {
            case "1": jo.Add("count", count); break;
            case "2": break;
            // On creation, the name and the declaration are both Base64-encoded.
            case "3": jo.Add("family_name", CommonUtils.Base64Encode(familyName)); jo.Add("declaration", CommonUtils.Base64Encode(familyDeclaration)); break;
            // word is the source for content in cmd "4", "9" and "10", for declaration in "7", for
            // family_name in "23" and for position in "26". Only one of these keys is sent per
            // request.
            case "4": jo.Add("content", CommonUtils.Base64Encode(word)); break;
            case "5": break;
            case "6": jo.Add("donate_money", donateMoney); break;
            case "7": jo.Add("declaration", CommonUtils.Base64Encode(word)); break;
            case "8": break;
            case "9": jo.Add("content", CommonUtils.Base64Encode(word)); break;
            case "10": jo.Add("content", CommonUtils.Base64Encode(word)); break;
            case "11": break;
            case "12": break;
            case "13": break;
            // userId is sent as the target member, t_user_id, here and in cmd "15", "16", "20",
            // "21" and "24".
            case "14": jo.Add("t_user_id", userId); break;
            // cmd "15" and cmd "16" send the int toPosition. cmd "26" sends position as Base64
            // text.
            case "15": jo.Add("t_user_id", userId); jo.Add("position", toPosition); break;
            case "16": jo.Add("t_user_id", userId); jo.Add("position", toPosition); break;
            case "17": break;
            case "18": break;
            case "19": break;
            case "20": jo.Add("t_user_id", userId); break;
            case "21": jo.Add("t_user_id", userId); break;
            case "22": jo.Add("level", familyLv); break;
            case "23": jo.Add("family_name", CommonUtils.Base64Encode(word)); break;
            case "24": jo.Add("t_user_id", userId); break;
            case "26": jo.Add("position", CommonUtils.Base64Encode(word)); break;
            case "27": jo.Add("storage_level", familyStorageLv); break;
            // donateMoney is reused as the contribution limit.
            case "28": jo.Add("contribution_limit", donateMoney); break;
            case "29": break;
            // The changed pets are sent as a single string, changePetIds.
            case "30": jo.Add("pets_id", changePetIds); break;
        }

        return jo;
    }
}
