using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using UnityEngine;

// Runs the game as the start does: the server stand-in on the ports that the settings name, the
// scene "Global", and the frame loop; the game's log is kept for the tests to read.
public static class GameRun
{
    private static StringWriter log;
    // The writer that the log is written through: it locks itself for each write.
    private static TextWriter logWriter;
    public static GameServer.Server server;

    // LoadUI as the first frames left it, before the loading step moves on.
    public static LoadUI loadUI;
    public static Transform loadUIParent;
    public static Transform uiParent;
    public static string loadUILabel;
    public static float loadUIFill;

    public static string Log { get { lock (logWriter) { return log.ToString(); } } }

    public static void Boot()
    {
        if (server != null)
        {
            return;
        }
        string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
        log = new StringWriter();
        logWriter = TextWriter.Synchronized(log);
        Console.SetOut(logWriter);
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

    // Another player, who talks to the server stand-in as the game does, without a client of its own.
    public sealed class Other
    {
        public int userId;
        public string loginRand;

        // A guest registered with the nick, who chose a pet of the type.
        public Other(string nick, int petType)
        {
            JsonObject login = GameRun.Send("{\"msg\":\"login\",\"cmd\":\"2\",\"nick_name\":\"" + Convert.ToBase64String(Encoding.UTF8.GetBytes(nick)) + "\",\"user_gender\":1}");
            userId = int.Parse(login["login_data"]["user_id"].GetValue<string>());
            loginRand = login["login_data"]["login_rand"].GetValue<string>();
            Send("pets", "2", "\"type\":" + petType + ",\"pets_sex\":1,\"pets_name\":\"" + Convert.ToBase64String(Encoding.UTF8.GetBytes(nick)) + "\"");
        }

        // A request with this player's cookies; fields is the rest of the JSON object's members.
        public JsonObject Send(string msg, string cmd, string fields = null)
        {
            return GameRun.Send("{\"msg\":\"" + msg + "\",\"cmd\":\"" + cmd + "\",\"cookie_data\":{\"cookie_user_id\":\"" + userId + "\",\"cookie_login_rand\":\"" + loginRand + "\"}" + (string.IsNullOrEmpty(fields) ? "" : "," + fields) + "}");
        }
    }

    public static JsonObject Send(string json)
    {
        return server.data.Answer((JsonObject)JsonNode.Parse(json), "");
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
