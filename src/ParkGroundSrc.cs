/*
 * Handles taps on the ground. A double tap walks the local user's dog to the tapped point and, at
 * most about once per second, reports that position to the server. A marker is placed at the
 * target, the dog moves there through RunToTargetPosition, and CallBackMove returns the dog to its
 * AI state and ends the move.
 */
using UnityEngine;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;

public class ParkGroundSrc : ItemBaseFG
{
    Park parkSrc;

    int lastTick;
    void Awake()
    {
        parkSrc = NGUITools.FindInParents<Park>(transform);
        // Seeds the throttle with the current tick, so the first run report can only be sent once
        // a second has passed.
        lastTick = System.Environment.TickCount;
    }

    public override bool CallOnDoubleTap(Vector3 pos)
    {
        DebugTool.LogWarning("=========================================================================CallOnDoubleTap:" + pos.ToString());
        EndYouYouCall(pos);
        return true;
    }


    public void EndYouYouCall(object param)
    {
        if (ParkMgr.i.IsBusy(UserMgr.i.MyUserId))
        {
            return;
        }
        if (!GameBridge.yxClient.socketManager.IsConnected)
        {
            TipMgr.i.Alert(LocalLang.LOST_CONNECT);
            return;
        }
        var pos = (Vector3)param;
        Park.ins.marker.transform.position = pos;
        GameTool.SetActive(Park.ins.marker, true);
        // The dog transform is passed as the callback parameter so that CallBackMove can fetch its
        // NNPetAI.
        parkSrc.RunToTargetPosition(parkSrc.GetUserDog(UserMgr.i.strMyUserId), pos, 0.3f, CallBackMove, parkSrc.GetUserDog(UserMgr.i.strMyUserId));





        // Sends only when more than 1000 ms of Environment.TickCount have passed since the last
        // send; taps in between still move the dog locally.
        if (lastTick + 1000 < System.Environment.TickCount)
        {
            lastTick = System.Environment.TickCount;
            ParkDto dto = new ParkDto();
            dto.userId = UserMgr.i.MyUserId;
            // Each coordinate is formatted with the invariant culture, so decimals always use a
            // dot, and the three are joined with Constants.COMMA in x, y, z order.
            dto.position = pos.x.ToString(System.Globalization.CultureInfo.InvariantCulture) + Com.Zalsafen.Common.Const.Constants.COMMA + pos.y.ToString(System.Globalization.CultureInfo.InvariantCulture) + Com.Zalsafen.Common.Const.Constants.COMMA + pos.z.ToString(System.Globalization.CultureInfo.InvariantCulture);
            GameBridge.logicMgr.GetLogic<ParkLogic>().Run(dto);
        }
    }

    void CallBackMove(object param)
    {
        NAIUtils.SetState((param as Transform).GetComponent<NNPetAI>(), "ai", "zl_ai", null, null);
        Park.ins.EndMove();
    }

}
