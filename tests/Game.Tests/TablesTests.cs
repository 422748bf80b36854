using System.Linq;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Game.Manager;
using Xunit;

// The loading step's job: every table that Global.ParsePreXML and Global.ParseXML read loads, and
// each manager holds the rows given.
public class TablesTests
{
    [Fact]
    public void LoadingFillsEveryManager()
    {
        GameRun.Boot();
        Assert.True(GameRun.Until(() => UIParent.GetUI<LoginUI>() != null || UIParent.GetUI<MainUI>() != null));

        // The log of the loading, before the game is entered.
        string log = GameRun.Log;
        int entered = log.IndexOf("[LoadLogic.EnterGame]");
        log = entered < 0 ? log : log.Substring(0, entered);
        Assert.DoesNotContain("没有找到", log);
        Assert.DoesNotContain("not found", log);

        Assert.Equal(18081, YxCfgMgr.i.yxCfgData.socketPort);
        Assert.Equal("Cookie", ItemMgr.i.GetStdItem("20301001").name);
        Assert.Equal(10, ShopMgr.i.GetData("20301001").price);
        Assert.Equal(2, ShopMgr.i.GetData("20301002").price);
        Assert.Equal("Sit", PracticeMgr.i.GetPracticeData("1").name);
        Assert.NotNull(GiftMgr.i.GetItem("61100001"));
        Assert.Contains(TaskMgr.i.GetTaskItemListByType(3), t => t.nTaskId == 1);
        Assert.NotNull(AchievementMgr.i.GetAchieveItem(11001));
        Assert.Equal(5, RaceMgr.aiDistributionDic.Count);
        Assert.Equal("Green Land", TravelMgr.i.m_dictCountryData[1].strName);
        Assert.True(PetDonateMgr.i.GetJobBlessing(1).blessingDic.ContainsKey("21201001"));

        Assert.Equal("ai", NAIMgr.i.GetAIProp("base").dftState.name);
        Assert.Equal("zl_idle", NAIActionMgr.i.GetActionProp("zl_idle").anims[0].name);
        Assert.Equal("zl_idle", NAIBehaviorMgr.i.GetBehaviorProp("zl_ai").actions[0].name);
        Assert.Equal(2, NAIStateMgr.i.GetStateProp("move").behaviors.Length);
    }
}
