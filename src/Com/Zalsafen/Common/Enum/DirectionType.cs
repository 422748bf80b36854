namespace Com.Zalsafen.Common.Enum
{
    /// <summary>
    /// The side of its target on which a tool tip is shown.
    /// </summary>
    public enum DirectionType
    {
        LEFT = 0,
        RIGHT = 1,
        TOP = 2,
        BOTTOM = 3,
    }
}
