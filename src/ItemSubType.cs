/// <summary>
/// Item subs as BaseItem.Sub numbers, for BagMgr.GetItemsByTypeSub.
/// </summary>
public class ItemSubType
{
    // the robot's battery, a type 2 item
    public const int ANGING_BATTERY = 17;
}
