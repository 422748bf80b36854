/*
 * Finger down only forwards to the StreetPet component's OnClickPet, skipping base handling.
 */
using UnityEngine;

public class StreetPetEventHandler : PetEventHandler
{
	public override void OnFingerDown (NNPetAI ai, PetLocEnum loc)
	{
		StreetPet pet = ai.transform.GetComponent<StreetPet>();
		pet.OnClickPet();
	}
}
