/*
 * Taps select the pet and show its data in the pets panel; during the "swing" behavior the pet
 * also barks.
 */
using UnityEngine;

public class SwingPetEventHandler : PetEventHandler
{
	public override void OnTap(NNPetAI ai, PetLocEnum loc)
	{
		base.OnTap(ai, loc);
		
		PetAICtrl.i.CurrPetAI = ai;

		UIParent.GetUI<MainUI>().petsUI.dogData = ai.basePetScript.mPetData;
		
		if (ai.curPetAIParam.curPlayBehavior.name == "swing")
		{
			NAIUtils.PlayAction(ai, "dz_bark", null, null);
		}
	}
}
