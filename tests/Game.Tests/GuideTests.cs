using Com.Zalsafen.Game.Manager;
using UnityEngine;
using Xunit;

// The user guide job: a player who has not done or skipped it gets the welcome notice at the
// entry; the first main task's guide (cfg_task guide_step 5, cfg_userGuide) leads through the menu
// into the food bag; a skip is kept by the server (the task record's skip_guide).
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

    [Fact]
    public void GuideLeadsIntoTheFoodBagAndStaysSkipped()
    {
        GameRun.Player();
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
        Assert.NotNull(UIParent.GetUI<BagUI>());
        AtStep(3, "Pick the food tab.");

        // Closing the menu is no step of the guide.
        MenuUI.i.OnClickMainButton();
        AtStep(3, "Pick the food tab.");

        Guide().SkipGuide();
        Assert.True(UserGuideMgr.i.bIsSkip);
        Assert.True(GameRun.Until(() => Guide() == null && GameRun.Log.Contains("OnResponse] http://127.0.0.1:18080/ : {\"ret_val\":\"0\",\"msg\":\"task\",\"cmd\":\"5\"")));
        UIParent.GetUI<BagUI>().OnClickClose(null);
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
