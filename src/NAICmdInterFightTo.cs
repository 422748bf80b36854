/*
 * Ends the fought pet's side: when "hd_fight_to" ends, pet.CallBackInter is called, and other
 * action names get only the base handling.
 */
using UnityEngine;

public class NAICmdInterFightTo : NAICmdInterBase
{
	public NAICmdInterFightTo()
    {

    }

    public override void EndAction(NAICallbackDelegateParam param)
    {
        base.EndAction(param);

		object[] paramsArray = param.param as object[];

		switch (param.actionParam.name)
        {
			case "hd_fight_to":
				pet.CallBackInter();
				break;
        }
    }
}
