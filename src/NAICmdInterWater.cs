/*
 * Hands over water the same way as food but with a WaterPot: "yd_run" jogs toward tarPet, and when
 * "zl_take_end" ends, the item is grounded under itemTier and tarPet enters its "feed" command
 * with this pet as its target.
 */
using UnityEngine;

public class NAICmdInterWater : NAICmdInterBase
{
	public NAICmdInterWater()
	{

	}

	public override void StartAction(NAICallbackDelegateParam param)
	{
		base.StartAction(param);

		switch (param.actionParam.name)
		{
			case "zl_take_start":
				break;
			case "yd_run":
				pet.SetTarget(this.pet.transform, this.tarPet.transform, 60);
				pet.DoMove(PetMoveType.Jog, null, null);
				break;
			case "zl_take_end":
				break;
        }
	}

	public override void EndAction(NAICallbackDelegateParam param)
	{
		base.EndAction(param);

		switch (param.actionParam.name)
		{
			case "zl_take_end":
				targetTf.parent = GlobalParameters.Instance.itemTier;
				Vector3 newPos = targetTf.position;
				// Only world y is zeroed after reparenting, and x and z stay, so (12,5,3) becomes
				// (12,0,3).
				newPos.y = 0;
				targetTf.position = newPos;
				NAICmdBase aiCmd = NAICmdMgr.i.GetAICmd(tarPet, "feed");
				WaterPot waterPot = targetTf.GetComponent<WaterPot>();
				aiCmd.target = waterPot;
				aiCmd.targetTf = targetTf;
				aiCmd.pet = this.tarPet;
				aiCmd.tarPet = this.pet;
				tarPet.waterPot = waterPot;
				waterPot.isInter = true;
				NAIUtils.SetState(tarPet, "inter", "feed", null, null);
				break;
		}
	}
}
