using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Tool;
using Xunit;

// The settings table of the language picked on this machine, read by YxCfgMgr: how a run reaches the server stand-in.
public class SettingsTests
{
    [Fact]
    public void SettingsOfThePickedLanguagePointAtThisMachine()
    {
        PrisaLin.InitLangAndPlatCode();
        string folder = PrisaLin.GetLang().ToString().ToLower();
        string xml = UnityTools.GetResources<string>("xml/lan/" + folder + "/cfg", true);
        YxCfgMgr mgr = new YxCfgMgr();
        mgr.xml = xml;
        YxCfgData cfg = mgr.yxCfgData;

        Assert.NotNull(xml);
        foreach (string url in new[] { cfg.handShakeServer, cfg.loginServer, cfg.httpServer, cfg.downServer, cfg.cdnServer, cfg.payServer, cfg.findPwdServer })
        {
            Assert.StartsWith("http://127.0.0.1:", url);
        }
        Assert.Equal("127.0.0.1", cfg.socketIP);
        Assert.True(cfg.socketPort > 0);
        Assert.Equal(PrisaLin.GetLang(), cfg.lang);
        Assert.False(string.IsNullOrEmpty(cfg.strVer));
    }
}
