using System.Linq;
using System.Text.Json.Nodes;
using Com.Zalsafen.Game.Manager;
using UnityEngine;
using Xunit;

// The pet's travel from the street's travel button against the server stand-in: a locked map, a
// map entered with bones, its board rolled to the end, the events and the pass paid once, the
// pet's mood raised by the board in the game too, and the way back to the street.
public class TravelTests
{
    private static GameServer.Account Me()
    {
        return GameRun.server.data.AccountOf(UserMgr.i.MyUserId);
    }

    // The notice shown, or waiting its turn behind others.
    public static bool Noticed(string text)
    {
        NoticeUI notice = UIParent.GetUI<NoticeUI>();
        System.Collections.Generic.List<NoticeUI.NoticeParam> queue = (System.Collections.Generic.List<NoticeUI.NoticeParam>)typeof(NoticeUI).GetField("noticeQue", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(notice);
        return notice.labText.text == text || queue.Any(p => p.desc == text);
    }

    // The street's travel button: the map list, after the travel's state asked for.
    private static void OpenMapList()
    {
        StreetTests.GoTo("gotoStreet");
        Assert.True(GameRun.Until(() => StreetScene.i != null && StreetUI.i != null));
        StreetMainUI main = StreetUI.i.mStreetMainUI;
        main.gameObject.SendMessage("OnBtnClick", main.m_BtnTravel);
        Assert.True(GameRun.Until(() => TravelUI.i != null && TravelMgr.i.passedCheck != -1));
        GameRun.Frames(3);
    }

    // Green Land paid with bones, no ticket held.
    private static void PayWithBones()
    {
        TravelUI.i.SelectType(1);
        TravelUI.i.TicketGo();
        Assert.True(GameRun.Until(() => PlayerSteps.Tip() != null));
        Assert.StartsWith(LocalLang.NO_ENOUGH_TICKET, PlayerSteps.Tip().m_lblText.text);
        PlayerSteps.ClickTipOK();
        Assert.True(GameRun.Until(() => TravelMapScene.i != null && Me().travelMap == 1 && Me().travelExit == 0));
        GameRun.Frames(5);
    }

    // Back home from the map list on the street.
    private static void Home(int level)
    {
        UIParent.RemoveUI<TravelShopUI>();
        UIParent.RemoveUI<TravelTakePhotoUI>();
        UIParent.RemoveUI<TravelLuckyNumberUI>();
        TravelUI.i.OnClickCloseBtn();
        PlayerSteps.SetLevel(level);
        StreetTests.GoTo("gotoLobby");
        Assert.True(GameRun.Until(() => House.i != null && PetAICtrl.i.CurrPetAI != null && MainUI.i != null && MainUI.i.gameObject.activeInHierarchy));
    }

    [Fact]
    public void MapEnteredWithBonesIsRolledToItsEndAndPaysItsPassOnce()
    {
        GameRun.Player();
        int level = UserMgr.i.MyUserData.m_nLv;
        PlayerSteps.SetLevel(1);
        int pet = UserMgr.i.MyUserData.CurSelPetData.m_PetId;
        GameRun.server.data.SetPetCare(UserMgr.i.MyUserId, pet, "emotion", 50);
        int mark = GameRun.Log.Length;
        OpenMapList();

        // Snow Land opens at level 5.
        TravelUI.i.SelectType(2);
        Assert.Equal("0/1", TravelUI.i.m_lblTicketNum.text);
        TravelUI.i.TicketGo();
        Assert.True(GameRun.Until(() => Noticed(string.Format(LocalLang.NEED_N_LV, 5))));

        // Without Green Land's ticket, 2 bones pay for its board.
        int bones = Me().bindMoney + Me().rmbMoney;
        int gold = Me().gameMoney;
        PayWithBones();
        Assert.Equal(bones - 2, Me().bindMoney + Me().rmbMoney);
        Assert.Equal(11, Me().travelBoard.Count);

        // Rolled until the pet stands on the end; each place landed on is paid by the server.
        for (int n = 0; n < 11 && Me().travelPassed == 0; n++)
        {
            int done = Me().travelDone.Count;
            Assert.True(GameRun.Until(() => TravelNoticeUI.IsAllDone && TravelMapScene.i.m_pointDataQuene.Count == 0 && !TravelMapScene.i.bIsInEvent));
            TravelMapScene.i.DoRand();
            Assert.True(GameRun.Until(() => Me().travelDone.Count > done));
        }
        Assert.Equal(1, Me().travelPassed);
        Assert.Contains(10, Me().travelDone);
        int won = Me().travelDone.Select(idx => Me().travelBoard[idx]).Where(e => (int)e["type"] == 14).Sum(e => (int)e["num"]);
        Assert.True(GameRun.Until(() => Me().travelExit == 1 && Me().travelScored && UserMgr.i.MyUserData.moneyData.Gold == Me().gameMoney));
        Assert.Equal(gold + won + GameServer.GameData.TravelPassGold, Me().gameMoney);
        Assert.Equal(Me().travelDone.Count, Me().travelExp);

        // The trip's end tells what the board gave: the energy and the souvenir of the events
        // landed on, and the pet's mood raised for each; then it offers to leave: back on the
        // street with the map list. The exit's answer carries the pet that travelled.
        Assert.True(GameRun.Until(() => PlayerSteps.Tip() != null && PlayerSteps.Tip().m_lblText.text.Contains(LocalLang.IF_EXIT_TRAVEL_MAP)));
        System.Collections.Generic.List<JsonNode> landed = Me().travelDone.Select(idx => (JsonNode)Me().travelBoard[idx]).ToList();
        int energy = landed.Where(e => (int)e["type"] == 7).Sum(e => (int)e["num"]);
        JsonNode item = landed.FirstOrDefault(e => (int)e["type"] == 4);
        string text = PlayerSteps.ClickTipOK();
        Assert.Equal(energy > 0, text.Contains(LocalLang.ENERGY + "x" + energy + "\n"));
        Assert.True(item == null || text.Contains(ItemMgr.i.GetStdItem(item["item_id"].ToString()).name + "x" + landed.Where(e => e["item_id"].ToString() == item["item_id"].ToString()).Sum(e => (int)e["num"]) + "\n"));
        Assert.Contains(LocalLang.PET_TRAVEL_END_ADD_EMOTION, text);
        Assert.Equal(50 + GameServer.GameData.TravelEmotion * landed.Count, (int)Me().pets[pet]["pets_data_json"]["emotion"]);
        Assert.Equal(pet, (int)Contests.Answer(mark, "travel", "7")["pets_data"]["pets_id"]);
        // The pet's mood raised by the board is the game's too, at home as well.
        Assert.Equal(50 + GameServer.GameData.TravelEmotion * landed.Count, UserMgr.i.MyUserData.GetPetData(pet).m_emotion.mValue);
        Assert.True(GameRun.Until(() => TravelMapScene.i == null && StreetScene.i != null && TravelUI.i != null));
        Home(level);
        Assert.Equal(50 + GameServer.GameData.TravelEmotion * landed.Count, UserMgr.i.MyUserData.GetPetData(pet).m_emotion.mValue);
    }

    // On the board: its shop sells the map's leaf and stamp, the lucky number pays its winning
    // boxes, the handbook lists the map's souvenirs; the player leaves by hand, and on the map
    // list the leaf and the stamp make the medal.
    [Fact]
    public void BoardShopLuckyNumberHandbookAndTheMedalCombined()
    {
        GameRun.Player();
        int level = UserMgr.i.MyUserData.m_nLv;
        // The test's own grant pays the board and the stamp in bones.
        Me().bindMoney += 4;
        OpenMapList();
        PayWithBones();

        // The shop of place 4, as the board opens it: two slots bought.
        int leaves = BagMgr.i.GetItemNumByItemId("20301072");
        int stamps = BagMgr.i.GetItemNumByItemId("20301073");
        int medals = BagMgr.i.GetItemNumByItemId("20301076");
        TravelShopUI.OpenUI();
        Assert.True(GameRun.Until(() => TravelShopUI.i != null));
        GameRun.Frames(3);
        foreach (int slot in new[] { 0, 1 })
        {
            TravelShopUI.i.m_arrShopWrapItem[slot].OnClickItem();
            PlayerSteps.ClickTipOK();
        }
        Assert.True(GameRun.Until(() => BagMgr.i.GetItemNumByItemId("20301072") == leaves + 1 && BagMgr.i.GetItemNumByItemId("20301073") == stamps + 1));
        Assert.False(((JsonObject)Me().travelShop["4"]).ContainsKey("0"));
        TravelShopUI.i.OnCloseBtn();

        // The lucky number of place 5: the winning boxes paid.
        // The game's own answer waited for, as the boxes that an earlier game left stand till then.
        int gold = Me().gameMoney;
        int asked = GameRun.Log.Length;
        TravelLuckyNumberUI.OpenUI();
        Assert.True(GameRun.Until(() => TravelLuckyNumberUI.i != null && ShopTests.Answered("minigame", "71", asked) == 1 && MiniGameMgr.i.luckyNumbers.Count == 4));
        GameRun.Frames(2);
        int[] wins = Me().miniTravelLucky.ToArray();
        foreach (LuckyNumberItem box in TravelLuckyNumberUI.i.luckyNumbers)
        {
            TravelLuckyNumberUI.i.OnClickBox(box.gameObject);
            GameRun.Frames(10);
        }
        Assert.True(GameRun.Until(() => Me().miniTravelLucky.Count == 0));
        Assert.Equal(gold + 100 * wins.Count(w => w == 1), Me().gameMoney);
        TravelLuckyNumberUI.i.OnBtnClick(TravelLuckyNumberUI.i.btnOK);

        // The handbook: the map's leaf and stamp.
        TravelMainUI.i.OnClickHandBook();
        Assert.True(GameRun.Until(() => UIParent.GetUI<TravelHandBookUI>() != null));
        GameRun.Frames(2);
        Assert.Equal(new[] { "20301072", "20301073" }, TravelMgr.i.GetTravelHandBookItemDataLtByType(1).Select(g => g.strId).OrderBy(id => id));
        // Snow Land picked by its row: its souvenirs fill the souvenir rows, two a row.
        TravelHandBookUI book = UIParent.GetUI<TravelHandBookUI>();
        TravelHandBookTypeUIWrapAttr snow = ShopTests.Cells<TravelHandBookTypeUIWrapAttr>(book.m_CountryContent).Single(r => r.gameObject.activeSelf && r.m_data.nMapId == 2);
        ShopTests.Touches(snow);
        snow.OnClickBtn();
        Assert.Equal(Vector3.one * 1.2f, snow.transform.localScale);
        TravelHandBookUIWrapItemAttr souvenirs = ShopTests.Cells<TravelHandBookUIWrapItemAttr>(book.m_SouvenirContent).First(r => r.gameObject.activeSelf);
        ShopTests.Touches(souvenirs);
        Assert.Equal(TravelMgr.i.GetTravelHandBookItemDataLtByType(2).Count, ShopTests.Cells<TravelHandBookUIWrapItemAttr>(book.m_SouvenirContent).Where(r => r.gameObject.activeSelf).SelectMany(r => r.handBookItems).Count(s => s.gameObject.activeSelf));
        book.OnClickClose();

        // Leaving by hand, with no place reached: the credit is asked for, then the exit.
        TravelMainUI.i.OnClickExit();
        Assert.True(GameRun.Until(() => PlayerSteps.Tip() != null));
        PlayerSteps.ClickTipOK();
        Assert.True(GameRun.Until(() => TravelMapScene.i == null && TravelUI.i != null && Me().travelExit == 1));
        GameRun.Frames(5);

        // The medal of Green Land from its leaf and stamp, on the row that the map list binds to it.
        // The finger's touch on the row reaches it, not the countries' list above.
        TravelCombineUIWrapItemAttr medal = ShopTests.Cells<TravelCombineUIWrapItemAttr>(TravelUI.i.m_CombinesContent)[0];
        ShopTests.Touches(medal);
        medal.OnClickItem();
        PlayerSteps.ClickTipOK();
        Assert.True(GameRun.Until(() => BagMgr.i.GetItemNumByItemId("20301076") == medals + 1));
        Assert.Equal(leaves, BagMgr.i.GetItemNumByItemId("20301072"));
        Assert.Equal(stamps, BagMgr.i.GetItemNumByItemId("20301073"));
        Assert.Equal(leaves, Me().bag.Values.Where(b => GameServer.GameData.Str(b, "item_id") == "20301072").Sum(b => GameServer.GameData.Int(b, "num")));
        Home(level);
    }

    // A board's entry takes its ticket (or, without one, is refused), a locked map none; a place's
    // event pays once, a repeat gets the same answer; a shop's slot sells once.
    [Fact]
    public void BoardTakesItsTicketPaysEachPlaceOnceAndSellsEachSlotOnce()
    {
        GameRun.Boot();
        GameRun.Other rover = new GameRun.Other("Rover", 1);
        GameServer.Account acc = GameRun.server.data.AccountOf(rover.userId);
        Assert.Equal("4", rover.Send("travel", "2", "\"map_id\":1,\"enter_type\":2,\"item_id\":\"20301070\",\"idx\":1")["ret_type"].ToString());
        Assert.Equal("1", rover.Send("travel", "2", "\"map_id\":2,\"enter_type\":1")["ret_type"].ToString());

        // A ticket won at the travel lucky number.
        while (acc.miniTravelLucky == null || !acc.miniTravelLucky.Contains(2))
        {
            rover.Send("minigame", "71");
        }
        string key = rover.Send("minigame", "72", "\"xysz_award\":2")["bag_data"].AsObject().Single().Key;
        Assert.Equal("0", rover.Send("travel", "2", "\"map_id\":1,\"enter_type\":2,\"item_id\":\"20301070\",\"idx\":" + key.Split('_')[1])["ret_val"].ToString());
        Assert.False(acc.bag.ContainsKey(key));
        Assert.Equal(11, acc.travelBoard.Count);

        int gold = acc.gameMoney;
        Assert.Equal(14, (int)rover.Send("travel", "1", "\"check_index\":0,\"type\":14")["type"]);
        Assert.Equal(gold + (int)acc.travelBoard[0]["num"], acc.gameMoney);
        Assert.Equal("1", rover.Send("travel", "1", "\"check_index\":0,\"type\":14")["ret_val"].ToString());
        Assert.Equal("0", rover.Send("travel", "1", "\"check_index\":0,\"type\":14,\"repeat\":1")["ret_val"].ToString());
        Assert.Equal(gold + (int)acc.travelBoard[0]["num"], acc.gameMoney);

        // The shop on place 4 sells the map's leaf for 10 gold, once.
        Assert.Equal("20301072", rover.Send("travel", "5", "\"shop_id\":4,\"idx\":0")["item_id"].ToString());
        Assert.Equal(gold + (int)acc.travelBoard[0]["num"] - 10, acc.gameMoney);
        Assert.Equal("1", rover.Send("travel", "5", "\"shop_id\":4,\"idx\":0")["ret_val"].ToString());
    }
}
