namespace Com.Zalsafen.Common.Platform.Impl
{
    /// <summary>
    /// The plain Android channels: pay goes to the native layer; with none here nothing is paid.
    /// </summary>
    public class AndroidNormalPlatform : AbsClientPlatform
    {
    }
}
