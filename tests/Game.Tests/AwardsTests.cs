using System.Linq;
using System.Text.Json.Nodes;
using Com.Zalsafen.Game.Manager;
using Xunit;

// Login awards (LoginAwardsUI, which the game opens at entry while the day's draw is there), the
// activity (MainUI.OnClickActivity -> ActivityUI) and VIP (MainUI.OnClickVip -> VipUI); then the
// rules of the server's awards, invites and activity.
public class AwardsTests
{
    private static string Send(GameRun.Other who, string msg, string cmd, string fields, string key)
    {
        JsonObject ret = who.Send(msg, cmd, fields);
        return ret[key] == null ? string.Empty : ret[key].ToString();
    }

    [Fact]
    public void LoginAwardsDrawOnceAndSignOnceADay()
    {
        GameRun.Player();
        if (UIParent.GetUI<LoginAwardsUI>() == null)
        {
            LoginAwardsUI.OpenUI();
        }
        Assert.True(GameRun.Until(() => LoginAwardsUI.i != null));
        GameRun.Frames(2);
        LoginAwardsUI awards = LoginAwardsUI.i;

        // The day's draw: the gold of the wheel's award row.
        Assert.Equal(GameServer.GameData.DailyDraws, LoginAwardsMgr.i.data.leftRandAwardTimes);
        int gold = ShopTests.Gold;
        int from = GameRun.Log.Length;
        awards.OnClickStartRand();
        Assert.True(GameRun.Until(() => ShopTests.Answered("login_reward", "1", from) == 1));
        GameRun.Frames(2);
        Assert.True(ShopTests.Gold == gold + 100 || ShopTests.Gold == gold + 50);
        Assert.Equal(0, LoginAwardsMgr.i.data.leftRandAwardTimes);

        // A second draw the same day: nothing sent.
        from = GameRun.Log.Length;
        awards.OnClickStartRand();
        GameRun.Frames(5);
        Assert.Equal(0, ShopTests.Sent("login_reward", "1", from));

        // Signed for today, once.
        awards.OnClickSign();
        Assert.True(GameRun.Until(() => ShopTests.Answered("login_reward", "8", from) == 1));
        Assert.True(LoginAwardsMgr.i.bIsTodaySigned);
        awards.OnClickSign();
        GameRun.Frames(5);
        Assert.Equal(1, ShopTests.Sent("login_reward", "8", from));

        awards.OnClickClose();
        GameRun.Frames(2);
        Assert.Null(UIParent.GetUI<LoginAwardsUI>());
    }

    [Fact]
    public void ActivityPointsFromBonesExchangedForAnItem()
    {
        GameRun.Player();
        // Bones spent in the shop are activity points.
        ShopTests.BuyGoods("10100041", 1);
        MainUI.i.OnClickActivity();
        Assert.True(GameRun.Until(() => ActivityUI.i != null));
        GameRun.Frames(2);
        ActivityUI activity = ActivityUI.i;
        int from = GameRun.Log.Length;
        activity.OnBtnClick(activity.btnExchange);
        Assert.True(GameRun.Until(() => ShopTests.Answered("activity", "1", from) == 1));
        GameRun.Frames(2);
        int points = int.Parse(activity.lblMyActPoint.text);
        Assert.True(points >= 1 && points < 5);

        // A point for a yard bench or a fountain.
        int yard = BagMgr.i.GetDataListByItemId("40200040").Count + BagMgr.i.GetDataListByItemId("40200041").Count;
        activity.exchangeItems[0].OnExchange();
        ShopTests.ClickTip(true);
        Assert.True(GameRun.Until(() => BagMgr.i.GetDataListByItemId("40200040").Count + BagMgr.i.GetDataListByItemId("40200041").Count == yard + 1));
        Assert.Equal(1, ShopTests.Answered("activity", "3", from));
        Assert.Equal(points - 1, int.Parse(activity.lblMyActPoint.text));

        // Five points are more than are left: an alert, and nothing sent.
        activity.exchangeItems[1].OnExchange();
        ShopTests.ClickTip(true);
        Assert.Equal(1, ShopTests.Sent("activity", "3", from));

        activity.CloseUI();
        GameRun.Frames(2);
        Assert.Null(UIParent.GetUI<ActivityUI>());
    }

    [Fact]
    public void VipListsThePrivilegesAndAsksANonVipToUpgrade()
    {
        GameRun.Player();
        MainUI.i.OnClickVip();
        Assert.True(GameRun.Until(() => VipUI.i != null));
        GameRun.Frames(2);
        VipUI vip = VipUI.i;
        Assert.Equal(2, vip.itemContent.ItemList.Count);
        vip.OpenNextPrivilege();
        Assert.True(vip.normalPanel.activeSelf);
        Assert.Equal(2, vip.itemNormalContent.ItemList.Count);

        // The day's energy wants a VIP card: the upgrade notice, and nothing sent.
        int from = GameRun.Log.Length;
        vip.AddEnergy();
        GameRun.Frames(5);
        Assert.True(vip.updSvipPanel.gameObject.activeSelf);
        Assert.Equal(0, ShopTests.Sent("user", "13", from));

        vip.CloseUI();
        GameRun.Frames(2);
        Assert.Null(UIParent.GetUI<VipUI>());
    }

    [Fact]
    public void AwardRulesOnceADayStepsInvitesAndActivity()
    {
        GameRun.Boot();
        GameRun.Other a = new GameRun.Other("AwardA", 1);

        // The wheel and the sign-in, once a day; a make-up only for a past day; no first-charge
        // gift while pay answers unpaid; a month award only at its step.
        Assert.Equal("0", Send(a, "login_reward", "1", null, "ret_val"));
        Assert.Equal("1", Send(a, "login_reward", "1", null, "ret_type"));
        Assert.Equal("0", Send(a, "login_reward", "8", null, "ret_val"));
        Assert.Equal("1", Send(a, "login_reward", "8", null, "ret_type"));
        Assert.Equal("1", Send(a, "login_reward", "9", "\"daily_sign_days\":" + System.DateTime.Now.Day, "ret_type"));
        Assert.Equal("1", Send(a, "login_reward", "3", "\"first_charge_pack_ids\":0", "ret_type"));
        Assert.Equal("1", Send(a, "login_reward", "10", "\"mon_reward_idx\":0,\"month_awards_id\":1", "ret_type"));

        // Invites: a new account once, not an older one nor one unknown; its awards by its level.
        GameRun.Other older = new GameRun.Other("Older", 1);
        GameRun.Other inviter = new GameRun.Other("Inviter", 1);
        GameRun.Other b = new GameRun.Other("Invitee", 1);
        b.Send("login", "3", "\"user_name\":\"invitee01\",\"pwd\":\"secret1\",\"email\":\"i@example.com\"");
        older.Send("login", "3", "\"user_name\":\"older01\",\"pwd\":\"secret1\",\"email\":\"o@example.com\"");
        Assert.Equal("4", Send(inviter, "login_reward", "4", "\"index\":0,\"invite_user_accont\":\"nobody01\"", "ret_type"));
        Assert.Equal("2", Send(inviter, "login_reward", "4", "\"index\":0,\"invite_user_accont\":\"older01\"", "ret_type"));
        Assert.Equal("0", Send(inviter, "login_reward", "4", "\"index\":0,\"invite_user_accont\":\"invitee01\"", "ret_val"));
        Assert.Equal("1", Send(inviter, "login_reward", "4", "\"index\":1,\"invite_user_accont\":\"invitee01\"", "ret_type"));
        JsonObject award = inviter.Send("login_reward", "5", "\"t_user_id\":\"" + b.userId + "\"");
        Assert.Equal(GameServer.GameData.NewGameMoney + 50, award["money_data"]["game_money"].GetValue<int>());
        Assert.Equal("1", Send(inviter, "login_reward", "5", "\"t_user_id\":\"" + b.userId + "\"", "ret_type"));
        Assert.Equal("0", Send(inviter, "login_reward", "6", "\"index\":1", "ret_val"));
        Assert.Equal("1", Send(inviter, "login_reward", "6", "\"index\":2", "ret_type"));
        JsonObject friends = inviter.Send("login_reward", "7", null)["login_reward_data"]["login_reward_data_json"].AsObject();
        Assert.Equal(1, friends["get_super_invite_gifts_idx"].GetValue<int>());
        Assert.Equal(b.userId.ToString(), friends["invited_friends_data"]["0"]["user_id"].GetValue<string>());

        // The activity: no recharge award unpaid; an exchange needs the points.
        Assert.Equal("1", Send(a, "activity", "2", "\"id\":1", "ret_type"));
        Assert.Equal("1", Send(a, "activity", "3", "\"id\":1", "ret_type"));
    }
}
