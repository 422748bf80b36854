/// <summary>
/// Subs of the special (bath) items.
/// </summary>
public enum ItemTypeDef
{
    // the bag's bath items (ConsumablesSubs.BATH, BATHUP), e.g. "21400101"
    CLEAN = 20,
    BRUSH = 21,
}
