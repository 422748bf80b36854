namespace Com.Zalsafen.Common.Global
{
    /// <summary>
    /// Names shared by the whole client.
    /// </summary>
    public class GlobalConstName
    {
        /// <summary>
        /// Bag item types (BaseItem.Type numbers).
        /// </summary>
        public enum BagItemTypes
        {
            // The shared gift cards, items of type 6.
            GiftShare = 6,
        }
    }
}
