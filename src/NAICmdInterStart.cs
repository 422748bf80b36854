/*
 * On "yd_run", sends PetAICtrl.i.MyPetAI to 80 units on +x of the screen center and any other pet
 * to 80 units on -x, each with CallOnStopAtIA as the stop callback.
 */
using UnityEngine;

public class NAICmdInterStart : NAICmdInterBase
{
	public NAICmdInterStart()
	{

	}

	public override void StartAction(NAICallbackDelegateParam param)
	{
		base.StartAction(param);

		switch (param.actionParam.name)
		{
			case "yd_run":
				Vector3 sceneCenterPos = PetAICtrl.i.GetSceenCenterPos();
				Vector3 offset = new Vector3(80, 0, 0);
				Vector3 upPos = sceneCenterPos + offset;
				Vector3 downPos = sceneCenterPos - offset;

				// A yaw of -90 points along -x and a yaw of 90 along +x, so each angle faces the
				// center from its side; with the center at (0,0,0) the points are (80,0,0) and
				// (-80,0,0).
				Vector3 upViewAngles = new Vector3(0, -90, 0);
				Vector3 downViewAngles = new Vector3(0, 90, 0);

				if (this.pet == PetAICtrl.i.MyPetAI)
				{
					pet.SetTarget(upPos);
					pet.DoMove(PetMoveType.Run, pet.CallOnStopAtIA, upViewAngles);
				}
				else
				{
					pet.SetTarget(downPos);
					pet.DoMove(PetMoveType.Run, pet.CallOnStopAtIA, downViewAngles);
				}

				break;
		}
	}
}
