/// <summary>
/// Bag item types as BaseItem.Type numbers, for BagMgr.GetItemsByTypeSub.
/// </summary>
public class BagItemType
{
    public const int BATTERY = 2;
}
