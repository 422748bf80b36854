using Xunit;

// The start's job: the scene "Global" runs the game's own setup, its timers and coroutines, and
// opens LoadUI on UIParent's top layer, its label showing the progress bar's fill.
public class StartTests
{
    [Fact]
    public void GlobalSetsUpAndOpensLoadUI()
    {
        GameRun.Boot();

        Assert.NotNull(Global.i);
        Assert.NotNull(Com.Zalsafen.Game.Tool.GameBridge.yxClient);
        string log = GameRun.Log;
        Assert.Contains("[Global.Awake] systemInfo", log);
        Assert.Contains("[Global.PingPong1Min]", log);

        Assert.NotNull(GameRun.loadUI);
        Assert.Equal("LayerTop", GameRun.loadUIParent.name);
        Assert.Same(GameRun.uiParent, GameRun.loadUIParent.parent);
        Assert.Equal((int)(GameRun.loadUIFill * 100) + "%", GameRun.loadUILabel);
    }
}
