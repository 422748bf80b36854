/// <summary>
/// Subs of the card items of type 6.
/// </summary>
public enum GiftSubs
{
    // "60200001"
    ADOPT_CARD = 2,
    VIP_CARD = 20,
    BAOPING_CARD = 21,
    ZHAOCAI_CARD = 22,
    HOTBLOOD_CARD = 23,
    XIAONIU_CARD = 24,
}
