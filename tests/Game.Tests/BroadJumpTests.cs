using System.Linq;
using Com.Zalsafen.Game.Manager;
using UnityEngine;
using Xunit;

// The broad jump (StreetMainUI's race button -> SportChooseUI's jump -> BroadJumpScene,
// BroadJumpUI): the left and right buttons in turn give the pet its run, the jump button its
// jump before the line, a swipe at the arc's top (BroadJumpFG) its double jump; a round over the
// line scores nothing, a jump is scored and ranked among the players' best jumps.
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
    public void AJumpOverTheLineScoresNothingAndADoubleJumpBeforeItIsRanked()
    {
        GameRun.Player();
        // A player of the test's own, whose add of a ranked jumper leaves the shared player's daily
        // friend task as it was.
        string name;
        string pwd;
        PlayerSteps.NewGuestPastTheGuide("Jumper", out name, out pwd);
        GameRun.Other fay = new GameRun.Other("Fay", 2);
        // Fay's best jump is ranked fourth, after three longer ones.
        fay.Send("minigame", "51", "\"game_id\":5,\"jump_length\":40");
        foreach (string nick in new[] { "Gus", "Hal", "Ivy" })
        {
            new GameRun.Other(nick, 2).Send("minigame", "51", "\"game_id\":5,\"jump_length\":50");
        }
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
        // At the arc's top the flag shows, and a swipe up and to the right there (the scene's
        // finger, off the UI) makes the double jump.
        Assert.True(GameRun.Until(() => BroadJumpScene.i.IsCanDoubleJump));
        Assert.True(ui.flag.activeSelf);
        GameObject fg = BroadJumpScene.i.GetComponentsInChildren<BroadJumpFG>().Single().gameObject;
        Vector2 at = new Vector2(400, 200);
        Assert.False(UICamera.Raycast(at));
        fg.GetComponent<FingerDownDetector>().Raise(new FingerDownEvent { Position = at });
        fg.GetComponent<FingerMotionDetector>().Raise(new FingerMotionEvent { Position = at, Phase = FingerMotionPhase.Started });
        fg.GetComponent<FingerUpDetector>().Raise(new FingerUpEvent { Position = at + new Vector2(100, 100) });
        Assert.True(BroadJumpScene.i.HasDoubleJumped);
        Assert.False(ui.flag.activeSelf);
        Assert.True(GameRun.Until(() => ui.tipsPanel.activeSelf));
        Assert.Equal(LocalLang.BroadJump.NOW_POINT, ui.textTopic.text);
        float length = float.Parse(ui.lblResult.text);
        Assert.True(length > 0);
        System.Text.Json.Nodes.JsonObject sent = Contests.Sent(mark, "minigame", "51").Single();
        Assert.Equal(length, (float)sent["jump_length"], 2);
        Assert.True(GameRun.Until(() => ShopTests.Answered("minigame", "51", mark) == 1));
        Assert.Equal(System.Math.Max(record, length), MiniGameMgr.i.JumpRecord, 2);
        Assert.True(GameRun.Until(() => MiniGameMgr.i.GetMyRank() > 0));

        // The ranking: the players' best jumps, longest first.
        ui.OnBtnClick(ui.btnRank);
        Assert.True(GameRun.Until(() => UIParent.GetUI<BroadJumpEntryUI>() != null));
        GameRun.Frames(2);
        BroadJumpInfoData[] ranked = MiniGameMgr.i.GetAllJumpRankData().ToArray();
        Assert.Equal(ranked.Select(d => d.score).OrderByDescending(s => s), ranked.Select(d => d.score));
        Assert.Contains(ranked, d => d.userId == UserMgr.i.MyUserId && d.rank == MiniGameMgr.i.GetMyRank());
        // The list opens on ranks 1 to 3; the finger's drag on it brings Fay's row at 4, which adds
        // her as a friend.
        Com.Zalsafen.Common.UI.YxUIWrapContent list = ShopTests.Part<Com.Zalsafen.Common.UI.YxUIWrapContent>(UIParent.GetUI<BroadJumpEntryUI>(), "wrapContent");
        Assert.Equal(new[] { 1, 2, 3 }, ShopTests.InView<BroadJumpWrapAttr>(list).Select(r => r.mData.rank).OrderBy(r => r));
        ShopTests.DragCell(fg, ShopTests.Cells<BroadJumpWrapAttr>(list)[1], new Vector2(-240, 0));
        BroadJumpWrapAttr row = ShopTests.InView<BroadJumpWrapAttr>(list).Single(r => r.mData.rank == 4);
        Assert.Equal(fay.userId, row.mData.userId);
        ShopTests.Touches(row);
        row.OnClickAddFrd();
        Assert.True(GameRun.Until(() => FrdMgr.i.ContainsFrd(fay.userId)));
        UIParent.GetUI<BroadJumpEntryUI>().OnClickClose();

        AccountTests.InFrame(() => ui.OnBtnClick(ui.btnQuit));
        Assert.True(GameRun.Until(() => BroadJumpScene.i == null && StreetScene.i != null));
        Contests.Home();
        PlayerSteps.BackToTheSharedPlayer(name, pwd);
    }
}
