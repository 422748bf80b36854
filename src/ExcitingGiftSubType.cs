/// <summary>
/// Subs of the shared gift cards (GlobalConstName.BagItemTypes.GiftShare).
/// </summary>
public enum ExcitingGiftSubType
{
    Daiiy = 1,
}
