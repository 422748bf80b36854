/*
 * Moves the sniffed pet toward the midpoint with the scale-based distance (25 at scale 1) and
 * plays the sniff sound on "hd_xiuxiu"; it starts no timer and leaves the end to the sniffing
 * side.
 */
using UnityEngine;

public class NAICmdInterSmellTo : NAICmdInterBase
{
	public NAICmdInterSmellTo()
	{

	}

	public override void StartAction(NAICallbackDelegateParam param)
	{
		base.StartAction(param);

		switch (param.actionParam.name)
		{
			case "yd_run":
				float dis = this.pet.transform.localScale.x * 35 - 10;
				Vector3 dir = this.tarPet.transform.position - this.pet.transform.position;
				pet.SetTarget(this.pet.transform, this.pet.transform.position + dir / 2, dis);
				pet.DoMove(PetMoveType.Run, null, null);
				break;
			case "hd_xiuxiu":
				AudioFactory.i.PlaySound("Audio/Sound/smell", false);	//嗅嗅
				break;
		}
	}
}
