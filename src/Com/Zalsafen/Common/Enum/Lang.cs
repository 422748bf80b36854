namespace Com.Zalsafen.Common.Enum
{
    /// <summary>
    /// The game's languages; the lower-cased name is the folder under xml/lan/.
    /// </summary>
    public enum Lang
    {
        NONE = 0,
        CN,
        TW,
        JP,
        KR,
        US,
        ES,
        DE,
        EN,
    }
}
