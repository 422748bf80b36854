namespace Com.Zalsafen.Common.Platform.Impl
{
    /// <summary>
    /// A channel whose sign-in and pay go through its native SDK; with no native layer here nothing signs in and nothing is paid.
    /// </summary>
    public class AndroidQihooPlatform : AbsClientPlatformLogin
    {
    }
}
