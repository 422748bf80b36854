/*
 * Builds notice requests. Every listed command sends type and max_id. "2" adds Base64 content plus
 * platform parameters, and "3" adds an entry id. uiLocalDataCallback and needToLimitTime are not
 * read here.
 */
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Tool;
using UnityEngine;

public class PublicNoticeDto : BaseDto
{
	public int type;

	public int curMaxId;

	public string content;

	public int id;

	public ParamDtoDelegate uiLocalDataCallback;

	public bool needToLimitTime = true;

	public PublicNoticeDto()
	{
	}

	public override JSONObject GetSendJSONObject()
	{
		JSONObject jSONObject = CommonTool.GenJSONObject(msg, cmd);
		switch (cmd)
		{
		case "1":
			jSONObject.Add("type", type);
			jSONObject.Add("max_id", curMaxId);
			break;
		case "2":
			jSONObject.Add("type", type);
			jSONObject.Add("max_id", curMaxId);
			// The notice text is Base64-encoded before the platform parameters are appended.
			jSONObject.Add("content", CommonUtils.Base64Encode(content));
			PrisaLin.GetCurrentPlatform().AddPlatParam(jSONObject);
			break;
		case "3":
			jSONObject.Add("type", type);
			jSONObject.Add("max_id", curMaxId);
			// Command "3" sends the entry id alongside type and max_id.
			jSONObject.Add("id", id);
			break;
		}
		return jSONObject;
	}
}
