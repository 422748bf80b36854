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
}
