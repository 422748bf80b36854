namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// Which robot the introduction screen explains.
    /// </summary>
    public enum E_INTRODUCE_TYPE
    {
        E_NONE = 0,
        E_FEED_ROBOT = 1,
        E_GUARD_ROBOT = 2,
    }
}
