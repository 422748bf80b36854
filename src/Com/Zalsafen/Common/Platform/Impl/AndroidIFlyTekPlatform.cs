namespace Com.Zalsafen.Common.Platform.Impl
{
    /// <summary>
    /// The voice plug-in's native replies (plat "android_iflytek").
    /// </summary>
    public class AndroidIFlyTekPlatform : AbsClientPlatform
    {
    }
}
