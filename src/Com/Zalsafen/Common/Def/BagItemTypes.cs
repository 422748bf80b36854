namespace Com.Zalsafen.Common.Def
{
    /// <summary>
    /// Item types as the bag screen names them (BaseItem.Type numbers).
    /// </summary>
    public enum BagItemTypes
    {
        ItemTypeFood = 2,
        ItemTypePaint = 4,
        ItemTypeCard = 6,
    }
}
