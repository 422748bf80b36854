namespace Com.Zalsafen.Common.Def
{
    /// <summary>
    /// Subs of the card items (BagItemTypes.ItemTypeCard).
    /// </summary>
    public enum ItemCardTypes
    {
        // "60200001"
        CardTypeAdoption = 2,
    }
}
