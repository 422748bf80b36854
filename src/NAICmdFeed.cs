/*
 * Leads a pet to the food or water pot held in target and targetTf, then starts or ends eating or
 * drinking. A walk or run action aims the pet at the pot, turning it first when it is near. On
 * arrival, Reached starts the meal, or hands the pet to the follow_item command if the pot is
 * being dragged. EndBehavior and Interrupt end the meal and remove the pet from the pot, and the
 * end of zl_chishi_end calls the pot's AllEndEat or AllEndDrink. A missing target sends the pet
 * back to the ai/zl_ai state.
 */
using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Common.Tool;
using UnityEngine;

public class NAICmdFeed : NAICmdBase
{
    float distance = 15f;

    public NAICmdFeed()
    {
    }

    public override void StartAction(NAICallbackDelegateParam param)
    {
        base.StartAction(param);

        switch (param.actionParam.name)
        {
            // All four movement actions share one approach path.
            case "yd_run":
            case "yd_walk":
            case "yd_sadwalk":
            case "yd_jog":
                DebugTool.Log("[NAICmdFeed.PreStartAction] param.curPlayAction.name " +
                              pet.curPetAIParam.curPlayAction.name);
                if (targetTf == null)
                {
                    NAIUtils.SetState(pet, "ai", "zl_ai", null);
                    return;
                }

                // 2500 is 50 squared. Within 50 units the pet first turns around the target and
                // EndRotate then starts the run; farther away it runs at once.
                if ((targetTf.position - pet.transform.position).sqrMagnitude < 2500f)
                { 
                    pet.RotateAroundTarget(targetTf, EndRotate);
                }
                else
                {
                    // The stop distance scales with the pet's x scale: 15 at scale 1 and 30 at
                    // scale 2. Reached fires on arrival, and ResetTarget re-aims once after 0.5
                    // seconds at the pot's position at that moment.
                    pet.SetTarget(pet.transform, targetTf, distance * pet.transform.localScale.x);
                    pet.DoMove(PetMoveType.Run, Reached);
                    pet.StartCoroutine(ResetTarget(targetTf, distance * pet.transform.localScale.x));
                }
                break;
            // When eating starts, the pet is turned to face the pot.
            case "zl_chishi_start":
                pet.transform.LookAt(targetTf);
                break;
        }
    }

    /// <summary>
    /// Runs after the turn. The stop distance here is scaled by mPetData.FbxScale rather than by
    /// the transform scale.
    /// </summary>
    private void EndRotate(object param)
    {
        if (target == null)
        {
            NAIUtils.SetState(pet, "ai", "zl_ai", null);
            return;
        }
        pet.SetTarget(pet.transform, targetTf, distance * pet.mPetData.FbxScale);
        pet.DoMove(PetMoveType.Run, Reached);
        pet.StartCoroutine(ResetTarget(targetTf, distance * pet.mPetData.FbxScale));
    }

    /// <summary>
    /// Waits 0.5 seconds, then re-aims a single time, and only if the feed behavior is still
    /// playing.
    /// </summary>
    private IEnumerator ResetTarget(Transform tf, float distance)
    {
        yield return new WaitForSeconds(0.5f);
        DebugTool.Log("[NAICmdFeed.ResetTarget] this.pet.curPetAIParam.curPlayBehavior.name : " +
                      pet.curPetAIParam.curPlayBehavior.name);
        if (pet.curPetAIParam.curPlayBehavior.name == "feed")
        {
            pet.SetTarget(pet.transform, tf, distance);
        }
    }

    public override void EndBehavior(NAICallbackDelegateParam param)
    {
        base.EndBehavior(param);
        // Ending the behavior runs the same cleanup as an interrupt.
        Interrupt(param);
    }

    public override void Interrupt(NAICallbackDelegateParam param)
    {
        base.Interrupt(param);
        if (target == null)
        {
            NAIUtils.SetState(pet, "ai", "zl_ai", null);
            return;
        }
        // Only pots are cleaned up: the pet's eating or drinking ends and the pet is removed from
        // that pot. Other targets are left as they are.
        if (target is FoodPot)
        {
            pet.EndEat();
            (target as FoodPot).RemovePet(pet);
        }
        else if (target is WaterPot)
        {
            pet.EndDrink();
            (target as WaterPot).RemovePet(pet);
        }
    }

    private void Reached(object param)
    {
        if (target == null)
        {
            NAIUtils.SetState(pet, "ai", "zl_ai", null);
            return;
        }
        if (target is FoodPot)
        {
            DebugTool.Log("[NAICmdFeed.Reached] reached 11111111111111111111111111111111111111");
            FoodPot foodPot = target as FoodPot;
            // If the pot is not being dragged, the next action plays. The eating routine itself
            // starts only when the pot's data is marked isMy.
            if (foodPot != null && !foodPot.isDraged)
            {
                if (foodPot.mData.isMy)
                {
                    pet.basePetScript.StartEating(targetTf);
                }
                NAIUtils.PlayActionNext(pet);
            }
            else
            {
                // A dragged pot is chased instead: the follow_item command is given the same
                // target and pet before the state switches to it.
                NAICmdBase aiCmd = NAICmdMgr.i.GetAICmd(pet, "follow_item");
                aiCmd.targetTf = targetTf;
                aiCmd.target = target;
                aiCmd.pet = pet;
                NAIUtils.SetState(pet, "humer", "follow_item");
            }
        }
        else if (target is WaterPot)
        {
            WaterPot bowlWater = target as WaterPot;
            // Same rule as the food branch, but with drinking.
            if (bowlWater != null && !bowlWater.isDraged)
            {
                if (bowlWater.mData.isMy)
                {
                    pet.basePetScript.StartDrinking(targetTf);
                }
                NAIUtils.PlayActionNext(pet);
            }
            else
            {
                NAICmdBase aiCmd = NAICmdMgr.i.GetAICmd(pet, "follow_item");
                aiCmd.targetTf = targetTf;
                aiCmd.target = target;
                aiCmd.pet = pet;
                NAIUtils.SetState(pet, "humer", "follow_item");
            }
        }
        else
        {
            DebugTool.Log("[NAICmdFeed.Reached] reached 33333333333333333333333333333333333333333333333");
        }
    }

    public override void EndAction(NAICallbackDelegateParam param)
    {
        base.EndAction(param);

        switch (param.actionParam.name)
        {
            case "yd_run":
                break;
            case "zl_chishi_start":
                break;
            case "zl_chishi_loop":
                break;
            case "zl_chishi_end":
                DebugTool.Log("[NAICmdFeed.EndAction] EndActionEndActionEndActionEndAction ");
                // When the last eating clip ends, the pot's AllEndEat or AllEndDrink is called
                // with false.
                if (target is FoodPot)
                {
                    FoodPot foodPot = target as FoodPot;
                    if (foodPot != null)
                    {
                        foodPot.AllEndEat(false);
                    }
                }
                else if (target is WaterPot)
                {
                    WaterPot bowlWater = target as WaterPot;
                    if (bowlWater != null)
                    {
                        bowlWater.AllEndDrink(false);
                    }
                }
                break;
        }
    }

    public override void LoopAction(NAICallbackDelegateParam param)
    {
        base.LoopAction(param);
        // This keys on the pet's current action, not on param. Only zl_chishi_loop starts the
        // one-second LoopFeed chain.
        switch (pet.curPetAIParam.curPlayAction.name)
        {
            case "zl_chishi_loop":
                pet.StartCoroutine(LoopFeed(param));
                break;
        }
    }

    /// <summary>
    /// Reschedules itself every second while zl_chishi_loop is still the current action, and stops
    /// once it changes. It does nothing else on each tick.
    /// </summary>
    private IEnumerator LoopFeed(NAICallbackDelegateParam param)
    {
        yield return new WaitForSeconds(1f);
        switch (pet.curPetAIParam.curPlayAction.name)
        {
            case "zl_chishi_loop":
                pet.StartCoroutine(LoopFeed(param));
                break;
        }
    }
}
