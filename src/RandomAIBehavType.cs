/// <summary>
/// Kind of random behavior a pet picks when left alone (BaseAI.GetRandomAIBehavType).
/// </summary>
public enum RandomAIBehavType
{
    None = 0,
    Loop,
    RandomMove,
    RandomAct,
    Jump,
    IA_p2p,
    IA_p2h,
    IA_p2o,
    IA_p2StaticO,
}
