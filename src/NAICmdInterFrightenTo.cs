/*
 * Makes the scared pet back away: on "hd_afraid" it tweens to 20 units behind itself with duration
 * argument 2, and both the tween's completion and the action's end call pet.CallBackInter.
 */
using UnityEngine;

public class NAICmdInterFrightenTo : NAICmdInterBase
{
	public NAICmdInterFrightenTo()
	{

	}

	public override void StartAction(NAICallbackDelegateParam param)
	{
		base.StartAction(param);

		switch (param.actionParam.name)
		{
			case "hd_afraid":
				YXTweenTool.SetTweenPosition(pet.gameObject, 2, pet.transform.position, pet.transform.position - pet.transform.forward * 20, pet.CallBackInter);
				break;
		}
	}

	public override void EndAction(NAICallbackDelegateParam param)
	{
		base.EndAction(param);

		object[] paramsArray = param.param as object[];

		switch (param.actionParam.name)
		{
			case "hd_afraid":
				pet.CallBackInter();
				break;
		}
	}
}
