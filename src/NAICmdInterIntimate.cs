/*
 * Runs the initiating pet's half of a nuzzle: "yd_run" heads for the midpoint and starts tarPet's
 * "ia_intimate_to" command with this action's callback, and "hd_qinni" plays a sound and closes
 * the interaction four seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NAICmdInterIntimate : NAICmdInterBase
{
	public NAICmdInterIntimate()
	{

	}

	public override void StartAction(NAICallbackDelegateParam param)
	{
		base.StartAction(param);

		switch (param.actionParam.name)
		{
			case "yd_run":
				Vector3 dir = this.tarPet.transform.position - this.pet.transform.position;
				pet.SetTarget(this.pet.transform, this.pet.transform.position + dir / 2, 20);
				pet.DoMove(PetMoveType.Run, null, null);
				NAICmdBase aiCmd = NAICmdMgr.i.GetAICmd(tarPet, "ia_intimate_to");
				aiCmd.tarPet = this.pet;
				aiCmd.PlayBehvior(param.callback, param.param);
				break;
			case "hd_qinni":
				AudioFactory.i.PlaySound("Audio/Sound/intimate", false);	//亲昵
				pet.StartCoroutine(WaitEnd());
				break;
		}
	}

	/// <summary>
	/// Runs on the pet's MonoBehaviour, so it stops if that object is disabled or destroyed before
	/// the 4 seconds pass.
	/// </summary>
	IEnumerator WaitEnd()
	{
		yield return new WaitForSeconds(4);
		if (!GlobalParameters.IsInterMode)
		{
			NAIUtils.SetState(pet, "ai", "goto_screen", null, null);
			NAIUtils.SetState(tarPet, "ai", "goto_screen", null, null);
		}
		else
		{
			pet.CallBackInter();
		}
	}
}
