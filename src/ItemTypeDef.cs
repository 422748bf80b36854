/// <summary>
/// Subs of the special (bath) items.
/// </summary>
public enum ItemTypeDef
{
    CLEAN = 6,
    BRUSH = 7,
}
