/*
 * Runs the attacking pet's half of a fight: "yd_run" closes in on tarPet, and "hd_fight" starts
 * tarPet's "ia_fight_to" command half a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NAICmdInterFight : NAICmdInterBase
{
	public NAICmdInterFight()
    {

    }

    public override void StartAction(NAICallbackDelegateParam param)
    {
        base.StartAction(param);

        switch (param.actionParam.name)
        {
			case "yd_run":
				// The distance argument scales with the pet's x scale: 50 at scale 1, 60 at scale
				// 1.2.
				pet.SetTarget(this.pet.transform, this.tarPet.transform, 50 * this.pet.transform.localScale.x);
				pet.DoMove(PetMoveType.None, null, null);
                break;
			case "hd_fight":
				pet.StartCoroutine(WaitPlayFightTo());
				break;
        }
    }

	IEnumerator WaitPlayFightTo()
	{
		yield return new WaitForSeconds(0.5f);
		NAICmdBase aiCmd = NAICmdMgr.i.GetAICmd(tarPet, "ia_fight_to");
		aiCmd.tarPet = this.pet;
		aiCmd.PlayBehvior(null, null);
	}
}
