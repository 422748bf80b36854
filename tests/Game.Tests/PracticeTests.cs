using System;
using System.IO;
using System.Linq;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;
using Xunit;
using Random = UnityEngine.Random;

// Practice from the pet's panel: the list shows the lessons of the first tab, the second tab's
// after a click on it (a locked lesson there only tells how to open it); a gesture drawn while
// training raises the practice's gesture count (pets cmd 102, one power a step), a treat bought in
// the training panel raises it without power and is caught by the pet; with no power left,
// training is refused before any request, and the point that the game gives back trains again.
// The voice: the speech plug-in hears the microphone's recording (GAME_MIC_WAV) as the word that
// GAME_MIC_WORD names.
public class PracticeTests
{
    private static PointCloudGesture Drawn(string name)
    {
        PointCloudGestureTemplate template = new PointCloudGestureTemplate();
        template.name = name;
        return new PointCloudGesture { RecognizedTemplate = template, MatchScore = 0.9f };
    }

    // Training opened from the pet's panel, as a user taps the pet and its train button.
    private static void OpenTraining(NNPetAI pet)
    {
        Home.Tap(Home.Part(pet, PetLocEnum.Head));
        MainUI.i.petsUI.SendMessage("OnClickTrain");
        Assert.True(GameRun.Until(() => PracticeUI.i != null && PracticeUI.i.selectUI.gameObject.activeInHierarchy));
        GameRun.Frames(3);
    }

    private static GameObject Tab(int n)
    {
        return PracticeUI.i.selectUI.tabButtons.transform.GetChild(n).gameObject;
    }

    private static PracticeItem[] Rows()
    {
        return PracticeUI.i.selectUI.list.GetComponentsInChildren<PracticeItem>();
    }

    private static PracticeItem Row(string name)
    {
        return Rows().Single(r => r.labName.text == name);
    }

    [Fact]
    public void GestureAndTreatTrainThePetUntilThePowerRunsOut()
    {
        Home.AtHome();
        Random.seed = 14;
        NNPetAI pet = Home.Pet;
        GameServer.Account acc = GameRun.server.data.AccountOf(UserMgr.i.MyUserId);
        OpenTraining(pet);
        Assert.Equal(new[] { "Come here", "Sit" }, Rows().Select(r => r.labName.text));
        Social.Tab(Tab(1));
        Assert.Equal(new[] { "Shake hands" }, Rows().Select(r => r.labName.text));
        // Shake hands waits for Sit: its button only tells so.
        PracticeItem locked = Row("Shake hands");
        locked.SendMessage("OnclickBtns", locked.btnGesture);
        Assert.True(GameRun.Until(() => PlayerSteps.Tip() != null));
        Home.CloseTip();
        Assert.False(GlobalParameters.IsTrainMode);

        // The "Sit" practice's gesture button: training opens on it.
        Social.Tab(Tab(0));
        PracticeItem row = Row("Sit");
        row.SendMessage("OnclickBtns", row.btnGesture);
        Assert.True(GlobalParameters.IsTrainMode);
        PracticeData sit = PracticeUI.i.trainUI.GetTrainPracticeData();
        Assert.Equal("1", sit.cfgData.id);
        int steps = sit.gestureTrain;

        // The circle drawn until the pet gets it (half the tries at first).
        int mark = GameRun.Log.Length;
        for (int n = 0; n < 10 && Home.Sent(mark, "pets", "102") == 0; n++)
        {
            PracticeUI.i.OnCustomGesture2(Drawn("circle"));
            GameRun.Frames(30 * 3);
        }
        Assert.True(GameRun.Until(() => sit.gestureTrain == steps + 2));
        Assert.Equal(GameServer.GameData.MaxPower - 1, UserMgr.i.MyUserData.Power);
        // The notes of a training speak of a gesture as well as of a sound: the step trained, then
        // another shape drawn, which the pet does not get (no request).
        Assert.True(Contests.Noted(LocalLang.RECORD_SOUND_SUCC));
        GameRun.Frames(30 * 3);
        PracticeUI.i.OnCustomGesture2(Drawn("triangle"));
        Assert.True(Contests.Noted(LocalLang.RECORD_SOUND_FAIL));
        Assert.DoesNotContain("sound", LocalLang.RECORD_SOUND_SUCC + LocalLang.RECORD_SOUND_FAIL, StringComparison.OrdinalIgnoreCase);
        Assert.Equal(1, Home.Sent(mark, "pets", "102"));

        // No power left: the treat still trains (its price instead, the test's own grant), the
        // gesture is refused.
        lock (GameRun.server.data.sync)
        {
            acc.power = 0;
            acc.powerTime = System.DateTime.Now;
        }
        Home.Grant(true, 10);
        int gold = acc.gameMoney;
        PracticeUI.i.trainUI.OnClickBtns(PracticeUI.i.trainUI.btnCookyNormal);
        Assert.True(GameRun.Until(() => PlayerSteps.Tip() != null));
        PlayerSteps.Tip().gameObject.SendMessage("OnBtnClick", PlayerSteps.Tip().m_BtnOK);
        Assert.True(GameRun.Until(() => sit.gestureTrain == steps + 3 && UserMgr.i.MyUserData.Power == 0));
        Assert.Equal(gold - 10, acc.gameMoney);
        // The pet catches the treat thrown to it.
        Assert.True(GameRun.Until(() => pet.curPetAIParam.curPlayAction.name == "zl_catch"));

        mark = GameRun.Log.Length;
        for (int n = 0; n < 10 && PlayerSteps.Tip() == null; n++)
        {
            GameRun.Frames(30 * 3);
            PracticeUI.i.OnCustomGesture2(Drawn("circle"));
            GameRun.Frames(2);
        }
        Assert.NotNull(PlayerSteps.Tip());
        Home.CloseTip();
        Assert.Equal(0, Home.Sent(mark, "pets", "102"));

        // The game gives a point back each fifth minute of its frames; the server's clock moved by
        // those minutes (the test's own call) gives it back too: the point trains the pet.
        Assert.True(Home.RunUntil(() => UserMgr.i.MyUserData.Power == 1, 30 * 60 * 6));
        GameServer.GameData.SetClock(System.DateTime.Now.AddMinutes(5));
        try
        {
            for (int n = 0; n < 10 && Home.Sent(mark, "pets", "102") == 0; n++)
            {
                PracticeUI.i.OnCustomGesture2(Drawn("circle"));
                GameRun.Frames(30 * 3);
            }
            Assert.True(GameRun.Until(() => sit.gestureTrain == steps + 5 && UserMgr.i.MyUserData.Power == 0));
        }
        finally
        {
            GameServer.GameData.SetClock(null);
        }

        // The power given back, as the game reads the player's info.
        lock (GameRun.server.data.sync)
        {
            acc.power = GameServer.GameData.MaxPower;
        }
        GameBridge.logicMgr.GetLogic<UserLogic>().GetUserInfo(UserMgr.i.MyUserId, false);
        Assert.True(GameRun.Until(() => UserMgr.i.MyUserData.Power == GameServer.GameData.MaxPower));
        PracticeUI.i.trainUI.OnClickBtns(PracticeUI.i.trainUI.btnBack);
        Assert.False(GlobalParameters.IsTrainMode);
        GameRun.Frames(10);
    }

    // The training panel's sound button held for a third of a second, then released.
    private static void Say()
    {
        PracticeUI.i.trainUI.OnClickBtns(PracticeUI.i.trainUI.soundOpen);
        GameRun.Frames(10);
        PracticeUI.i.trainUI.OnReleaseSoundOpen();
        GameRun.Frames(2);
    }

    // The speak bars follow the recording's volume; the call lesson takes the word said twice as
    // its key (pets cmd 100), the same word adds to its count (pets cmd 101), another word fails;
    // then MainUI's voice button with the word calls the pet.
    [Fact]
    public void TheVoiceTrainsTheCallAndCallsThePet()
    {
        Home.AtHome();
        Random.seed = 5;
        NNPetAI pet = Home.Pet;
        string wav = EngineTests.ToneWav(0.8f, 0.2f);
        Environment.SetEnvironmentVariable("GAME_MIC_WAV", wav);
        Environment.SetEnvironmentVariable("GAME_MIC_WORD", "Rex");
        try
        {
            MainUI.i.OnClickAudio();
            GameRun.Frames(5);
            Assert.Equal(0.8f, SoundSpeakUI.i.sprLeftPercent.fillAmount, 0.05f);
            GameRun.Frames(15);
            Assert.Equal(0.2f, SoundSpeakUI.i.sprLeftPercent.fillAmount, 0.05f);
            MainUI.i.OnReleaseSoundOpen();
            GameRun.Frames(2);
            // No pet knows the word yet.
            Assert.NotEqual(ThinkType.Know, ThinkUI.type);

            OpenTraining(pet);
            PracticeItem row = Row("Come here");
            row.SendMessage("OnclickBtns", row.btnSound);
            PracticeData call = PracticeUI.i.trainUI.GetTrainPracticeData();
            Assert.Equal("10001", call.cfgData.id);
            int mark = GameRun.Log.Length;
            Say();
            Assert.True(Contests.Noted(LocalLang.FIRST_RECORD_SOUND));
            Say();
            Assert.True(GameRun.Until(() => call.soundKey == "Rex"));
            Assert.Equal(1, Home.Sent(mark, "pets", "100"));
            // The recording kept as the lesson's voice.
            Assert.True(File.Exists(PrisaLin.rwPath + call.FilePath));

            for (int n = 0; n < 20 && Home.Sent(mark, "pets", "101") == 0; n++)
            {
                Say();
            }
            Assert.True(GameRun.Until(() => call.soundTrain == 2));

            Environment.SetEnvironmentVariable("GAME_MIC_WORD", "Max");
            Say();
            Assert.True(Contests.Noted(LocalLang.SOUND_TRAIN_FAIL));
            Assert.Equal(2, call.soundTrain);
            PracticeUI.i.trainUI.OnClickBtns(PracticeUI.i.trainUI.btnBack);

            // The call word from MainUI: the pet knows it (as often as its training allows).
            Environment.SetEnvironmentVariable("GAME_MIC_WORD", "Rex");
            for (int n = 0; n < 20 && ThinkUI.type != ThinkType.Know; n++)
            {
                MainUI.i.OnClickAudio();
                GameRun.Frames(10);
                MainUI.i.OnReleaseSoundOpen();
                GameRun.Frames(2);
            }
            Assert.Equal(ThinkType.Know, ThinkUI.type);
            Assert.Same(pet, PetAICtrl.i.CurrPetAI);
        }
        finally
        {
            Environment.SetEnvironmentVariable("GAME_MIC_WAV", null);
            Environment.SetEnvironmentVariable("GAME_MIC_WORD", null);
            File.Delete(wav);
        }
        GameRun.Frames(10);
    }
}
