using System.Linq;
using Com.Zalsafen.Common.UI;
using System.Text.Json.Nodes;
using Com.Zalsafen.Game.Manager;
using UnityEngine;
using Xunit;

// The park from the street's go-to button against the server stand-in: the lobby lists the rooms
// of its table with their players, a room's row enters it, the quick enter joins the fullest, two players in a room see
// each other's pets (the other a row of the chat's player list), a double tap on the ground walks
// the player's pet there, a facility (whose use ends with its mood and exp) and a firework reach
// the other, and leaving is seen too. MainUI's water, paid in gold, reaches the other too.
public class ParkTests
{
    [Fact]
    public void LobbyListsTheRoomsAndTwoPlayersInOneSeeEachOther()
    {
        GameRun.Player();
        int level = UserMgr.i.MyUserData.m_nLv;
        GameRun.Other other = new GameRun.Other("Parker", 1);
        Social.Peer peer = new Social.Peer(other, "2");
        StreetTests.GoTo("gotoStreet");
        Assert.True(GameRun.Until(() => StreetScene.i != null && StreetUI.i != null));

        // Below level 10 the park is closed.
        PlayerSteps.SetLevel(9);
        StreetTests.GoTo("gotoPark");
        Assert.True(GameRun.Until(() => PlayerSteps.Tip() != null));
        Assert.Equal(string.Format(LocalLang.PARK_LEVEL_LIMIT_HINT, 10), PlayerSteps.Tip().m_lblText.text);
        PlayerSteps.ClickTipOK();
        PlayerSteps.SetLevel(10);
        StreetTests.GoTo("gotoPark");
        Assert.True(GameRun.Until(() => ParkLobbyUI.ins != null && ParkLobbyUI.ins.houseDataList.Count == 2));
        ParkLobbyHouseAttr[] rows = ShopTests.Cells<ParkLobbyHouseAttr>(ShopTests.Part<YxUIWrapContent>(ParkLobbyUI.ins, "wrapContent")).Where(r => r.gameObject.activeSelf).ToArray();
        Assert.Equal(new[] { "Park 1 0/20", "Park 2 1/20" }, rows.Select(r => r.mData.name + " " + ShopTests.Part<UILabel>(r, "houseNumber").text));

        // A room number that the lobby doesn't list is not found; room 2's row enters room 2.
        ShopTests.Part<UIInput>(ParkLobbyUI.ins, "parkNumberInput").value = "7";
        PlayerSteps.Click(ParkLobbyUI.ins, "SubmitParkNum");
        Assert.Equal(LocalLang.HOUSE_NOT_FOUND, PlayerSteps.ClickTipOK());
        UICamera.Notify(rows[1].gameObject, "OnClick", null);
        Assert.True(GameRun.Until(() => Park.ins != null && Park.ins.parkUi != null));
        peer.Send("park", "{\"msg\":\"park\",\"cmd\":\"4\",\"pets_id\":" + GameRun.server.data.AccountOf(other.userId).mainPetId + ",\"cloth\":\"\"}");
        Assert.True(GameRun.Until(() => Park.ins.userDogsDic.ContainsKey(other.userId.ToString()) && Park.ins.userDogsDic.ContainsKey(UserMgr.i.strMyUserId)));
        Assert.NotNull(peer.Got("\"" + UserMgr.i.strMyUserId + "\":{"));

        // The chat's player list shows the other and its pet, the one player besides the player, by
        // its row.
        Park.ins.parkUi.OpenPlayerListUI();
        Assert.True(GameRun.Until(() => UIParent.GetUI<ParkPlayerListUI>() != null));
        GameRun.Frames(2);
        ParkPlayerListUI list = UIParent.GetUI<ParkPlayerListUI>();
        ParkPlayerItem player = ShopTests.Cells<ParkPlayerItem>(ShopTests.Part<YxUIWrapContent>(list, "wrapContent")).Single(r => r.gameObject.activeSelf);
        Assert.Equal(new[] { "Parker", "Parker" }, new[] { player.lbNickName.text, player.lbPetName.text });
        list.OnClickClose();
        GameRun.Frames(2);

        // A double tap on the ground, on the side away from the other's pet, walks the player's pet
        // there (park cmd 7, which the other hears; the ground sends a walk at most once a second of
        // real time, the first a second after the park's start).
        System.Threading.Thread.Sleep(1000);
        NNPetAI mine = Park.ins.GetUserDogAi(UserMgr.i.strMyUserId);
        Vector3 spot = new Vector3(Park.ins.GetUserDog(other.userId.ToString()).position.x > 0 ? -400 : 400, 0, 100);
        DoubleTap(spot);
        float[] sent = ((string)peer.Got("\"cmd\":\"7\"")["park_data"]["position"]).Split(',').Select(float.Parse).ToArray();
        Assert.True(Mathf.Abs(sent[0] - spot.x) < 1 && Mathf.Abs(sent[2] - spot.z) < 1);
        Assert.True(GameRun.Until(() => Mathf.Abs(mine.transform.position.x - spot.x) < 1 && Mathf.Abs(mine.transform.position.z - spot.z) < 1));

        // The player's pet takes the quanquan; the other hears which facility. Its use ends with
        // the facility's mood and two exp for the pet.
        Assert.True(GameRun.Until(() => PetAICtrl.i.CurrPetAI != null));
        PetData pet = UserMgr.i.MyUserData.CurSelPetData;
        int mood = pet.m_emotion.mValue;
        System.Func<int> exp = () => Object.FindObjectsOfType<PickedExp>().Count(e => e.IsPetExp && e.PetId == pet.m_PetId);
        int orbs = exp();
        int mark = GameRun.Log.Length;
        UICamera.Notify(Park.ins.facilityMgr.transform.Find("quanquan").gameObject, "OnClick", null);
        Assert.Equal(1, (int)peer.Got("facilities_id")["park_data"]["facilities_id"]);
        Assert.True(ParkMgr.i.IsBusy(UserMgr.i.MyUserId));
        Assert.True(GameRun.Until(() => !ParkMgr.i.IsBusy(UserMgr.i.MyUserId)));
        Assert.Equal(System.Math.Min(mood + 10, pet.m_emotion.mMax), pet.m_emotion.mValue);
        Assert.True(GameRun.Until(() => Contests.Sent(mark, "pets", "18").Any(r => (int)r["emotion"] == pet.m_emotion.mValue)));
        Assert.Equal(orbs + 2, exp());

        // A firework of 1 bone is seen by the other; one of 20 is more bones than the player has
        // (19, the test's own call, given back after).
        System.Action asFound = MiniGameTests.SetBones(0, 19);
        int bones = UserMgr.i.MyUserData.moneyData.TotalBone;
        // The fireworks' buttons show only once the main button fans them out.
        GameObject[] fireworks = { ParkFireWorkUI.i.btn01, ParkFireWorkUI.i.btn02, ParkFireWorkUI.i.btn03, ParkFireWorkUI.i.btn04 };
        Assert.DoesNotContain(fireworks, b => b.activeSelf);
        ParkFireWorkUI.i.OnBtnClick(ParkFireWorkUI.i.btnMain);
        Assert.All(fireworks, b => Assert.True(b.activeSelf));
        ParkFireWorkUI.i.OnBtnClick(ParkFireWorkUI.i.btn01);
        PlayerSteps.ClickTipOK();
        Assert.Equal(1, (int)peer.Got("firework_id")["park_data"]["firework_id"]);
        Assert.True(GameRun.Until(() => UserMgr.i.MyUserData.moneyData.TotalBone == bones - 1));
        ParkFireWorkUI.i.OnBtnClick(ParkFireWorkUI.i.btn04);
        Assert.True(GameRun.Until(() => PlayerSteps.Tip() != null));
        Assert.Equal(string.Format(LocalLang.BUY_USE_BONE_LACK, bones - 1, 20), PlayerSteps.Tip().m_lblText.text);
        PlayerSteps.ClickTipOK();
        asFound();

        // Back to the street: the other sees the player leave.
        StreetTests.GoTo("gotoStreet");
        Assert.True(GameRun.Until(() => Park.ins == null && StreetScene.i != null));
        Assert.NotNull(peer.Got("\"cmd\":\"5\""));

        // The quick enter joins the room with the most players, room 2 again.
        StreetTests.GoTo("gotoPark");
        Assert.True(GameRun.Until(() => ParkLobbyUI.ins != null && ParkLobbyUI.ins.houseDataList.Count == 2));
        ParkLobbyUI.ins.gameObject.SendMessage("QuickEnterPark");
        Assert.True(GameRun.Until(() => Park.ins != null && Park.ins.userDogsDic.ContainsKey(other.userId.ToString())));
        LeaveForHome(peer, level);
    }

    // A double tap at the screen point where the park's camera shows the point, as its double tap
    // recognizer reports it: what the camera's ray meets first is the selection.
    private static void DoubleTap(Vector3 world)
    {
        Camera camera = Park.ins.parkCamera;
        Vector3 at = camera.WorldToScreenPoint(world);
        RaycastHit hit;
        Assert.True(Physics.Raycast(camera.ScreenPointToRay(at), out hit));
        TapGesture tap = new TapGesture { Position = at, Selection = hit.collider.gameObject };
        tap.Raycast.Hit3D = hit;
        camera.GetComponents<TapRecognizer>().Single(r => r.EventMessageName == "OnDoubleTap").Raise(tap);
    }

    // Out of the park to the street, the other player gone, the player's level given back, and home.
    private static void LeaveForHome(Social.Peer peer, int level)
    {
        StreetTests.GoTo("gotoStreet");
        Assert.True(GameRun.Until(() => Park.ins == null && StreetScene.i != null));
        peer.sfs.Disconnect();
        PlayerSteps.SetLevel(level);
        StreetTests.GoTo("gotoLobby");
        Assert.True(GameRun.Until(() => House.i != null && PetAICtrl.i.CurrPetAI != null && MainUI.i != null && MainUI.i.gameObject.activeInHierarchy));
    }

    // The answers to the player's waterings that the game got since the log held from characters.
    private static int Watered(int from)
    {
        return GameRun.Log.Substring(from).Split('\n').Count(l => l.StartsWith("{\"send\":") && l.Contains("\"msg\":\"park\"") && l.Contains("\"cmd\":\"3\""));
    }

    [Fact]
    public void WaterFromMainUIReachesTheOtherAndCostsGold()
    {
        GameRun.Player();
        GameServer.Account acc = GameRun.server.data.AccountOf(UserMgr.i.MyUserId);
        ParkInterProp water = ParkMgr.i.GetParkInterProp(ParkInterProp.ID_WATER);
        int gold = acc.gameMoney;
        int level = UserMgr.i.MyUserData.m_nLv;
        // Gold for two waterings and a half, set by the test's own call, read on signing in again.
        lock (GameRun.server.data.sync)
        {
            acc.gameMoney = 2 * water.cost + water.cost / 2;
        }
        AccountTests.SignInAgain();
        GameRun.Other other = new GameRun.Other("Gardener", 1);
        Social.Peer peer = new Social.Peer(other, "2");
        PlayerSteps.SetLevel(10);
        StreetTests.GoTo("gotoStreet");
        Assert.True(GameRun.Until(() => StreetScene.i != null && StreetUI.i != null));
        StreetTests.GoTo("gotoPark");
        Assert.True(GameRun.Until(() => ParkLobbyUI.ins != null && ParkLobbyUI.ins.houseDataList.Count > 0));
        ParkLobbyUI.ins.gameObject.SendMessage("QuickEnterPark");
        Assert.True(GameRun.Until(() => Park.ins != null && Park.ins.parkUi != null && MainUI.i.btnWater.activeSelf));
        peer.Send("park", "{\"msg\":\"park\",\"cmd\":\"4\",\"pets_id\":" + GameRun.server.data.AccountOf(other.userId).mainPetId + ",\"cloth\":\"\"}");
        Assert.True(GameRun.Until(() => Park.ins.userDogsDic.ContainsKey(other.userId.ToString()) && Park.ins.userDogsDic.ContainsKey(UserMgr.i.strMyUserId)));

        // Two waterings of the player's pet, each paid in coins as its prompt says, the first seen
        // by the other; the game's money is read once the socket's answer (which ParkAction logs)
        // has come.
        int mark = GameRun.Log.Length;
        for (int n = 1; n <= 2; n++)
        {
            MainUI.i.OnClickWater();
            string prompt = PlayerSteps.ClickTipOK();
            Assert.Equal(string.Format(LocalLang.WASH_BOME_STATE_HINT, water.cost), prompt);
            Assert.Contains(water.cost + " coins", prompt);
            Assert.True(GameRun.Until(() => acc.gameMoney == (2 - n) * water.cost + water.cost / 2 && Watered(mark) == n));
            Assert.Equal(acc.gameMoney, UserMgr.i.MyUserData.moneyData.Gold);
        }
        JsonObject seen = peer.Got("\"item_id\"");
        Assert.Equal(ParkInterProp.ID_WATER, (int)seen["park_data"]["item_id"]);
        Assert.Equal(UserMgr.i.MyUserId, (int)seen["park_data"]["t_user_id"]);

        // A third is more gold than is left: refused before it is sent.
        MainUI.i.OnClickWater();
        PlayerSteps.ClickTipOK();
        Assert.Equal(string.Format(LocalLang.BUY_USE_GLOD_LACK, water.cost / 2, water.cost), PlayerSteps.ClickTipOK());
        GameRun.Frames(10);
        Assert.Equal(water.cost / 2, acc.gameMoney);

        LeaveForHome(peer, level);
        lock (GameRun.server.data.sync)
        {
            acc.gameMoney = gold;
        }
        AccountTests.SignInAgain();
    }
}
