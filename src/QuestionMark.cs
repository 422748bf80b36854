using UnityEngine;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Tool;

/// <summary>
/// The question mark over a street house. Tapping it asks the server for the street's random
/// event (user cmd 15, whose reply UserMgr.ParseQuestionMarkData reads) and removes the mark.
/// </summary>
public class QuestionMark : MonoBehaviour
{
    /// <summary>
    /// At most this many question marks can be opened; StreetMgr stops placing them from then on.
    /// </summary>
    public const int MAX_CNT = 5;

    public void OnTap()
    {
        DebugTool.Log("[QuestionMark.OnTap]");
        if (UserMgr.i.MyUserData.QuestionMarkCnt >= MAX_CNT)
        {
            Destroy(gameObject);
            return;
        }
        UserDto dto = new UserDto();
        GameBridge.logicMgr.GetLogic<UserLogic>().SendQuestionMsg(dto);
        Destroy(gameObject);
    }
}
