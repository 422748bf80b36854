using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Com.Zalsafen.Game.Manager;
using UnityEngine;
using Xunit;

// The leaderboard (StreetMainUI's rank button -> PhbUI): a tab's board ranked from the accounts
// by the server with the player's rank, the next page asked for when the list is scrolled to its
// end, and the day's board kept for the next opening.
public class LeaderboardTests
{
    private static List<PhbData> Board(PhbUI ui)
    {
        return ui.wrapContent.ItemList.Cast<PhbData>().ToList();
    }

    private static PhbUI Open()
    {
        Contests.StreetButton("m_BtnRank");
        Assert.True(GameRun.Until(() => PhbUI.i != null));
        GameRun.Frames(2);
        return PhbUI.i;
    }

    [Fact]
    public void LevelAndGoldBoardsRankTheAccountsAndPageOn()
    {
        GameRun.Player();
        GameRun.Other ivy = new GameRun.Other("Ivy", 2);
        GameRun.server.data.SetLevel(ivy.userId, 60);
        PlayerSteps.SetLevel(59);
        Contests.ToStreet();
        PhbUI ui = Open();
        PhbItem[] rows = ShopTests.Cells<PhbItem>(ui.wrapContent);

        // The level board: Ivy first, the player next; the player's rank under the list.
        int mark = GameRun.Log.Length;
        Social.Tab(ui.btnTabs[0], "1", ui, "FreshTab");
        Assert.True(GameRun.Until(() => Board(ui).Count > 1));
        JsonObject asked = Contests.Sent(mark, "phb").Single();
        Assert.Equal(new[] { 1, 0 }, new[] { (int)asked["type"], (int)asked["rank"] });
        Assert.Equal("LV", ui.titles[3].text);
        Assert.Equal(new[] { "1", GameRun.server.data.AccountOf(ivy.userId).plate.ToString(), "Ivy", "60" }, rows[0].labs.Select(l => l.text));
        Assert.Equal(new[] { "2", UserMgr.i.MyUserData.nPlate.ToString(), "Tester", "59" }, rows[1].labs.Select(l => l.text));
        Assert.Equal(string.Format(LocalLang.MY_RANK, 2), ui.myBank.text);
        // Another's row offers a visit and a gift; the player's own row offers nothing.
        rows[0].OnClickItem();
        rows[1].OnClickItem();
        Assert.True(rows[0].btns.activeSelf);
        Assert.False(rows[1].btns.activeSelf);

        // The gold board, richest first, with the player's gold in it.
        Social.Tab(ui.btnTabs[1], "2", ui, "FreshTab");
        Assert.True(GameRun.Until(() => Board(ui).Count > 1 && Board(ui)[0].type == 2));
        Assert.Equal(LocalLang.GOLD, ui.titles[3].text);
        Assert.NotEqual(string.Empty, ui.titles[3].text);
        List<PhbData> gold = Board(ui);
        Assert.Equal(gold.Select(d => d.coin).OrderByDescending(c => c), gold.Select(d => d.coin));
        PhbData me = gold.Single(d => d.userId == UserMgr.i.MyUserId);
        Assert.Equal(UserMgr.i.MyUserData.moneyData.Gold, me.coin);
        Assert.Equal(string.Format(LocalLang.MY_RANK, me.rank), ui.myBank.text);

        // Scrolled to its end the list asks for the rows after those it holds (none more when the
        // run's accounts fit one page) and adds them below, richest first, none listed twice.
        mark = GameRun.Log.Length;
        ui.wrapContent.gotoEndFreshDelegate();
        Assert.True(GameRun.Until(() => Contests.Answer(mark, "phb", "1") != null));
        GameRun.Frames(2);
        asked = Contests.Sent(mark, "phb").Single();
        Assert.Equal(new[] { 2, gold.Count }, new[] { (int)asked["type"], (int)asked["rank"] });
        List<PhbData> all = Board(ui);
        Assert.Equal(gold.Count + Contests.Answer(mark, "phb", "1")["phb_data"].AsArray().Count, all.Select(d => d.userId).Distinct().Count());
        Assert.Equal(all.Select(d => d.coin).OrderByDescending(c => c), all.Select(d => d.coin));
        Assert.Equal(all.Count, PhbMgr.i.GetRecord(2).Count);

        // Opened again the same day, the board that the day brought is shown without asking.
        ui.OnClose();
        ui = Open();
        mark = GameRun.Log.Length;
        Social.Tab(ui.btnTabs[0], "1", ui, "FreshTab");
        Assert.Equal("Ivy", Board(ui)[0].nickName);
        Assert.Empty(Contests.Sent(mark, "phb"));
        ui.OnClose();
        PlayerSteps.SetLevel(1);
        Contests.Home();
    }
}
