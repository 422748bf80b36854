using Com.Zalsafen.Common.Dto.Impl;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Common.Platform.Impl.IOS
{
    /// <summary>
    /// iPhone: pay goes to the native store, which buys the item's product; the store's receipt
    /// comes back through the native callback as pay type "3" and goes to the pay server
    /// (PayLogic.PayIPhone), which grants the money.
    /// </summary>
    public class IOSPlatform : AbsClientPlatform
    {
        public override void DoPay(NativePayParam param)
        {
            mPayParam = param;
            NativeDto dto = PrisaLin.yxClient.dtoMgr.GetDto<NativeDto>();
            dto.payType = "3";
            dto.productId = param.productId;
            PrisaLin.CallNativeJSON("pay", dto);
        }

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
