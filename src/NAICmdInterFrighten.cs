/*
 * Runs the scaring pet's half: "yd_run" moves toward tarPet, and "hd_konghe" starts tarPet's
 * "ia_frighten_to" command after 0.5 seconds, forwarding this action's callback and param to it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NAICmdInterFrighten : NAICmdInterBase
{
	public NAICmdInterFrighten()
	{

	}

	public override void StartAction(NAICallbackDelegateParam param)
	{
		base.StartAction(param);

		switch (param.actionParam.name)
		{
			case "yd_run":
				pet.SetTarget(this.pet.transform, this.tarPet.transform, 50);
				pet.DoMove(PetMoveType.None, null, null);
				break;
			case "hd_konghe":
				// The coroutine captures param, so its callback and data reach the partner's
				// command.
				pet.StartCoroutine(WaitPlayFrightenTo(param));
				break;
		}
	}

	IEnumerator WaitPlayFrightenTo(NAICallbackDelegateParam param)
	{
		yield return new WaitForSeconds(0.5f);
		NAICmdBase aiCmd = NAICmdMgr.i.GetAICmd(tarPet, "ia_frighten_to");
		aiCmd.tarPet = this.pet;
		aiCmd.PlayBehvior(param.callback, param.param);
	}
}
