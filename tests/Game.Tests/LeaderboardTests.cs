using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;
using Xunit;

// The leaderboard (StreetMainUI's rank button -> PhbUI): a tab's board ranked from the accounts
// by the server with the player's rank, whose row a drag on the list brings into view, the next
// page asked for when the list is scrolled to its end, and the day's board kept for the next
// opening; the popularity and care boards.
public class LeaderboardTests
{
    private static List<PhbData> Board(PhbUI ui)
    {
        return ui.wrapContent.ItemList.Cast<PhbData>().ToList();
    }

    // The player's popularity, as the game reads the player's info.
    private static int Popularity()
    {
        int mark = GameRun.Log.Length;
        GameBridge.logicMgr.GetLogic<UserLogic>().GetUserInfo(UserMgr.i.MyUserId, false);
        Assert.True(GameRun.Until(() => Contests.Answer(mark, "user", "6") != null));
        GameRun.Frames(1);
        return UserMgr.i.MyUserData.m_nPopu;
    }

    // Gifts of 10 gold that another player sends, as its gift list sends them.
    private static void Gifts(GameRun.Other from, int to, int count)
    {
        for (int n = 0; n < count; n++)
        {
            Assert.Equal("0", from.Send("gift", "2", "\"t_user_id\":" + to + ",\"item_id\":\"61100001\",\"content\":\"\"")["ret_val"].ToString());
        }
    }

    private const int Rich = 1000000;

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
        // Three others above the player on the level board, Ivy the first of them.
        GameRun.Other ivy = new GameRun.Other("Ivy", 2);
        GameRun.Other jay = new GameRun.Other("Jay", 1);
        foreach (GameRun.Other o in new[] { ivy, jay, new GameRun.Other("Kim", 1) })
        {
            GameRun.server.data.SetLevel(o.userId, 60);
        }
        // The player among the richest, on the gold board's first page (the test's own grant, which
        // the game reads with the board).
        Home.Grant(true, Rich);
        PlayerSteps.SetLevel(59);
        Contests.ToStreet();
        // The level board, the first tab, on as the board opens: Ivy first, Jay next; the player's
        // rank under the list.
        int mark = GameRun.Log.Length;
        PhbUI ui = Open();
        PhbItem[] rows = ShopTests.Cells<PhbItem>(ui.wrapContent);
        Assert.True(GameRun.Until(() => Board(ui).Count > 1));
        JsonObject asked = Contests.Sent(mark, "phb").Single();
        Assert.Equal(new[] { 1, 0 }, new[] { (int)asked["type"], (int)asked["rank"] });
        Assert.Equal("LV", ui.titles[3].text);
        Assert.Equal("LV", GameTool.GetBtnLabel(ui.btnTabs[0]).text);
        // The other tabs carry their boards' names, as the header words them.
        Assert.Equal(new[] { LocalLang.GOLD, LocalLang.POPULARITY, LocalLang.CARE }, ui.btnTabs.Skip(1).Select(t => GameTool.GetBtnLabel(t).text));
        Assert.Equal(new[] { "1", GameRun.server.data.AccountOf(ivy.userId).plate.ToString(), "Ivy", "60" }, rows[0].labs.Select(l => l.text));
        Assert.Equal(new[] { "2", GameRun.server.data.AccountOf(jay.userId).plate.ToString(), "Jay", "60" }, rows[1].labs.Select(l => l.text));
        Assert.Equal(string.Format(LocalLang.MY_RANK, 4), ui.myBank.text);
        // The list opens on ranks 1 to 3, Kim third; a finger's drag on it brings the player's row at 4.
        Assert.Equal(new[] { "1", "2", "3" }, ShopTests.InView<PhbItem>(ui.wrapContent).Select(r => r.labs[0].text).OrderBy(t => t));
        Assert.Equal("Kim", rows[2].labs[2].text);
        ShopTests.DragCell(StreetFG.i.gameObject, rows[1], new Vector2(-240, 0));
        PhbItem mine = ShopTests.InView<PhbItem>(ui.wrapContent).Single(r => r.labs[0].text == "4");
        Assert.Equal(new[] { "4", UserMgr.i.MyUserData.nPlate.ToString(), "Tester", "59" }, mine.labs.Select(l => l.text));
        // Another's row offers a visit and a gift; the player's own row offers nothing.
        PhbItem other = ShopTests.InView<PhbItem>(ui.wrapContent).First(r => r != mine);
        other.OnClickItem();
        mine.OnClickItem();
        Assert.True(other.btns.activeSelf);
        Assert.False(mine.btns.activeSelf);

        // The gold board, richest first, with the player's gold in it.
        Social.Tab(ui.btnTabs[1]);
        Assert.True(GameRun.Until(() => Board(ui).Count > 1 && Board(ui)[0].type == 2));
        Assert.Equal(LocalLang.GOLD, ui.titles[3].text);
        Assert.NotEqual(string.Empty, ui.titles[3].text);
        List<PhbData> gold = Board(ui);
        Assert.Equal(gold.Select(d => d.coin).OrderByDescending(c => c), gold.Select(d => d.coin));
        PhbData me = gold.Single(d => d.userId == UserMgr.i.MyUserId);
        Assert.Equal(GameRun.server.data.AccountOf(UserMgr.i.MyUserId).gameMoney, me.coin);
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
        mark = GameRun.Log.Length;
        ui = Open();
        Assert.Equal("Ivy", Board(ui)[0].nickName);
        Assert.Empty(Contests.Sent(mark, "phb"));
        ui.OnClose();
        Home.Grant(true, -Rich);
        PlayerSteps.SetLevel(1);
        Contests.Home();
    }

    // The popularity board ranks what other players did for each (the gifts sent to each here),
    // the care board the care that each picked (user 17): the player two hearts at home, the
    // others around the player's care. The popularity tab left for the care tab before its answer
    // shows the care board, and comes back from the day's record without asking.
    [Fact]
    public void PopularityAndCareBoardsRankTwoOthersAndThePlayer()
    {
        GameRun.Player();
        GameRun.Other ann = new GameRun.Other("Ann", 1);
        GameRun.Other bob = new GameRun.Other("Bob", 1);
        int me = UserMgr.i.MyUserId;
        int popu = Popularity();
        Gifts(ann, bob.userId, popu + 3);
        Gifts(bob, ann.userId, popu + 1);
        Gifts(bob, me, 2);
        Contests.Home();
        int care = UserMgr.i.MyUserData.m_nCare + 2;
        GameHelper.GetPropManager().CreatPickedCare(2, PetAICtrl.i.CurrPetAI.transform);
        GameRun.Frames(2);
        foreach (PickedCare heart in PetAICtrl.i.ItemTier.GetComponentsInChildren<PickedCare>())
        {
            House.i.roomFg.OnFingerDownImpl(new FingerDownEvent { Selection = heart.gameObject });
        }
        Assert.True(GameRun.Until(() => UserMgr.i.MyUserData.m_nCare == care));
        Assert.Equal("0", ann.Send("user", "17", "\"user_care\":" + (care + 1))["ret_val"].ToString());
        Assert.Equal("0", bob.Send("user", "17", "\"user_care\":" + (care - 1))["ret_val"].ToString());
        int[] three = { ann.userId, me, bob.userId };
        Contests.ToStreet();
        PhbUI ui = Open();

        int mark = GameRun.Log.Length;
        Social.Tab(ui.btnTabs[2]);
        Social.Tab(ui.btnTabs[3]);
        Assert.True(GameRun.Until(() => PhbMgr.i.GetRecord(3).Count > 0 && Board(ui).Count > 2));
        Assert.Equal(LocalLang.CARE, ui.titles[3].text);
        List<PhbData> board = Board(ui);
        Assert.All(board, d => Assert.Equal(4, d.type));
        Assert.Equal(board.Select(d => d.care).OrderByDescending(c => c), board.Select(d => d.care));
        Assert.Equal(new[] { ann.userId, me, bob.userId }, board.Where(d => three.Contains(d.userId)).Select(d => d.userId));
        Assert.Equal(new[] { care + 1, care, care - 1 }, board.Where(d => three.Contains(d.userId)).Select(d => d.care));
        Assert.Equal(string.Format(LocalLang.MY_RANK, board.Single(d => d.userId == me).rank), ui.myBank.text);

        mark = GameRun.Log.Length;
        Social.Tab(ui.btnTabs[2]);
        Assert.Empty(Contests.Sent(mark, "phb"));
        Assert.Equal(LocalLang.POPULARITY, ui.titles[3].text);
        List<PhbData> popular = Board(ui);
        Assert.Equal(popular.Select(d => d.poup).OrderByDescending(c => c), popular.Select(d => d.poup));
        Assert.Equal(new[] { bob.userId, me, ann.userId }, popular.Where(d => three.Contains(d.userId)).Select(d => d.userId));
        Assert.Equal(new[] { popu + 3, popu + 2, popu + 1 }, popular.Where(d => three.Contains(d.userId)).Select(d => d.poup));
        Assert.Equal(string.Format(LocalLang.MY_RANK, popular.Single(d => d.userId == me).rank), ui.myBank.text);
        ui.OnClose();
        Contests.Home();
    }
}
