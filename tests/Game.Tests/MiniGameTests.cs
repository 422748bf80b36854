using System.Linq;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;
using Xunit;

// The mini games from their screens against the server stand-in: what a round deals, costs and
// pays, each award once.
public class MiniGameTests
{
    private static GameServer.Account Me()
    {
        return GameRun.server.data.AccountOf(UserMgr.i.MyUserId);
    }

    private static int Count(string itemId)
    {
        return Me().bag.Values.Where(b => GameServer.GameData.Str(b, "item_id") == itemId).Sum(b => GameServer.GameData.Int(b, "num"));
    }

    private static string Notice()
    {
        NoticeUI notice = UIParent.GetUI<NoticeUI>();
        return notice == null ? null : notice.labText.text;
    }

    [Fact]
    public void StoryGameEndsWithItsAwardAndKeepsTheRecord()
    {
        GameRun.Player();
        int gold = Me().gameMoney;
        int mark = GameRun.Log.Length;
        MiniGameMgr.i.SendWZYXInitMsg();
        Assert.True(GameRun.Until(() => MiniStoryUI.i != null));
        GameRun.Frames(2);
        MiniStoryUI ui = MiniStoryUI.i;
        int story = MiniGameMgr.i.currentGameId;
        Assert.Contains(story, new[] { 1, 2 });
        Assert.True(ui.options[0].activeSelf && ui.options[1].activeSelf);

        // Go on without a choice does nothing; the first choice leads to the story's end.
        ui.OnBtnClick(ui.btnOk);
        Assert.False(ui.tipsPanel.gameObject.activeSelf);
        ui.DoOption(ui.options[0]);
        ui.OnBtnClick(ui.btnOk);
        Assert.True(ui.tipsPanel.gameObject.activeSelf);
        Assert.Equal(MiniGameMgr.i.GetStoryConsumeItem(2).content, ui.labelTips.text);
        // Story 1 opens a box (10 gold) and finds 20 in it; story 2 plays on to its end (20).
        Assert.True(GameRun.Until(() => Me().miniStories.ContainsKey(story.ToString())));
        Assert.Equal(story == 1 ? "1" : "2_3", Me().miniStories[story.ToString()]);
        Assert.True(GameRun.Until(() => Me().gameMoney == gold + (story == 1 ? 10 : 20)));
        // The answers (story 1's box and its end, story 2's end) carried the pet that plays, as the
        // game reads one pet: no pet of id 0.
        Assert.True(GameRun.Until(() => ShopTests.Answered("minigame", "61", mark) == (story == 1 ? 2 : 1)));
        GameRun.Frames(2);
        Assert.Null(PetDataMgr.i.GetPetData(0));

        ui.OnBtnClick(ui.btnOk);
        GameRun.Frames(2);
        Assert.Null(MiniStoryUI.i);
    }

    private static int Bones()
    {
        return Me().bindMoney + Me().rmbMoney;
    }

    // The money read again as the game reads the user's info.
    internal static void ReadMoney()
    {
        GameBridge.logicMgr.GetLogic<UserLogic>().GetUserData(new Com.Zalsafen.Game.Dto.UserDto());
        Assert.True(GameRun.Until(() => UserMgr.i.MyUserData.moneyData.TotalBone == Bones()));
    }

    // The player's paid and bound bones set by the test's own call and read again; the action
    // puts back those found.
    internal static System.Action SetBones(int paid, int bound)
    {
        GameServer.Account me = Me();
        int[] found = { me.rmbMoney, me.bindMoney };
        me.rmbMoney = paid;
        me.bindMoney = bound;
        ReadMoney();
        return () => SetBones(found[0], found[1]);
    }

    [Fact]
    public void WishingWellShowsTheServersNumbersForTwoBonesAThrow()
    {
        GameRun.Player();
        int mark = GameRun.Log.Length;
        WishFountainUI.OpenUI();
        Assert.True(GameRun.Until(() => ShopTests.Answered("minigame", "31", mark) == 1));
        GameRun.Frames(2);
        WishFountainUI ui = WishFountainUI.i;
        // The round started again, as the view starts it, until its first four pots are 1s.
        for (int n = 0; n < 300 && Me().miniWish.Take(4).Any(id => MiniGameMgr.wishNumberDic[id] != 1); n++)
        {
            mark = GameRun.Log.Length;
            ui.SendWishFountainStartMsg();
            Assert.True(GameRun.Until(() => ShopTests.Answered("minigame", "31", mark) == 1));
        }
        // 8 bones more for the four throws; the player's bones given back at the end.
        System.Action asFound = SetBones(Me().rmbMoney, Me().bindMoney + 8);
        int bones = Bones();
        for (int n = 0; n < 4; n++)
        {
            ui.DoThrowBnoe(ui.items[n].gameObject);
            int shown = n + 1;
            Assert.True(GameRun.Until(() => Me().miniWishShown == shown));
            // Each pot seen before the next throw: its number shows 1.3 s after the throw and is
            // counted 1 s later, and a number thrown a third time before its second is counted never
            // pays.
            GameRun.Frames(90);
        }
        Assert.Equal(new[] { 1, 1, 1, 1 }, ui.items.Take(4).Select(item => item.Price));
        // Each second 1 wins its bone: the game shows 2 won, as the server pays.
        Assert.True(GameRun.Until(() => ui.winBones[0].spriteName == "2"));
        Assert.Equal(bones - 8 + 2, Bones());
        // The view's count is read before the last throw's win comes.
        Assert.Equal((bones - 8 + 1).ToString(), ui.userBones.text);
        Assert.Equal(Bones(), UserMgr.i.MyUserData.moneyData.TotalBone);

        // With fewer than two bones the throw is refused.
        SetBones(0, 1);
        ui.DoThrowBnoe(ui.items[4].gameObject);
        Assert.True(GameRun.Until(() => PlayerSteps.Tip() != null));
        Assert.Equal(LocalLang.MiniGames.XYC_NO_ENOUGH_BONE, PlayerSteps.Tip().m_lblText.text);
        PlayerSteps.ClickTipOK();
        Assert.Equal(4, Me().miniWishShown);
        asFound();
        ui.CloseUI();
        GameRun.Frames(2);
    }

    [Fact]
    public void SurpriseCardsDropTwoAndWinOneOfTheRest()
    {
        GameRun.Player();
        int gold = Me().gameMoney;
        TurnCardsUI.OpenUI();
        Assert.True(GameRun.Until(() => Me().miniCards != null && MiniGameMgr.i.itemList.Count == 6));
        // The cards are dealt one by one, then they can be dropped.
        GameRun.Frames(150);
        Assert.True(TurnCardsUI.i.btnStart.GetComponent<BoxCollider>().enabled);
        TurnCardsUI ui = TurnCardsUI.i;
        TurnCardsItem[] cards = ui.cardItems;
        Assert.Equal(Me().miniCards, MiniGameMgr.i.itemList);
        System.Collections.Generic.Dictionary<string, int> counts = Me().miniCards.Distinct().ToDictionary(id => id, Count);

        // Three cards at most are dropped: a fourth is refused, one is taken back.
        for (int n = 0; n < 4; n++)
        {
            cards[n].OnBtnClick(cards[n].btn.gameObject);
        }
        GameRun.Frames(5);
        Assert.Equal(3, MiniGameMgr.i.ValidCards);
        Assert.True(TravelTests.Noticed(LocalLang.MiniGames.CANNOT_ABANDON_CARD));
        cards[2].OnBtnClick(cards[2].btn.gameObject);
        Assert.Equal("300", ui.labelSpendGold.text);
        string[] kept = MiniGameMgr.i.itemList.ToArray();

        ui.OnBtnClick(ui.btnStart);
        Assert.True(ui.tips.gameObject.activeSelf);
        ui.OnBtnClick(ui.btnOK);
        Assert.True(GameRun.Until(() => Me().miniCards == null && UserMgr.i.MyUserData.moneyData.Gold == gold - 300));
        GameRun.Frames(100);
        TurnCardsItem pick = cards.First(c => c.IsValid);
        pick.OnBtnClick(pick.gameObject);
        // The prize is one of the cards kept, into the bag.
        string prize = kept.First(id => Count(id) > counts[id]);
        Assert.Equal(counts[prize] + 1, Count(prize));
        Assert.Equal(Count(prize), BagMgr.i.GetItemNumByItemId(prize));
        GameRun.Frames(100);
        ui.OnBtnClick(ui.btnStart);
        GameRun.Frames(2);
        Assert.Null(TurnCardsUI.i);
    }

    [Fact]
    public void CardFlipPaysEachNumberFoundThriceOnce()
    {
        GameRun.Player();
        int bones = Bones();
        FanFanLeUI.OpenUI();
        Assert.True(GameRun.Until(() => FanFanLeUI.i != null && FanFanLeUI.i.items[0].Price != 0));
        GameRun.Frames(2);
        FanFanLeUI ui = FanFanLeUI.i;
        int[] numbers = Me().miniFlip.Select(id => MiniGameMgr.fanfanleNumberDic[id]).ToArray();
        Assert.Equal(numbers.OrderBy(n => n), ui.items.Select(item => item.Price).OrderBy(n => n));

        foreach (FanFanLeItem item in ui.items)
        {
            item.ShowPrice();
            GameRun.Frames(40);
        }
        int won = numbers.Distinct().Where(n => numbers.Count(m => m == n) >= 3).Sum();
        Assert.True(GameRun.Until(() => Bones() == bones + won && UserMgr.i.MyUserData.moneyData.TotalBone == Bones()));
        Assert.True(ui.tipsPanel.gameObject.activeSelf);
        // A number that is not in three pots, or one paid already, pays nothing.
        GameRun.Other cheat = new GameRun.Other("Flip", 1);
        cheat.Send("minigame", "21", "\"game_id\":2");
        int[] ids = GameRun.server.data.AccountOf(cheat.userId).miniFlip.ToArray();
        int few = MiniGameMgr.fanfanleNumberDic.Keys.FirstOrDefault(id => ids.Count(m => m == id) < 3);
        int many = ids.First(id => ids.Count(m => m == id) >= 3);
        Assert.Equal("1", cheat.Send("minigame", "22", "\"game_id\":2,\"fanfanle_award_number\":" + few)["ret_val"].ToString());
        Assert.Equal("0", cheat.Send("minigame", "22", "\"game_id\":2,\"fanfanle_award_number\":" + many)["ret_val"].ToString());
        Assert.Equal("1", cheat.Send("minigame", "22", "\"game_id\":2,\"fanfanle_award_number\":" + many)["ret_val"].ToString());
        ui.CloseUI();
        GameRun.Frames(2);
    }

    [Fact]
    public void LuckyNumberPaysTheWinningBoxesOnce()
    {
        GameRun.Player();
        int bones = Bones();
        LuckyNumberUI.OpenUI();
        Assert.True(GameRun.Until(() => LuckyNumberUI.i != null && Me().miniLucky != null && MiniGameMgr.i.luckyNumbers.Count == 4));
        GameRun.Frames(2);
        LuckyNumberUI ui = LuckyNumberUI.i;
        int[] wins = Me().miniLucky.ToArray();
        Assert.Equal(wins, MiniGameMgr.i.luckyNumbers.Take(MiniGameMgr.i.winBoxNum));
        foreach (LuckyNumberItem box in ui.luckyNumbers)
        {
            ui.OnClickBox(box.gameObject);
            GameRun.Frames(10);
        }
        Assert.True(GameRun.Until(() => Bones() == bones + wins.Sum() && Me().miniLucky.Count == 0));
        ui.OnClickMyBox();
        GameRun.Frames(60);
        Assert.True(ui.tips.gameObject.activeSelf);
        Assert.Equal(wins.Length > 0, ui.labelWin.gameObject.activeSelf);
        // A box paid already pays nothing.
        GameRun.Other cheat = new GameRun.Other("Lucky", 1);
        while (GameRun.server.data.AccountOf(cheat.userId).miniLucky == null || GameRun.server.data.AccountOf(cheat.userId).miniLucky.Count == 0)
        {
            cheat.Send("minigame", "41", "\"game_id\":4");
        }
        int win = GameRun.server.data.AccountOf(cheat.userId).miniLucky[0];
        int count = GameRun.server.data.AccountOf(cheat.userId).miniLucky.Count(w => w == win);
        for (int n = 0; n < count; n++)
        {
            Assert.Equal("0", cheat.Send("minigame", "42", "\"game_id\":4,\"xysz_award\":" + win)["ret_val"].ToString());
        }
        Assert.Equal("1", cheat.Send("minigame", "42", "\"game_id\":4,\"xysz_award\":" + win)["ret_val"].ToString());
        ui.OnBtnClick(ui.btnOK);
        GameRun.Frames(2);
        Assert.Null(LuckyNumberUI.i);
    }

    // The coins of a paint (bag cmds 7, 8; FindPaintUI's find and the paint's harvest): one find
    // at a time for its price, the harvest only once its minutes are over, and only once, paid as
    // its coins are picked up.
    [Fact]
    public void PaintFoundForItsPriceIsHarvestedOnceItsMinutesAreOver()
    {
        GameRun.Boot();
        GameRun.Other host = new GameRun.Other("Host", 1);
        GameRun.Other finder = new GameRun.Other("Finder", 1);
        string key = host.Send("shop", "2", "\"item_id\":\"40300170\",\"count\":1")["bag_data"].AsObject().Single().Key;
        host.Send("bag", "6", "\"changed_paints\":\"" + key + "_0,0,0_0_1\"");
        string find = "\"t_user_id\":" + host.userId + ",\"paint_key\":\"" + key + "\"";
        GameServer.Account acc = GameRun.server.data.AccountOf(finder.userId);
        int gold = acc.gameMoney;

        System.Text.Json.Nodes.JsonObject found = finder.Send("bag", "7", find + ",\"find_level\":1");
        Assert.Equal(finder.userId.ToString(), found["bag_data"]["find_user_id"].ToString());
        Assert.Equal(gold - 100, acc.gameMoney);
        Assert.Equal("1", host.Send("bag", "7", find + ",\"find_level\":2")["ret_type"].ToString());
        Assert.Equal("1", finder.Send("bag", "8", find)["ret_type"].ToString());

        // The test's own call: the find's minutes are over. The harvest drops its coins, which pay
        // once picked up (user cmd 11, from the day's settle_coins that the answer's user data holds).
        GameRun.server.data.AccountOf(host.userId).bag[key]["find_end_time"] = "2000-01-01 00:00:00";
        System.Text.Json.Nodes.JsonObject harvest = finder.Send("bag", "8", find);
        Assert.Equal(150, (int)harvest["game_money"]);
        Assert.Equal(gold - 100, acc.gameMoney);
        int pool = (int)harvest["user_data"]["user_data_json"]["settle_coins"];
        finder.Send("user", "11", "\"user_coin\":\"1_150\"");
        Assert.Equal(gold + 50, acc.gameMoney);
        Assert.Equal(pool - 150, acc.settleCoins);
        Assert.Equal("1", finder.Send("bag", "8", find)["ret_type"].ToString());
    }
}
