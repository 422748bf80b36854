/*
 * After base drag-end handling, ends renli, linqi and touch unless the pet is a gift dog.
 */
using UnityEngine;

public class YardPetEventHandler : PetEventHandler
{
	public override void OnDragEnd(NNPetAI ai, PetLocEnum loc)
	{
		base.OnDragEnd(ai, loc);
		
		if (ai.GiftDog)
		{
			return;
		}

		ai.EndRenli(null);
		ai.EndLinqi();
		ai.EndTouch();
	}
}
