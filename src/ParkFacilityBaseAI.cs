/*
 * Drives a pet through one park facility visit in a fixed order. StartPlay copies the facility
 * controller's poses and runs the pet to vec3Start, and a short tween corrects any leftover
 * offset. The pet then turns to the start rotation and control passes to the subclass Play. The
 * subclass calls CallBackEnd when it is done, which moves the pet to vec3End and turns it to the
 * end rotation. PrepareAfterStartAi then returns the pet to its AI state and invokes the caller's
 * callback.
 */
using UnityEngine;

public abstract class ParkFacilityBaseAI
{
    /// <summary>
    /// Duration in seconds of the short snap-to-start position tween and of both the start and end
    /// rotation tweens.
    /// </summary>
    protected const float DEFAULT_RORATE_TIME = 0.2f;

    protected NNPetAI petAI;

    /// <summary>
    /// These poses are copied from the facility controller on each StartPlay, so subclasses read
    /// this visit's values in Play.
    /// </summary>
    public UnityEngine.Vector3 vec3Start; 
    public UnityEngine.Vector3 vec3End;
    public UnityEngine.Vector3 vec3StartRorate;
    public UnityEngine.Vector3 vec3EndRorate;

    public UnityEngine.Vector3[] points;
    public UnityEngine.Vector3[] rotateVec;
    /// <summary>
    /// Invoked with param only after the whole sequence ends, in PrepareAfterStartAi.
    /// </summary>
    protected SimpleCall callBack; 
    protected object param; 

    protected ParkFacilityController facilityController;

    public abstract void Play();
    public abstract void Reset();
    public abstract void EndAI();

    public void StartPlay(NNPetAI petAI, SimpleCall callBack, object param, ParkFacilityController facilityController)
    {
        // A null pet only logs an error, and the previous fields stay untouched.
        if (petAI == null)
        {
            if (petAI == null)
            {
                Com.Zalsafen.Common.Tool.DebugTool.LogError("=============================================无效的狗狗");
            }
            
            return;
        }


        Com.Zalsafen.Common.Tool.DebugTool.LogError("=================================================传入设备" + facilityController.GetType().Name);
        // Reset runs before the new pet and controller are stored, so a subclass Reset must not
        // rely on petAI or facilityController from this call.
        Reset();
        this.petAI = petAI;
        this.callBack = callBack;
        this.param = param;
        this.facilityController = facilityController;
     
        // The poses must be copied before the run starts, because vec3Start is the run target.
        InitPosition(facilityController);
        Com.Zalsafen.Game.Tool.NNPetAIUtils.RunToTargetPosition(petAI, vec3Start, new CallFunc(CallBackRunToTarget), null);
    }

    private void InitPosition(ParkFacilityController facilityController)
    {

        vec3End = facilityController.vec3End;
        vec3EndRorate = facilityController.vec3EndRorate;
        vec3Start = facilityController.vec3Start;
        vec3StartRorate = facilityController.vec3StartRorate;
        points = facilityController.points;
        rotateVec = facilityController.rotateVec;
    }

    private void CallBackRunToTarget(object param)
    {
        // An exact match of local positions skips the 0.2 s correcting tween and starts at once.
        if (petAI.transform.localPosition == vec3Start)
        {
            CallBackStartAI();
            return;
        }
        YXTweenTool.SetTweenPosition(petAI.gameObject, DEFAULT_RORATE_TIME, petAI.transform.localPosition, vec3Start, CallBackStartAI);
    }

    private void CallBackStartAI()
    {
        // The pet goes to idle and turns to the start rotation before the subclass Play takes
        // over.
        NAIUtils.SetState(petAI, "humer", "zl_idle", null, null);
       
        YXTweenTool.SetTweenRotation(petAI.gameObject, 0f, DEFAULT_RORATE_TIME, petAI.transform.eulerAngles, vec3StartRorate, UITweener.Method.EaseInOut, Play);
    }

    /// <summary>
    /// Subclasses call this when their Play sequence ends. It passes CallbackEndMove, with a null
    /// argument, in the move command's target array and then plays the move behaviour toward
    /// vec3End.
    /// </summary>
    public void CallBackEnd()
    {
        NNPetAI ai = petAI.GetComponent<NNPetAI>();

        ai.SetTarget(vec3End);
        NAICmdBase cmd = NAICmdMgr.i.GetAICmd(ai, "move");
		CallFunc func = new CallFunc(CallbackEndMove);
        cmd.target = new object[] { func, null };

		NAIUtils.PlayBehavior(ai, "move", null, null);
    }

    void CallbackEndMove(object param)
    {
        // Turns the pet to the end rotation and then finishes through PrepareAfterStartAi.
        YXTweenTool.SetTweenRotation(petAI.gameObject, 0f, DEFAULT_RORATE_TIME, petAI.transform.eulerAngles, vec3EndRorate, UITweener.Method.EaseInOut, new EventDelegate.Callback(PrepareAfterStartAi));
    }

    public void PrepareAfterStartAi()
    {
        // The subclass cleans up first, and the pet is put back into the ai state. petAI is
        // cleared before the callback runs, so the callback can start a new StartPlay.
        EndAI();
        NAIUtils.SetState(petAI, "ai", "zl_ai", null, null);
        petAI = null;

        if (callBack != null)
        {
            callBack(param);
        }
    }
}
