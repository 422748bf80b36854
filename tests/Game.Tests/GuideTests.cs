using System.Linq;
using Com.Zalsafen.Game.Manager;
using UnityEngine;
using Xunit;

// The user guide job: a player who has not done or skipped it gets the welcome notice at the
// entry; the first main task's guide (cfg_task guide_step 5, cfg_userGuide) leads through the menu
// into the food bag and its food tab; a skip is kept by the server (the task record's skip_guide).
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

    [Fact]
    public void GuideLeadsIntoTheFoodBagAndStaysSkipped()
    {
        GameRun.Player();
        // A meal and a treat, for the food bag's tabs.
        PlayerSteps.Buy("20400040");
        PlayerSteps.Buy("20301001");
        string name;
        string pwd;
        bool guest = AccountTests.BindIfGuest(out name, out pwd);
        AccountTests.SignInToMainUI(AccountTests.SwitchAccount(), name, pwd);

        // The entry: a player who finished no task yet gets the welcome notice first; then the
        // steps.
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

        // The treats' tab lists the treat alone and moves the guide on.
        ClickTab(bag, 1);
        Assert.Contains("20301001", Listed(bag));
        Assert.DoesNotContain("20400040", Listed(bag));
        AtStep(4, "Tap a food to feed your pet.");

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
