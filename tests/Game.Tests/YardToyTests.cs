using System.Linq;
using Com.Zalsafen.Game.Manager;
using UnityEngine;
using Xunit;

// The yard toys: bought in the shop, placed from the yard's paint bag (BagUI, PaintUI's commit),
// a tap (RoomFG) on the trapeze runs the player's pet to it, swings it (YardToyBaseAI,
// PaintItemSrc) with PlayBallUI counting the swings against the best, and tells the server the
// play (pets cmd 18, the toy and the best count); the ball only shakes.
public class YardToyTests
{
    // The toy's row clicked in the open yard paint bag, placed where PaintUI put it.
    public static PaintItemSrc Place(BagItem toy)
    {
        Home.ClickCell(toy);
        Assert.True(GameRun.Until(() => UIParent.GetUI<PaintUI>() != null));
        PlayerSteps.Click(UIParent.GetUI<PaintUI>(), "OnClickCommit");
        Assert.True(GameRun.Until(() => UIParent.GetUI<PaintUI>() == null));
        Assert.Equal(Location.Yard, toy.location);
        return GameHelper.GetPaintMgr().GetPaintItemTransform(toy).GetComponent<PaintItemSrc>();
    }

    private static void Tap(Component toy)
    {
        House.i.roomFg.OnTapImpl(new TapGesture { Selection = toy.gameObject });
    }

    private static int PlaysSent(int from)
    {
        return GameRun.Log.Substring(from).Split('\n').Count(l => l.StartsWith("[HTTPClientManager.SendMsg]")
            && l.Contains("\"msg\":\"pets\"") && l.Contains("\"cmd\":\"18\"") && l.Contains("\"item_id\":\"42c01001\""));
    }

    [Fact]
    public void PetSwingsOnTheTrapezeAndTheBallOnlyShakes()
    {
        GameRun.Player();
        string name;
        string pwd;
        PlayerSteps.NewGuestPastTheGuide("Swinger", out name, out pwd);
        BagItem trapeze = PlayerSteps.Buy("42c01001");
        BagItem ball = PlayerSteps.Buy("41b010a0");
        House.i.EnterYard();
        GameRun.Frames(5);
        UIParent.GetUI<MenuUI>().OnClickYardPaint();
        Assert.True(GameRun.Until(() => BagUI.i != null));
        GameRun.Frames(2);
        PaintItemSrc swing = Place(trapeze);
        PaintItemSrc bigBall = Place(ball);
        BagUI.i.OnClickClose(null);
        GameRun.Frames(2);
        NNPetAI pet = PetAICtrl.i.CurrPetAI;

        // The ball: no play.
        int from = GameRun.Log.Length;
        Tap(bigBall);
        GameRun.Frames(5);
        Assert.False(pet.IsPlayInYard);
        Assert.Null(UIParent.GetUI<PlayBallUI>());

        // The trapeze: the pet swings eight times, a second tap meanwhile changes nothing.
        Tap(swing);
        Assert.True(swing.IsUsed && pet.IsPlayInYard);
        Assert.NotNull(UIParent.GetUI<PlayBallUI>());
        Assert.True(GameRun.Until(() => pet.transform.parent.name == "trapeze_swing"));
        Tap(swing);
        Assert.True(GameRun.Until(() => PlayBallUI.i.lblCurr.text == "3"));
        Assert.Equal("3", PlayBallUI.i.lblMax.text);
        Assert.True(GameRun.Until(() => !swing.IsUsed));
        Assert.False(pet.IsPlayInYard);
        Assert.Null(UIParent.GetUI<PlayBallUI>());
        Assert.True(GameRun.Until(() => GameRun.Log.Substring(from).Contains("\"msg\":\"pets\",\"cmd\":\"18\"")));
        Assert.Equal(1, PlaysSent(from));
        Assert.Contains("\"max_ball_play_count\":8", GameRun.Log.Substring(from));
        Assert.Equal(8, UserMgr.i.MyUserData.MaxBallPlayCount);

        // Again: eight swings beat no best, so none is sent.
        from = GameRun.Log.Length;
        Tap(swing);
        Assert.True(GameRun.Until(() => PlaysSent(from) == 1));
        Assert.Contains("\"max_ball_play_count\":0", GameRun.Log.Substring(from));

        House.i.EnterFloor1Lobby();
        PlayerSteps.BackToTheSharedPlayer(name, pwd);
    }
}
