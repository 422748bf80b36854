using System.Linq;
using System.Reflection;
using Com.Zalsafen.Game.Manager;
using UnityEngine;
using Xunit;

// The login job against the server stand-in: the shared player, registered from LoginUI, is at MainUI
// with the user data the server gave; once it has a name and password, a wrong password shows
// LoginAction's failure text and the right one signs in again.
public class LoginTests
{
    private static string Label(object ui, string field)
    {
        FieldInfo info = ui.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        return ((UILabel)info.GetValue(ui)).text;
    }

    [Fact]
    public void RegisterThenSignInReachesMainUI()
    {
        // The shared player: a guest registered from LoginUI ("New account") who chose a pet.
        GameRun.Player();
        Assert.True(GameRun.Until(() => UIParent.GetUI<MainUI>() != null));
        string plate = GameRun.plate;
        Assert.Equal(plate, UserMgr.i.MyUserId.ToString());
        Assert.Equal("Tester", Label(MainUI.i.userUI, "userName"));
        // The gold the server gave (1000 at registration, less what the tests before this spent).
        Assert.Equal(UserMgr.i.MyUserData.moneyData.Gold.ToString(), Label(MainUI.i.userUI, "gold"));
        Assert.NotEmpty(PetDataMgr.i.GetPetDataByUserId(UserMgr.i.MyUserId));
        // Another player, registered as the game does, is seen by the server with the pet chosen.
        GameRun.Other other = new GameRun.Other("Other", 1);
        Assert.Equal("1", other.Send("pets", "1", "\"t_user_id\":" + other.userId)["pets_data"].AsObject().First().Value["type"].ToString());

        // A guest binds a name and password on switching account, and is signed out; a player that
        // a test before this bound is signed out at once.
        string name;
        string pwd;
        LoadMgr.i.TryGetAccount(out name, out pwd);
        if (string.IsNullOrEmpty(name))
        {
            name = "tester01";
            pwd = "secret1";
            AccountTests.BindOnSwitch(name, pwd);
        }
        else
        {
            AccountTests.SwitchAccount();
        }
        Assert.True(GameRun.Until(() => Global.i != null && UIParent.GetUI<LoginUI>() != null && UIParent.GetUI<MainUI>() == null));
        GameRun.Frames(5);

        LoginUI login = UIParent.GetUI<LoginUI>();
        login.OnClickBtnExist();
        login.inputAccount.value = name;
        login.inputPWD.value = "wrong99";
        login.OnClickBtnLogin();
        Assert.True(GameRun.Until(() => PlayerSteps.Tip() != null));
        Assert.Equal(LocalLang.LOGIN_FAIL, PlayerSteps.Tip().m_lblText.text);
        PlayerSteps.ClickTipOK();

        login.inputPWD.value = pwd;
        login.OnClickBtnLogin();
        // Back in the game as the tests after this one expect it: entered, not still loading.
        Assert.True(GameRun.Until(() => UIParent.GetUI<MainUI>() != null && Com.Zalsafen.Game.Tool.GameBridge.yxClient.IsEnterGame));
        GameRun.Frames(30);
        Assert.Equal(plate, UserMgr.i.MyUserId.ToString());
        Assert.Equal("Tester", Label(MainUI.i.userUI, "userName"));
    }
}
