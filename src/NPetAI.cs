/// <summary>
/// AI and state names that the pet commands switch to.
/// </summary>
public static class NPetAI
{
    /// <summary>
    /// The AI of a pet on a piece of furniture.
    /// </summary>
    public const string AI_ON_FURN = NAIConst.KEY_ON_FURN;

    /// <summary>
    /// The idle state in which a pet picks its own behaviors.
    /// </summary>
    public const string STATE_AI = NAIStateConst.STATE_AI;
}
