using System.Linq;
using Com.Zalsafen.Game.Manager;
using UnityEngine;
using Xunit;

// The pet's travel from the street's travel button against the server stand-in: a locked map, a
// map entered with bones, its board rolled to the end, the events and the pass paid once, and
// the way back to the street.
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

    [Fact]
    public void MapEnteredWithBonesIsRolledToItsEndAndPaysItsPassOnce()
    {
        GameRun.Player();
        int level = UserMgr.i.MyUserData.m_nLv;
        PlayerSteps.SetLevel(1);
        StreetTests.GoTo("gotoStreet");
        Assert.True(GameRun.Until(() => StreetScene.i != null && StreetUI.i != null));
        StreetMainUI main = StreetUI.i.mStreetMainUI;
        main.gameObject.SendMessage("OnBtnClick", main.m_BtnTravel);
        Assert.True(GameRun.Until(() => TravelUI.i != null && TravelMgr.i.passedCheck != -1));
        GameRun.Frames(3);

        // Snow Land opens at level 5.
        TravelUI.i.SelectType(2);
        Assert.Equal("0/1", TravelUI.i.m_lblTicketNum.text);
        TravelUI.i.TicketGo();
        Assert.True(GameRun.Until(() => Noticed(string.Format(LocalLang.NEED_N_LV, 5))));

        // Without Green Land's ticket, 2 bones pay for its board.
        int bones = Me().bindMoney + Me().rmbMoney;
        int gold = Me().gameMoney;
        TravelUI.i.SelectType(1);
        TravelUI.i.TicketGo();
        Assert.True(GameRun.Until(() => PlayerSteps.Tip() != null));
        Assert.StartsWith(LocalLang.NO_ENOUGH_TICKET, PlayerSteps.Tip().m_lblText.text);
        PlayerSteps.ClickTipOK();
        Assert.True(GameRun.Until(() => TravelMapScene.i != null && Me().travelMap == 1));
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

        // The trip's end offers to leave: back on the street with the map list.
        Assert.True(GameRun.Until(() => PlayerSteps.Tip() != null && PlayerSteps.Tip().m_lblText.text.Contains(LocalLang.IF_EXIT_TRAVEL_MAP)));
        PlayerSteps.ClickTipOK();
        Assert.True(GameRun.Until(() => TravelMapScene.i == null && StreetScene.i != null && TravelUI.i != null));
        UIParent.RemoveUI<TravelShopUI>();
        UIParent.RemoveUI<TravelTakePhotoUI>();
        UIParent.RemoveUI<TravelLuckyNumberUI>();
        TravelUI.i.OnClickCloseBtn();
        PlayerSteps.SetLevel(level);
        StreetTests.GoTo("gotoLobby");
        Assert.True(GameRun.Until(() => House.i != null && PetAICtrl.i.CurrPetAI != null && MainUI.i != null && MainUI.i.gameObject.activeInHierarchy));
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
