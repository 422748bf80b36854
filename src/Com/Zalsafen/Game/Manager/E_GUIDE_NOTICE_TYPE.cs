namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// How a guide step shows its text; the number is the step's notice type in the guide table.
    /// </summary>
    public enum E_GUIDE_NOTICE_TYPE
    {
        NONE = 0,
        E_BOTTOM = 1,
        E_FOLLOW_FINGER = 2,
        E_FINGER = 3,
    }
}
