/*
 * Chases a frisbee, catches it and carries it to a point 50 units short in z of the screen center.
 * The pet runs to within 10 units while ResetTarget re-aims every frame. On arrival zl_take_start
 * plays, EndCatch marks the catch and heads for the screen point, and ReleaseFrisbee drops it and
 * returns the pet to ai/screen_ai.
 */
using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Common.Tool;
using UnityEngine;

public class NAICmdFollowFrisbee : NAICmdBase
{
    public bool isCatched;

    public NAICmdFollowFrisbee()
    {
    }

    public override void StartAction(NAICallbackDelegateParam param)
    {
        DebugTool.Log("[NAICmdFollowFrisbee.StartAction]");
        base.StartAction(param);
        if (targetTf == null)
        {
            NAIUtils.SetState(pet, "ai", string.Empty);
            return;
        }
        isCatched = false;
        pet.SetTarget(pet.transform, targetTf, 10f);
        pet.DoMove(PetMoveType.Run, ReachTarget);
        pet.StartCoroutine(ResetTarget(targetTf, 10f));
    }

    public IEnumerator ResetTarget(Transform target, float fDistance = 0f)
    {
        yield return new WaitForEndOfFrame();
        // Re-aiming stops once the frisbee is caught, when targetTf changes or is gone, or when
        // another behavior plays.
        if (!isCatched && target != null && target == targetTf && pet.curPetAIParam.curPlayBehavior.name == behavior)
        {
            pet.SetTarget(pet.transform, target, fDistance);
            pet.StartCoroutine(ResetTarget(target, fDistance));
        }
    }

    void ReachTarget(object param)
    {
        DebugTool.Log("[NAICmdFollowFrisbee.ReachTarget]");
        NAIUtils.PlayAnim(pet, "zl_take_start", 1f, EndCatch, null);
    }

    void EndCatch(NAICallbackDelegateParam param)
    {
        // This is set first so that the ResetTarget chain no longer overrides the new screen
        // target.
        isCatched = true;
        Vector3 vec = PetAICtrl.i.GetSceenCenterPos();
        vec.z -= 50f;
        pet.SetTarget(vec);
        pet.DoMove(PetMoveType.Run, ReleaseFrisbee);
        targetTf.GetComponent<Frisbee>().CatchFrisbee(pet);
    }

    void ReleaseFrisbee(object param)
    {
        NAIUtils.PlayAnim(pet, "zl_take_end", 1f);
        targetTf.GetComponent<Frisbee>().ReleaseFrisbee(pet);
        NAIUtils.SetState(pet, "ai", "screen_ai");
    }
}
