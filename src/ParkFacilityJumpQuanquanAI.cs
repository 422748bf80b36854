/*
 * Plays one jump animation while tweening the pet linearly from the controller's first point to
 * its second, then begins the shared exit.
 */
using UnityEngine;

public class ParkFacilityJumpQuanquanAI : ParkFacilityBaseAI {
    
    public override void Play()
    {     
        NNPetAI ai = petAI.GetComponent<NNPetAI>();
        // Without this component CallBackEnd is never reached, so the caller's callback never
        // fires.
        if (null == ai)
        {
            return;
        }
        NAIUtils.PlayAction(ai, "yd_jump_park");
        YXTweenTool.SetTweenPosition(petAI.gameObject, 0f, ai.GetAnimTime("yd_jump_park") , facilityController.points[0], facilityController.points[1], UITweener.Method.Linear, CallbackEndMove);        
    }

    void CallbackEndMove()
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
