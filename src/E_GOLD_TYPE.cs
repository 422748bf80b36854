/// <summary>
/// Subs of the money items: gold ("60a00101") and travel souvenirs.
/// </summary>
public enum E_GOLD_TYPE
{
    GOLD_E_GOLD = 10,
    GOLD_E_SOUVENIRS = 12,
}
