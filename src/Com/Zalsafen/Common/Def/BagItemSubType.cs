namespace Com.Zalsafen.Common.Def
{
    /// <summary>
    /// Bag item subs that the bag screen names.
    /// </summary>
    public enum BagItemSubType
    {
        // the house, "41700101"
        ItemSubHouseType = 23,
    }
}
