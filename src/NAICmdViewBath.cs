/*
 * Command whose StartAction only defers to NAICmdBase, adding nothing.
 */
using UnityEngine;

/// <summary>
/// 查看洗澡指令。
/// </summary>
public class NAICmdViewBath : NAICmdBase
{
    public override void StartAction(NAICallbackDelegateParam param)
    {
        base.StartAction(param);
    }
}
