/*
 * Command whose LoopAction only defers to NAICmdBase, adding nothing.
 */
using UnityEngine;

/// <summary>
/// 查看玩球指令。
/// </summary>
public class NAICmdViewPlayBall : NAICmdBase
{
    public override void LoopAction(NAICallbackDelegateParam param)
    {
        base.LoopAction(param);
    }
}
