/*
 * Adds no action handling; StartAction only runs the base behaviour.
 */
using UnityEngine;

public class NAICmdInterIA : NAICmdInterBase
{
	public NAICmdInterIA()
	{

	}

	public override void StartAction(NAICallbackDelegateParam param)
	{
		base.StartAction(param);
	}
}
