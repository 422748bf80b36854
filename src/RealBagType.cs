/// <summary>
/// Bag types as BaseItem.Type numbers, for BagMgr.GetItemsByTypeSub.
/// </summary>
public class RealBagType
{
    public const int DISPOSABLE_ITEM = 6;
}
