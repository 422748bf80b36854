using Com.Zalsafen.Game.Manager;
using UnityEngine;
using Xunit;

// Practice from the pet's panel: a gesture drawn while training raises the practice's gesture count
// (pets cmd 102, one power a step), a treat bought in the training panel raises it without power
// and is caught by the pet; with no power left, training is refused before any request.
public class PracticeTests
{
    private static PointCloudGesture Drawn(string name)
    {
        PointCloudGestureTemplate template = new PointCloudGestureTemplate();
        template.name = name;
        return new PointCloudGesture { RecognizedTemplate = template, MatchScore = 0.9f };
    }

    [Fact]
    public void GestureAndTreatTrainThePetUntilThePowerRunsOut()
    {
        Home.AtHome();
        Random.seed = 14;
        NNPetAI pet = Home.Pet;
        GameServer.Account acc = GameRun.server.data.AccountOf(UserMgr.i.MyUserId);
        House.i.roomFg.GetComponent<TapRecognizer>().Raise(new TapGesture { Selection = Home.Part(pet, PetLocEnum.Head) });
        MainUI.i.petsUI.SendMessage("OnClickTrain");
        Assert.True(GameRun.Until(() => PracticeUI.i != null));
        GameRun.Frames(3);

        // The "Sit" practice's gesture button: training opens on it.
        PracticeData sit = pet.mPetData.GetPracticeData("1")[0];
        int steps = sit.gestureTrain;
        sit.curTrainType = TrainType.GESTURE;
        PracticeUI.i.OpenTrainUI(sit);
        Assert.True(GlobalParameters.IsTrainMode);

        // The circle drawn until the pet gets it (half the tries at first).
        int mark = GameRun.Log.Length;
        for (int n = 0; n < 10 && Home.Sent(mark, "pets", "102") == 0; n++)
        {
            PracticeUI.i.OnCustomGesture2(Drawn("circle"));
            GameRun.Frames(30 * 3);
        }
        Assert.True(GameRun.Until(() => sit.gestureTrain == steps + 2));
        Assert.Equal(GameServer.GameData.MaxPower - 1, UserMgr.i.MyUserData.Power);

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

        lock (GameRun.server.data.sync)
        {
            acc.power = GameServer.GameData.MaxPower;
        }
        PracticeUI.i.trainUI.OnClickBtns(PracticeUI.i.trainUI.btnBack);
        Assert.False(GlobalParameters.IsTrainMode);
        GameRun.Frames(10);
    }
}
