/// <summary>
/// The level a request was made at; the caller's callback fires at that level's end.
/// </summary>
public enum NEAICallbackOrigin
{
    NONE = 0,
    STATE,
    BEHAVIOR,
    ACTION,
    ANIM,
}
