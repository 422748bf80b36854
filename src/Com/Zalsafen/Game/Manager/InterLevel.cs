namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// Relation level of two pets; the number is the band index into InterMgr.InterLevels.
    /// </summary>
    public enum InterLevel
    {
        ENEMY = 0,
        NORMAL = 2,
        FRIEND = 3,
        GOOD_FRIEND = 4,
        INTIMAC = 5,
        FOLLOWER = 6,
        FOUNDATION_FRIEND = 7,
    }
}
