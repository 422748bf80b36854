/// <summary>
/// Order in which a state plays its behaviors ("play_mode" of the state table).
/// </summary>
public enum NEStatePlayMode
{
    NONE = 0,
    SIMPLE = 1,
    QUEUE = 2,
    RANDOM = 3,
}
