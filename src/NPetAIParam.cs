/// <summary>
/// What one pet plays now at each level of its AI, and what it played before. NNPetAI keeps the
/// current block in curPetAIParam and the last one in prePetAIParam.
/// </summary>
public class NPetAIParam
{
    public NNPetAI ai;

    public NAIParam curPlayAI;
    public NAIStateParam curPlayState;
    public NAIBehaviorParam curPlayBehavior;
    public NAIActionParam curPlayAction;
    public NAIAnimParam curPlayAnim;

    public NAIStateParam prePlayState;
    public NAIBehaviorParam prePlayBehavior;
    public NAIActionParam prePlayAction;

    public NAICallbackDelegateParam naiCallbackParam;

    /// <summary>
    /// The caller's param of the request that made this block.
    /// </summary>
    public object param;
}
