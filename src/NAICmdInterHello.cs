/*
 * Runs the greeting pet's half: on "yd_run" it runs toward the midpoint between the two pets and
 * at once starts tarPet's "ia_hello_to" command, and when "zl_bark" ends it closes the
 * interaction.
 */
using UnityEngine;

public class NAICmdInterHello : NAICmdInterBase
{
	public NAICmdInterHello()
	{

	}

	public override void StartAction(NAICallbackDelegateParam param)
	{
		base.StartAction(param);

		switch (param.actionParam.name)
		{
			case "yd_run":
				Vector3 dir = this.tarPet.transform.position - this.pet.transform.position;
				// dir / 2 gives the midpoint: pet at (0,0,0) and tarPet at (100,0,0) give a target
				// of (50,0,0).
				pet.SetTarget(this.pet.transform, this.pet.transform.position + dir / 2, 20);
				pet.DoMove(PetMoveType.Run, null, null);
				NAICmdBase aiCmd = NAICmdMgr.i.GetAICmd(tarPet, "ia_hello_to");
				aiCmd.tarPet = this.pet;
				aiCmd.PlayBehvior(null, null);
				break;
			case "zl_bark":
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
			case "zl_bark":
				// Outside inter mode both pets are sent to the "ai" / "goto_screen" state; in
				// inter mode only this pet reports back through CallBackInter.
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
