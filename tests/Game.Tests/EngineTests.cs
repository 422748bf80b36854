using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in's data kept with the resources: the views' field places and array sizes, and
// the scenes' own components, as the game's own code meets them from MainUI.
public class EngineTests
{
    [Fact]
    public void MainUIWakesWithItsBadgesInTheirPanel()
    {
        GameRun.Player();
        Assert.True(MainUI.i.gameObject.activeInHierarchy);
        Assert.True(MainUI.i.userUI.gameObject.activeInHierarchy);
        Assert.True(UIParent.GetUI<MenuUI>().gameObject.activeInHierarchy);
        // The pet chooser's first Fresh, a coroutine resumed at the end of a frame, showed the
        // first type, which the player adopted.
        Assert.Equal(1, System.Linq.Enumerable.First(PetDataMgr.i.GetPetDataByUserId(Com.Zalsafen.Game.Manager.UserMgr.i.MyUserId)).m_PetType);

        // The double-exp badge hides with its own container in the buff panel, not the view.
        MainUI.i.DoubleExp(false);
        Assert.False(MainUI.i.mBtnDoubleExp.transform.parent.gameObject.activeSelf);
        Assert.True(MainUI.i.buffGrid.gameObject.activeInHierarchy);
        Assert.True(MainUI.i.gameObject.activeInHierarchy);
    }

    // MainUI's go-to element showing the sprite, as OnClickGoTo opens them.
    private static GameObject GotoElement(string sprite)
    {
        FieldInfo f = typeof(MainUI).GetField("gotoElementsAttrs", BindingFlags.Instance | BindingFlags.NonPublic);
        foreach (GotoElementAttr attr in (GotoElementAttr[])f.GetValue(MainUI.i))
        {
            if (!attr.IsNoneAttr && attr.GetComponent<UISprite>().spriteName == sprite)
            {
                return attr.gameObject;
            }
        }
        return null;
    }

    [Fact]
    public void EnteringTheStreetFromMainUIBringsUpStreetSceneAndStreetMainUI()
    {
        GameRun.Player();
        MainUI.i.OnClickGoTo();
        UICamera.Notify(GotoElement("gotoStreet"), "OnClick", null);
        Assert.True(GameRun.Until(() => StreetScene.i != null && UIParent.GetUI<StreetUI>() != null));
        Assert.Equal("Street", Application.loadedLevelName);
        Assert.True(StreetUI.i.mStreetMainUI.gameObject.activeInHierarchy);
        Assert.Same(StreetScene.i.mainCamera.transform, GlobalParameters.Instance.ActCamera);

        MainUI.i.OnClickGoTo();
        UICamera.Notify(GotoElement("gotoLobby"), "OnClick", null);
        Assert.True(GameRun.Until(() => House.i != null && PetAICtrl.i.CurrPetAI != null && MainUI.i != null && MainUI.i.gameObject.activeInHierarchy));
        Assert.Null(UIParent.GetUI<StreetUI>());
    }

    // Each contest scene and the travel map: the scene's own component wakes and starts with its
    // view's fields in place; the Global scene's PropManager stays, found by its path.
    [Fact]
    public void ContestScenesAndTravelMapWakeWithTheirComponents()
    {
        GameRun.Player();
        var scenes = new (StateManager.SceneState, string, System.Type)[]
        {
            (StateManager.SceneState.Beauty, "Beauty", typeof(BeautyScene)),
            (StateManager.SceneState.Race, "Race", typeof(RaceScene)),
            (StateManager.SceneState.BroadJump, "BroadJump", typeof(BroadJumpScene)),
            (StateManager.SceneState.CharmShowTime, "CharmShowTime", typeof(ShowTimeScene)),
            (StateManager.SceneState.TravelScene, "TravelScene", typeof(TravelMapScene)),
        };
        foreach (var (state, level, type) in scenes)
        {
            int at = GameRun.Log.Length;
            StateManager.GetInstance().SetState(state);
            Assert.True(GameRun.Until(() => Application.loadedLevelName == level));
            GameRun.Frames(5);
            Assert.Single(Object.FindObjectsOfType(type));
            string log = GameRun.Log.Substring(at);
            Assert.DoesNotContain("at " + type.Name + ".Awake()", log);
            Assert.DoesNotContain("at " + type.Name + ".Start()", log);
            Assert.NotNull(GameHelper.GetPropManager());
        }

        House.OpenScene();
        Assert.True(GameRun.Until(() => House.i != null && PetAICtrl.i.CurrPetAI != null && MainUI.i != null && MainUI.i.gameObject.activeInHierarchy));
    }

    // TaskUI's four tabs, one for each task type that it names; a tab hands its value to the list.
    [Fact]
    public void TaskUIOpensOnItsFourTabs()
    {
        GameRun.Player();
        int at = GameRun.Log.Length;
        MainUI.i.SendMessage("OnClickTask");
        Assert.True(GameRun.Until(() => UIParent.GetUI<TaskUI>() != null));
        GameRun.Frames(2);
        TaskUI ui = UIParent.GetUI<TaskUI>();
        Assert.Equal(LocalLang.TASK_SPECIAL, ui.tabs[3].GetComponentInChildren<UILabel>().text);
        Assert.True(ui.normalTaskPanel.activeSelf);

        ui.FreshItemList(new Com.Zalsafen.Game.UI.TabParam(ui.tabs[2], null));
        Assert.True(ui.dailyTaskPanel.activeSelf);
        Assert.False(ui.normalTaskPanel.activeSelf);
        Assert.DoesNotContain("Exception", GameRun.Log.Substring(at));
        ui.SendMessage("OnClickClose");
        GameRun.Frames(2);
        Assert.Null(UIParent.GetUI<TaskUI>());
    }

    // LoginAwardsUI's four cumulative slots follow the four steps of the month's login days; a new
    // player has reached none of them.
    [Fact]
    public void LoginAwardsUIShowsItsFourCumulativeSlots()
    {
        GameRun.Player();
        int at = GameRun.Log.Length;
        MainUI.i.userUI.OnClickGift();
        Assert.True(GameRun.Until(() => UIParent.GetUI<LoginAwardsUI>() != null));
        GameRun.Frames(2);
        LoginAwardsUI ui = UIParent.GetUI<LoginAwardsUI>();
        foreach (GameObject slot in ui.monthContinuousDaysAwards)
        {
            Assert.False(slot.transform.FindChild("Sprite").gameObject.activeSelf);
            Assert.False(slot.transform.FindChild("icon").GetComponent<UIButtonColor>().isEnabled);
        }
        Assert.DoesNotContain("IndexOutOfRangeException", GameRun.Log.Substring(at));
        ui.OnClickClose();
        GameRun.Frames(2);
        Assert.Null(UIParent.GetUI<LoginAwardsUI>());
    }
}
