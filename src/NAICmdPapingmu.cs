/*
 * Runs the papingmu behavior's callbacks. Each time zl_papingmu_start begins, randCnt is reset to
 * 0. When the whole behavior ends, the pet is put back into STATE_AI running screen_ai.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class NAICmdPapingmu : NAICmdBase
{

    /// <summary>
    /// Kept per command instance across actions, and reset only when zl_papingmu_start begins.
    /// </summary>
    private int randCnt = 0;//随机数，带来播发次数

    #region
    public NAICmdPapingmu()
        : base()
    {
    }

    // 动作开始播放前回调函数
    public override void StartAction(NAICallbackDelegateParam param)
    {

        base.StartAction(param);

        switch (param.actionParam.name)
        {
            case NAIBehaviorMgr.zl_papingmu_start:
                {
                    randCnt = 0;//每次出发次数默认为0
                    break;
                }
            case NAIBehaviorMgr.zl_papingmu_loop:
                {
                    break;
                }
            default:
                break;
        }

    }

    private IEnumerator WaitForPlayNext(float time)
    {
        yield return new WaitForSeconds(time);
    }

    // 行为结束回调函数
    public override void EndBehavior(NAICallbackDelegateParam param)
    {
        base.EndBehavior(param);
        // Runs after base.EndBehavior, so the switch to screen_ai is the last step of the
        // behavior.
        NAIUtils.SetState(pet, NPetAI.STATE_AI, "screen_ai");
    }
    #endregion
}
