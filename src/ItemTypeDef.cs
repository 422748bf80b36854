/// <summary>
/// Subs of the special (bath) items.
/// </summary>
public enum ItemTypeDef
{
    // the bag's bath items: the shampoo (ConsumablesSubs.BATHUP), e.g. "21400101", and the
    // brush (ConsumablesSubs.BATH), "21500101"
    CLEAN = 20,
    BRUSH = 21,
}
