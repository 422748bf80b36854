/*
 * Runs the biting pet's half of a bite: "yd_run" moves it toward tarPet, and "hd_bite" plays the
 * bite sound and schedules the bitten side.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NAICmdInterBite : NAICmdInterBase
{
	public NAICmdInterBite()
	{

	}

	public override void StartAction(NAICallbackDelegateParam param)
	{
		base.StartAction(param);

		switch (param.actionParam.name)
		{
			case "yd_run":
				pet.SetTarget(this.pet.transform, this.tarPet.transform, 60);
				pet.DoMove(PetMoveType.None, null, null);
				break;
			case "hd_bite":
				pet.StartCoroutine(WaitPlayBiteTo());
				AudioFactory.i.PlaySound("Audio/Sound/bite", false);	//咬人	
				break;
		}
	}

	public override void EndAction(NAICallbackDelegateParam param)
	{
		base.EndAction(param);

		switch (param.actionParam.name)
		{
			case "hd_bite":
				break;
		}
	}

	IEnumerator WaitPlayBiteTo()
	{
		yield return new WaitForSeconds(0.5f);
		// After 0.5 seconds of scaled time, fetch tarPet's "ia_bite_to" command and point it back
		// at this pet, so each side's command targets the other.
		NAICmdBase aiCmd = NAICmdMgr.i.GetAICmd(tarPet, "ia_bite_to");
		aiCmd.tarPet = this.pet;
		aiCmd.PlayBehvior(null, null);
	}
}
