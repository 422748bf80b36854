/*
 * Runs the licking pet's half: "yd_run" heads for the midpoint and starts tarPet's "ia_lick_to"
 * command, and "hd_tiantian" ends the interaction after four seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NAICmdInterLick : NAICmdInterBase
{
	public NAICmdInterLick()
	{

	}

	public override void StartAction(NAICallbackDelegateParam param)
	{
		base.StartAction(param);

		switch (param.actionParam.name)
		{
			case "yd_run":
				Vector3 dir = this.tarPet.transform.position - this.pet.transform.position;
				// The stop distance grows with the pet's x scale: 25 at scale 1, 60 at scale 2,
				// and negative below a scale of about 0.29.
				float dis = this.pet.transform.localScale.x * 35 - 10;
				pet.SetTarget(this.pet.transform, this.pet.transform.position + dir / 2, dis);
				pet.DoMove(PetMoveType.Run, null, null);
				NAICmdBase aiCmd = NAICmdMgr.i.GetAICmd(tarPet, "ia_lick_to");
				aiCmd.tarPet = this.pet;
				aiCmd.PlayBehvior(param.callback, param.param);
				break;
			case "hd_tiantian":
				pet.StartCoroutine(WaitEnd());
				break;
		}
	}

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
