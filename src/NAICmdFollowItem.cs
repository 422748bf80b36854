/*
 * Moves the pet toward an item, then hands it to the follow_item_ai command with the same
 * targetTf. With no targetTf, the pet returns to the ai state.
 */
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game;
using UnityEngine;

public class NAICmdFollowItem : NAICmdBase
{
    public NAICmdFollowItem()
    {
    }

    public override void StartAction(NAICallbackDelegateParam param)
    {
        DebugTool.Log("[NAICmdFollowItem.StartAction]");
        base.StartAction(param);
        if (targetTf == null)
        {
            NAIUtils.SetState(pet, "ai", string.Empty);
            return;
        }
        
        // Only an idle pet more than 30 units away (900 squared) runs to within 20 units first;
        // otherwise the handoff happens at once.
        if (pet.isMoving == false
            && (targetTf.position - pet.transform.position).sqrMagnitude > 30f*30f)
        {
            pet.SetTarget(pet.transform, targetTf.transform, 20f);
            pet.DoMove(PetMoveType.Run, ReachTarget);
            pet.ResetTarget(targetTf, 20f, string.Empty);
        }
        else
        {
            ReachTarget(null);
        }
    }

    void ReachTarget(object param)
    {
        DebugTool.Log("[NAICmdFollowItem.ReachTarget]");
        RotateEnd(null);
    }

    void RotateEnd(object param)
    {
        // The handoff command must get targetTf before the state change plays it.
        NAICmdBase aiCmd = NAICmdMgr.i.GetAICmd(pet, "follow_item_ai");
        aiCmd.targetTf = targetTf;
        NAIUtils.SetState(pet, "humer", "follow_item_ai");
    }

}
