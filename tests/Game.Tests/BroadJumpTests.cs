using System.Linq;
using Com.Zalsafen.Game.Manager;
using Xunit;

// The broad jump (StreetMainUI's race button -> SportChooseUI's jump -> BroadJumpScene,
// BroadJumpUI): the left and right buttons in turn give the pet its run, the jump button its
// jump before the line; a round over the line scores nothing, a jump is scored and ranked among
// the players' best jumps.
public class BroadJumpTests
{
    // Runs with the buttons pressed in turn each frame until the track has moved past x, then
    // stops pressing (the pet keeps running on what it has).
    private static void RunTo(BroadJumpUI ui, float x)
    {
        for (int n = 0; BroadJumpScene.i.track.localPosition.x > x; n++)
        {
            Assert.True(n < 600, "the pet runs");
            ui.OnBtnClick(n % 2 == 0 ? ui.btnLeft : ui.btnRight);
            GameRun.Frames(1);
        }
    }

    [Fact]
    public void AJumpOverTheLineScoresNothingAndAJumpBeforeItIsRanked()
    {
        GameRun.Player();
        // A player of the test's own, whose add of a ranked jumper leaves the shared player's daily
        // friend task as it was.
        string name;
        string pwd;
        PlayerSteps.NewGuestPastTheGuide("Jumper", out name, out pwd);
        GameRun.Other fay = new GameRun.Other("Fay", 2);
        fay.Send("minigame", "51", "\"game_id\":5,\"jump_length\":3.5");
        Contests.ToStreet();
        Contests.StreetButton("m_BtnRace");
        Assert.True(GameRun.Until(() => SportChooseUI.i != null && UIParent.GetUI<SportChooseUI>() != null));
        int mark = GameRun.Log.Length;
        AccountTests.InFrame(() => SportChooseUI.i.OnBtnClick(SportChooseUI.i.btnJump));
        Assert.True(GameRun.Until(() => BroadJumpScene.i != null && BroadJumpUI.i != null && Contests.Sent(mark, "minigame", "52").Any()));
        GameRun.Frames(10);
        BroadJumpUI ui = BroadJumpUI.i;
        float record = MiniGameMgr.i.JumpRecord;

        // Over the line without a jump: no score, nothing sent.
        mark = GameRun.Log.Length;
        RunTo(ui, MiniGameMgr.i.jumpEndX);
        Assert.True(GameRun.Until(() => ui.tipsPanel.activeSelf));
        Assert.Equal(LocalLang.BroadJump.STAMP_LINE, ui.textTopic.text);
        Assert.Equal("0", ui.lblResult.text);
        Assert.Empty(Contests.Sent(mark, "minigame", "51"));

        // Again, with a jump before the line: the length is shown, sent and ranked.
        ui.OnBtnClick(ui.btnAgain);
        ui.tipsPanel.SetActive(false);
        RunTo(ui, MiniGameMgr.i.jumpEndX + 60);
        ui.OnBtnClick(ui.btnJump);
        Assert.True(GameRun.Until(() => ui.tipsPanel.activeSelf));
        Assert.Equal(LocalLang.BroadJump.NOW_POINT, ui.textTopic.text);
        float length = float.Parse(ui.lblResult.text);
        Assert.True(length > 0);
        System.Text.Json.Nodes.JsonObject sent = Contests.Sent(mark, "minigame", "51").Single();
        Assert.Equal(length, (float)sent["jump_length"], 2);
        Assert.True(GameRun.Until(() => ShopTests.Answered("minigame", "51", mark) == 1));
        Assert.Equal(System.Math.Max(record, length), MiniGameMgr.i.JumpRecord, 2);
        Assert.True(GameRun.Until(() => MiniGameMgr.i.GetMyRank() > 0));

        // The ranking: the players' best jumps, longest first, Fay's among them.
        ui.OnBtnClick(ui.btnRank);
        Assert.True(GameRun.Until(() => UIParent.GetUI<BroadJumpEntryUI>() != null));
        GameRun.Frames(2);
        BroadJumpInfoData[] ranked = MiniGameMgr.i.GetAllJumpRankData().ToArray();
        Assert.Equal(ranked.Select(d => d.score).OrderByDescending(s => s), ranked.Select(d => d.score));
        Assert.Contains(ranked, d => d.userId == fay.userId && System.Math.Abs(d.score - 3.5f) < 0.01f);
        Assert.Contains(ranked, d => d.userId == UserMgr.i.MyUserId && d.rank == MiniGameMgr.i.GetMyRank());
        // Fay's row adds her as a friend.
        Com.Zalsafen.Common.UI.YxUIWrapContent list = (Com.Zalsafen.Common.UI.YxUIWrapContent)typeof(BroadJumpEntryUI).GetField("wrapContent", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(UIParent.GetUI<BroadJumpEntryUI>());
        ShopTests.Cells<BroadJumpWrapAttr>(list).Single(r => r.gameObject.activeSelf && r.mData.userId == fay.userId).OnClickAddFrd();
        Assert.True(GameRun.Until(() => FrdMgr.i.ContainsFrd(fay.userId)));
        UIParent.GetUI<BroadJumpEntryUI>().OnClickClose();

        AccountTests.InFrame(() => ui.OnBtnClick(ui.btnQuit));
        Assert.True(GameRun.Until(() => BroadJumpScene.i == null && StreetScene.i != null));
        Contests.Home();
        PlayerSteps.BackToTheSharedPlayer(name, pwd);
    }
}
