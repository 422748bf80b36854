/*
 * Moves the pet to a piece of furniture and plays what that furniture type calls for. On yd_run
 * the pet runs to its move target first. DoMoveTarget then picks a spot in front of targetTf,
 * close in for rocking chairs. On arrival, CallFun_OnPaint branches on the item's PaintSubs.
 * Patch, bin, rocking horse, shift and stand items rise by paintHeight over 1.1 s, then DoSitOn
 * enters AI_ON_FURN with stay_furn and schedules off_furn after 9 to 17 seconds. The rocking chair
 * plays zl_paokeng or roll with EndDaGun as its end callback. Every other type goes straight back
 * to dz_ai.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System;
using Com.Zalsafen.Common.Tool;

public class NAICmdOnFurn : NAICmdBase
{
    public NAICmdOnFurn()
        : base()
    {
    }

    // 动作开始播放前回调函数
    public override void StartAction(NAICallbackDelegateParam param)
    {
        DebugTool.Log("[NAICmdOnFurn.StartAction] param.curPlayAction.name " + param.actionParam.name);
        base.StartAction(param);

        switch (param.actionParam.name)
        {
            case NAIBehaviorMgr.yd_run:
                {
                    BagItem paint = param.param as BagItem;
                    DebugTool.Log("[NAICmdOnFurn.PreStartAction] param.curPlayAction.name " + param.actionParam.name);
                    // paint is passed as the callback argument, so DoMoveTarget can choose the
                    // stop point by furniture type.
                    pet.DoMove(pet.mMoveTargetTf, PetMoveType.Run, new CallFunc(DoMoveTarget), paint);
                    break;
                }
            default:
                break;
        }
    }


    private void DoMoveTarget(object param)
    {
        Vector3 pos = targetTf.position;
        Vector3 tmpForward = targetTf.forward;
        Vector3 toPos;
        BagItem paintItem;
        PaintSubs tmpSub;

        // By default the pet stops the full BoxCollider depth plus 20 ahead of the item along its
        // forward. For example, a depth of 100 puts the stop point 120 units in front of the
        // item's position.
        Bounds oBounds =  targetTf.GetComponent<BoxCollider>().bounds;
        Vector3 oBoundsSize = oBounds.size;
        toPos = pos + tmpForward * (oBoundsSize.z + 20);

        // If param is null or not a BagItem, the default spot is kept.
        paintItem = param as BagItem;
        if (paintItem != null)
        {
            tmpSub = (PaintSubs)paintItem.Sub;
            switch (tmpSub)
            {
                case PaintSubs.paint_rocking_chair:
                    {
                        // Rocking chairs override the default with a point only 10 units in front,
                        // whatever the collider size.
                        toPos = targetTf.position + targetTf.forward * 10;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }
        pet.SetTarget(toPos);
        // The arrival callback gets the target field as its argument, and CallFun_OnPaint reads it
        // as a BagItem.
        pet.DoMove(pet.mMoveTargetTf, PetMoveType.Run, new CallFunc(CallFun_OnPaint), target);
    }


    private void WaitAndSitOn(float fDelay)
    {
        pet.StartCoroutine(WaitAndDoSitOn(fDelay));
    }

    private IEnumerator WaitAndDoSitOn(float fDelay)
    {
        yield return new WaitForSeconds(fDelay);
        DoSitOn();
    }

    private void DoSitOn()
    {
        // Turns the pet to the nearer of 0 or 360 degrees. For example, 200 tweens up to 360 and
        // 170 tweens down to 0, so the turn never exceeds 180 degrees.
        if (pet.transform.localEulerAngles.y % 360 >= 180)
        {
            YXTweenTool.SetTweenRotation(pet.transform, 0f, 0.5f, pet.transform.localEulerAngles, new Vector3(0, 360, 0));
        }
        else
        {
            YXTweenTool.SetTweenRotation(pet.transform, 0f, 0.5f, pet.transform.localEulerAngles, Vector3.zero);
        }

        // The AI key becomes AI_ON_FURN before the state change. DoJumpOff later compares against
        // this key to decide whether the pet is still on the furniture.
        NAIUtils.SetAI(pet, NPetAI.AI_ON_FURN, false);

        NAICmdBase tmpAICmd = NAICmdMgr.i.GetAICmd(pet, NAIBehaviorMgr.stay_furn);
        // stay_furn's command receives targetTf before SetState starts it, so it acts on the same
        // item.
        tmpAICmd.targetTf = this.targetTf;

        NAIUtils.SetState(pet, NPetAI.AI_ON_FURN, NAIBehaviorMgr.stay_furn);


        // The int overload of Random.Range excludes 18, so the pet stays between 9 and 17 seconds
        // before jumping off.
        int jumpTime = UnityEngine.Random.Range(9, 18);
        DebugTool.LogWarning(jumpTime, "秒后跳下");
        WaitAndJumpOff(jumpTime);
    }

    private void WaitAndJumpOff(float fDelay)
    {
        // The timer runs as a coroutine on the pet's MonoBehaviour, so it is tied to the pet
        // object and stops if that object is destroyed or deactivated.
        pet.StartCoroutine(WaitAndDoJumpoff(fDelay));
    }

    private IEnumerator WaitAndDoJumpoff(float fDelay)
    {
        yield return new WaitForSeconds(fDelay);
        DoJumpOff();
    }

    private void DoJumpOff(CallFunc callback = null, object param = null)
    {
        DebugTool.LogWarning("秒后跳下===================================================================");
        // If something else changed the AI key during the wait, the jump is not played and only
        // the optional callback runs, after a zero-second wait.
        if (pet.mCurAIKey != NPetAI.AI_ON_FURN)
        {
            DebugTool.LogWarning("秒后跳下===================================================================11111111111111111");
            pet.StartCoroutine(StartJumpOffCallback(0f, callback, param));
            return;
        }

        NAICmdBase tmpAICmd = NAICmdMgr.i.GetAICmd(pet, NAIBehaviorMgr.off_furn);
        // off_furn's command gets the same targetTf, which NAICmdOffFurn needs to land the pet in
        // front of the item and clear its tarPet.
        tmpAICmd.targetTf = this.targetTf;
        NAIUtils.PlayBehavior(pet, NAIBehaviorMgr.off_furn);
    }

    /// <summary>
    /// With a null callback, the coroutine only waits and then ends.
    /// </summary>
    private IEnumerator StartJumpOffCallback(float delay = 1, CallFunc callback = null, object param = null)
    {
        yield return new WaitForSeconds(delay);
        if (callback != null)
        {
            callback(param);
        }
    }

    private void WaitAndResetAI(float fDelay)
    {
        pet.StartCoroutine(WaitAndDoResetAI(fDelay));
    }

    private IEnumerator WaitAndDoResetAI(float fDelay)
    {
        yield return new WaitForSeconds(fDelay);
        pet.ResetAI();
    }

    #region 上画
    private void CallFun_OnPaint(object param)
    {
        DebugTool.Log("[NPetAI.CallFun_OnPaint]", pet.PetKey);

        // mIsCalling is cleared as soon as the pet arrives, before any lookup can return early.
        pet.mIsCalling = false;
        BagItem paintItem = param as BagItem;


        PaintSubs tmpPaintSubs = (PaintSubs)paintItem.Sub;

        // The item's Transform is fetched from the paint manager. If it is not found, the pet
        // keeps its state and is not turned.
        Transform target = GameHelper.GetPaintMgr().GetPaintItemTransform(paintItem);
        if (target == null)
        {
            DebugTool.Log("[NPetAI.CallFun_OnPaint] target == null . ", pet.PetKey);
            return;
        }
        else
        {
            DebugTool.Log("[NPetAI.CallFun_OnPaint] target == null . ", target.name);
        }

        Vector3 tarLocalPos = target.localPosition;
        // targetTf is replaced by the looked-up Transform, so the stay_furn and off_furn commands
        // receive this one.
        this.targetTf = target;
        switch (tmpPaintSubs)
        {
            //上画补丝
            case PaintSubs.paint_patch:
                {
                    NAIUtils.PlayAction(pet, NAIBehaviorMgr.zl_tiaoshangshafa);
                    //脚底雕初始位置
                    Vector3 from = pet.transform.localPosition;
                    // Patch items move the landing point 30 units along the item's forward before
                    // rising. For example, a forward of (0,0,1) moves the landing z from 100 to
                    // 130.
                    tarLocalPos += target.forward * 30;
                    // Height rises by paintHeight from the pet's current y. For example, y=0 with
                    // paintHeight 40 ends at y=40.
                    Vector3 to = new Vector3(tarLocalPos.x, from.y + paintItem.std.paintHeight, tarLocalPos.z);
                    YXTweenTool.SetTweenPosition(pet.gameObject, 1.1f, from, to, null);
                    // WaitAndSitOn waits the same 1.1 s as the rise, so sitting begins when the
                    // tween ends.
                    WaitAndSitOn(1.1f);
                    return;
                }
            // Same climb as the patch, but the pet lands directly over the item's local position.
            case PaintSubs.paint_bin://桶
                {
                    NAIUtils.PlayAction(pet, NAIBehaviorMgr.zl_tiaoshangshafa);
                    //脚底雕初始位置
                    Vector3 from = pet.transform.localPosition;
                    Vector3 to = new Vector3(tarLocalPos.x, from.y + paintItem.std.paintHeight, tarLocalPos.z);
                    YXTweenTool.SetTweenPosition(pet.gameObject, 1.1f, from, to, null);
                    WaitAndSitOn(1.1f);

                    return;
                }
            case PaintSubs.paint_rocking_horse://摇马
                {
                    NAIUtils.PlayAction(pet, NAIBehaviorMgr.zl_tiaoshangshafa);
                    //脚底雕初始位置
                    Vector3 from = pet.transform.localPosition;

                    Vector3 to = new Vector3(tarLocalPos.x, from.y + paintItem.std.paintHeight, tarLocalPos.z);
                    YXTweenTool.SetTweenPosition(pet.gameObject, 1.1f, from, to, null);
                    WaitAndSitOn(1.1f);
                    return;
                }
            case PaintSubs.paint_shift://换装物
                {
                    NAIUtils.PlayAction(pet, NAIBehaviorMgr.zl_tiaoshangshafa);
                    //脚底雕初始位置
                    Vector3 from = pet.transform.localPosition;
                    Vector3 to = new Vector3(tarLocalPos.x, from.y + paintItem.std.paintHeight, tarLocalPos.z);
                    YXTweenTool.SetTweenPosition(pet.gameObject, 1.1f, from, to, null);
                    WaitAndSitOn(1.1f);
                    return;
                }
            // Types that are not climbed end the visit at once by returning to STATE_AI with
            // dz_ai. They still fall through to the turn after the switch.
            case PaintSubs.paint_change_skin://换皮物
                {
                    NAIUtils.SetState(pet, NPetAI.STATE_AI, NAIBehaviorMgr.dz_ai);
                    break;
                }
            case PaintSubs.paint_rocking_chair://摇椅
                {
                    // A result below 50 plays zl_paokeng and anything else plays roll. Either way,
                    // EndDaGun returns the pet to zl_ai when the behavior ends.
                    int normRand = CommonUtils.GetRandomInt(0, 100);
                    if (normRand < 50)
                    {
                        NAIUtils.PlayBehavior(pet, NAIBehaviorMgr.zl_paokeng, EndDaGun);
                    }
                    else 
                    {
                        NAIUtils.PlayBehavior(pet, "roll", EndDaGun);
                    }
                    break;
                }
            case PaintSubs.paint_stand://纸巾盒
                {
                    //脚底雕初始位置
                    Vector3 from = pet.transform.localPosition;
                    Vector3 to = new Vector3(tarLocalPos.x, from.y + paintItem.std.paintHeight, tarLocalPos.z);
                    YXTweenTool.SetTweenPosition(pet.gameObject, 1.1f, from, to, null);
                    WaitAndSitOn(1.1f);
                    return;
                }
            case PaintSubs.paint_box://盒子
                {
                    NAIUtils.SetState(pet, NPetAI.STATE_AI, NAIBehaviorMgr.dz_ai);
                    break;
                }
            case PaintSubs.paint_jiadao://佳到****纸巾盒
                {
                    NAIUtils.SetState(pet, NPetAI.STATE_AI, NAIBehaviorMgr.dz_ai);
                    break;
                }
            case PaintSubs.paint_huajingtai://镜台
                {
                    NAIUtils.SetState(pet, NPetAI.STATE_AI, NAIBehaviorMgr.dz_ai);
                    break;
                }
            case PaintSubs.paint_caoxi://草席
                {
                    NAIUtils.SetState(pet, NPetAI.STATE_AI, NAIBehaviorMgr.dz_ai);
                    break;
                }
            case PaintSubs.paint_gift://礼物
                {
                    NAIUtils.SetState(pet, NPetAI.STATE_AI, NAIBehaviorMgr.dz_ai);
                    break;
                }
            default:
                {
                    NAIUtils.SetState(pet, NPetAI.STATE_AI, NAIBehaviorMgr.dz_ai);
                    break;
                }
        }
        // Only cases that break out of the switch reach this turn. Climbing cases return early and
        // get their turn in DoSitOn instead.
        if (pet.transform.localEulerAngles.y % 360 >= 180)
        {
            YXTweenTool.SetTweenRotation(pet.transform, 0f, 0.5f, pet.transform.localEulerAngles, new Vector3(0, 360, 0));
        }
        else
        {
            YXTweenTool.SetTweenRotation(pet.transform, 0f, 0.5f, pet.transform.localEulerAngles, Vector3.zero);
        }
    }

    /// <summary>
    /// Behavior-end callback for the rocking chair that puts the pet back into STATE_AI with zl_ai.
    /// </summary>
    private void EndDaGun(NAICallbackDelegateParam param)
    {
        NAIUtils.SetState(pet, NPetAI.STATE_AI, NAIBehaviorMgr.zl_ai);
    }
   #endregion
}
