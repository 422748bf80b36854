using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;
using Xunit;

// The settings table of the language picked on this machine, read by YxCfgMgr: how a run reaches the server stand-in,
// and the help, about and rating addresses that MainUI and SettingUI open.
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

    [Fact]
    public void HelpAboutAndRatingOpenTheirAddresses()
    {
        GameRun.Player();
        // The help cancelled opens nothing; confirmed, the help's address.
        int from = GameRun.Log.Length;
        PlayerSteps.Click(MainUI.i, "OnClickHelp");
        ShopTests.ClickTip(false);
        Assert.DoesNotContain("Application.OpenURL", GameRun.Log.Substring(from));
        PlayerSteps.Click(MainUI.i, "OnClickHelp");
        ShopTests.ClickTip(true);
        Assert.Contains("Application.OpenURL: http://127.0.0.1:18080/faq\n", GameRun.Log.Substring(from));

        MainUI.i.OnClickSetting();
        Assert.True(GameRun.Until(() => SettingUI.i != null));
        SettingUI.i.OnClickAboutUs();
        Assert.Contains("Application.OpenURL: http://127.0.0.1:18080/about\n", GameRun.Log.Substring(from));
        SettingUI.i.CloseUI();
        Assert.True(GameRun.Until(() => SettingUI.i == null));

        // Signed in again on the same day, then on the next two days by the server's clock (moved
        // by the test's own call), not yet rated and the day's draw used (the rating that
        // AccountTests kept and the draw set aside by the test's own call): the same day counts
        // once; the next day brings the day's draw again, and on the third day in a row the rating
        // button shows, and its OK opens the store's address.
        GameServer.Account acc = GameRun.server.data.AccountOf(UserMgr.i.MyUserId);
        lock (GameRun.server.data.sync)
        {
            acc.starFive = false;
            acc.wheelLeft = 0;
        }
        try
        {
            AccountTests.SignInAgain();
            Assert.Equal(1, UserMgr.i.continueLoginDays);
            Assert.Equal(0, LoginAwardsMgr.i.data.leftRandAwardTimes);
            GameServer.GameData.clockOffset = System.TimeSpan.FromDays(1);
            AccountTests.SignInAgain();
            Assert.Equal(2, UserMgr.i.continueLoginDays);
            Assert.Equal(GameServer.GameData.DailyDraws, LoginAwardsMgr.i.data.leftRandAwardTimes);
            Assert.False(MainUI.i.mBtnStar5.activeSelf);
            GameServer.GameData.clockOffset = System.TimeSpan.FromDays(2);
            AccountTests.SignInAgain();
            Assert.Equal(3, UserMgr.i.continueLoginDays);
        }
        finally
        {
            GameServer.GameData.clockOffset = System.TimeSpan.Zero;
        }
        Assert.True(MainUI.i.mBtnStar5.activeSelf);
        from = GameRun.Log.Length;
        MainUI.i.OnClickStar5();
        ShopTests.ClickTip(true);
        Assert.Contains("Application.OpenURL: http://127.0.0.1:18080/market_iphone\n", GameRun.Log.Substring(from));
        Assert.False(MainUI.i.mBtnStar5.activeSelf);
    }
}
