namespace Com.Zalsafen.Common.Platform.Impl
{
    /// <summary>
    /// The Android store channels: pay goes to the native layer; with none here nothing is paid.
    /// </summary>
    public class AndroidGGPlatform : AbsClientPlatform
    {
    }
}
