using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Game.Manager;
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

    [Fact]
    public void EnteringTheStreetFromMainUIBringsUpStreetSceneAndStreetMainUI()
    {
        GameRun.Player();
        MainUI.i.OnClickGoTo();
        UICamera.Notify(Contests.GotoElement("gotoStreet"), "OnClick", null);
        Assert.True(GameRun.Until(() => StreetScene.i != null && UIParent.GetUI<StreetUI>() != null));
        Assert.Equal("Street", Application.loadedLevelName);
        Assert.True(StreetUI.i.mStreetMainUI.gameObject.activeInHierarchy);
        Assert.Same(StreetScene.i.mainCamera.transform, GlobalParameters.Instance.ActCamera);

        MainUI.i.OnClickGoTo();
        UICamera.Notify(Contests.GotoElement("gotoLobby"), "OnClick", null);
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
            Assert.Single(UnityEngine.Object.FindObjectsOfType(type));
            string log = GameRun.Log.Substring(at);
            Assert.DoesNotContain("at " + type.Name + ".Awake()", log);
            Assert.DoesNotContain("at " + type.Name + ".Start()", log);
            Assert.NotNull(GameHelper.GetPropManager());
        }

        House.OpenScene();
        Assert.True(GameRun.Until(() => House.i != null && PetAICtrl.i.CurrPetAI != null && MainUI.i != null && MainUI.i.gameObject.activeInHierarchy));
    }

    // TaskUI's four tabs, one for each task type that it names, each showing it on its label; a tab
    // clicked hands its value to the list.
    [Fact]
    public void TaskUIOpensOnItsFourTabs()
    {
        GameRun.Player();
        int at = GameRun.Log.Length;
        MainUI.i.SendMessage("OnClickTask");
        Assert.True(GameRun.Until(() => UIParent.GetUI<TaskUI>() != null));
        GameRun.Frames(2);
        TaskUI ui = UIParent.GetUI<TaskUI>();
        Assert.True(ui.normalTaskPanel.activeSelf);
        Assert.Equal(new[] { LocalLang.TASK_MAIN, LocalLang.TASK_BRANCH, LocalLang.TASK_DAILY, LocalLang.TASK_SPECIAL },
            System.Linq.Enumerable.Select(ui.tabs, t => Com.Zalsafen.Game.Tool.GameTool.GetBtnLabel(t).text));

        Social.Tab(ui.tabs[2]);
        Assert.True(ui.dailyTaskPanel.activeSelf);
        Assert.False(ui.normalTaskPanel.activeSelf);
        Assert.DoesNotContain("Exception", GameRun.Log.Substring(at));
        ui.SendMessage("OnClickClose");
        GameRun.Frames(2);
        Assert.Null(UIParent.GetUI<TaskUI>());
    }

    // A paint's find coin tapped: FindPaintUI shows a row for each find level of the paint.
    [Fact]
    public void FindPaintUIShowsARowForEachFindLevel()
    {
        GameRun.Player();
        if (BagMgr.i.GetDataByItemId("40300170") == null)
        {
            ShopTests.BuyGoods("40300170", 1);
        }
        int at = GameRun.Log.Length;
        FindCoinCtrl coin = new GameObject("find_coin").AddComponent<FindCoinCtrl>();
        coin.SetData(BagMgr.i.GetDataByItemId("40300170").key);
        coin.CallOnTap();
        Assert.True(GameRun.Until(() => UIParent.GetUI<FindPaintUI>() != null));
        FindPaintUI ui = UIParent.GetUI<FindPaintUI>();
        Transform grid = ShopTests.Part<UIGrid>(ui, "attrGrid").transform;
        Assert.Equal(new[] { LocalLang.FIND_LEVEL(1), LocalLang.FIND_LEVEL(2) },
            new[] { 0, 1 }.Select(n => ShopTests.Part<UILabel>(grid.GetChild(n).GetComponent<FindAttr>(), "findLevel").text));
        Assert.DoesNotContain("Exception", GameRun.Log.Substring(at));
        ui.OnClickClose();
        UnityEngine.Object.Destroy(coin.gameObject);
        GameRun.Frames(2);
        Assert.Null(UIParent.GetUI<FindPaintUI>());
    }

    // The park's grand show sets off six fireworks of both kinds, each with its sound.
    [Fact]
    public void TheParksFireworksGoOff()
    {
        GameRun.Player();
        StateManager.GetInstance().SetState(StateManager.SceneState.Park);
        Assert.True(GameRun.Until(() => Application.loadedLevelName == "Park" && FireworksMgr.i != null));
        int at = GameRun.Log.Length;
        FireworksMgr.i.PlayCallBackFireWork(4, Vector3.zero);
        Assert.True(GameRun.Until(() => FireworksMgr.i.tfParent.childCount == 6));
        GameRun.Frames(90);
        Assert.DoesNotContain("Exception", GameRun.Log.Substring(at));

        House.OpenScene();
        Assert.True(GameRun.Until(() => House.i != null && PetAICtrl.i.CurrPetAI != null && MainUI.i != null && MainUI.i.gameObject.activeInHierarchy));
    }

    // BagUI's panel tween is the first of its tweens: closing plays them back, and the panel's
    // tween, ending, hides the bag.
    [Fact]
    public void TheBagHidesWhenItsTweenEnds()
    {
        GameRun.Player();
        UIParent.GetUI<MenuUI>().OnClickFeed();
        Assert.True(GameRun.Until(() => BagUI.IsOpen));
        GameRun.Frames(30);
        BagUI.i.OnClickClose(null);
        Assert.True(BagUI.IsOpen);
        Assert.True(GameRun.Until(() => !BagUI.IsOpen));
    }

    // The buff panel's tween waits at its start, as the prefab left it: the first click slides the
    // panel out to the width of its badges, the second back.
    [Fact]
    public void TheBuffPanelSlidesOutAndBackOnItsClicks()
    {
        GameRun.Player();
        TweenPosition tween = ShopTests.Part<TweenPosition>(MainUI.i, "buffsTweenPos");
        GameRun.Frames(45);
        Assert.Equal(tween.from, tween.transform.localPosition);
        PlayerSteps.Click(MainUI.i, "OnClickBuffBg");
        GameRun.Frames(45);
        Assert.Equal(MainUI.i.buffsBg.width - 35, tween.to.x);
        Assert.Equal(tween.to, tween.transform.localPosition);
        PlayerSteps.Click(MainUI.i, "OnClickBuffBg");
        GameRun.Frames(45);
        Assert.Equal(tween.from, tween.transform.localPosition);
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

    // The location service reports the place that GAME_LOCATION names at each start, and Global's
    // callback asks for the weather there; a setting that is no place fails the start.
    [Fact]
    public void TheLocationSettingReachesTheWeatherRequest()
    {
        GameRun.Boot();
        Assert.True(GameRun.Until(() => GameRun.Log.Contains("RequestWoeid:")));
        Assert.NotEqual(0f, Global.i.locationInfo.latitude);

        var call = (PrisaLin.LastLocationCallbackDelegate)Delegate.CreateDelegate(typeof(PrisaLin.LastLocationCallbackDelegate), Global.i, "LastLocationCall");
        try
        {
            Environment.SetEnvironmentVariable("GAME_LOCATION", "31.2304,121.4737");
            int at = GameRun.Log.Length;
            PrisaLin.GetLastLocation(call, null);
            Assert.True(GameRun.Until(() => GameRun.Log.IndexOf("RequestWoeid:", at) >= 0));
            Assert.Equal(31.2304f, Global.i.locationInfo.latitude);
            Assert.Equal(121.4737f, Global.i.locationInfo.longitude);

            Environment.SetEnvironmentVariable("GAME_LOCATION", "nowhere");
            at = GameRun.Log.Length;
            PrisaLin.GetLastLocation(call, null);
            Assert.True(GameRun.Until(() => GameRun.Log.IndexOf("Unable to determine device location", at) >= 0));
            Assert.DoesNotContain("RequestWoeid:", GameRun.Log.Substring(at));
        }
        finally
        {
            Environment.SetEnvironmentVariable("GAME_LOCATION", null);
        }
    }

    // A 440 Hz tone at these volumes, half a second each, 8000 samples a second, as 16-bit mono PCM.
    internal static string ToneWav(params float[] levels)
    {
        string path = Path.Combine(Path.GetTempPath(), "tone-" + Guid.NewGuid().ToString("N") + ".wav");
        MemoryStream data = new MemoryStream();
        BinaryWriter w = new BinaryWriter(data);
        for (int n = 0; n < 4000 * levels.Length; n++)
        {
            w.Write((short)(32767 * levels[n / 4000] * Math.Sin(2 * Math.PI * 440 * n / 8000)));
        }
        MemoryStream file = new MemoryStream();
        BinaryWriter f = new BinaryWriter(file);
        f.Write("RIFF".ToCharArray());
        f.Write((int)(36 + data.Length));
        f.Write("WAVEfmt ".ToCharArray());
        f.Write(16);
        f.Write((short)1);
        f.Write((short)1);
        f.Write(8000);
        f.Write(16000);
        f.Write((short)2);
        f.Write((short)16);
        f.Write("data".ToCharArray());
        f.Write((int)data.Length);
        f.Write(data.ToArray());
        File.WriteAllBytes(path, file.ToArray());
        return path;
    }

    // A voice message recorded in the chat window holds a 40 ms piece for each 40 ms recorded:
    // the tone of the WAV file that GAME_MIC_WAV names, else silence; a second recording with the
    // same recorder holds its own pieces only.
    [Fact]
    public void ARecordingHoldsTheMicrophonesPieces()
    {
        GameRun.Player();
        string wav = ToneWav(0.5f, 0.5f);
        ChatUI chat = null;
        UIParent.AddUIToLayer<ChatUI>(UILayerDef.FullScreenLayer, true, (path, name, obj, param) => chat = ((GameObject)obj).GetComponent<ChatUI>());
        Assert.True(GameRun.Until(() => chat != null));
        List<float[]> pieces = null;
        chat.SayRecord += (user, list, clipLen) => pieces = new List<float[]>(list);
        chat.SendMessage("OnClickVoice");
        try
        {
            foreach (string setting in new[] { wav, null })
            {
                Environment.SetEnvironmentVariable("GAME_MIC_WAV", setting);
                chat.recorder.OnEnterRecord();
                GameRun.Frames(24);
                chat.recorder.OnExitRecord();

                Assert.InRange(pieces.Count, 19, 20);
                float loudest = 0f;
                foreach (float[] piece in pieces)
                {
                    Assert.Equal(640, piece.Length);
                    foreach (float v in piece)
                    {
                        loudest = Math.Max(loudest, Math.Abs(v));
                    }
                }
                Assert.Equal(setting == null ? 0f : 0.5f, loudest, 0.01f);
            }
        }
        finally
        {
            Environment.SetEnvironmentVariable("GAME_MIC_WAV", null);
            File.Delete(wav);
            UIParent.RemoveUI<ChatUI>();
            GameRun.Frames(1);
        }
    }
}
