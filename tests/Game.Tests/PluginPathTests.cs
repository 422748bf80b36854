using Com.Zalsafen.Game.Manager;
using HTMLEngine.NGUI;
using UnityEngine;
using Xunit;

// The plug-in stand-ins as the game's own classes drive them: the chat window's html (HTMLEngine)
// and a pet moved by a yard toy's AI (iTween).
public class PluginPathTests
{
    private static int players;

    // A signed-in player, as LoginTests reaches it, unless one already is; true when this signed
    // in, so that SignOut leaves the game at LoginUI again for the tests that start there.
    private static bool SignIn()
    {
        GameRun.Boot();
        if (UIParent.GetUI<MainUI>() != null)
        {
            return false;
        }
        Assert.True(GameRun.Until(() => UIParent.GetUI<LoginUI>() != null));
        GameRun.Frames(5);
        LoginUI login = UIParent.GetUI<LoginUI>();
        login.OnClickBtnNew();
        login.inputNewNickName.value = "Plugger" + (++players);
        login.toggleNewMale.value = true;
        login.OnToggleNewMale();
        login.OnClickNewConfirm();
        Assert.True(GameRun.Until(() => login.tfRegisterEnd.gameObject.activeSelf));
        login.OnClickRegisterOK();
        Assert.True(GameRun.Until(() => UIParent.GetUI<MainUI>() != null));
        GameRun.Frames(30);
        return true;
    }

    // Switching account as LoginTests does: the guest binds a name and password and the game
    // starts over at LoginUI.
    private static void SignOut()
    {
        AccountTests.BindOnSwitch("plugger0" + players, "secret1");
    }

    [Fact]
    public void ChatHintsReachTheHtmlView()
    {
        bool signedIn = SignIn();
        // Opened as the park opens it; the callback hands over the window.
        ChatUI chat = null;
        UIParent.AddUIToLayer<ChatUI>(UILayerDef.FullScreenLayer, true, (path, name, obj, param) => chat = ((GameObject)obj).GetComponent<ChatUI>());
        Assert.True(GameRun.Until(() => chat != null));

        string first = chat.AddHintText("Rex used a bone on Bella");
        Assert.Equal(first, chat.html.html);
        Assert.Contains("Rex used a bone on Bella", chat.html.html);
        Assert.Equal(NGUIHTML.AutoScrollType.AUTO_TOP, chat.html.autoScroll);

        // The next line is appended and the small window follows the newest line.
        string second = chat.AddHintText("Bella threw a ball");
        Assert.Equal(first + second, chat.html.html);
        Assert.Equal(NGUIHTML.AutoScrollType.AUTO_BOTTOM, chat.html.autoScroll);
        UIParent.RemoveUI<ChatUI>();
        if (signedIn)
        {
            SignOut();
        }
    }

    // A yard toy's ride as the game plays it with the pet that the house places once the new
    // player has chosen it: the trapeze's tap runs the pet to the toy, iTween.MoveTo jumps it up
    // (oncomplete OnJumpComplete puts it on the swing), and after the swings iTween.MoveTo drops it
    // to the jump point, whose oncomplete (OnFallComplete) ends the ride.
    [Fact]
    public void TrapezeFallMovesThePetByITween()
    {
        // On a player of its own: the ride ends the pet's eating, which counts a meal for its tasks.
        GameRun.Player();
        string name;
        string pwd;
        PlayerSteps.NewGuestPastTheGuide("Plugger", out name, out pwd);
        NNPetAI pet = PetAICtrl.i.CurrPetAI;
        BagItem trapeze = PlayerSteps.Buy("42c01001");
        House.i.EnterYard();
        GameRun.Frames(5);

        // The yard trapeze "42c01001" (paint type 4, sub TRAPEZE 44, 60 high), placed from the bag.
        UIParent.GetUI<MenuUI>().OnClickYardPaint();
        Assert.True(GameRun.Until(() => BagUI.i != null));
        GameRun.Frames(2);
        PaintItemSrc paint = YardToyTests.Place(trapeze);
        BagUI.i.OnClickClose(null);
        GameRun.Frames(2);
        GameObject toy = paint.gameObject;
        Transform swing = toy.transform.Find("trapeze_swing");

        paint.CallOnTap();
        Assert.True(paint.IsUsed);
        Assert.True(pet.IsPlayInYard);
        Assert.True(GameRun.Until(() => pet.transform.parent == swing));
        Assert.True(pet.transform.position.y > 30f);

        Assert.True(GameRun.Until(() => !paint.IsUsed));
        // Dropped to the jump point: before the toy, at the far side of its collider.
        BoxCollider box = toy.GetComponent<BoxCollider>();
        Vector3 jumpPoint = toy.transform.position + toy.transform.rotation * new Vector3(0f, 0f, box.size.z / 2 + box.center.z);
        Assert.True(Vector3.Distance(jumpPoint, pet.transform.position) < 0.01f);
        Assert.False(pet.IsPlayInYard);
        House.i.EnterFloor1Lobby();
        PlayerSteps.BackToTheSharedPlayer(name, pwd);
    }
}
