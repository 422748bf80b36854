using System;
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

    // The tip's OK button as its prefab wires it (as in LoginTests).
    private static void ClickTipOK()
    {
        Assert.True(GameRun.Until(() => UIParent.GetUI<TipUI>() != null && UIParent.GetUI<TipUI>().IsAct));
        TipUI tip = UIParent.GetUI<TipUI>();
        tip.gameObject.SendMessage("OnBtnClick", tip.m_BtnOK);
        GameRun.Frames(2);
    }

    // Switching account as LoginTests does: the guest binds a name and password and the game
    // starts over at LoginUI.
    private static void SignOut()
    {
        MainUI.i.OnClickSetting();
        Assert.True(GameRun.Until(() => SettingUI.i != null));
        SettingUI.i.OnClickSwitchAccount();
        ClickTipOK();
        Assert.True(GameRun.Until(() => UIParent.GetUI<BindAccountUI>() != null));
        GameRun.Frames(2);
        BindAccountUI bind = UIParent.GetUI<BindAccountUI>();
        bind.inputBindAccount.value = "plugger0" + players;
        bind.inputBindPsw.value = "secret1";
        bind.inputBindPswRepeat.value = "secret1";
        bind.inputBindEmail.value = "plugger0" + players + "@example.com";
        bind.OnClickBtnBindOk();
        ClickTipOK();
        Assert.True(GameRun.Until(() => Global.i != null && UIParent.GetUI<LoginUI>() != null && UIParent.GetUI<MainUI>() == null));
        GameRun.Frames(5);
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

    // The trapeze's end: after the last swing the yard toy's AI drops the pet to the ground with
    // iTween.MoveTo, whose oncomplete (OnFallComplete, sent to the toy) ends the ride. The run and
    // jump before it can't be reached: no scene load places GlobalParameters, so the house makes
    // no pet, and the AI tables lack the run's "move" behavior and the jump's "humer" state. So
    // PetAICtrl makes the pet (a new account's pet has no type yet, which the house skips), the
    // ride begins with the toy's tap (its run stops there), and the swing's completions are sent
    // as the swing's iTween sends them.
    [Fact]
    public void TrapezeFallMovesThePetByITween()
    {
        bool signedIn = SignIn();
        NNPetAI pet = PetAICtrl.i.CurrPetAI;
        if (pet == null)
        {
            PetAICtrl.i.InitAtSittingRoom();
            pet = PetAICtrl.i.GenPet(UserMgr.i.MyUserData.m_MainPetData);
            PetAICtrl.i.CurrPetAI = pet;
        }
        pet.transform.position = new Vector3(-60f, 0f, -200f);

        // The yard trapeze "42c01001" (paint type 4, sub TRAPEZE 44) and its swing.
        GameObject toy = new GameObject("42c01001");
        toy.transform.position = new Vector3(100f, 0f, 50f);
        GameObject swing = new GameObject("trapeze_swing");
        swing.transform.parent = toy.transform;
        PaintItemSrc paint = toy.AddComponent<PaintItemSrc>();
        paint.data = new BagItem();
        paint.data.sId = "42c01001";
        paint.data.nId = 0x42c01001;
        paint.data.std = new StdItem();
        paint.data.std.sId = "42c01001";
        paint.data.std.nId = 0x42c01001;

        try
        {
            paint.CallOnTap();
        }
        catch (NullReferenceException)
        {
            // The run to the toy: see above.
        }
        Assert.True(paint.IsUsed);
        Assert.True(pet.IsPlayInYard);

        for (int n = 0; n < 8; n++)
        {
            toy.SendMessage("SwingComplelte", swing);
        }
        GameRun.Frames(3);
        Assert.True(Vector3.Distance(new Vector3(100f, 0f, 50f), pet.transform.position) > 100f);
        Assert.True(paint.IsUsed);

        GameRun.Frames(15);
        Assert.True(Vector3.Distance(new Vector3(100f, 0f, 50f), pet.transform.position) < 0.01f);
        Assert.False(paint.IsUsed);
        Assert.False(pet.IsPlayInYard);
        UnityEngine.Object.Destroy(toy);
        if (signedIn)
        {
            SignOut();
        }
    }
}
