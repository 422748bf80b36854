/// <summary>
/// How an item is sold in the shop, as the shop table's sale type.
/// </summary>
public enum ShopItemSaleType
{
    None = 0,
    New = 1,
    LimitTime = 2,
    LimitCount = 3,
}
