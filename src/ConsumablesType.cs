/// <summary>
/// The two item types whose use BagLogic handles: consumables and other items.
/// </summary>
public enum ConsumablesType
{
    Consumables = 2,
    Other = 6,
}
