/// <summary>
/// The param that travels through one AI request: the pet, what is playing at each level, the
/// step reached (process), and the callbacks of each level. origin names the level whose end
/// fires the caller's callback.
/// </summary>
public class NAICallbackDelegateParam
{
    public NNPetAI pet;
    public NAIProcess process;
    public NEAICallbackOrigin origin;

    public NAIParam aiParam;
    public NAIStateParam stateParam;
    public NAIBehaviorParam behaviorParam;
    public NAIActionParam actionParam;
    public NAIAnimParam animParam;

    /// <summary>
    /// The caller's callback and its param.
    /// </summary>
    public NAICallbackDelegate callback;
    public object param;

    /// <summary>
    /// Told of every step (NAIUtils.NAICallback).
    /// </summary>
    public NAICallbackDelegate processCallback;

    public NAICallbackDelegate stateCallback;
    public NAICallbackDelegate behaviorCallback;
    public NAICallbackDelegate actionCallback;
    public NAICallbackDelegate animCallback;

    public void ExecuteCallBack()
    {
        Execute(callback);
    }

    public void ExecuteProcessCallBack()
    {
        Execute(processCallback);
    }

    public void ExecuteStateCallBack()
    {
        Execute(stateCallback);
    }

    public void ExecuteBehaviorCallBack()
    {
        Execute(behaviorCallback);
    }

    public void ExecuteActionCallBack()
    {
        Execute(actionCallback);
    }

    public void ExecuteAnimCallBack()
    {
        Execute(animCallback);
    }

    private void Execute(NAICallbackDelegate call)
    {
        if (call != null)
        {
            call(this);
        }
    }
}
