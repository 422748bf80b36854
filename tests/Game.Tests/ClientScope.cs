using System;
using Com.Zalsafen.Common;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Tool;

// A YxClient of a test's own, without booting the game. Its constructor binds the statics that the
// game's client holds, and the tests change settings and the flags a handshake sets: all are put
// back after, so the tests that boot the game see them as they were.
public sealed class ClientScope : IDisposable
{
    public readonly YxClient client;

    private readonly YxClient oldTools = UnityTools.yxClient;
    private readonly YxClient oldPrisa = PrisaLin.yxClient;
    private readonly YxClient oldPlat = PlatformMgr.GetInstance().yxClient;
    private readonly string handShakeServer = YxCfgMgr.i.yxCfgData.handShakeServer;
    private readonly string httpServer = YxCfgMgr.i.yxCfgData.httpServer;
    private readonly string strVer = YxCfgMgr.i.yxCfgData.strVer;
    private readonly string rwPath = PrisaLin.rwPath;
    private readonly string curRootVer = BaseData.curRootVer;
    private readonly bool[] flags = { BaseData.isFirstPayDouble, BaseData.isBoneNDay, BaseData.isStar5, BaseData.isGiftPackage, BaseData.isIgnoreOnline };

    public ClientScope()
    {
        client = new YxClient();
    }

    public YxCfgData cfg
    {
        get { return YxCfgMgr.i.yxCfgData; }
    }

    public void Dispose()
    {
        UnityTools.yxClient = oldTools;
        PrisaLin.yxClient = oldPrisa;
        PlatformMgr.GetInstance().yxClient = oldPlat;
        cfg.handShakeServer = handShakeServer;
        cfg.httpServer = httpServer;
        cfg.strVer = strVer;
        PrisaLin.rwPath = rwPath;
        BaseData.curRootVer = curRootVer;
        BaseData.isFirstPayDouble = flags[0];
        BaseData.isBoneNDay = flags[1];
        BaseData.isStar5 = flags[2];
        BaseData.isGiftPackage = flags[3];
        BaseData.isIgnoreOnline = flags[4];
        UnityEngine.Object.Destroy(client.unityClient.gameObject);
    }
}
