/*
 * On "yd_run", moves the licked pet toward the midpoint using the same scale-based distance as the
 * licking side, computed from this pet's own scale.
 */
using UnityEngine;

public class NAICmdInterLickTo : NAICmdInterBase
{
	public NAICmdInterLickTo()
	{

	}

	public override void StartAction(NAICallbackDelegateParam param)
	{
		base.StartAction(param);

		switch (param.actionParam.name)
		{
			case "yd_run":
				Vector3 dir = this.tarPet.transform.position - this.pet.transform.position;
				float dis = this.pet.transform.localScale.x * 35 - 10;
				pet.SetTarget(this.pet.transform, this.pet.transform.position + dir / 2, dis);
				pet.DoMove(PetMoveType.Run, null, null);
				break;
			case "hd_tiantian":
				break;
		}
	}
}
