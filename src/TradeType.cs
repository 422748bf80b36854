/// <summary>
/// The market's pages: items on sale, pets on sale, and the player's own goods.
/// </summary>
public enum TradeType
{
    ITEMS = 1,
    PETS = 2,
    MYITEM = 3,
}
