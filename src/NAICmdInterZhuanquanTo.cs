/*
 * Mirrors the circling for the partner pet: it runs to the midpoint on "yd_jog" and then circles a
 * fresh midpoint, but its RotateEnd does nothing, so only the initiating side calls CallBackInter.
 */
using UnityEngine;

public class NAICmdInterZhuanquanTo : NAICmdInterBase
{
	public NAICmdInterZhuanquanTo()
	{

	}

	public override void StartAction(NAICallbackDelegateParam param)
	{
		base.StartAction(param);

		switch (pet.curPetAIParam.curPlayAction.name)
		{
			case "yd_jog":
				Vector3 dir = this.tarPet.transform.position - this.pet.transform.position;
				pet.SetTarget(this.pet.transform, this.pet.transform.position + dir / 2, 30);
				pet.DoMove(PetMoveType.Run, Reached, null);
				break;
		}
	}

	void Reached(object param)
	{
		Vector3 dir = this.tarPet.transform.position - this.pet.transform.position;
		pet.SetTarget(this.pet.transform.position + dir / 2);
		targetTf = pet.mMoveTargetTf;
		pet.RotateAroundTarget(targetTf, 30, 2, RotateEnd, null);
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

	/// <summary>
	/// Left empty, so finishing the circle on this side reports nothing.
	/// </summary>
	void RotateEnd(object param)
	{
		
	}
}
