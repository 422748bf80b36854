/*
 * Builds task requests. Commands "1" and "4" target the player's own id from UserMgr. "4" also
 * sends the pet id when the player's pet has m_bGrow set. "2" and "3" send prebuilt strings under
 * val. Other commands send only msg and cmd.
 */
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;

using Com.Zalsafen.Game.Manager;

public class TaskDto : BaseDto
{
    /// <summary>
    /// Both task strings start empty, so "2" and "3" send an empty val when unset.
    /// </summary>
    public string strCommitTask = string.Empty;

    public string strUpdateTask = string.Empty;

    public int id;

    public string content;

    public int nProgress;

    public int nTaskStatus;

    public ParamDtoDelegate uiLocalDataCallback;

    public TaskDto()
    {
    }

    public override JSONObject GetSendJSONObject()
    {
        JSONObject jSONObject = CommonTool.GenJSONObject(msg, cmd);
        if (cmd == "1")
        {
            // The id comes from UserMgr.i.MyUserId, not the base userId field.
            jSONObject.Add("t_user_id", UserMgr.i.MyUserId);
        }
        else if (cmd == "4")
        {
            jSONObject.Add("t_user_id", UserMgr.i.MyUserId);
            // PetAICtrl.i.MyPetAI and its mPetData are read without null checks, so they must
            // exist when cmd "4" is built.
            if (PetAICtrl.i.MyPetAI.mPetData.m_bGrow)
            {
                jSONObject.Add("pets_id", PetAICtrl.i.MyPetAI.mPetData.m_PetId);
            }
        }
        else if (cmd == "2")
        {
            // Command "2" sends strUpdateTask and "3" sends strCommitTask, both under the same key
            // val.
            jSONObject.Add("val", strUpdateTask);
        }
        else if (cmd == "3")
        {
            jSONObject.Add("val", strCommitTask);
        }
        return jSONObject;
    }
}
