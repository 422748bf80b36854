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
        Assert.True(GameRun.Until(() => UserMgr.i.MyUserData.moneyData.Gold == gold + (story == 1 ? 10 : 20)));

        ui.OnBtnClick(ui.btnOk);
        GameRun.Frames(2);
        Assert.Null(MiniStoryUI.i);
    }

    private static int Bones()
    {
        return Me().bindMoney + Me().rmbMoney;
    }

    // The money read again as the game reads the user's info.
    private static void ReadMoney()
    {
        GameBridge.logicMgr.GetLogic<UserLogic>().GetUserData(new Com.Zalsafen.Game.Dto.UserDto());
        Assert.True(GameRun.Until(() => UserMgr.i.MyUserData.moneyData.TotalBone == Bones()));
    }

    [Fact]
    public void WishingWellShowsTheServersNumbersForTwoBonesAThrow()
    {
        GameRun.Player();
        WishFountainUI.OpenUI();
        Assert.True(GameRun.Until(() => WishFountainUI.i != null && Me().miniWish != null && Me().miniWishShown == 0));
        GameRun.Frames(2);
        WishFountainUI ui = WishFountainUI.i;
        int bones = Bones();
        for (int n = 0; n < 2; n++)
        {
            ui.DoThrowBnoe(ui.items[n].gameObject);
            int shown = n + 1;
            Assert.True(GameRun.Until(() => Me().miniWishShown == shown));
            GameRun.Frames(60);
        }
        int[] numbers = Me().miniWish.Take(2).Select(id => MiniGameMgr.wishNumberDic[id]).ToArray();
        Assert.Equal(numbers, new[] { ui.items[0].Price, ui.items[1].Price });
        // A number shown twice wins its bones.
        Assert.Equal(bones - 4 + (numbers[0] == numbers[1] ? numbers[0] : 0), Bones());
        Assert.Equal((bones - 4).ToString(), ui.userBones.text);
        Assert.Equal(Bones(), UserMgr.i.MyUserData.moneyData.TotalBone);

        // With fewer than two bones the throw is refused.
        int bind = Me().bindMoney;
        int rmb = Me().rmbMoney;
        Me().bindMoney = 1;
        Me().rmbMoney = 0;
        ReadMoney();
        ui.DoThrowBnoe(ui.items[2].gameObject);
        Assert.True(GameRun.Until(() => PlayerSteps.Tip() != null));
        Assert.Equal(LocalLang.MiniGames.XYC_NO_ENOUGH_BONE, PlayerSteps.Tip().m_lblText.text);
        PlayerSteps.ClickTipOK();
        Assert.Equal(2, Me().miniWishShown);
        Me().bindMoney = bind;
        Me().rmbMoney = rmb;
        ReadMoney();
        ui.CloseUI();
        GameRun.Frames(2);
    }
}
