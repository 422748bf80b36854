using System.Linq;
using Com.Zalsafen.Game.Manager;
using UnityEngine;
using Xunit;

// The user guide job: a player who has not done or skipped it gets the welcome notice at the
// entry; the first main task's guide (cfg_task guide_step 5, cfg_userGuide) leads through the menu
// into the food bag and its food tab to the food that a new account starts with, which, set down,
// ends the guide and, eaten, the task with its award; a skip is kept by the server (the task
// record's skip_guide).
public class GuideTests
{
    private static UserGuideUI Guide()
    {
        return UIParent.GetUI<UserGuideUI>();
    }

    private static void AtStep(int step, string notice)
    {
        Assert.Equal(5, UserGuideMgr.i.guideRecord.nCurrentGuideID);
        Assert.Equal(step, UserGuideMgr.i.guideRecord.nCurrentGuideStep);
        Assert.True(Guide().guidePanel.gameObject.activeSelf);
        Assert.Equal(notice, Guide().smallPanel.gameObject.activeSelf ? Guide().smallNoticeLabel.text : Guide().notciLabel.text);
    }

    // The foods that the bag's cells show.
    private static string[] Listed(BagUI bag)
    {
        return ShopTests.Cells<BagItemAttr>(bag.wrapContent).Where(c => c.gameObject.activeSelf && c.mData != null).Select(c => c.mData.sId).ToArray();
    }

    // The bag's tab of the sub, clicked as NGUI delivers a click.
    private static void ClickTab(BagUI bag, int sub)
    {
        UICamera.Notify(bag.gItemTypesParent.GetChild(sub).gameObject, "OnClick", null);
        GameRun.Frames(2);
    }

    // The guide's steps from the entry's welcome notice into the food bag, at the tab of the sub.
    private static BagUI ToTheFoodTab(int sub)
    {
        Assert.NotNull(Guide());
        if (UserGuideMgr.i.bIsFirstEnter)
        {
            Assert.Equal(E_GUIDE_UI_TYPE.E_GUIDE_FIRST_NOTICE, Guide().mType);
            Assert.True(Guide().enterNoticePanel.gameObject.activeSelf);
            Guide().OnClickBtnInEnterNotice();
        }
        AtStep(1, "Tap the menu button.");
        MenuUI.i.OnClickMainButton();
        AtStep(2, "Tap the food bag.");
        MenuUI.i.OnClickFeed();
        GameRun.Frames(5);
        BagUI bag = UIParent.GetUI<BagUI>();
        Assert.NotNull(bag);
        AtStep(3, "Pick the food tab.");
        ClickTab(bag, sub);
        AtStep(4, "Tap a food to feed your pet.");
        return bag;
    }

    [Fact]
    public void GuideLeadsToFeedingTheFirstFoodAndStaysSkipped()
    {
        GameRun.Player();
        // A meal and a treat of the shared player, for the food bag's tabs.
        PlayerSteps.Buy("20400040");
        PlayerSteps.Buy("20301001");
        string name;
        string pwd;
        bool guest = PlayerSteps.NewGuest("Newbie", out name, out pwd);

        // A new player: the food tab lists the bowl that the account starts with; tapped, it ends
        // the guide, falls to the floor, and the pet eats from it: the feed task (100030) is done
        // and its award (100 gold) taken.
        BagUI bag = ToTheFoodTab(0);
        BagItem food = BagMgr.i.GetDataByItemId(GameServer.GameData.FirstFood);
        Assert.Equal(new[] { food.sId }, Listed(bag));
        int gold = UserMgr.i.MyUserData.moneyData.Gold;
        int mark = GameRun.Log.Length;
        Home.ClickCell(food);
        Assert.True(GameRun.Until(() => Guide() == null && !UserGuideMgr.i.IsGuideGoing));
        Assert.True(Home.RunUntil(() => Home.Sent(mark, "pets", "3") == 1, 30 * 30));
        Assert.True(GameRun.Until(() => TaskMgr.i.IsComplete(100030) && UserMgr.i.MyUserData.moneyData.Gold == gold + 100));
        Home.CloseBag();
        Social.CloseNotices();
        PlayerSteps.BackToTheSharedPlayer(name, pwd);

        // The shared player: the treats' tab lists the treat alone and moves the guide on.
        bag = ToTheFoodTab(2);
        Assert.Contains("20301001", Listed(bag));
        Assert.DoesNotContain("20400040", Listed(bag));

        // Closing the menu is no step of the guide.
        MenuUI.i.OnClickMainButton();
        AtStep(4, "Tap a food to feed your pet.");

        Guide().SkipGuide();
        Assert.True(UserGuideMgr.i.bIsSkip);
        Assert.True(GameRun.Until(() => Guide() == null && GameRun.Log.Contains("OnResponse] http://127.0.0.1:18080/ : {\"ret_val\":\"0\",\"msg\":\"task\",\"cmd\":\"5\"")));

        // With the guide skipped, a tab moves no guide: all the foods, the meal with the treat.
        ClickTab(bag, 0);
        Assert.Contains("20400040", Listed(bag));
        Assert.Contains("20301001", Listed(bag));
        Assert.Null(Guide());
        Assert.Equal(0, UserGuideMgr.i.guideRecord.nCurrentGuideStep);
        bag.OnClickClose(null);
        GameRun.Frames(2);

        // The skip holds at the next sign-in: no notice, and the menu moves no guide.
        AccountTests.SignInToMainUI(AccountTests.SwitchAccount(), name, pwd);
        Assert.Null(Guide());
        Assert.True(UserGuideMgr.i.bIsSkip);
        MenuUI.i.OnClickMainButton();
        MenuUI.i.OnClickMainButton();
        Assert.Null(Guide());
        Assert.Equal(0, UserGuideMgr.i.guideRecord.nCurrentGuideStep);
        if (guest)
        {
            LoadMgr.i.ClearAccount();
        }
    }
}
