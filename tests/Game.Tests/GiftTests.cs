using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using Xunit;

// Gifts between players: GiftUI sends one that the other player opens into its bag; a thanks and a
// gift from the other come with a ping, wait at the house's door, and each, tapped, is brought by
// the other's pet, which opens it (GiftReceiveUI, and cmd 7 or 4); the gift is thanked from
// GiftReceiveDialog; then the rules of the server's gifts.
public class GiftTests
{
    private static JsonObject GiftsOf(GameRun.Other other)
    {
        return other.Send("gift", "1", "\"max_id\":0")["gift_data"]["gift_data_json"].AsObject();
    }

    [Fact]
    public void GiftSentOpenedAndThanked()
    {
        GameRun.Player();
        string name;
        string pwd;
        PlayerSteps.NewGuestPastTheGuide("Giftee", out name, out pwd);
        GameRun.Other friend = new GameRun.Other("Friend", 1);
        UserData friendData = UserMgr.i.ParseUserData(JSONObject.Parse(friend.Send("user", "3", "\"t_user_id\":" + friend.userId).ToJsonString()).GetRecd<Hashtable>("user_data"), false);

        GiftUI.Open(GiftType.HOME, friendData);
        Assert.True(GameRun.Until(() => GiftUI.i != null && GiftUI.i.uiGrid.GetComponentsInChildren<GiftItem>().Length >= 3));
        GiftItem[] items = GiftUI.i.uiGrid.GetComponentsInChildren<GiftItem>();

        // Nothing chosen: an alert, and no request.
        int from = GameRun.Log.Length;
        GiftUI.i.OnSend();
        ShopTests.ClickTip(true);
        Assert.Equal(0, Home.Sent(from, "gift", "2"));

        // A rose for 20 gold.
        int gold = ShopTests.Gold;
        items.First(i => i.priceTxt.text == "20").OnClickIcon();
        GiftUI.i.OnSend();
        ShopTests.ClickTip(true);
        Assert.True(GameRun.Until(() => ShopTests.Answered("gift", "2", from) == 1));
        Assert.Equal(gold - 20, ShopTests.Gold);
        // Another, which the server refuses (its gold taken away by the test's own call): the gold
        // shown stays.
        GameServer.Account acc = GameRun.server.data.AccountOf(UserMgr.i.MyUserId);
        Home.Grant(true, -acc.gameMoney);
        GiftUI.i.OnSend();
        ShopTests.ClickTip(true);
        Assert.True(GameRun.Until(() => ShopTests.Answered("gift", "2", from) == 2));
        GameRun.Frames(2);
        Assert.Equal(gold - 20, ShopTests.Gold);
        Home.Grant(true, gold - 20);
        GiftUI.i.OnClose();
        GameRun.Frames(2);

        // The friend has it, and opening it puts the rose in the friend's bag.
        KeyValuePair<string, JsonNode> rose = GiftsOf(friend).Single(kv => kv.Value["user_id"].GetValue<int>() == UserMgr.i.MyUserId);
        Assert.Equal("61100040", rose.Value["item_id"].GetValue<string>());
        JsonObject opened = friend.Send("gift", "4", "\"id\":" + rose.Key);
        Assert.Equal(1, opened["bag_data"].AsObject().Single().Value["num"].GetValue<int>());

        // The friend thanks for the rose, then sends a teddy bear: both come with the next ping,
        // and the first shows at the house's door once the sender's pet is known.
        Assert.Equal("0", friend.Send("gift", "6", "\"id\":" + rose.Key + ",\"content\":\"" + Social.B64("Lovely") + "\"")["ret_val"].GetValue<string>());
        Assert.Equal("0", friend.Send("gift", "2", "\"t_user_id\":" + UserMgr.i.MyUserId + ",\"item_id\":\"61100041\",\"content\":\"" + Social.B64("Thanks") + "\"")["ret_val"].GetValue<string>());
        CallFunctions.PingPongData();
        Assert.True(GameRun.Until(() => House.i.doorGift.activeSelf));
        GiftData thanks = GiftMgr.i.GetFirstData();
        Assert.Equal(GiftState.BACK_TO_SEND, thanks.state);
        Assert.Equal("Lovely", thanks.sendWord);

        // A tap on the gift at the door: the friend's pet brings the thanks to the screen and opens
        // it (cmd 7), which gives nothing.
        int from2 = GameRun.Log.Length;
        TapDoorGift();
        Assert.True(GameRun.Until(() => GiftReceiveUI.i != null && ShopTests.Answered("gift", "7", from2) == 1));
        GameRun.Frames(2);
        Assert.Equal(thanks.GetContent(), GiftReceiveUI.i.receiveDialog.labSendWord.text);
        GiftReceiveUI.i.OnClose();
        GameRun.Frames(2);

        // The bear is next at the door; its messenger opens it (cmd 4) into the bag, and it is
        // thanked from the dialog: the friend gets the thanks.
        Assert.True(GameRun.Until(() => House.i.doorGift.activeSelf));
        GiftData teddy = GiftMgr.i.GetFirstData();
        Assert.Equal("61100041", teddy.itemId);
        Assert.Equal(friend.userId, teddy.userData.userId);
        int bears = BagMgr.i.GetItemNumByItemId("61100041");
        TapDoorGift();
        Assert.True(GameRun.Until(() => BagMgr.i.GetItemNumByItemId("61100041") == bears + 1));
        Assert.True(GameRun.Until(() => GiftReceiveUI.i != null));
        GameRun.Frames(2);
        Assert.Equal(teddy.GetContent(), GiftReceiveUI.i.receiveDialog.labSendWord.text);
        GiftReceiveUI.i.receiveDialog.OnClickThksBack();
        // The dialog's add button makes the gift's sender a friend.
        Assert.True(GiftReceiveUI.i.thksBackedDialog.gameOAdd.activeSelf);
        GiftReceiveUI.i.thksBackedDialog.OnClickAddFrd();
        Assert.True(GameRun.Until(() => FrdMgr.i.ContainsFrd(friend.userId)));
        GiftReceiveUI.i.thksBackedDialog.OnClickSendThksBack();
        Assert.True(GameRun.Until(() => GiftsOf(friend).Any(kv => kv.Value["item_id"].GetValue<string>() == "61100041" && kv.Value["state"].GetValue<int>() == GiftState.BACK_TO_SEND)));
        GiftReceiveUI.i.OnClose();
        GameRun.Frames(2);

        // At the next sign-in the ping brings no opened gift: the door waits for a new one, and
        // that one comes first.
        string bound = "lvl" + UserMgr.i.MyUserId;
        AccountTests.BindOnSwitch(bound, "pass16");
        AccountTests.SignInToGame(UIParent.GetUI<LoginUI>(), bound, "pass16");
        CallFunctions.PingPongData();
        GameRun.Frames(30);
        Assert.False(House.i.doorGift.activeSelf);
        Assert.Null(GiftMgr.i.GetFirstData());
        Assert.Equal("0", friend.Send("gift", "2", "\"t_user_id\":" + UserMgr.i.MyUserId + ",\"item_id\":\"61100040\",\"content\":\"\"")["ret_val"].GetValue<string>());
        CallFunctions.PingPongData();
        Assert.True(GameRun.Until(() => House.i.doorGift.activeSelf));
        Assert.Equal("61100040", GiftMgr.i.GetFirstData().itemId);
        AccountTests.SignInToMainUI(AccountTests.SwitchAccount(), name, pwd);
    }

    // A finger's tap on the gift at the house's door, as FingerGestures reports it to the room: the
    // door opens, and the sender's pet comes in as the messenger.
    public static void TapDoorGift()
    {
        Home.TapAt(House.i.doorGift);
        Assert.False(House.i.doorGift.activeSelf);
        Assert.True(GameRun.Until(() => UnityEngine.Object.FindObjectsOfType<NNPetAI>().Any(p => p.GiftDog)));
    }

    [Fact]
    public void GiftRulesPriceReceiverOpenOnceThanksOnce()
    {
        GameRun.Boot();
        GameRun.Other a = new GameRun.Other("GiverA", 1);
        GameRun.Other b = new GameRun.Other("GiverB", 1);

        // Only to another player, and only gifts of the catalogue.
        Assert.Equal("1", a.Send("gift", "2", "\"t_user_id\":" + a.userId + ",\"item_id\":\"61100040\",\"content\":\"\"")["ret_type"].GetValue<string>());
        Assert.Equal("1", a.Send("gift", "2", "\"t_user_id\":999999,\"item_id\":\"61100040\",\"content\":\"\"")["ret_type"].GetValue<string>());
        Assert.Equal("1", a.Send("gift", "2", "\"t_user_id\":" + b.userId + ",\"item_id\":\"20301001\",\"content\":\"\"")["ret_type"].GetValue<string>());

        // A bone gift while the bones last: bound bones first.
        for (int n = 0; n < GameServer.GameData.NewBindMoney; n++)
        {
            Assert.Equal("0", a.Send("gift", "2", "\"t_user_id\":" + b.userId + ",\"item_id\":\"61100041\",\"content\":\"\"")["ret_val"].GetValue<string>());
        }
        Assert.Equal("10003", a.Send("gift", "2", "\"t_user_id\":" + b.userId + ",\"item_id\":\"61100041\",\"content\":\"\"")["ret_type"].GetValue<string>());

        // Opened twice, one bear; a ping brings only the gifts above the id the client holds.
        string first = GiftsOf(b).First().Key;
        Assert.Single(b.Send("gift", "4", "\"id\":" + first)["bag_data"].AsObject());
        Assert.Empty(b.Send("gift", "4", "\"id\":" + first)["bag_data"].AsObject());
        Assert.Equal("1", a.Send("gift", "4", "\"id\":" + first)["ret_type"].GetValue<string>());
        int top = GiftsOf(b).Max(kv => int.Parse(kv.Key));
        Assert.Null(b.Send("ping_pong", "2", "\"gift_max_id\":" + top)["gift_data"]);
        Assert.Single(b.Send("ping_pong", "2", "\"gift_max_id\":" + (top - 1))["gift_data"]["gift_data_json"].AsObject());

        // Thanked once; the thanks gives the giver nothing to open.
        Assert.Equal("0", b.Send("gift", "6", "\"id\":" + first + ",\"content\":\"\"")["ret_val"].GetValue<string>());
        Assert.Equal("1", b.Send("gift", "6", "\"id\":" + first + ",\"content\":\"\"")["ret_type"].GetValue<string>());
        string thanks = GiftsOf(a).Single().Key;
        Assert.Equal(GiftState.BACK_TO_SEND, GiftsOf(a)[thanks]["state"].GetValue<int>());
        Assert.Empty(a.Send("gift", "4", "\"id\":" + thanks)["bag_data"].AsObject());
    }
}
