using UnityEngine;

/// <summary>
/// Runs the hugging pet's half of a hug: "yd_run" heads for the midpoint and starts tarPet's
/// "ia_hug_to" command with this action's callback, the "hd_renli_hug_*" actions step forward and
/// back, and the end of "hd_renli_hug_end" closes the interaction.
/// </summary>
public class NAICmdInterHug : NAICmdInterBase
{
	public NAICmdInterHug()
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
				NAICmdBase aiCmd = NAICmdMgr.i.GetAICmd(tarPet, "ia_hug_to");
				aiCmd.tarPet = this.pet;
				aiCmd.PlayBehvior(param.callback, param.param);
				pet.ResetTarget(this.tarPet.transform, 20, "ia_hug");
				break;
			case "hd_renli_hug_start":
				break;
			case "hd_renli_hug_forward":
				// The forward and back tweens each cover 25 units with duration 1; if the pet does
				// not turn in between, it ends where it started, for example (0,0,0) to (0,0,25)
				// and back.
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

		switch (param.actionParam.name)
		{
			case "yd_run":
				break;
			case "hd_renli_hug_start":
				break;
			case "hd_renli_hug_forward":
				break;
			case "hd_renli_hug_hug":
				break;
			case "hd_renli_hug_back":
				break;
			case "hd_renli_hug_end":
				// Both pets go to "goto_screen" outside inter mode; otherwise only this pet calls
				// CallBackInter.
				if (!GlobalParameters.IsInterMode)
				{
					NAIUtils.SetState(pet, "ai", "goto_screen", null, null);
					NAIUtils.SetState(tarPet, "ai", "goto_screen", null, null);
				}
				else
				{
					pet.CallBackInter();
				}
				break;
		}
	}
}
