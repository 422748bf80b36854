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

    // The find button on the closed box: its tween brings the box open. A box still closing after
    // a walk is let finish first, as the button does nothing while it moves.
    private static void OpenFind(StreetMainUI main)
    {
        Assert.True(GameRun.Until(() => main.m_FindState != UIState.Closing));
        if (main.m_FindState == UIState.Close)
        {
            main.gameObject.SendMessage("OnBtnClick", main.m_BtnFind);
        }
        Assert.True(GameRun.Until(() => main.m_FindState == UIState.Open));
    }

    // The find button: it opens the closed box, and the open box finds the plate typed in.
    public static void Find(StreetMainUI main, string plate)
    {
        OpenFind(main);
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

        // The find button opens the box, its tween bringing it open with the random button shown;
        // the box goes to the neighbor's plate; a plate past the street's last and one with a
        // letter are refused.
        StreetMainUI main = StreetUI.i.mStreetMainUI;
        main.gameObject.SendMessage("OnBtnClick", main.m_BtnFind);
        Assert.Equal(UIState.Opening, main.m_FindState);
        Assert.True(GameRun.Until(() => main.m_FindState == UIState.Open));
        Assert.True(main.m_BtnRand.activeSelf);
        Find(main, otherPlate.ToString());
        Assert.True(GameRun.Until(() => StreetMgr.i.m_nCurrPlate == otherPlate && StreetMgr.i.GetHomeInfoData(otherPlate) != null));
        Assert.Equal("Neighbor", StreetMgr.i.GetHomeInfoData(otherPlate).m_userdata.m_NickName);
        Find(main, (otherPlate + 1).ToString());
        Assert.Equal(string.Format(LocalLang.Street.STREET_TIP3, otherPlate + 1), PlayerSteps.ClickTipOK());
        Find(main, "1000a");
        Assert.Equal(LocalLang.Street.STREET_TIP2, PlayerSteps.ClickTipOK());

        // A finger held left of the centre walks the pet left, the cards of the houses before the
        // neighbor's showing in turn as each comes to the pet; held right, it walks back by them.
        System.Collections.Generic.List<int> cards = Walk(560, 60);
        Assert.True(cards.Count > 2);
        Assert.Equal(Enumerable.Range(0, cards.Count).Select(n => otherPlate - n), cards);
        Assert.Equal(0, StreetScene.i.m_curPet.m_Speed);
        cards = Walk(720, 60);
        Assert.True(cards.Count > 2);
        Assert.Equal(Enumerable.Range(cards[0], cards.Count), cards);

        // The walk closed the box; the find button opens it again.
        Assert.Equal(UIState.Close, main.m_FindState);
        Assert.False(main.m_BtnRand.activeSelf);
        main.gameObject.SendMessage("OnBtnClick", main.m_BtnFind);
        Assert.True(GameRun.Until(() => main.m_FindState == UIState.Open));

        main.gameObject.SendMessage("OnBtnClick", main.m_BtnBackHome);
        Assert.True(GameRun.Until(() => House.i != null && PetAICtrl.i.CurrPetAI != null && MainUI.i != null && MainUI.i.gameObject.activeInHierarchy));
        Assert.Null(UIParent.GetUI<StreetUI>());
    }

    // A finger held at x below the pets for the frames, then lifted: the plates whose cards showed.
    private static System.Collections.Generic.List<int> Walk(float x, int frames)
    {
        Vector2 at = new Vector2(x, Screen.height / 4);
        System.Collections.Generic.List<int> cards = new System.Collections.Generic.List<int> { StreetMgr.i.m_nCurrPlate };
        StreetFG.i.GetComponent<FingerDownDetector>().Raise(new FingerDownEvent { Position = at });
        for (int n = 0; n < frames; n++)
        {
            GameRun.Frames(1);
            if (cards[cards.Count - 1] != StreetMgr.i.m_nCurrPlate)
            {
                cards.Add(StreetMgr.i.m_nCurrPlate);
            }
        }
        StreetFG.i.GetComponent<FingerUpDetector>().Raise(new FingerUpEvent { Position = at });
        return cards;
    }

    // The question marks that the street places around the plate that the open find box goes to
    // (its Random seeded so that two are among its eight houses).
    private static QuestionMark[] Marks(StreetMainUI main, int plate)
    {
        // The box is open before the seed, so that no frame draws from Random before the find.
        OpenFind(main);
        Random.seed = 35;
        Find(main, plate.ToString());
        GameRun.Frames(2);
        ZoneUnit zones = StreetScene.i.m_ZoneUnit;
        return zones.house1.Concat(zones.house2).SelectMany(z => z.GetComponentsInChildren<QuestionMark>()).ToArray();
    }

    // The pet walked by the finger until the mark is on the screen, then a finger put down and
    // lifted at the mark's point, as StreetFG's detectors report it.
    private static void Tap(QuestionMark mark)
    {
        Camera camera = StreetScene.i.mainCamera.camera;
        Vector2 at = camera.WorldToScreenPoint(mark.GetComponent<Collider>().bounds.center);
        for (int n = 0; n < 40 && (at.x < 0 || at.x > Screen.width); n++)
        {
            Walk(at.x < 0 ? 560 : 720, 5);
            at = camera.WorldToScreenPoint(mark.GetComponent<Collider>().bounds.center);
        }
        Assert.InRange(at.x, 0, Screen.width);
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
            // Each mark stands over its own house, off the screen on its plate's side: the plates
            // before the player's to the left, those after it to the right.
            Assert.All(marks, m => Assert.True(m.transform.parent.GetComponent<ZoneItem>().m_nPlate < myPlate
                ? StreetScene.i.mainCamera.camera.WorldToScreenPoint(m.transform.position).x < 0
                : StreetScene.i.mainCamera.camera.WorldToScreenPoint(m.transform.position).x > Screen.width));
            Tap(marks[0]);
            Assert.True(GameRun.Until(() => UserMgr.i.MyUserData.QuestionMarkCnt == n));
        }
        // The day's fifth was the last: the other mark goes without a request, and the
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
