namespace Com.Zalsafen.Common.Enum
{
    /// <summary>
    /// Language states of the platform.
    /// </summary>
    public static class PlatfromLanguageType
    {
        //未设置
        public const Lang Null = Lang.NONE;
    }
}
