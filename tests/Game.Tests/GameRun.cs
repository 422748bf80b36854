using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;

// Runs the game as the start does: the server stand-in on the ports that the settings name, the
// scene "Global", and the frame loop; the game's log is kept for the tests to read.
public static class GameRun
{
    private static StringWriter log;
    private static GameServer.Server server;

    // LoadUI as the first frames left it, before the loading step moves on.
    public static LoadUI loadUI;
    public static Transform loadUIParent;
    public static Transform uiParent;
    public static string loadUILabel;
    public static float loadUIFill;

    public static string Log { get { lock (log) { return log.ToString(); } } }

    public static void Boot()
    {
        if (server != null)
        {
            return;
        }
        string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
        log = new StringWriter();
        Console.SetOut(TextWriter.Synchronized(log));
        server = new GameServer.Server();
        server.Start(18080, 18081);
        Application.LoadLevel("Global");
        Frames(45);
        loadUI = UnityEngine.Object.FindObjectsOfType<LoadUI>().FirstOrDefault();
        Until(() => loadUI == null || loadUI.lab.text != "0%");
        loadUIParent = loadUI == null ? null : loadUI.transform.parent;
        uiParent = Global.i.uiParent.transform;
        loadUILabel = loadUI == null ? null : loadUI.lab.text;
        loadUIFill = loadUI == null ? -1f : loadUI.loadProgressBg.fillAmount;
    }

    // The player that the tests share: a guest registered from LoginUI ("New account") who chose the
    // first pet in PetChooseUI, at MainUI. Registered once; each test starts and ends at MainUI.
    public static string plate;

    public static void Player()
    {
        Boot();
        if (plate != null)
        {
            return;
        }
        Until(() => UIParent.GetUI<LoginUI>() != null);
        Frames(5);
        LoginUI login = UIParent.GetUI<LoginUI>();
        // "New account" is clicked as NGUI delivers it, through the game's YxUIButton.
        GameObject btnNew = new GameObject("btnNew");
        YxUIButton button = btnNew.AddComponent<YxUIButton>();
        button.onClickCallBack = new EventDelegate(login, "OnClickBtnNew");
        UICamera.Notify(btnNew, "OnClick", null);
        Frames(2);
        login.inputNewNickName.value = "Tester";
        login.toggleNewMale.value = true;
        login.OnToggleNewMale();
        login.OnClickNewConfirm();
        Until(() => login.tfRegisterEnd.gameObject.activeSelf);
        plate = login.lblPlateVal.text;
        login.OnClickRegisterOK();
        Until(() => PetChooseUI.i != null);
        Frames(5);
        PetChooseUI choose = PetChooseUI.i;
        choose.OnClickAdopt(choose.wrapContent.data);
        choose.inputPetsName.value = "Rex";
        choose.toggleBoy.value = true;
        choose.OnToggleBoy();
        choose.OnClickPetsBtnOK();
        Until(() => UIParent.GetUI<PetChooseUI>() == null && Com.Zalsafen.Game.Tool.GameBridge.yxClient.IsEnterGame);
        Frames(30);
    }

    public static void Frames(int count)
    {
        for (int n = 0; n < count; n++)
        {
            EngineLoop.Step(1f / 30f);
        }
    }

    // Steps frames, giving the network its real time, until the condition holds (at most 20 s).
    public static bool Until(Func<bool> done)
    {
        DateTime end = DateTime.Now.AddSeconds(20);
        while (!done())
        {
            if (DateTime.Now > end)
            {
                return false;
            }
            EngineLoop.Step(1f / 30f);
            Thread.Sleep(5);
        }
        return true;
    }
}
