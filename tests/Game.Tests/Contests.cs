using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

// The steps that the contest, race, broad jump, show time and leaderboard tests share.
public static class Contests
{
    // To the street as MainUI's go-to list takes the player there.
    public static void ToStreet()
    {
        // The way out takes the pet that the home shows.
        Assert.True(GameRun.Until(() => PetAICtrl.i.PetListInCurScene(Com.Zalsafen.Game.Manager.UserMgr.i.MyUserId).Count > 0));
        MainUI.i.OnClickGoTo();
        UICamera.Notify(GotoElement("gotoStreet"), "OnClick", null);
        Assert.True(GameRun.Until(() => StreetScene.i != null && UIParent.GetUI<StreetUI>() != null));
        GameRun.Frames(5);
    }

    // MainUI's go-to element showing the sprite, as OnClickGoTo opens them.
    public static GameObject GotoElement(string sprite)
    {
        FieldInfo f = typeof(MainUI).GetField("gotoElementsAttrs", BindingFlags.Instance | BindingFlags.NonPublic);
        foreach (GotoElementAttr attr in (GotoElementAttr[])f.GetValue(MainUI.i))
        {
            if (!attr.IsNoneAttr && attr.GetComponent<UISprite>().spriteName == sprite)
            {
                return attr.gameObject;
            }
        }
        return null;
    }

    // One of StreetMainUI's buttons clicked in a frame, as NGUI delivers it.
    public static void StreetButton(string field)
    {
        StreetMainUI main = StreetUI.i.mStreetMainUI;
        GameObject button = (GameObject)typeof(StreetMainUI).GetField(field).GetValue(main);
        AccountTests.InFrame(() => main.SendMessage("OnBtnClick", button));
    }

    // Back home, as the way home does from outside the house (when the player is out).
    public static void Home()
    {
        if (House.i != null && House.i.IsInHouse && MainUI.i != null && MainUI.i.gameObject.activeInHierarchy)
        {
            return;
        }
        House.OpenScene();
        Assert.True(GameRun.Until(() => House.i != null && PetAICtrl.i.CurrPetAI != null && MainUI.i != null && MainUI.i.gameObject.activeInHierarchy));
        GameRun.Frames(5);
    }

    // The requests of msg (and cmd) that the game sent since mark, as it sent them.
    public static JsonObject[] Sent(int mark, string msg, string cmd = null)
    {
        const string tag = "[HTTPClientManager.SendMsg] ";
        return GameRun.Log.Substring(mark).Split('\n').Where(l => l.StartsWith(tag))
            .Select(l => (JsonObject)JsonNode.Parse(l.Substring(l.IndexOf(" : ", tag.Length) + 3)))
            .Where(o => o["msg"].ToString() == msg && (cmd == null || o["cmd"].ToString() == cmd)).ToArray();
    }

    // The notice shows the text, or has it waiting its turn.
    public static bool Noted(string text)
    {
        NoticeUI notice = UIParent.GetUI<NoticeUI>();
        FieldInfo queue = typeof(NoticeUI).GetField("noticeQue", BindingFlags.Instance | BindingFlags.NonPublic);
        return notice.labText.text == text || ((List<NoticeUI.NoticeParam>)queue.GetValue(notice)).Any(p => p.desc == text);
    }

    // The game loads the player's own data again, as at sign-in, and shows the home.
    public static void Reload()
    {
        Home();
        int asked = GameRun.Log.Length;
        Com.Zalsafen.Game.Tool.GameBridge.logicMgr.GetLogic<Com.Zalsafen.Game.Logic.LoadLogic>().GetUserData(null);
        Assert.True(GameRun.Until(() => GameRun.Log.IndexOf("EnterMyHouse", asked) >= 0));
        House.i.EnterFloor1Lobby();
        GameRun.Frames(10);
    }

    // The last answer of msg and cmd that the game got since mark, else null.
    public static JsonObject Answer(int mark, string msg, string cmd)
    {
        const string tag = "[HTTPClientManager.OnResponse] ";
        string line = GameRun.Log.Substring(mark).Split('\n').LastOrDefault(l => l.StartsWith(tag) && l.Contains("\"msg\":\"" + msg + "\",\"cmd\":\"" + cmd + "\""));
        return line == null ? null : (JsonObject)JsonNode.Parse(line.Substring(line.IndexOf(" : ", tag.Length) + 3));
    }
}
