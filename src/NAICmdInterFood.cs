/*
 * Hands food from one pet to another: "yd_run" jogs toward tarPet, and when "zl_take_end"
 * finishes, the carried item is set down and tarPet is switched into its "feed" command with the
 * roles swapped.
 */
using UnityEngine;

public class NAICmdInterFood : NAICmdInterBase
{
	public NAICmdInterFood()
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
				// Reparenting comes first, then world y is zeroed, so the item rests on the ground
				// plane under itemTier.
				targetTf.parent = GlobalParameters.Instance.itemTier;
				Vector3 newPos = targetTf.position;
				newPos.y = 0;
				targetTf.position = newPos;
				NAICmdBase aiCmd = NAICmdMgr.i.GetAICmd(tarPet, "feed");
				// targetTf is expected to carry a FoodPot; GetComponent returns null otherwise.
				FoodPot foodPot = targetTf.GetComponent<FoodPot>();
				aiCmd.target = foodPot;
				aiCmd.targetTf = targetTf;
				// In the feed command tarPet is the actor and this pet is the target.
				aiCmd.pet = this.tarPet;
				aiCmd.tarPet = this.pet;
				tarPet.foodPot = foodPot;
				foodPot.isInter = true;
				NAIUtils.SetState(tarPet, "inter", "feed", null, null);
				break;
		}
	}
}
