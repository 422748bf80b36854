namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// The item type, held in bits 28-30 of an item id (ItemConstants.GetItemTypeById): the first
    /// hex digit of ids such as "20100101" (a consumable) or "41700101" (a paint item). The
    /// upper-case names are the bag's and the item table's names for the same types.
    /// </summary>
    public enum ItemTypes
    {
        Clothes = 1,
        Consumables = 2,
        MEDICINE = 3,
        Paint = 4,
        STREET_BUILD = 5,
        Other = 6,
        // products bought with real money
        JEWEL_MIN = 7,
        CLOTH = Clothes,
        DRESS = Clothes,
        Dress = Clothes,
        CONSUMABLES = Consumables,
        PROP = Consumables,
        Food = Consumables,
        // items set in the scene, e.g. food and water pots
        BACKGROUND = Consumables,
        PAINT = Paint,
        OTHER = Other,
        GIFT = Other,
    }
}
