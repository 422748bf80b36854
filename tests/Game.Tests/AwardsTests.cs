using System.Linq;
using System.Text.Json.Nodes;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;
using Xunit;

// Login awards (LoginAwardsUI, which the game opens at entry while the day's draw is there), the
// activity (MainUI.OnClickActivity -> ActivityUI), VIP (MainUI.OnClickVip -> VipUI) and a gift
// package's code (MainUI's package button -> GiftPackageUI); then the rules of the server's awards,
// invites and activity.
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
        // The day before by the server's clock (the test's own call), then today, each loaded
        // again as at sign-in: each day's draw, stamped by the server's clock, so that today's is
        // not within the game's hour of the day before's.
        LoginAwardsUI awards = null;
        try
        {
            for (int day = -1; day <= 0; day++)
            {
                GameServer.GameData.SetClock(System.DateTime.Now.AddDays(day));
                Contests.Reload();
                if (UIParent.GetUI<LoginAwardsUI>() == null)
                {
                    LoginAwardsUI.OpenUI();
                }
                Assert.True(GameRun.Until(() => LoginAwardsUI.i != null));
                GameRun.Frames(2);
                awards = LoginAwardsUI.i;

                // The day's draw: the gold of the wheel's award row.
                Assert.Equal(GameServer.GameData.DailyDraws, LoginAwardsMgr.i.data.leftRandAwardTimes);
                int gold = ShopTests.Gold;
                int mark = GameRun.Log.Length;
                awards.OnClickStartRand();
                Assert.True(GameRun.Until(() => ShopTests.Answered("login_reward", "1", mark) == 1));
                GameRun.Frames(2);
                Assert.True(ShopTests.Gold == gold + 100 || ShopTests.Gold == gold + 50);
                Assert.Equal(0, LoginAwardsMgr.i.data.leftRandAwardTimes);
                if (day < 0)
                {
                    awards.OnClickClose();
                    GameRun.Frames(2);
                }
            }
        }
        finally
        {
            GameServer.GameData.SetClock(null);
        }

        // A second draw the same day: nothing sent.
        int from = GameRun.Log.Length;
        awards.OnClickStartRand();
        GameRun.Frames(5);
        Assert.Equal(0, Home.Sent(from, "login_reward", "1"));

        // Signed for today, once.
        awards.OnClickSign();
        Assert.True(GameRun.Until(() => ShopTests.Answered("login_reward", "8", from) == 1));
        Assert.True(LoginAwardsMgr.i.bIsTodaySigned);
        awards.OnClickSign();
        GameRun.Frames(5);
        Assert.Equal(1, Home.Sent(from, "login_reward", "8"));

        awards.OnClickClose();
        GameRun.Frames(2);
        Assert.Null(UIParent.GetUI<LoginAwardsUI>());
    }

    [Fact]
    public void ActivityRechargeAwardByTheBonesPaidInItsTimeAndPointsExchangedForTheItemShown()
    {
        GameRun.Player();
        // Bones spent in the shop are activity points; bones paid for in the spring event's time
        // (the test's own Recharge, as no pay is) its pay points.
        ShopTests.BuyGoods("10100041", 1, "20301002", 2);
        System.Action asFound = PaidStateAsFound();
        try
        {
            GameServer.GameData.SetClock(GameServer.GameData.SpringStart);
            GameRun.server.data.Recharge(UserMgr.i.MyUserId, 10);
            GameServer.GameData.SetClock(null);
            MainUI.i.OnClickActivity();
            Assert.True(GameRun.Until(() => ActivityUI.i != null));
            GameRun.Frames(2);
            ActivityUI activity = ActivityUI.i;
            int from = GameRun.Log.Length;
            activity.OnBtnClick(activity.btnRecharge);
            Assert.True(GameRun.Until(() => ShopTests.Answered("activity", "1", from) == 1));
            GameRun.Frames(2);
            Assert.Equal(string.Format(LocalLang.HAVE_SOME_PAY_POINT, 10), activity.lblMyPayPoint.text);

            // The first row's award (10 bones paid) is claimed by its button, the second's (30) not yet.
            ActivityRechargeItem[] rows = ShopTests.InView<ActivityRechargeItem>(activity.rechargeContent);
            Assert.False(rows[1].btnReceive.GetComponent<BoxCollider>().enabled);
            Assert.True(rows[0].btnReceive.GetComponent<BoxCollider>().enabled);
            int cookies = ShopTests.ServerNum("20301001");
            rows[0].OnReceiveAward();
            Assert.True(GameRun.Until(() => Contests.Noted(LocalLang.SUCCESS_GET_RECHARGE)));
            Assert.Equal(cookies + 1, ShopTests.ServerNum("20301001"));
            // The claim's answer adds nothing to the game's bag: it shows the award once loaded again.
            GameBridge.logicMgr.GetLogic<LoadLogic>().GetBag(null);
            Assert.True(GameRun.Until(() => BagMgr.i.GetItemNumByItemId("20301001") == cookies + 1));

            // Each offer in a slot of its own, showing one of its items; a point each for the yard
            // bench or fountain that the slot shows and its confirm names.
            activity.OnBtnClick(activity.btnExchange);
            GameRun.Frames(2);
            string[][] offers = { new[] { "40200040", "40200041" }, new[] { "20400040", "20200040" } };
            Assert.Equal(new[] { 0, 1 }, activity.exchangeItems.Select(s => System.Array.FindIndex(offers, o => o.Contains(s.icon.mainTexture.name))));
            int points = int.Parse(activity.lblMyActPoint.text);
            Assert.True(points >= 5 && points < 9);
            for (int n = 1; n <= 4; n++)
            {
                string shown = activity.exchangeItems[0].icon.mainTexture.name;
                int had = ShopTests.ServerNum(shown);
                activity.exchangeItems[0].OnExchange();
                Assert.True(GameRun.Until(() => PlayerSteps.Tip() != null));
                Assert.Contains(ItemMgr.i.GetStdItem(shown).name, PlayerSteps.Tip().m_lblText.text);
                ShopTests.ClickTip(true);
                Assert.True(GameRun.Until(() => ShopTests.Answered("activity", "3", from) == n));
                Assert.Equal(had + 1, ShopTests.ServerNum(shown));
            }
            Assert.Equal(points - 4, int.Parse(activity.lblMyActPoint.text));

            // Five points are more than are left: an alert, and nothing sent.
            activity.exchangeItems[1].OnExchange();
            ShopTests.ClickTip(true);
            Assert.Equal(4, Home.Sent(from, "activity", "3"));

            activity.CloseUI();
            GameRun.Frames(2);
            Assert.Null(UIParent.GetUI<ActivityUI>());
        }
        finally
        {
            GameServer.GameData.SetClock(null);
            asFound();
        }
    }

    [Fact]
    public void VipListsThePrivilegesAsksANonVipToUpgradeAndGivesThePaidCardsDailyGifts()
    {
        GameRun.Player();
        VipUI vip = OpenVip();
        Assert.Equal(UserData.vipArr.Length, vip.itemContent.ItemList.Count);
        Assert.Equal(Privilege(vip.itemContent), ((VipUIWrapItemAttr)vip.itemContent.mChildren[0]).privilegeLabel.text);
        vip.OpenNextPrivilege();
        Assert.True(vip.normalPanel.activeSelf);
        Assert.Equal(UserData.vipArr.Length, vip.itemNormalContent.ItemList.Count);
        Assert.Equal(Privilege(vip.itemNormalContent), ((VipNormalUIItemAttr)vip.itemNormalContent.mChildren[0]).privilegeLabel.text);

        // The day's energy wants a VIP card: the upgrade notice, and nothing sent.
        int from = GameRun.Log.Length;
        vip.AddEnergy();
        GameRun.Frames(5);
        Assert.True(vip.updSvipPanel.gameObject.activeSelf);
        Assert.Equal(0, Home.Sent(from, "user", "13"));

        // VIP paid for (the test's own Recharge, as no pay is): the card bought for its bones.
        vip.CloseUI();
        System.Action asFound = PaidStateAsFound();
        try
        {
            PaidAndRead(GameServer.GameData.VipBones);
            Assert.Equal(1, UserMgr.i.MyUserData.VipLevel);
            vip = OpenVip();
            int bones = ShopTests.Bones;
            vip.NormalUdp();
            ShopTests.ClickTip(true);
            string text = PlayerSteps.ClickTipOK();
            Assert.Equal(string.Format(LocalLang.SUPER_VIP_USE_SUCCESS, UserMgr.i.MyUserData.VipExtremeCardExpire), text);
            Assert.Equal(1, UserMgr.i.MyUserData.ExtremeVIP);
            Assert.Equal(bones - 30, ShopTests.Bones);

            // The day's package (one of the item, shown in VipUI's package panel) and power, each
            // once: a second tap sends nothing, and the server keeps them taken.
            int packages = PlayerSteps.Count(GameServer.GameData.VipPackageItem);
            int power = UserMgr.i.MyUserData.Power;
            from = GameRun.Log.Length;
            vip.OpenGiftBag();
            Assert.True(GameRun.Until(() => PlayerSteps.Count(GameServer.GameData.VipPackageItem) == packages + 1));
            Assert.True(GameRun.Until(() => vip.openPackage.gameObject.activeSelf));
            Assert.Equal(BagMgr.i.GetDataByItemId(GameServer.GameData.VipPackageItem).std.name + "x1", vip.openPkg_Award.text);
            Assert.Null(UIParent.GetUI<UserUpgradeUI>());
            vip.CloseNoticeUI();
            Assert.False(vip.openPackage.gameObject.activeSelf);
            vip.AddEnergy();
            Assert.True(GameRun.Until(() => ShopTests.Answered("user", "13", from) == 1));
            Assert.Equal(System.Math.Min(GameServer.GameData.MaxPower, power + GameServer.GameData.VipDailyPower), UserMgr.i.MyUserData.Power);
            vip.OpenGiftBag();
            vip.AddEnergy();
            GameRun.Frames(5);
            Assert.Equal(1, Home.Sent(from, "user", "12"));
            Assert.Equal(1, Home.Sent(from, "user", "13"));
            vip.CloseUI();
            PaidAndRead(0);
            Assert.True(UserMgr.i.MyUserData.IsOpenedVipPackage && UserMgr.i.MyUserData.IsGotVipEnergy);
            Assert.Null(UIParent.GetUI<VipUI>());
        }
        finally
        {
            asFound();
        }
    }

    [Fact]
    public void AVip3Or6PlayerSeesTheRowOfItsLevel()
    {
        GameRun.Player();
        System.Action asFound = PaidStateAsFound();
        try
        {
            PaidAndRead(UserData.vipArr[2] - GameRun.server.data.AccountOf(UserMgr.i.MyUserId).paid);
            Assert.Equal(3, UserMgr.i.MyUserData.VipLevel);
            VipUI vip = OpenVip();
            VipUIWrapItemAttr row = Assert.Single(ShopTests.InView<VipUIWrapItemAttr>(vip.itemContent), r => r.realIdx == 2);
            Assert.Equal("SVIP3", row.needLvLabel.text);
            Assert.Equal(VipMgr.i.superVipDict[3].strPrivilege, row.privilegeLabel.text);
            vip.CloseUI();
            GameRun.Frames(2);

            // At VIP 6, the last row: the super list scrolls to it, and the normal list's page
            // button reaches it.
            PaidAndRead(UserData.vipArr[5] - GameRun.server.data.AccountOf(UserMgr.i.MyUserId).paid);
            Assert.Equal(6, UserMgr.i.MyUserData.VipLevel);
            vip = OpenVip();
            Assert.Single(ShopTests.InView<VipUIWrapItemAttr>(vip.itemContent), r => r.realIdx == 5);
            vip.OpenNextPrivilege();
            for (int n = 0; n < UserData.vipArr.Length && !ShopTests.InView<VipNormalUIItemAttr>(vip.itemNormalContent).Any(r => r.realIdx == 5); n++)
            {
                vip.OnClickRightBtn();
            }
            Assert.Single(ShopTests.InView<VipNormalUIItemAttr>(vip.itemNormalContent), r => r.realIdx == 5);
            vip.CloseUI();
            GameRun.Frames(2);
        }
        finally
        {
            asFound();
        }
    }

    // What the shared player paid for (its bones, VIP and card) and its gold, put back on the
    // server as the test found it, as BeautyTests puts back its bones, and loaded again.
    internal static System.Action PaidStateAsFound()
    {
        GameServer.Account me = GameRun.server.data.AccountOf(UserMgr.i.MyUserId);
        int[] found = { me.rmbMoney, me.bindMoney, me.paid, me.gameMoney };
        System.DateTime card = me.extremeCardExpire;
        return () =>
        {
            me.rmbMoney = found[0];
            me.bindMoney = found[1];
            me.paid = found[2];
            me.gameMoney = found[3];
            me.extremeCardExpire = card;
            Contests.Reload();
        };
    }

    // Bones paid for by the test's own call, and the player's data loaded again as at sign-in.
    internal static void PaidAndRead(int bones)
    {
        GameRun.server.data.Recharge(UserMgr.i.MyUserId, bones);
        Contests.Reload();
    }

    // The first privilege of a VIP list, which its first row shows.
    private static string Privilege(Com.Zalsafen.Common.UI.YxUIWrapContent list)
    {
        return ((VipUIWrapItemData)list.ItemList[0]).item.strPrivilege;
    }

    internal static VipUI OpenVip()
    {
        MainUI.i.OnClickVip();
        Assert.True(GameRun.Until(() => VipUI.i != null));
        GameRun.Frames(2);
        return VipUI.i;
    }

    [Fact]
    public void FirstChargePackagesOnceEach()
    {
        GameRun.Player();
        System.Action asFound = PaidStateAsFound();
        try
        {
            // Paid for (the test's own Recharge): both packages' credits are reached.
            PaidAndRead(30);
            UIParent.GetUI<MainUI>().userUI.OnClickGift();
            Assert.True(GameRun.Until(() => LoginAwardsUI.i != null));
            GameRun.Frames(2);
            LoginAwardsUI awards = LoginAwardsUI.i;
            awards.OnClickRecharge();

            // Each package claimed: its items in the bag.
            int from = GameRun.Log.Length;
            string[] items = { "20301002", "20400040" };
            int[] nums = { 1, 2 };
            for (int n = 0; n < 2; n++)
            {
                int before = PlayerSteps.Count(items[n]);
                awards.chargeAwardsItem[n].OnClickBtn();
                ShopTests.ClickTip(true);
                Assert.True(GameRun.Until(() => PlayerSteps.Count(items[n]) == before + nums[n]));
                Assert.True(LoginAwardsMgr.i.data.haveGotChargeGift[n + 1]);
            }
            // The first again: claimed, nothing sent.
            awards.chargeAwardsItem[0].OnClickBtn();
            GameRun.Frames(5);
            Assert.Null(PlayerSteps.Tip());
            Assert.Equal(2, Home.Sent(from, "login_reward", "3"));

            awards.OnClickClose();
            GameRun.Frames(2);
            Assert.Null(UIParent.GetUI<LoginAwardsUI>());
        }
        finally
        {
            asFound();
        }
    }

    [Fact]
    public void InvitePanelDrawsItsSlotsPastALevelFiveAwardAndKeepsTheSuperGiftsClaimed()
    {
        GameRun.Player();
        // Two players newer than the player, each with an account, at level 5 (the test's own call).
        string[] names = { "friendone01", "friendtwo01" };
        foreach (string name in names)
        {
            GameRun.Other friend = new GameRun.Other(name, 1);
            friend.Send("login", "3", "\"user_name\":\"" + name + "\",\"pwd\":\"secret1\",\"email\":\"" + name + "@example.com\"");
            GameRun.server.data.SetLevel(friend.userId, 5);
        }
        LoginAwardsUI awards = OpenInvites();
        int from = GameRun.Log.Length;
        // Each invited at a slot, by the account typed in the input page that the slot opens.
        for (int n = 0; n < 2; n++)
        {
            awards.inviteItems[n].OnClickInvite();
            Assert.True(awards.InputPage.activeSelf);
            awards.input.value = names[n];
            awards.OnClickInputOK();
            Assert.True(GameRun.Until(() => Contests.Noted(LocalLang.INVITE_SUCESS) && ShopTests.Answered("login_reward", "4", from) == n + 1));
        }
        // The first friend's level-1 and level-5 awards; the slot then shows the next one's level.
        for (int n = 1; n <= 2; n++)
        {
            awards.inviteItems[0].SendMessage("OnClickAward");
            Assert.True(GameRun.Until(() => ShopTests.Answered("login_reward", "5", from) == n));
            GameRun.Frames(2);
        }
        Assert.Equal(string.Format(LocalLang.AWARD_LEVEL, 10), awards.inviteItems[0].awardLevel.text);
        // The super gifts: one friend at level 1, two at level 5.
        for (int n = 0; n < 2; n++)
        {
            awards.superGifts[n].OnClickSuperAward();
            Assert.True(GameRun.Until(() => ShopTests.Answered("login_reward", "6", from) == n + 1));
            Assert.Equal("0", Contests.Answer(from, "login_reward", "6")["ret_val"].ToString());
        }
        awards.OnClickClose();
        GameRun.Frames(2);

        // Opened again: its title, a slot for each friend, the first one's at its next award (the
        // slots in the answer's order), and both gifts claimed: grey, and a tap sends nothing.
        awards = OpenInvites();
        Assert.Equal(LocalLang.INVITE_FRD_EARN_CARDS, awards.inviteTitle.text);
        Assert.All(awards.inviteItems, i => Assert.True(i.userImg.gameObject.activeSelf));
        Assert.Contains(string.Format(LocalLang.AWARD_LEVEL, 10), awards.inviteItems.Select(i => i.awardLevel.text));
        from = GameRun.Log.Length;
        foreach (SuperInviteGiftSrc gift in awards.superGifts)
        {
            Assert.Equal(Color.grey, gift.icon.color);
            gift.OnClickSuperAward();
        }
        GameRun.Frames(5);
        Assert.Equal(0, Home.Sent(from, "login_reward", "6"));
        awards.OnClickClose();
        GameRun.Frames(2);
        Assert.Null(UIParent.GetUI<LoginAwardsUI>());
    }

    private static LoginAwardsUI OpenInvites()
    {
        UIParent.GetUI<MainUI>().userUI.OnClickGift();
        Assert.True(GameRun.Until(() => UIParent.GetUI<LoginAwardsUI>() != null));
        GameRun.Frames(2);
        LoginAwardsUI awards = UIParent.GetUI<LoginAwardsUI>();
        awards.OnClickInvite();
        Assert.True(GameRun.Until(() => awards.invitePanel.activeSelf));
        return awards;
    }

    [Fact]
    public void GiftPackageCodeGivesItsGiftOnce()
    {
        GameRun.Player();
        GameRun.server.data.AddGiftCode("GIFT7Q2", 100, 5, "20301001_2", "20400040_1");
        Assert.True(MainUI.i.btnPackage.activeSelf);
        PlayerSteps.Click(MainUI.i, "OnClickPackage");
        Assert.True(GameRun.Until(() => UIParent.GetUI<GiftPackageUI>() != null));
        GameRun.Frames(2);
        GiftPackageUI package = UIParent.GetUI<GiftPackageUI>();

        // A code that the server doesn't know.
        package.input.value = "NOSUCH1";
        package.OnClickConfirm();
        Assert.Equal(LocalLang.INPUT_PACKAGE_CODE, PlayerSteps.ClickTipOK());

        // The code: its gold, bound bones and two items, once; the button goes.
        int gold = ShopTests.Gold;
        int bound = UserMgr.i.MyUserData.moneyData.BindBone;
        int cookies = PlayerSteps.Count("20301001");
        int meals = PlayerSteps.Count("20400040");
        package.input.value = "GIFT7Q2";
        package.OnClickConfirm();
        string text = PlayerSteps.ClickTipOK();
        Assert.Contains("100" + LocalLang.GOLD, text);
        Assert.Contains(ItemMgr.i.GetStdItem("20400040").name, text);
        Assert.True(GameRun.Until(() => ShopTests.Gold == gold + 100 && UserMgr.i.MyUserData.moneyData.BindBone == bound + 5));
        Assert.Equal(cookies + 2, PlayerSteps.Count("20301001"));
        Assert.Equal(meals + 1, PlayerSteps.Count("20400040"));
        Assert.Null(UIParent.GetUI<GiftPackageUI>());
        Assert.False(MainUI.i.btnPackage.activeSelf);

        // Used: another player's try is refused.
        GameRun.Other other = new GameRun.Other("LateGift", 1);
        Assert.Equal("6", Send(other, "user", "22", "\"gift_package\":\"GIFT7Q2\"", "ret_type"));
    }

    [Fact]
    public void AwardRulesOnceADayStepsInvitesAndActivity()
    {
        GameRun.Boot();
        GameRun.Other a = new GameRun.Other("AwardA", 1);

        // The wheel and the sign-in, once a day; a make-up only for a past day; no first-charge
        // package unpaid; a month award only at its step.
        Assert.Equal("0", Send(a, "login_reward", "1", null, "ret_val"));
        Assert.Equal("1", Send(a, "login_reward", "1", null, "ret_type"));
        Assert.Equal("0", Send(a, "login_reward", "8", null, "ret_val"));
        Assert.Equal("1", Send(a, "login_reward", "8", null, "ret_type"));
        Assert.Equal("1", Send(a, "login_reward", "9", "\"daily_sign_days\":" + System.DateTime.Now.Day, "ret_type"));
        Assert.Equal("1", Send(a, "login_reward", "3", "\"first_charge_pack_ids\":1", "ret_type"));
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
