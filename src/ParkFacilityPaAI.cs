/*
 * Play switches the pet into the park_pa state. When that state's callback fires, the pet begins
 * the shared exit through CallBackEnd.
 */
using UnityEngine;


public class ParkFacilityPaAI : ParkFacilityBaseAI
{
    int index = 0;

    public float rotateTime = 0.1f;        //狗狗的 旋转时间
    public float moveTime = 4f;           //总移动时间

	void Awake()
	{
		rotateTime = 0.1f;        //狗狗的 旋转时间
		moveTime = 4f;           //总移动时间
	}

    public override void Play()
    {
      NAIUtils.SetState(petAI.GetComponent<NNPetAI>(), "humer", "park_pa", NAICallback, null);
    }

    public void NAICallback(NAICallbackDelegateParam callbackParam)
    {
        CallBackEnd();
    }

    public override void EndAI()
    {

    }

    public override void Reset()
    {
        
    }
}
