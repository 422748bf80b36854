/*
 * Sends the pet after tarPet, stopping 30 units away and re-aiming through WaitResetTarget. When
 * the move finishes, GotoAI puts the pet back in the ai/zl_ai state.
 */
using Com.Zalsafen.Common.Tool;
using UnityEngine;

public class NAICmdFollow : NAICmdBase
{
    public NAICmdFollow()
    {
    }

    public override void StartAction(NAICallbackDelegateParam param)
    {
        base.StartAction(param);

        pet.SetTarget(pet.transform, tarPet.transform, 30f);

        pet.DoMove(PetMoveType.None, GotoAI);

        pet.StartCoroutine(pet.WaitResetTarget(tarPet.transform, 30f, string.Empty));
    }

    void GotoAI(object param)
    {
        NAIUtils.SetState(pet, "ai", "zl_ai");
    }
}
