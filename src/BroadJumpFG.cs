/*
 * Turns a finger swipe into a double-jump angle for the broad-jump game. The first move event with
 * phase Started records the start point, and the next finger-up records the end point and passes
 * the angle on. Both handlers do nothing unless the scene allows a double jump and none has
 * happened yet. The isInMove flag ties the two events into one swipe.
 */
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Const;
using UnityEngine;

public class BroadJumpFG : YxBaseFG {
    
    private bool isInMove = false;
    private Vector3 startPos = Vector3.zero;
    private Vector3 endPos = Vector3.zero;
    public override void OnFingerUpImpl(FingerUpEvent e) {
        base.OnFingerUpImpl(e);
        if (!BroadJumpScene.i.IsCanDoubleJump || BroadJumpScene.i.HasDoubleJumped) {
            return;
        }
        if (isInMove) {
            endPos = Input.mousePosition;
            CalculateAngle();
            isInMove = false;
        }
    }
    
    public override void OnFingerMoveImpl(FingerMotionEvent e) {
        base.OnFingerMoveImpl(e);
        if (!BroadJumpScene.i.IsCanDoubleJump || BroadJumpScene.i.HasDoubleJumped) {
            return;
        }
        if (e.Phase == FingerMotionPhase.Started) {
            if (!isInMove) {
                DebugTool.Log("start!");
                startPos = Input.mousePosition;
                isInMove = true;
            }
        }
    }

    /// <summary>
    /// The angle comes from rise over straight-line length: start (0,0) and end (30,40) give length
    /// 50, sin 0.8 and about 53.13 degrees. Only swipes that go right or stay level, and go up or
    /// stay level, trigger the jump.
    /// </summary>
    private void CalculateAngle() {
        DebugTool.Log("startPos : " ,startPos);
        DebugTool.Log("endPos : " , endPos);
        float length = Vector3.Distance(startPos, endPos);
        float sin = (endPos.y - startPos.y) / length;
        float angle = Mathf.Asin(sin) * Mathf.Rad2Deg;
        DebugTool.Log("angle : " , angle);
        if (endPos.x >= startPos.x && endPos.y >= startPos.y) {
            GameBridge.logicMgr.GetLogic<MiniGameLogic>().DoDoubleJump(angle);
        }
    }

}
