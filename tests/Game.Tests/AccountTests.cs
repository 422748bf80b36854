using System;
using System.Collections;
using System.IO;
using System.Reflection;
using Com.Zalsafen.Game.Manager;
using UnityEngine;
using Xunit;

// The account jobs through the game's own screens: switching a bound account and signing in again
// (a wrong password, find-password, the right password), the profile's nick on the main screen,
// photos kept in the phone's album, a head image from the phone's picker and the rating button.
public class AccountTests
{
    public static string Label(object ui, string field)
    {
        FieldInfo info = ui.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        return ((UILabel)info.GetValue(ui)).text;
    }

    // A click comes from NGUI's camera during a frame, as Unity delivers input; a scene load that
    // it starts happens at that frame's end.
    public static void InFrame(Action click)
    {
        Global.i.StartCoroutine(Deliver(click));
        GameRun.Frames(2);
    }

    private static IEnumerator Deliver(Action click)
    {
        yield return null;
        click();
    }

    // The tip's OK button as its prefab wires it: the button sends OnBtnClick with itself.
    public static string ClickTipOK()
    {
        Assert.True(GameRun.Until(() => PlayerSteps.Tip() != null));
        TipUI tip = PlayerSteps.Tip();
        string text = tip.m_lblText.text;
        InFrame(() => tip.gameObject.SendMessage("OnBtnClick", tip.m_BtnOK));
        return text;
    }

    // The bind view, once open, filled with the name and password and confirmed (its first
    // confirmation cancelled, which leaves OK working).
    private static void Bind(string name, string pwd)
    {
        Assert.True(GameRun.Until(() => UIParent.GetUI<BindAccountUI>() != null));
        GameRun.Frames(2);
        BindAccountUI bind = UIParent.GetUI<BindAccountUI>();
        bind.inputBindAccount.value = name;
        bind.inputBindPsw.value = pwd;
        bind.inputBindPswRepeat.value = pwd;
        bind.inputBindEmail.value = name + "@example.com";
        bind.OnClickBtnBindOk();
        ShopTests.ClickTip(false);
        bind.OnClickBtnBindOk();
        ClickTipOK();
    }

    // The player's name and password (the shared player's, or a test's own guest's); a guest binds
    // them first from the main screen's bind button. True when it was a guest.
    public static bool BindIfGuest(out string name, out string pwd)
    {
        LoadMgr.i.TryGetAccount(out name, out pwd);
        if (!string.IsNullOrEmpty(name))
        {
            return false;
        }
        name = "acct" + UserMgr.i.MyUserId;
        pwd = "pass16";
        MainUI.i.OnClickBind();
        Bind(name, pwd);
        Assert.True(GameRun.Until(() => UIParent.GetUI<BindAccountUI>() == null));
        return true;
    }

    // A guest switching account from the settings binds a name and password first, and the game
    // starts again at LoginUI.
    public static void BindOnSwitch(string name, string pwd)
    {
        MainUI.i.OnClickSetting();
        Assert.True(GameRun.Until(() => SettingUI.i != null));
        SettingUI.i.OnClickSwitchAccount();
        ClickTipOK();
        Bind(name, pwd);
        Assert.True(GameRun.Until(() => Global.i != null && UIParent.GetUI<LoginUI>() != null && UIParent.GetUI<MainUI>() == null));
        GameRun.Frames(5);
    }

    // Switches the bound account from the settings: its saved name goes and the game starts again
    // at LoginUI.
    public static LoginUI SwitchAccount()
    {
        MainUI.i.OnClickSetting();
        Assert.True(GameRun.Until(() => SettingUI.i != null));
        SettingUI.i.OnClickSwitchAccount();
        ClickTipOK();
        Assert.True(GameRun.Until(() => UIParent.GetUI<LoginUI>() != null && UIParent.GetUI<MainUI>() == null));
        GameRun.Frames(5);
        string name;
        string pwd;
        LoadMgr.i.TryGetAccount(out name, out pwd);
        Assert.Equal(string.Empty, name + pwd);
        return UIParent.GetUI<LoginUI>();
    }

    public static void SignIn(LoginUI login, string name, string pwd)
    {
        login.OnClickBtnExist();
        login.inputAccount.value = name;
        login.inputPWD.value = pwd;
        login.OnClickBtnLogin();
    }

    // Signs in from LoginUI, back at MainUI once the game is entered.
    public static void SignInToGame(LoginUI login, string name, string pwd)
    {
        SignIn(login, name, pwd);
        Assert.True(GameRun.Until(() => UIParent.GetUI<MainUI>() != null && Com.Zalsafen.Game.Tool.GameBridge.yxClient.IsEnterGame));
        GameRun.Frames(30);
    }

    public static void SignInToMainUI(LoginUI login, string name, string pwd)
    {
        SignInToGame(login, name, pwd);
        Assert.Equal(GameRun.plate, UserMgr.i.MyUserId.ToString());
    }

    // The shared player signs in again, bound first when a guest (which it goes on as), and reads
    // what the server keeps.
    public static void SignInAgain()
    {
        string name;
        string pwd;
        bool guest = BindIfGuest(out name, out pwd);
        SignInToMainUI(SwitchAccount(), name, pwd);
        if (guest)
        {
            LoadMgr.i.ClearAccount();
        }
    }

    [Fact]
    public void SwitchBoundAccountThenSignInAgain()
    {
        GameRun.Player();
        string name;
        string pwd;
        bool guest = BindIfGuest(out name, out pwd);
        // The preferences keep no plain password; the account file holds the one signed in with.
        Assert.NotEqual(pwd, PlayerPrefs.GetString("prefsRememberPWD"));
        LoginUI login = SwitchAccount();

        SignIn(login, name, "wrong16");
        Assert.Equal(LocalLang.LOGIN_FAIL, ClickTipOK());

        // Find-password knows the account, asked at once after the screen came up.
        login.OnClickFind();
        login.inputFindAccount.value = name;
        login.inputFindPsw.value = "newpw16";
        login.inputFindPswRepeat.value = "newpw16";
        login.OnClickBtnFindOK();
        Assert.Equal(LocalLang.FIND_SUCCESS_HINT, ClickTipOK());

        SignInToMainUI(login, name, pwd);
        Assert.Equal("Tester", Label(MainUI.i.userUI, "userName"));
        if (guest)
        {
            // The shared player goes on as the guest that it was (LoginTests binds it itself).
            LoadMgr.i.ClearAccount();
        }
    }

    [Fact]
    public void SavedNickShowsOnTheMainScreen()
    {
        GameRun.Player();
        MainUI.i.userUI.OnClickUserPhoto();
        Assert.True(GameRun.Until(() => SelfInfoUI.i != null));
        GameRun.Frames(2);
        SelfInfoUI info = SelfInfoUI.i;

        // Thirteen letters are more than a nick may have: an alert, nothing sent.
        info.Modify();
        info.nickName.input.value = "ThirteenChars";
        info.OnSave();
        Assert.Equal(string.Format(LocalLang.INPUT_CANT_MORE_THAN, "12"), ClickTipOK());

        foreach (string nick in new[] { "Tess", "Tester" })
        {
            info.Modify();
            info.nickName.input.value = nick;
            info.OnSave();
            ClickTipOK();
            Assert.True(GameRun.Until(() => Label(MainUI.i.userUI, "userName") == nick));
            Assert.Equal(nick, UserMgr.i.MyUserData.m_NickName);
            Assert.Equal(nick, info.nickName.lbValue.text);
        }
        info.Close();
        Assert.True(GameRun.Until(() => SelfInfoUI.i == null));
    }

    [Fact]
    public void PhotosAreKeptInTheAlbum()
    {
        GameRun.Player();
        string album = Path.Combine(Path.GetDirectoryName(Application.persistentDataPath), "Album");
        int had = Directory.Exists(album) ? Directory.GetFiles(album).Length : 0;
        for (int n = 1; n <= 2; n++)
        {
            PlayerSteps.Click(MainUI.i.userUI, "OnClickTakePhoto");
            // A click while the photo is being taken takes none.
            PlayerSteps.Click(MainUI.i.userUI, "OnClickTakePhoto");
            Assert.Equal(LocalLang.CAPTURE_SUC, PlayerSteps.ClickTipOK());
            GameRun.Frames(60);
            Assert.Null(PlayerSteps.Tip());
            Assert.Equal(had + n, Directory.GetFiles(album).Length);
        }
    }

    // A downloaded head, not the default one that the view draws first.
    private static bool ShowsAHead(UITexture icon)
    {
        return icon.mainTexture != null && !icon.mainTexture.name.StartsWith("npc_photo");
    }

    [Fact]
    public void AHeadImageFromThePickerIsKept()
    {
        GameRun.Player();
        UserData me = UserMgr.i.MyUserData;
        int ver = me.m_nHeadImgVer;
        MainUI.i.userUI.OnClickUserPhoto();
        Assert.True(GameRun.Until(() => SelfInfoUI.i != null));
        GameRun.Frames(2);

        // No picture chosen in the picker: nothing is uploaded.
        int from = GameRun.Log.Length;
        SelfInfoUI.i.OnClickModifyHead();
        GameRun.Frames(30);
        Assert.Equal(0, Home.Sent(from, "file", "2"));

        // Two pictures one after the other: each uploaded (file cmd 2), the head's version up.
        string photo = Path.Combine(Application.temporaryCachePath, "picked.png");
        try
        {
            for (int n = 1; n <= 2; n++)
            {
                Texture2D picture = new Texture2D(n * 40, 40);
                File.WriteAllBytes(photo, picture.EncodeToPNG());
                Environment.SetEnvironmentVariable("GAME_PHOTO", photo);
                SelfInfoUI.i.OnClickModifyHead();
                Assert.True(GameRun.Until(() => me.m_nHeadImgVer == ver + n));
            }
        }
        finally
        {
            Environment.SetEnvironmentVariable("GAME_PHOTO", null);
        }
        SelfInfoUI.i.Close();
        Assert.True(GameRun.Until(() => SelfInfoUI.i == null));

        // In the same session the new head is downloaded and shown in the profile reopened, and
        // in the top bar after a trip to the street.
        MainUI.i.userUI.OnClickUserPhoto();
        Assert.True(GameRun.Until(() => SelfInfoUI.i != null && ShowsAHead(SelfInfoUI.i.icon)));
        SelfInfoUI.i.Close();
        Assert.True(GameRun.Until(() => SelfInfoUI.i == null));
        Contests.ToStreet();
        Contests.StreetButton("m_BtnBackHome");
        Assert.True(GameRun.Until(() => House.i != null && MainUI.i != null && MainUI.i.gameObject.activeInHierarchy));
        UITexture head = (UITexture)typeof(UserUI).GetField("head", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(MainUI.i.userUI);
        Assert.True(GameRun.Until(() => ShowsAHead(head)));

        // Signed in again: the head of the second picture is downloaded and shown.
        SignInAgain();
        Assert.Equal(ver + 2, UserMgr.i.MyUserData.m_nHeadImgVer);
        head = (UITexture)typeof(UserUI).GetField("head", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(MainUI.i.userUI);
        Assert.True(GameRun.Until(() => head.mainTexture != null && head.mainTexture == UserMgr.i.MyUserData.headIcon));
    }

    [Fact]
    public void RatingButtonStaysHiddenAfterItsClickAndSigningInAgain()
    {
        GameRun.Player();
        // Cancelled: nothing sent.
        int from = GameRun.Log.Length;
        MainUI.i.OnClickStar5();
        ShopTests.ClickTip(false);
        Assert.Equal(0, Home.Sent(from, "user", "20"));
        Assert.False(UserMgr.i.MyUserData.isStar5);

        // Rated: the store opens, the server keeps it and the button hides.
        MainUI.i.OnClickStar5();
        ShopTests.ClickTip(true);
        Assert.True(GameRun.Until(() => ShopTests.Answered("user", "20", from) == 1));
        Assert.False(MainUI.i.mBtnStar5.activeSelf);

        SignInAgain();
        Assert.True(UserMgr.i.MyUserData.isStar5);
        Assert.False(MainUI.i.mBtnStar5.activeSelf);
    }
}
