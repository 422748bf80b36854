/*
 * Steers the HeadLookController on the same object: a non-zero point becomes its look target, and
 * Vector3.zero resets the head.
 */
using UnityEngine;

public class CursorHit : MonoBehaviour
{
	private HeadLookController headLook;
	
	private Transform mTfPet;

	public bool handSomething;

	public Vector3 itemPos;

	private void Awake()
	{
		headLook = GetComponent<HeadLookController>();
		mTfPet = GetComponent<Transform>();
	}
	
	public void ResetPetLook()
	{
		headLook.target = Vector3.zero;
		headLook.ReInitRotation();
	}

	public void UpdatePetLook(Vector3 lookAtPos)
	{
		// Zero is the "no target" value, so a real look point at the world origin also resets.
		if (lookAtPos == Vector3.zero)
		{
			ResetPetLook();
		}
		else
		{
			headLook.target = lookAtPos;
		}
	}
}
