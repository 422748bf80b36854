/// <summary>
/// Order in which a behavior plays its actions ("play_mode" of the behavior and action tables).
/// </summary>
public enum NEAIPlayMode
{
    NONE = 0,
    SIMPLE = 1,
    QUEUE = 2,
    RANDOM = 3,
}
