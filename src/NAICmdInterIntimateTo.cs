/*
 * On "yd_run", moves the nuzzled pet toward the midpoint with distance argument 20; the initiating
 * side's timer ends the interaction.
 */
using UnityEngine;

public class NAICmdInterIntimateTo : NAICmdInterBase
{
	public NAICmdInterIntimateTo()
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
				break;
		}
	}
}
