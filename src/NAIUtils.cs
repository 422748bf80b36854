/*
 * Static entry points that drive a pet's AI at each level: AI, state, behavior, action, animation
 * and blended animation. SetState, PlayBehavior, PlayAction and PlayAnim each build a
 * NAICallbackDelegateParam that records which level the request came from, the caller's callback
 * and NAICallback as the process callback. Each stores that param on the pet's current AI param
 * and passes it down to the matching manager. NAICallback runs the caller's callback only on the
 * END event of that same level; for example, a callback given to SetState fires on STATE_END, not
 * on each behavior or animation end.
 */
using UnityEngine;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Common.Tool;

public class NAIUtils
{
    public NAIUtils()
    {

    }

    public static void Init()
    {
    }

    /// <summary>
    /// With startDft false, the AI is only recorded and no state is entered.
    /// </summary>
    public static void SetAI(NNPetAI pet, string ai, bool startDft = true)
    {
        NAIMgr.i.PlayAI(pet, ai, startDft);
    }

    /// <summary>
    /// A moving pet is stopped first, with the target state name. The state is resolved against the
    /// current AI param; after that, a new param from GenNPetAIParam becomes current and the old
    /// one is kept as prePetAIParam.
    /// </summary>
    public static void SetState(NNPetAI pet, string state, string behavior = "", NAICallbackDelegate call = null, object param = null)
    {
        if (pet.isMoving)
        {
            pet.ForceStop(state);
        }

        NPetAIParam petAIParam = pet.GenNPetAIParam();

        NAIStateParam stateParam = new NAIStateParam();
        stateParam.ai = pet.curPetAIParam.curPlayAI;
        stateParam.state = NAIStateMgr.i.GetStateProp(state);

        NAIBehaviorParam behaviorParam = new NAIBehaviorParam();
        behaviorParam.state = stateParam;

        // An empty behavior name selects the state's first behavior. A given name is used even if
        // the state does not list that behavior.
        if (CommonUtils.IsEmpty(behavior))
        {
            behaviorParam.behavior = stateParam.state.behaviors[0];
        }
        else
        {
            behaviorParam.behavior = NAIBehaviorMgr.i.GetBehaviorProp(behavior);
        }

        pet.prePetAIParam = pet.curPetAIParam;
        pet.curPetAIParam = petAIParam;

        pet.curPetAIParam.param = param;

        NAICallbackDelegateParam naiCallParam = new NAICallbackDelegateParam();
        naiCallParam.pet = pet;
        naiCallParam.aiParam = pet.curPetAIParam.curPlayAI;
        naiCallParam.stateParam = stateParam;
        naiCallParam.behaviorParam = behaviorParam;
        // Origin STATE with call as the callback means NAICallback runs call only on STATE_END.
        naiCallParam.origin = NEAICallbackOrigin.STATE;
        naiCallParam.callback = call;
        naiCallParam.param = param;
        naiCallParam.processCallback = NAICallback;
        pet.curPetAIParam.naiCallbackParam = naiCallParam;

        // The state callback argument is null because the caller's callback travels inside
        // naiCallParam.
        NAIStateMgr.i.PlayState(pet, stateParam, behaviorParam, null, naiCallParam);
    }

    /// <summary>
    /// Plays one behavior inside the current state. A moving pet is stopped here only when the
    /// behavior is goto_screen.
    /// </summary>
    public static void PlayBehavior(NNPetAI pet, string behavior, NAICallbackDelegate call = null, object param = null)
    {
        NPetAIParam petAIParam = pet.GenNPetAIParam();

        if(pet.isMoving && behavior == "goto_screen")
        {
            pet.ForceStop(petAIParam.curPlayState.name);
        }

        NAIBehaviorParam behaviorParam = new NAIBehaviorParam();
        behaviorParam.state = petAIParam.curPlayState;
        behaviorParam.behavior = NAIBehaviorMgr.i.GetBehaviorProp(behavior);

        pet.prePetAIParam = pet.curPetAIParam;
        pet.curPetAIParam = petAIParam;
        pet.curPetAIParam.param = param;

        NAICallbackDelegateParam naiCallParam = new NAICallbackDelegateParam();
        naiCallParam.pet = pet;
        naiCallParam.aiParam = pet.curPetAIParam.curPlayAI;
        naiCallParam.stateParam = pet.curPetAIParam.curPlayState;
        naiCallParam.behaviorParam = behaviorParam;
        naiCallParam.origin = NEAICallbackOrigin.BEHAVIOR;
        naiCallParam.callback = call;
        naiCallParam.param = param;
        naiCallParam.processCallback = NAICallback;
        pet.curPetAIParam.naiCallbackParam = naiCallParam;

        NAIBehaviorMgr.i.PlayBehavior(pet, behaviorParam, null, naiCallParam);
    }

    /// <summary>
    /// Resumes the action queue with the action callback and param already stored on the pet, so a
    /// previous call must have set naiCallbackParam.
    /// </summary>
    public static void PlayActionNext(NNPetAI pet)
    {
        NAIActionMgr.i.PlayAction(pet, pet.curPetAIParam.naiCallbackParam.actionCallback, pet.curPetAIParam.naiCallbackParam);
    }

    /// <summary>
    /// Plays a single action, marked isSimple, under the current behavior; origin ACTION makes call
    /// run on ACTION_END.
    /// </summary>
    public static void PlayAction(NNPetAI pet, string action, NAICallbackDelegate call = null, object param = null)
    {
        NAIActionParam actionParam = new NAIActionParam();
        actionParam.behavior = pet.curPetAIParam.curPlayBehavior;
        actionParam.action = NAIActionMgr.i.GetActionProp(action);
        actionParam.isSimple = true;

        NAICallbackDelegateParam naiCallParam = new NAICallbackDelegateParam();
        naiCallParam.pet = pet;
        naiCallParam.aiParam = pet.curPetAIParam.curPlayAI;
        naiCallParam.stateParam = pet.curPetAIParam.curPlayState;
        naiCallParam.behaviorParam = pet.curPetAIParam.curPlayBehavior;
        naiCallParam.actionParam = actionParam;
        naiCallParam.origin = NEAICallbackOrigin.ACTION;
        naiCallParam.callback = call;
        naiCallParam.param = param;
        naiCallParam.processCallback = NAICallback;
        pet.curPetAIParam.naiCallbackParam = naiCallParam;

        NAIActionMgr.i.PlayAction(pet, actionParam, null, naiCallParam);
    }

    public static void PlayAnim(NNPetAI pet, string anim, float speed = 1, NAICallbackDelegate call = null, object param = null, bool isReplaceCallback = true)
    {
        NAIAnimParam animParam = new NAIAnimParam();
        animParam.action = pet.curPetAIParam.curPlayAction;
        animParam.anim = NAIAnimMgr.i.GetAnimProp(anim);
        animParam.speed = speed;

        // The loop time is randomized only while the current state is named ai. By emotion stage,
        // Happy picks 0.1 to 2, Normal 0.1 to 4, and Unhappy and Dispirited 1 to 4; any other
        // stage keeps the default. Without pet data the loop time is fixed at 2.
        if (pet.curPetAIParam.curPlayState.name == "ai")
        {
            if (pet.mPetData != null)
            {
                int hunger = pet.mPetData.m_emotion.GetStage();
                switch ((PetSpriteState)hunger)
                {
                    case PetSpriteState.Happy:
                        animParam.loopTime = CommonUtils.GetRandom(0.1f, 2.0f);
                        break;
                    case PetSpriteState.Normal:
                        animParam.loopTime = CommonUtils.GetRandom(0.1f, 4f);
                        break;
                    case PetSpriteState.Unhappy:
                        animParam.loopTime = CommonUtils.GetRandom(1f, 4f);
                        break;
                    case PetSpriteState.Dispirited:
                        animParam.loopTime = CommonUtils.GetRandom(1f, 4f);
                        break;
                }
            }
            else
            {
                animParam.loopTime = 2f;
            }
        }

        NAICallbackDelegateParam naiCallParam = new NAICallbackDelegateParam();
        naiCallParam.pet = pet;
        naiCallParam.aiParam = pet.curPetAIParam.curPlayAI;
        naiCallParam.stateParam = pet.curPetAIParam.curPlayState;
        naiCallParam.behaviorParam = pet.curPetAIParam.curPlayBehavior;
        naiCallParam.actionParam = pet.curPetAIParam.curPlayAction;
        naiCallParam.animParam = animParam;
        // With isReplaceCallback false, the new param inherits origin and callback from the param
        // already on the pet. Example: inside a behavior started by PlayBehavior, origin stays
        // BEHAVIOR, so the animation end does not run that callback, and it still fires on
        // BEHAVIOR_END.
        if (isReplaceCallback)
        {
            naiCallParam.origin = NEAICallbackOrigin.ANIM;
            naiCallParam.callback = call;
        }
        else
        {
            naiCallParam.origin = pet.curPetAIParam.naiCallbackParam.origin;
            naiCallParam.callback = pet.curPetAIParam.naiCallbackParam.callback;
        }
        naiCallParam.param = param;
        naiCallParam.processCallback = NAICallback;
        pet.curPetAIParam.naiCallbackParam = naiCallParam;

        NAIAnimMgr.i.PlayAnimN(pet, animParam, null, naiCallParam);
    }

    /// <summary>
    /// 播放MIX动作: 连接时间0.3秒
    /// </summary>
    /// <param name="pet"></param>
    /// <param name="anim"></param>
    /// <param name="duration">播放时间</param>
    public static void PlayMix(NNPetAI pet, string anim, float duration=0)
    {
        NAIAnimationPlayer.PlayMix(pet, anim, duration, 0.3f);
    }

    // 真正的回调
    public static void NAICallback(NAICallbackDelegateParam param)
    {
        // Each event fetches the command through NAICmdMgr, which also rebinds that command to
        // this pet.
        NNPetAI pet = param.pet;
        NAIProcess process = param.process;
        NAIBehaviorParam behaviorParam = param.behaviorParam;
        NAICmdBase cmd = NAICmdMgr.i.GetAICmd(pet, behaviorParam.name);

        // START and LOOP events do nothing here; each END event runs the caller's callback only
        // when origin matches its level.
        switch (process)
        {
            case NAIProcess.ANIM_START:
                break;
            case NAIProcess.ANIM_LOOP:
                break;
            case NAIProcess.ANIM_END:
                if (param.origin == NEAICallbackOrigin.ANIM)
                {
                    param.ExecuteCallBack();
                }
                break;


            case NAIProcess.ACTION_START:
                break;
            case NAIProcess.ACTION_LOOP:
                break;
            case NAIProcess.ACTION_END:
                if(param.origin == NEAICallbackOrigin.ACTION)
                {
                    param.ExecuteCallBack();
                }
                break;
 
                
            case NAIProcess.BEHAVIOR_START:
                break;
            case NAIProcess.BEHAVIOR_LOOP:
                break;
            case NAIProcess.BEHAVIOR_END:
                if(param.origin == NEAICallbackOrigin.BEHAVIOR)
                {
                    param.ExecuteCallBack();
                }
                break;
                

            case NAIProcess.STATE_START:
                break;
            case NAIProcess.STATE_LOOP:
                break;
            case NAIProcess.STATE_END:
                if(param.origin == NEAICallbackOrigin.STATE)
                {
                    param.ExecuteCallBack();
                }
                break;

            default:
                break;
        }
    }
}
