/// <summary>
/// Item types of the money items (BaseItem.Type numbers).
/// </summary>
public enum E_CURRENCY_TYPE
{
    GOLD = 6,
}
