/*
 * Builds the outgoing JSON for baby requests. GetSendJSONObject starts from the msg/cmd envelope
 * and adds fields only for the naming command "2". Every other cmd, adoption included, sends the
 * bare envelope.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Dto;

public class BabyDto : BaseDto
{
    public int petId = 0;
    public int babyId = 0;
    public string petName;
    public PetData adoptPetData;

    /// <summary>
    /// 子码命令合集 //--babay
    /// </summary>
    static Dictionary<string, int> msgBabySet = new Dictionary<string, int>() {
		{"1",1},//领养
		{"2",1},//命名
		{"3",1},//潘多拉日记（日志）
		{"4",1}//记录（要求1：对话，2：冒险，3：任务剧情）
	};

    public BabyDto()
    {
    }

    public override JSONObject GetSendJSONObject()
    {
        JSONObject jo = Com.Zalsafen.Common.Tool.CommonTool.GenJSONObject(msg, cmd);
        switch (cmd)
        {
            // The name is Base64-encoded before it is sent, while petId and babyId go as plain
            // ints. Both ids keep their default of 0 unless the caller sets them.
            case "2": jo.Add("pets_id", petId); jo.Add("baby_id", babyId); jo.Add("pets_name", CommonUtils.Base64Encode(petName)); break;
            default: break;
        }
        return jo;
    }
	
}
