/*
 * Runs the greeted pet's half: on "yd_run" it also heads for the midpoint from its own side, so
 * the two pets meet in the middle, and the greeting side closes the interaction.
 */
using UnityEngine;

public class NAICmdInterHelloTo : NAICmdInterBase
{
	public NAICmdInterHelloTo()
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
			case "zl_bark":
				break;
		}
	}
}
