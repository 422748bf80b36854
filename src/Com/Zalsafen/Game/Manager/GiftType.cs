namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// Where the gift screen was opened from: a home, a pet interaction, or a wedding.
    /// </summary>
    public enum GiftType
    {
        HOME = 0,
        FROM_INTER = 1,
        WEDDING = 2,
    }
}
