using UnityEngine;

/// <summary>
/// Mirrors the hug choreography for the hugged pet: it runs to the midpoint from its side and plays
/// the same forward and back tweens, but never closes the interaction itself, because the hugging
/// side's "hd_renli_hug_end" does that.
/// </summary>
public class NAICmdInterHugTo : NAICmdInterBase
{
	public NAICmdInterHugTo()
	{

	}

	public override void StartAction(NAICallbackDelegateParam param)
	{
		base.StartAction(param);

		switch (param.actionParam.name)
		{
			case "yd_run":
				Vector3 dir = this.tarPet.transform.position - this.pet.transform.position;
				pet.SetTarget(this.pet.transform, this.pet.transform.position + dir / 2, 10);
				pet.DoMove(PetMoveType.Run, null, null);
				// Passes this command's own name, "ia_hug_to", where the hugging side passes
				// "ia_hug".
				pet.ResetTarget(this.tarPet.transform, 20, "ia_hug_to");
				break;
			case "hd_renli_hug_start":
				break;
			case "hd_renli_hug_forward":
				YXTweenTool.SetTweenPosition(pet.gameObject, 1, pet.transform.position, pet.transform.position + pet.transform.forward * 25, null);
				break;
			case "hd_renli_hug_hug":
				break;
			case "hd_renli_hug_back":
				YXTweenTool.SetTweenPosition(pet.gameObject, 1, pet.transform.position, pet.transform.position - pet.transform.forward * 25, null);
				break;
			case "hd_renli_hug_end":
				break;
		}
	}

	public override void EndAction(NAICallbackDelegateParam param)
	{
		base.EndAction(param);
	}
}
