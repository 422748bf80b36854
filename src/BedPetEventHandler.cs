/*
 * After the base drag-end handling, ends the Renli, Linqi and touch states unless the pet is
 * GiftDog.
 */
using UnityEngine;

public class BedPetEventHandler : PetEventHandler
{
    public BedPetEventHandler() : base()
    {

    }
    public override void OnDragEnd(NNPetAI ai, PetLocEnum loc)
    {
        base.OnDragEnd(ai, loc);

        if (ai.GiftDog) return;

        ai.EndRenli(null);
        ai.EndLinqi();
        ai.EndTouch();
    }
}
