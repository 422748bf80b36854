/*
 * Runs the initiating side of the renli exchange: "yd_run" heads for the midpoint and starts
 * tarPet's "ia_renli_to" command, "hd_renli_start" calls SetTweenRotation with tarPet's transform,
 * and "hd_renli_loop" calls back three seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NAICmdInterRenli : NAICmdInterBase
{
	public NAICmdInterRenli()
	{

	}

	public override void StartAction(NAICallbackDelegateParam param)
	{
		base.StartAction(param);

		switch (param.actionParam.name)
		{
			case "yd_run":
				Vector3 dir = this.tarPet.transform.position - this.pet.transform.position;
				pet.SetTarget(this.pet.transform, this.pet.transform.position + dir / 2, 15);
				pet.DoMove(PetMoveType.Run, null, null);
				NAICmdBase aiCmd = NAICmdMgr.i.GetAICmd(tarPet, "ia_renli_to");
				aiCmd.tarPet = this.pet;
				aiCmd.PlayBehvior(null, null);
				break;
			case "hd_renli_start":
				SetTweenRotation(pet.transform, this.tarPet.transform, 0, "ia_renli");
				break;
			case "hd_renli_loop":
				pet.StartCoroutine(EndInterRenli());
				break;
		}
	}

	IEnumerator EndInterRenli()
	{
		// This closer calls CallBackInter in both modes, with no check of IsInterMode.
		yield return new WaitForSeconds(3);
		pet.CallBackInter();
	}
}
