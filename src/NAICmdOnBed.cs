/*
 * Walks the pet onto a painted item and keeps it there for a while. On yd_run, the pet first runs
 * to its move target. DoMoveTarget then sends it to a point in front of targetTf, and on arrival
 * CallFun_OnPaint resolves the item's live Transform. Only paint_patch climbs: it plays the
 * jump-up action, tweens up by the item's paintHeight over 1.1 s, and then DoSitOn takes over.
 * DoSitOn faces the pet forward, switches it to AI_ON_FURN with stay_furn, and after 9 to 17
 * seconds hands over to off_furn. Other sub types only turn the pet forward. targetTf is shared
 * with the stay_furn and off_furn commands.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System;
using Com.Zalsafen.Common.Tool;

public class NAICmdOnBed : NAICmdBase
{
    public NAICmdOnBed()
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
                    // paint rides along as the callback argument and reaches DoMoveTarget as
                    // param.
                    pet.DoMove(pet.mMoveTargetTf, PetMoveType.Run, new CallFunc(DoMoveTarget), paint);
                    break;
                }
            default:
                break;
        }
    }

    private void DoMoveTarget(object param)
    {


        // Stops 20 units beyond half the MeshCollider depth along the item's forward. For example,
        // a depth of 60 puts the target 50 units in front of the item's centre.
        Vector3 toPos = targetTf.position + targetTf.forward * (targetTf.GetComponent<MeshCollider>().bounds.size.z / 2 + 20);
        pet.SetTarget(toPos);
        // The second leg passes the target field as the callback argument, which CallFun_OnPaint
        // reads as a BagItem.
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
        // Turns the pet to whichever of 0 or 360 degrees is closer. For example, 270 tweens to 360
        // and 90 tweens to 0, so the turn is at most 180 degrees.
        if (pet.transform.localEulerAngles.y % 360 >= 180)
        {
            YXTweenTool.SetTweenRotation(pet.transform, 0f, 0.5f, pet.transform.localEulerAngles, new Vector3(0, 360, 0));
        }
        else
        {
            YXTweenTool.SetTweenRotation(pet.transform, 0f, 0.5f, pet.transform.localEulerAngles, Vector3.zero);
        }

        // The AI key must be AI_ON_FURN here, because DoJumpOff checks it later to see whether the
        // pet is still up.
        NAIUtils.SetAI(pet, NPetAI.AI_ON_FURN, false);

        NAICmdBase tmpAICmd = NAICmdMgr.i.GetAICmd(pet, NAIBehaviorMgr.stay_furn);
        // stay_furn's command gets targetTf before SetState starts it, so both work on the same
        // item.
        tmpAICmd.targetTf = this.targetTf;

        NAIUtils.SetState(pet, NPetAI.AI_ON_FURN, NAIBehaviorMgr.stay_furn);


        // Random.Range with int bounds excludes the upper bound, so the stay lasts 9 to 17 whole
        // seconds.
        int jumpTime = UnityEngine.Random.Range(9, 18);
        DebugTool.LogWarning(jumpTime, "秒后跳下");
        WaitAndJumpOff(jumpTime);
    }

    private void WaitAndJumpOff(float fDelay)
    {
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
        // If the pet left AI_ON_FURN during the wait, off_furn is not played and only the optional
        // callback runs.
        if (pet.mCurAIKey != NPetAI.AI_ON_FURN)
        {
            DebugTool.LogWarning("秒后跳下===================================================================11111111111111111");
            pet.StartCoroutine(StartJumpOffCallback(0f, callback, param));
            return;
        }

        NAICmdBase tmpAICmd = NAICmdMgr.i.GetAICmd(pet, NAIBehaviorMgr.off_furn);
        // off_furn gets the same targetTf, so NAICmdOffFurn can land the pet in front of this item
        // and clear its tarPet.
        tmpAICmd.targetTf = this.targetTf;
        NAIUtils.PlayBehavior(pet, NAIBehaviorMgr.off_furn);
    }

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

        // mIsCalling is cleared on arrival, even when the item can no longer be found.
        pet.mIsCalling = false;
        BagItem paintItem = param as BagItem;


        PaintSubs tmpPaintSubs = (PaintSubs)paintItem.Sub;

        // The item's Transform is looked up again through the paint manager and then replaces
        // targetTf for the sitting phase.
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
        this.targetTf = target;
        switch (tmpPaintSubs)
        {
            //上画补丝
            case PaintSubs.paint_patch:
                {
                    NAIUtils.PlayAction(pet, NAIBehaviorMgr.zl_tiaoshangshafa);
                    //脚底雕初始位置
                    Vector3 from = pet.transform.localPosition;
                    // The pet snaps horizontally to the item and rises by paintHeight from its
                    // current y. For example, from y=0 with paintHeight 40, it ends at y=40.
                    Vector3 to = new Vector3(tarLocalPos.x, from.y + paintItem.std.paintHeight, tarLocalPos.z);
                    YXTweenTool.SetTweenPosition(pet.gameObject, 1.1f, from, to, null);
                    // Sitting starts after the same 1.1 s as the climb tween.
                    WaitAndSitOn(1.1f);
                    return;
                }
            default:
                {
                    break;
                }
        }
        // Reached only by types that do not climb, and turns them to face forward in place.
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
    /// Puts the pet back into STATE_AI running zl_ai.
    /// </summary>
    private void EndDaGun(NAICallbackDelegateParam param)
    {
        NAIUtils.SetState(pet, NPetAI.STATE_AI, NAIBehaviorMgr.zl_ai);
    }
   #endregion
}
