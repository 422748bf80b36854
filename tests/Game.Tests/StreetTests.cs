using System.Linq;
using System.Reflection;
using Com.Zalsafen.Game.Manager;
using UnityEngine;
using Xunit;

// The street from MainUI's go-to button against the server stand-in: its records hold the players'
// plates, another player's pet walks in it, the find box jumps to a plate, and the player walks
// and goes back home; its question marks count, five a day.
public class StreetTests
{
    // MainUI's go-to element showing the sprite, as OnClickGoTo opens them, clicked.
    public static void GoTo(string sprite)
    {
        FieldInfo f = typeof(MainUI).GetField("gotoElementsAttrs", BindingFlags.Instance | BindingFlags.NonPublic);
        GotoElementAttr element = null;
        Assert.True(GameRun.Until(() => (element = ((GotoElementAttr[])f.GetValue(MainUI.i)).FirstOrDefault(a => !a.IsNoneAttr && a.GetComponent<UISprite>().spriteName == sprite)) != null));
        MainUI.i.OnClickGoTo();
        UICamera.Notify(element.gameObject, "OnClick", null);
    }

    public static void Find(StreetMainUI main, string plate)
    {
        main.gameObject.SendMessage("OnBtnClick", main.m_BtnFind);
        main.OnFindTweenFinish();
        main.m_InputFind.GetComponent<UIInput>().value = plate;
        main.gameObject.SendMessage("OnBtnClick", main.m_BtnFind);
    }

    [Fact]
    public void StreetShowsThePlayersFindsAPlateAndWalks()
    {
        GameRun.Player();
        GameRun.Other other = new GameRun.Other("Neighbor", 1);
        int otherPlate = GameRun.server.data.AccountOf(other.userId).plate;
        // The street that an earlier visit kept is dropped (the game's own hook for tests), so the
        // records are asked for again.
        StreetMgr.i.ClearNativeFileData();
        GoTo("gotoStreet");
        int myPlate = UserMgr.i.MyUserData.nPlate;
        Assert.True(GameRun.Until(() => StreetScene.i != null && StreetUI.i != null && StreetMgr.i.GetHomeInfoData(myPlate) != null));
        Assert.Equal("Tester", StreetMgr.i.GetHomeInfoData(myPlate).m_userdata.m_NickName);
        Assert.Equal(otherPlate, StreetMgr.i.m_nMaxPlate);
        // Other players' pets, those signed in lately, come walking along the street.
        System.Func<StreetPet> walker = () => Object.FindObjectsOfType<StreetPet>().FirstOrDefault(p => p.m_user != null && p.m_user.userId != UserMgr.i.MyUserId);
        Assert.True(GameRun.Until(() => walker() != null));
        Assert.Equal(GameRun.server.data.AccountOf(walker().m_user.userId).mainPetId, walker().m_user.m_nMainPetID);

        // The find box goes to the neighbor's plate; a plate past the street's last is refused.
        StreetMainUI main = StreetUI.i.mStreetMainUI;
        Find(main, otherPlate.ToString());
        Assert.True(GameRun.Until(() => StreetMgr.i.m_nCurrPlate == otherPlate && StreetMgr.i.GetHomeInfoData(otherPlate) != null));
        Assert.Equal("Neighbor", StreetMgr.i.GetHomeInfoData(otherPlate).m_userdata.m_NickName);
        Find(main, (otherPlate + 1).ToString());
        Assert.True(GameRun.Until(() => PlayerSteps.Tip() != null));
        Assert.Equal(string.Format(LocalLang.Street.STREET_TIP3, otherPlate + 1), PlayerSteps.Tip().m_lblText.text);
        PlayerSteps.ClickTipOK();

        // A finger held left of the centre walks the pet left; lifting it stops.
        StreetFG.i.OnFingerDownImpl(new FingerDownEvent { Position = new Vector2(0, Screen.height / 2) });
        GameRun.Frames(30);
        Assert.True(StreetScene.i.m_curPet.m_Speed > 0);
        StreetFG.i.OnFingerUpImpl(new FingerUpEvent { Position = new Vector2(0, Screen.height / 2) });
        Assert.Equal(0, StreetScene.i.m_curPet.m_Speed);

        main.gameObject.SendMessage("OnBtnClick", main.m_BtnBackHome);
        Assert.True(GameRun.Until(() => House.i != null && PetAICtrl.i.CurrPetAI != null && MainUI.i != null && MainUI.i.gameObject.activeInHierarchy));
        Assert.Null(UIParent.GetUI<StreetUI>());
    }

    // The question marks that the street places around the plate that the open find box goes to
    // (its Random seeded so that two are in sight).
    private static QuestionMark[] Marks(StreetMainUI main, int plate)
    {
        Random.seed = 629;
        Find(main, plate.ToString());
        GameRun.Frames(2);
        ZoneUnit zones = StreetScene.i.m_ZoneUnit;
        return zones.house1.Concat(zones.house2).SelectMany(z => z.GetComponentsInChildren<QuestionMark>()).ToArray();
    }

    // A finger put down and lifted at the mark's point on the screen, as StreetFG's detectors report it.
    private static void Tap(QuestionMark mark)
    {
        Vector2 at = StreetScene.i.mainCamera.camera.WorldToScreenPoint(mark.GetComponent<Collider>().bounds.center);
        StreetFG.i.GetComponent<FingerDownDetector>().Raise(new FingerDownEvent { Position = at });
        StreetFG.i.GetComponent<FingerUpDetector>().Raise(new FingerUpEvent { Position = at });
    }

    [Fact]
    public void QuestionMarksCountEachTapFiveADay()
    {
        GameRun.Player();
        GoTo("gotoStreet");
        int myPlate = UserMgr.i.MyUserData.nPlate;
        Assert.True(GameRun.Until(() => StreetScene.i != null && StreetUI.i != null && StreetMgr.i.GetHomeInfoData(myPlate) != null));
        StreetMainUI main = StreetUI.i.mStreetMainUI;
        // The find box opened on the player's plate, with the records around it loaded.
        Find(main, myPlate.ToString());
        Assert.True(GameRun.Until(() => main.m_FindState == UIState.Open));

        // Each tap counts on the server, one mark at a time.
        int from = GameRun.Log.Length;
        QuestionMark[] marks = null;
        for (int n = 1; n <= QuestionMark.MAX_CNT; n++)
        {
            marks = Marks(main, myPlate);
            Assert.Equal(2, marks.Length);
            Tap(marks[0]);
            Assert.True(GameRun.Until(() => UserMgr.i.MyUserData.QuestionMarkCnt == n));
        }
        // The day's fifth was the last: the other mark in sight goes without a request, and the
        // street places no more.
        Tap(marks[1]);
        GameRun.Frames(5);
        Assert.Equal(QuestionMark.MAX_CNT, Home.Sent(from, "user", "15"));
        Assert.Empty(Marks(main, myPlate));

        main.gameObject.SendMessage("OnBtnClick", main.m_BtnBackHome);
        Assert.True(GameRun.Until(() => House.i != null && PetAICtrl.i.CurrPetAI != null && MainUI.i != null && MainUI.i.gameObject.activeInHierarchy));
    }

    // A record holds its 20 plates from its number; the clothes that a player's request sent are
    // what the others see of its main pet.
    [Fact]
    public void RecordHoldsItsTwentyPlatesWithTheClothesSent()
    {
        GameRun.Player();
        GameRun.Other a = new GameRun.Other("Dresser", 1);
        GameRun.Other b = new GameRun.Other("Looker", 1);
        int plate = GameRun.server.data.AccountOf(a.userId).plate;
        int record = StreetMgr.GetRecordNo(plate);
        a.Send("street", "1", "\"start_plate\":" + record + ",\"main_pets_clothes\":\"10100040_2099-01-01\"");
        System.Text.Json.Nodes.JsonArray list = b.Send("street", "1", "\"start_plate\":" + record)["street_data"].AsArray();
        System.Text.Json.Nodes.JsonNode row = System.Linq.Enumerable.First(list, u => (int)u["user_id"] == a.userId);
        Assert.Equal("10100040_2099-01-01", (string)row["user_data_json"]["main_pets_clothes"]);
        Assert.All(list, u => Assert.InRange((int)u["plate"], record, record + 19));
        Assert.Empty(b.Send("street", "1", "\"start_plate\":" + (record + 20000))["street_data"].AsArray());
    }
}
