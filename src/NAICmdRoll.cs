/*
 * Configures the roll behavior's animations. Each time an animation starts, the base handling runs
 * first, and then sjct_idle has its loopTime set to 5. Other animation names keep whatever
 * loopTime they came with.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NAICmdRoll : NAICmdBase
{
    public NAICmdRoll()
        : base()
    {
    }

    // 动作开始播放前回调函数
    public override void StartAction(NAICallbackDelegateParam param)
    {

        base.StartAction(param);

        switch (param.actionParam.name)
        {
            case NAIBehaviorMgr.pa2cetang_r:
                {
                    break;
                }
            case NAIBehaviorMgr.cetang2sjct_r:
                {
                    break;
                }
            case NAIBehaviorMgr.sjct_idle:
                {
                    break;
                }
            default:
                break;
        }
    }

    public override void StartAnim(NAICallbackDelegateParam param)
    {
        base.StartAnim(param);
        // The switch keys on the animation name in animParam, not on the action name that
        // StartAction uses.
        switch (param.animParam.name)
        {
            case NAIBehaviorMgr.sjct_idle:
                {
                    // loopTime is written on the param each time sjct_idle starts, so every start
                    // uses 5 whatever value it came with.
                    param.animParam.loopTime = 5;
                    break;
                }
            default:
                break;
        }
    }

    // 动作播放结束时回调函数
    public override void EndAction(NAICallbackDelegateParam param)
    {
        base.EndAction(param);
        switch (param.actionParam.name)
        {
            case NAIBehaviorMgr.pa2cetang_r:
                {
                    break;
                }
            case NAIBehaviorMgr.cetang2sjct_r:
                {
                    break;
                }
            default:
                break;
        }
    }

    private IEnumerator StartRollMove(NAICallbackDelegateParam param)
    {
        yield return new WaitForEndOfFrame();

        switch (param.actionParam.name)
        {
            case NAIBehaviorMgr.pa2cetang_r:
                {
                    break;
                }
            case NAIBehaviorMgr.cetang2sjct_r:
                {
                    break;

                }
            case NAIBehaviorMgr.sjct_idle:
                {
                    break;
                }
            default:
                break;
        }
    }
}
