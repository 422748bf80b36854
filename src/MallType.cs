/// <summary>
/// The shop's pages.
/// </summary>
public enum MallType
{
    ITEM_MALL = 0,
}
