/*
 * Builds message-board requests. The target user comes from UserMgr.i.curVisitUserId at build
 * time, not from a field. Command "1" reads with max_id, "2" posts Base64 content with platform
 * parameters, and "3" refers to one entry by id. uiLocalDataCallback, needToLimitTime and idx are
 * not sent.
 */
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;
using UnityEngine;
public class MsgBoradDto : BaseDto
{
	public int id;

	public int curMaxId;

	public string content;

	public ParamDtoDelegate uiLocalDataCallback;

	public bool needToLimitTime = true;

	public int idx;

	public MsgBoradDto()
	{
	}

	public override JSONObject GetSendJSONObject()
	{
		JSONObject jSONObject = CommonTool.GenJSONObject(msg, cmd);
		if (cmd == "1")
        {
			// The visited user is read when the JSON is built, so it must be set before sending.
			jSONObject.Add("t_user_id", UserMgr.i.curVisitUserId);
			jSONObject.Add("max_id", curMaxId);
		}
		else if (cmd == "2")
        {
			jSONObject.Add("max_id", curMaxId);
			jSONObject.Add("t_user_id", UserMgr.i.curVisitUserId);
			// Content is Base64-encoded, then the current platform appends its parameters.
			jSONObject.Add("content", CommonUtils.Base64Encode(content));
			PrisaLin.GetCurrentPlatform().AddPlatParam(jSONObject);
		}
		else if (cmd == "3")
        {
			jSONObject.Add("max_id", curMaxId);
			// Command "3" sends curMaxId together with the single entry id.
			jSONObject.Add("id", id);
		}
		return jSONObject;
	}
}
