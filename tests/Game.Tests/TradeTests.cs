using System.Linq;
using System.Text.Json.Nodes;
using Com.Zalsafen.Game.Manager;
using UnityEngine;
using Xunit;

// The market (MainUI.OnClickMarket -> MarketUI, whose prefab holds TradeUI): another player's items
// are listed and bought with the shared player's gold and paid bones; the shared player puts an
// item on sale from the bag and withdraws it, and a pet from the add panel's pet list, which
// another player buys; then the rules of the server's market.
public class TradeTests
{
    // A listing put on sale by another player, with the item it bought for it: msg "trade" cmd 3.
    private static JsonObject PutOnSale(GameRun.Other seller, string itemId, int fee, int price, int priceType = 1)
    {
        JsonObject bought = seller.Send("shop", "2", "\"item_id\":\"" + itemId + "\",\"count\":1");
        string[] key = bought["bag_data"].AsObject().First().Key.Split('_');
        return seller.Send("trade", "3", "\"expire\":" + fee + ",\"type\":1,\"item_id\":\"" + key[0] + "\",\"idx\":\"" + key[1]
            + "\",\"pets_id\":0,\"price_type\":" + priceType + ",\"price\":" + price + ",\"des\":\"\",\"id\":0");
    }

    private static int GoldOf(GameRun.Other other)
    {
        return other.Send("user", "1", "\"pos_x\":0,\"pos_y\":0")["money_data"]["game_money"].GetValue<int>();
    }

    [Fact]
    public void MarketListsBuysPutsOnSaleAndWithdraws()
    {
        GameRun.Player();
        // A cookie of the player's own, for the listing that the fee in bones pays for.
        ShopTests.BuyGoods("20301001", 1);
        GameRun.Other seller = new GameRun.Other("Seller", 1);
        GameRun.server.data.Recharge(seller.userId, 2);
        Assert.Equal("0", PutOnSale(seller, "20301001", 0, 30)["ret_val"].GetValue<string>());
        Assert.Equal("0", PutOnSale(seller, "20301002", 1, 5000)["ret_val"].GetValue<string>());
        Assert.Equal("0", PutOnSale(seller, "20301002", 1, 3, 2)["ret_val"].GetValue<string>());
        GameServer.Account sellerAcc = GameRun.server.data.AccountOf(seller.userId);
        int sellerGold = GoldOf(seller);

        MainUI.i.OnClickMarket();
        Assert.True(GameRun.Until(() => MarketUI.i != null));
        TradeUI trade = TradeUI.i;
        Assert.Same(MarketUI.i.gameObject, trade.gameObject);
        TradeWrapItem[] rows = ShopTests.Cells<TradeWrapItem>(trade.wrapContent);
        MyTradeWrapItem[] mine = ShopTests.Cells<MyTradeWrapItem>(trade.myWrapContent);
        Assert.True(GameRun.Until(() => rows.Count(r => r.gameObject.activeSelf && (r.price.text == "30" || r.price.text == "5000" || r.price.text == "3")) == 3));

        // Too dear: the confirm, then a notice and no request.
        int from = GameRun.Log.Length;
        TradeWrapItem dear = rows.First(r => r.gameObject.activeSelf && r.price.text == "5000");
        dear.OnBtnClick(dear.btnBuy);
        ShopTests.ClickTip(true);
        GameRun.Frames(5);
        Assert.Equal(0, Home.Sent(from, "trade", "4"));

        // Bought with gold: the cookie to the bag, the price to the seller.
        int gold = ShopTests.Gold;
        int cookies = BagMgr.i.GetItemNumByItemId("20301001");
        TradeWrapItem cheap = rows.First(r => r.gameObject.activeSelf && r.price.text == "30");
        cheap.OnBtnClick(cheap.btnBuy);
        ShopTests.ClickTip(true);
        Assert.True(GameRun.Until(() => BagMgr.i.GetItemNumByItemId("20301001") == cookies + 1));
        Assert.True(GameRun.Until(() => ShopTests.Gold == gold - 30));
        Assert.Equal(sellerGold + 30, GoldOf(seller));
        Assert.DoesNotContain(rows, r => r.gameObject.activeSelf && r.price.text == "30");

        // A price in bones is paid from paid bones alone: with bound bones only (the test's own
        // call) the game refuses and sends nothing; with paid ones, they pay, the bound stay, and
        // the seller gets the price.
        GameServer.Account me = GameRun.server.data.AccountOf(UserMgr.i.MyUserId);
        System.Action asFound = MiniGameTests.SetBones(0, 7);
        TradeWrapItem inBones = rows.First(r => r.gameObject.activeSelf && r.price.text == "3");
        from = GameRun.Log.Length;
        inBones.OnBtnClick(inBones.btnBuy);
        ShopTests.ClickTip(true);
        Assert.True(Contests.Noted(LocalLang.TRADE.TRADE_NO_ENOUGH_BONE_BUY));
        Assert.Equal(0, Home.Sent(from, "trade", "4"));
        MiniGameTests.SetBones(6, 7);
        int sellerBones = sellerAcc.rmbMoney;
        inBones.OnBtnClick(inBones.btnBuy);
        ShopTests.ClickTip(true);
        Assert.True(GameRun.Until(() => ShopTests.Answered("trade", "4", from) == 1));
        Assert.Equal(new[] { 3, 7, sellerBones + 3 }, new[] { me.rmbMoney, me.bindMoney, sellerAcc.rmbMoney });
        asFound();

        // Put on sale from the bag on 31 December (the server's clock moved by the test's own
        // call; the day's first listing, its fee in gold): another player sees it.
        GameServer.GameData.SetClock(new System.DateTime(System.DateTime.Now.Year - 1, 12, 31, 12, 0, 0));
        try
        {
            // A price of 0, which the server refuses: the cookie stays in the bag.
            from = PickCookie(trade, "0");
            trade.OnAddPanelBtnClick(trade.btnConfirmAddItem);
            Assert.True(GameRun.Until(() => ShopTests.Answered("trade", "3", from) == 1));
            GameRun.Frames(2);
            Assert.Equal(cookies + 1, BagMgr.i.GetItemNumByItemId("20301001"));
            from = PickCookie(trade, "7");
            trade.OnAddPanelBtnClick(trade.btnConfirmAddItem);
            Assert.True(GameRun.Until(() => ShopTests.Answered("trade", "1", from) == 1));
            Assert.Equal(cookies, BagMgr.i.GetItemNumByItemId("20301001"));
            Assert.Equal(gold - 30 - 10, ShopTests.Gold);
            JsonObject listed = seller.Send("trade", "1", "\"id\":0,\"type\":1")["trade_data"].AsObject();
            Assert.Contains(listed, kv => kv.Value["price"].GetValue<int>() == 7 && kv.Value["trade_data_json"]["user_data"]["user_id"].GetValue<int>() == UserMgr.i.MyUserId);

            // 1 January: withdrawn from the player's own stall, the cookie comes back; put on sale
            // again, the gold fee is the day's first again, for the server as for the game.
            GameServer.GameData.SetClock(new System.DateTime(System.DateTime.Now.Year, 1, 1, 9, 0, 0));
            trade.OnBtnClick(trade.tabMyItems);
            Assert.True(GameRun.Until(() => mine[0].gameObject.activeSelf && !mine[0].myItemUp.IsEmpty));
            mine[0].myItemUp.AddItem();
            trade.OnBtnClick(trade.btnChoosePet);
            Assert.True(GameRun.Until(() => BagMgr.i.GetItemNumByItemId("20301001") == cookies + 1));
            Assert.Empty(seller.Send("trade", "1", "\"id\":0,\"type\":1")["trade_data"].AsObject().Where(kv => kv.Value["price"].GetValue<int>() == 7));
            from = PickCookie(trade, "8");
            Assert.Equal("10" + LocalLang.TRADE.TRADE_FEE_COIN, trade.lblFee.text);
            trade.OnAddPanelBtnClick(trade.btnConfirmAddItem);
            Assert.True(GameRun.Until(() => ShopTests.Answered("trade", "1", from) == 1));
            Assert.Equal(gold - 30 - 10 - 10, ShopTests.Gold);

            // The day's second listing takes a fee in bones, paid bones only: with bound bones
            // alone (the test's own call), the game refuses it and sends nothing; with a paid
            // bone, that bone pays it.
            asFound = MiniGameTests.SetBones(0, 2);
            from = PickCookie(trade, "8");
            trade.OnAddPanelBtnClick(trade.btnConfirmAddItem);
            Assert.True(Contests.Noted(LocalLang.TRADE.TRADE_NO_ENOUGH_BONE));
            me.rmbMoney = 1;
            MiniGameTests.ReadMoney();
            trade.OnAddPanelBtnClick(trade.btnConfirmAddItem);
            Assert.True(GameRun.Until(() => ShopTests.Answered("trade", "1", from) == 1));
            Assert.Equal(1, Home.Sent(from, "trade", "3"));
            Assert.Equal(new[] { 0, 2 }, new[] { me.rmbMoney, me.bindMoney });
            asFound();
        }
        finally
        {
            GameServer.GameData.SetClock(null);
        }

        trade.OnBtnClick(trade.btnClose);
        GameRun.Frames(5);
        Assert.Null(UIParent.GetUI<MarketUI>());
        Assert.False(BagUI.IsOpen);
    }

    // The cookie picked, priced, from the bag that the listing panel's add button opens; the log's
    // length before the confirm.
    private static int PickCookie(TradeUI trade, string price)
    {
        trade.OnBtnClick(trade.btnAddItem);
        Assert.True(GameRun.Until(() => BagUI.IsOpen));
        BagUI.FreshBagUI();
        ShopTests.Cells<BagItemAttr>(BagUI.i.wrapContent).First(c => c.mData != null && c.mData.sId == "20301001").OnClickItem();
        trade.priceInput.value = price;
        return GameRun.Log.Length;
    }

    // A pet put on sale by its row in the add panel's pet list (MyTradePetWrapItem.AddTradePet), the
    // market opened from MainUI, for two days (a fee of two paid bones, the test's own call giving
    // them, which leaves the day's gold fee to the test above); another player buys it, and the pet
    // is the buyer's, its price the seller's.
    [Fact]
    public void PetPutOnSaleByItsRowAndBought()
    {
        PetData pet = PetsTests.SecondPet();
        System.Action asFound = MiniGameTests.SetBones(2, 0);
        MainUI.i.OnClickMarket();
        Assert.True(GameRun.Until(() => MarketUI.i != null));
        TradeUI trade = TradeUI.i;
        GameRun.Frames(5);
        trade.OnBtnClick(trade.btnAddItem);
        trade.OnAddPanelBtnClick(trade.btnAddPets);
        MyTradePetWrapItem row = ShopTests.Cells<MyTradePetWrapItem>(trade.myPetsWrapContent)
            .First(r => r.gameObject.activeInHierarchy && ((TradeData)trade.myPetsWrapContent.ItemList[r.realIdx]).petData == pet);
        row.AddTradePet();
        Assert.Equal(pet.m_NickName, trade.lblItemName.text);
        trade.OnAddPanelBtnClick(trade.btnRightTime);
        trade.priceInput.value = "25";
        int from = GameRun.Log.Length;
        trade.OnAddPanelBtnClick(trade.btnConfirmAddItem);
        Assert.True(GameRun.Until(() => ShopTests.Answered("trade", "3", from) == 1));
        Assert.Null(UserMgr.i.MyUserData.GetPetData(pet.m_PetId));
        asFound();

        GameServer.Account me = GameRun.server.data.AccountOf(UserMgr.i.MyUserId);
        int gold = me.gameMoney;
        GameRun.Other buyer = new GameRun.Other("PetBuyer", 1);
        JsonObject listed = buyer.Send("trade", "1", "\"id\":0,\"type\":2")["trade_data"].AsObject();
        long id = listed.First(kv => kv.Value["trade_data_json"]["pets_data"]["pets_id"].GetValue<int>() == pet.m_PetId).Value["id"].GetValue<long>();
        Assert.Equal("0", buyer.Send("trade", "4", "\"id\":" + id)["ret_val"].GetValue<string>());
        Assert.NotNull(buyer.Send("user", "1", "\"pos_x\":0,\"pos_y\":0")["pets_data"][pet.m_PetId.ToString()]);
        Assert.Equal(gold + 25, me.gameMoney);

        trade.OnBtnClick(trade.btnClose);
        GameRun.Frames(5);
        Assert.Null(UIParent.GetUI<MarketUI>());
    }

    [Fact]
    public void MarketRulesFeesLimitsOwnersAndSoldListings()
    {
        GameRun.Boot();
        GameRun.Other a = new GameRun.Other("TraderA", 1);
        GameRun.Other b = new GameRun.Other("TraderB", 1);

        // The gold fee (fee 0) once a day, then the bone fees (of paid bones); five listings at
        // most, priced.
        GameRun.server.data.Recharge(a.userId, 4);
        JsonObject first = PutOnSale(a, "20301001", 0, 20);
        long id = first["trade_data"]["id"].GetValue<long>();
        Assert.Equal(GameServer.GameData.NewGameMoney - 10 - 10, first["money_data"]["game_money"].GetValue<int>());
        Assert.Equal("5", PutOnSale(a, "20301001", 0, 20)["ret_type"].GetValue<string>());
        Assert.Equal("3", PutOnSale(a, "20301001", 1, 0)["ret_type"].GetValue<string>());
        for (int n = 0; n < 4; n++)
        {
            Assert.Equal("0", PutOnSale(a, "20301001", 1, 20)["ret_val"].GetValue<string>());
        }
        Assert.Equal("4", PutOnSale(a, "20301001", 1, 20)["ret_type"].GetValue<string>());

        // Nobody buys their own listing or withdraws another's; a sold listing is gone.
        Assert.Equal("3", a.Send("trade", "4", "\"id\":" + id)["ret_type"].GetValue<string>());
        Assert.Equal("3", b.Send("trade", "5", "\"id\":" + id)["ret_type"].GetValue<string>());
        JsonObject bought = b.Send("trade", "4", "\"id\":" + id);
        Assert.Equal("20301001", bought["bag_data"]["item_id"].GetValue<string>());
        Assert.Equal("1", b.Send("trade", "4", "\"id\":" + id)["ret_type"].GetValue<string>());
        Assert.Equal("1", a.Send("trade", "5", "\"id\":" + id)["ret_type"].GetValue<string>());

        // One unit of a stack goes on sale; the rest stays in the bag.
        JsonObject stack = b.Send("shop", "2", "\"item_id\":\"20200040\",\"count\":3");
        string[] key = stack["bag_data"].AsObject().First().Key.Split('_');
        b.Send("trade", "3", "\"expire\":0,\"type\":1,\"item_id\":\"" + key[0] + "\",\"idx\":\"" + key[1] + "\",\"pets_id\":0,\"price_type\":1,\"price\":9,\"des\":\"\",\"id\":0");
        JsonObject bag = b.Send("bag", "1", "\"t_user_id\":" + b.userId)["bag_data"]["bag_data_json"].AsObject();
        Assert.Equal(29, bag[key[0] + "_" + key[1]]["num"].GetValue<int>());
        Assert.Contains(b.Send("trade", "6", "")["trade_data"].AsObject(), kv => kv.Value["trade_data_json"]["bag_data"]["num"].GetValue<int>() == 1);
    }
}
