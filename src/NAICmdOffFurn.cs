/*
 * Plays the jump off a piece of furniture. On start it clears the item's tarPet link. For
 * zl_tiaoxiashafa it waits 0.1 s, shakes the item, and tweens the pet over 1 s to a floor point in
 * front of it. It then snaps the pet to the node position and returns it to room AI. After
 * landing, a recorded feed behavior is resumed; otherwise the pet is sent to goto_screen. targetTf
 * is set by the on-furniture commands before off_furn plays. When it is null, the pet drops
 * straight to the floor and 50 units forward.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Com.Zalsafen.Common.Tool;

public class NAICmdOffFurn : NAICmdBase
{
    public NAICmdOffFurn()
        : base()
    {
    }

    // 动作开始播放前回调函数
    public override void StartAction(NAICallbackDelegateParam param)
    {
        base.StartAction(param);

        DebugTool.LogWarning("[NAICmdOffFurn.PreStartAction]", "秒后跳下================================================");

        if (targetTf != null)
        {
            PaintItemSrc paintSrc = targetTf.GetComponent<PaintItemSrc>();
            if (paintSrc != null)
            {
                // Detaches the pet from the item at once, before the 0.1 s delay and the jump.
                paintSrc.tarPet = null;
            }
        }

        switch (param.actionParam.name)
        {
            case NAIBehaviorMgr.zl_tiaoxiashafa:
                {
                    pet.StartCoroutine(WaitMove(param));
                    break;
                }
            
            default:
                break;
        }
    }

    private IEnumerator WaitMove(NAICallbackDelegateParam param)
    {
        yield return new WaitForSeconds(0.1f);

        if (targetTf != null)
        {
            PaintItemSrc src = targetTf.GetComponent<PaintItemSrc>();
            if (src != null)
            {
                src.ShakeItem();
            }
        }

        Vector3 vFrom = pet.transform.localPosition;
        Vector3 vTo = vFrom;

        if (targetTf != null)
        {
            
                vTo = targetTf.localPosition;
                // The landing height is always the current floor level, whatever height the pet
                // jumps from.
                vTo.y = GlobalParameters.CurFloorPositionY;

                Collider collider = targetTf.GetComponent<BoxCollider>();
                if (collider == null)
                {
                    collider = targetTf.GetComponent<MeshCollider>();
                }
                // Lands half the collider depth plus 50 beyond the item along z. For example, an
                // item at z=200 with depth 80 gives z=200+40+50=290.
                vTo = new Vector3(vTo.x, vTo.y, vTo.z + collider.bounds.size.z / 2 + 50);
            
               
        }
        else
        {
            vTo.y = GlobalParameters.CurFloorPositionY;
            vTo = new Vector3(vTo.x, vTo.y, vTo.z + 50);
        }
        // The point goes through GetNodePos before the tween, and the same point is mapped again
        // on landing in WaitAndDoResetAI.
        vTo = PetAICtrl.i.GetNodePos(vTo);
        YXTweenTool.SetTweenPosition(pet.gameObject, 1f, vFrom, vTo, null);

        // The reset waits the same 1 s as the tween, so the pet is placed and switched to room AI
        // just as the tween finishes.
        WaitAndResetAI(1f, vTo, param);
        pet.StartCoroutine(StartJumpOffCallback(1f));
    }

    private IEnumerator StartJumpOffCallback(float delay = 1, CallFunc callback = null, object param = null)
    {
        yield return new WaitForSeconds(delay);
        if (callback != null)
        { 
            callback(param);
        }
    }


    private void WaitAndResetAI(float fDelay, Vector3 pos,NAICallbackDelegateParam param)
    {
        pet.StartCoroutine(WaitAndDoResetAI(fDelay, pos, param));
    }

    private IEnumerator WaitAndDoResetAI(float fDelay, Vector3 pos, NAICallbackDelegateParam param)
    {
        yield return new WaitForSeconds(fDelay);
        // Writing localPosition here overrides whatever point the tween reached.
        pet.transform.localPosition = PetAICtrl.i.GetNodePos(pos);
        
        NAIUtils.SetAI(pet, "room", false);

        NAIBehaviorParam naiBehaviorParam = NAIBehaviorMgr.i.GetNAIBehaviorParam(pet.name);
        // A pending feed behavior for this pet name is replayed with the original param, so
        // feeding resumes after the jump.
        if (naiBehaviorParam != null && naiBehaviorParam.name == NAIBehaviorMgr.feed)
        {
            NAIBehaviorMgr.i.PlayBehavior(pet, NAIBehaviorMgr.i.GetNAIBehaviorParam(pet.name),null,param);
        }
        else {
            NAICmdBase aiCmd = NAICmdMgr.i.GetAICmd(pet, NAIBehaviorMgr.goto_screen);

            // goto_screen's command has target cleared before the humer state switches to it.
            aiCmd.target = null;
            NAIUtils.SetState(pet, "humer", NAIBehaviorMgr.goto_screen);
        }
        
    }
}
