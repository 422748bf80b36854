/*
 * Mirrors the renli side for the partner: it runs to the midpoint with distance 15 and calls
 * SetTweenRotation on "hd_renli_start" under its own name, but starts no timer, so the initiating
 * side ends the interaction.
 */
using UnityEngine;

public class NAICmdInterRenliTo : NAICmdInterBase
{
	public NAICmdInterRenliTo()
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
				break;
			case "hd_renli_start":
				SetTweenRotation(pet.transform, this.tarPet.transform, 0, "ia_renli_to");
				break;
			case "hd_renli_loop":
				break;
		}
	}

	public override void LoopAction(NAICallbackDelegateParam param)
	{
		base.LoopAction(param);

		switch (param.actionParam.name)
		{
			case "hd_renli_start":
			case "hd_renli_loop":
				break;
		}
    }
}
