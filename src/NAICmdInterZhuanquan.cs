/*
 * Runs the circling pet's half: when the current play action is "yd_jog", it runs toward the
 * midpoint and starts tarPet's "ia_zhuanquan_to" command. On arrival, Reached targets a point
 * between the pets and circles it, and RotateEnd then calls back.
 */
using UnityEngine;

public class NAICmdInterZhuanquan : NAICmdInterBase
{
	public NAICmdInterZhuanquan()
	{

	}

	public override void StartAction(NAICallbackDelegateParam param)
	{
		base.StartAction(param);

		// Switches on pet.curPetAIParam.curPlayAction.name, not on the action name carried in
		// param.
		switch (pet.curPetAIParam.curPlayAction.name)
		{
			case "yd_jog":
				Vector3 dir = this.tarPet.transform.position - this.pet.transform.position;
				pet.SetTarget(this.pet.transform, this.pet.transform.position + dir / 2, 30);
				pet.DoMove(PetMoveType.Run, Reached, param);
				NAICmdBase aiCmd = NAICmdMgr.i.GetAICmd(tarPet, "ia_zhuanquan_to");
				aiCmd.tarPet = this.pet;
				aiCmd.PlayBehvior(null, null);
				break;
        }
	}

	void Reached(object param)
	{
		Vector3 dir = this.tarPet.transform.position - this.pet.transform.position;
		// Recomputed from where both pets are now; pet.mMoveTargetTf then serves as the center of
		// the circle.
		pet.SetTarget(this.pet.transform.position + dir / 2);
		targetTf = pet.mMoveTargetTf;
		pet.RotateAroundTarget(targetTf, 30, 2, RotateEnd, param);
	}

	public override void LoopAction(NAICallbackDelegateParam param)
	{
		base.LoopAction(param);

		switch (pet.curPetAIParam.curPlayAction.name)
		{
			case "yd_run":
				break;
        }
    }

	void RotateEnd(object param)
	{
		pet.CallBackInter();
	}
}
