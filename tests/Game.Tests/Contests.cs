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
        MainUI.i.OnClickGoTo();
        UICamera.Notify(GotoElement("gotoStreet"), "OnClick", null);
        Assert.True(GameRun.Until(() => StreetScene.i != null && UIParent.GetUI<StreetUI>() != null));
        GameRun.Frames(5);
    }

    private static GameObject GotoElement(string sprite)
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

    // Back home, as the way home does from outside the house.
    public static void Home()
    {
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
}
