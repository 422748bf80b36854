/*
 * Runs the sniffing pet's half: "yd_run" heads for the midpoint and starts tarPet's "ia_smell_to"
 * command, and "hd_xiuxiu" plays the sniff sound. The first loop of "hd_xiuxiu" starts a
 * four-second timer that ends the interaction, and endInterCo holds that timer so it runs only
 * once at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NAICmdInterSmell : NAICmdInterBase
{
	private Coroutine endInterCo;

	public NAICmdInterSmell()
	{

	}

	public override void StartAction(NAICallbackDelegateParam param)
	{
		base.StartAction(param);

		switch (param.actionParam.name)
		{
			case "yd_run":
				// Cleared at the start of each run so a new interaction can start its own timer.
				endInterCo = null;
				float dis = this.pet.transform.localScale.x * 35 - 10;
				Vector3 dir = this.tarPet.transform.position - this.pet.transform.position;
				pet.SetTarget(this.pet.transform, this.pet.transform.position + dir / 2, dis);
				pet.DoMove(PetMoveType.Run, null, null);
				NAICmdBase aiCmd = NAICmdMgr.i.GetAICmd(tarPet, "ia_smell_to");
				aiCmd.tarPet = this.pet;
				aiCmd.PlayBehvior(null, null);
				break;
			case "hd_xiuxiu":
				AudioFactory.i.PlaySound("Audio/Sound/smell", false);	//嗅嗅
				break;
		}
	}

	public override void LoopAction(NAICallbackDelegateParam param)
	{
		base.LoopAction(param);

		switch (param.actionParam.name)
		{
			case "hd_xiuxiu":
				// The timer starts from LoopAction on the first "hd_xiuxiu" loop; later
				// loops do not start it again while it runs.
				if (endInterCo == null)
					endInterCo = pet.StartCoroutine(EndInter());
				break;
		}
    }

	IEnumerator EndInter()
	{
		int randSeconds = 4;
		yield return new WaitForSeconds(randSeconds);
		// Cleared before ending so that a timer which has already finished does not block a later
		// interaction.
		endInterCo = null;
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
