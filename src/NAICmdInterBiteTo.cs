/*
 * Runs the bitten pet's reaction: on "yd_bite_to" it plays a sound and moves backward, and both
 * the move's completion and the action's end call pet.CallBackInter.
 */
using UnityEngine;

public class NAICmdInterBiteTo : NAICmdInterBase
{
	public NAICmdInterBiteTo()
	{

	}

	public override void StartAction(NAICallbackDelegateParam param)
	{
		base.StartAction(param);

		switch (param.actionParam.name)
		{
			case "yd_bite_to":
				AudioFactory.i.PlaySound("Audio/Sound/bite_to", false);	//被咬
				// A point 40 units behind the pet; a pet at the origin facing +z gets (0,0,-40).
				pet.SetTarget(this.pet.transform.position - this.pet.transform.forward * 40);
				pet.DoMove(PetMoveType.Bite, EndBite, null);
				break;
		}
	}

	public void EndBite(object param)
	{
		pet.CallBackInter();
	}

	public override void EndAction(NAICallbackDelegateParam param)
	{
		base.EndAction(param);

		switch (param.actionParam.name)
		{
			case "yd_bite_to":
				pet.CallBackInter();
				break;
			
		}
	}
}
