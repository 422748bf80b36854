using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Common.Platform.Impl.IOS
{
    /// <summary>
    /// iPhone: pay goes to the native store; with no native layer here nothing is paid.
    /// </summary>
    public class IOSPlatform : AbsClientPlatform
    {
        /// <summary>
        /// Hands the store's product ids to the current platform.
        /// </summary>
        public static void Init(string appId, string[] productIds)
        {
            DebugTool.Log("[IOSPlatform.Init] appId : ", appId);
            AbstractPlatform platform = PrisaLin.GetCurrentPlatform() as AbstractPlatform;
            if (platform != null)
            {
                platform.Init(productIds);
            }
        }
    }
}
