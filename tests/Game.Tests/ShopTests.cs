using System;
using System.Collections;
using System.Linq;
using System.Text.Json.Nodes;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;
using Xunit;

// The shop and the bag through their views: ShopUI lists the goods of each type and buys them with
// gold and bones; BagUI lists what was bought, uses a food, refuses a training food and sells;
// UserUI's power button opens the energy tab, whose goods are used as soon as they are bought.
public class ShopTests
{
    // The cells of a list, as its wrap took them from the prefab's children in its Awake.
    public static T[] Cells<T>(YxUIWrapContent wrap) where T : YxWrapItemAttr
    {
        return wrap.mChildren.Cast<T>().ToArray();
    }

    // The cells of a list that stand within its clip region.
    public static T[] InView<T>(YxUIWrapContent wrap) where T : YxWrapItemAttr
    {
        Vector4 clip = wrap.mPanel.finalClipRegion;
        return Cells<T>(wrap).Where(r =>
        {
            Vector3 p = wrap.ScrollView.transform.InverseTransformPoint(r.transform.position);
            return r.gameObject.activeInHierarchy && Mathf.Abs(p.x - clip.x) < clip.z / 2 && Mathf.Abs(p.y - clip.y) < clip.w / 2;
        }).ToArray();
    }

    // Where a cell stands on the screen, as the camera of its layer shows it.
    public static Vector3 ScreenPoint(Component cell)
    {
        return NGUITools.FindCameraForLayer(cell.gameObject.layer).WorldToScreenPoint(cell.transform.position);
    }

    // A finger at the cell's point touches that cell, not a row of another list over it.
    public static void Touches(Component cell)
    {
        Assert.True(UICamera.Raycast(ScreenPoint(cell)));
        Assert.Same(cell.gameObject, UICamera.lastHit.collider.gameObject);
    }

    // A finger put down on the cell, moved by move over three frames and lifted, as the scene's
    // finger detectors (on fg) report it.
    public static void DragCell(GameObject fg, YxWrapItemAttr cell, Vector2 move)
    {
        Vector3 at = ScreenPoint(cell);
        Vector2 from = new Vector2(at.x, at.y);
        fg.GetComponent<FingerDownDetector>().Raise(new FingerDownEvent { Position = from });
        for (int n = 1; n <= 3; n++)
        {
            GameRun.Frames(1);
            FingerMotionPhase phase = n == 1 ? FingerMotionPhase.Started : FingerMotionPhase.Updated;
            fg.GetComponent<FingerMotionDetector>().Raise(new FingerMotionEvent { Position = from + move * (n / 3f), Phase = phase });
        }
        fg.GetComponent<FingerUpDetector>().Raise(new FingerUpEvent { Position = from + move });
        GameRun.Frames(1);
    }

    // The tip's OK (or cancel) button as its prefab wires it: the button sends OnBtnClick with itself.
    public static void ClickTip(bool ok)
    {
        Assert.True(GameRun.Until(() => PlayerSteps.Tip() != null));
        TipUI tip = PlayerSteps.Tip();
        tip.gameObject.SendMessage("OnBtnClick", ok ? tip.m_BtnOK : tip.m_BtnCancel);
        GameRun.Frames(2);
    }

    // The answers to them that came back.
    public static int Answered(string msg, string cmd, int from)
    {
        return GameRun.Log.Substring(from).Split('\n').Count(l => l.StartsWith("[HTTPClientManager.OnResponse]")
            && l.Contains("\"msg\":\"" + msg + "\"") && l.Contains("\"cmd\":\"" + cmd + "\""));
    }

    // A field of a view that its prefab wires and the code keeps private.
    public static T Part<T>(object view, string field)
    {
        return (T)view.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(view);
    }

    public static int Gold
    {
        get { return UserMgr.i.MyUserData.moneyData.Gold; }
    }

    public static int Bones
    {
        get { return UserMgr.i.MyUserData.moneyData.TotalBone; }
    }

    // The shared player's bag as the server keeps it, by item id.
    public static int ServerNum(string itemId)
    {
        JsonObject bag = GameRun.Send("{\"msg\":\"bag\",\"cmd\":\"1\",\"t_user_id\":" + UserMgr.i.MyUserId + "}")["bag_data"]["bag_data_json"].AsObject();
        return bag.Where(kv => kv.Value["item_id"].GetValue<string>() == itemId).Sum(kv => kv.Value["num"].GetValue<int>());
    }

    public static void OpenShop()
    {
        MainUI.i.gameObject.SendMessage("OnClickShop");
        Assert.True(GameRun.Until(() => ShopUI.i != null));
        GameRun.Frames(2);
    }

    // The shop's tile of a good, on the page of its type and sub, the right arrow pressed until the
    // tile shows (a page shows six).
    public static GoodsItemAttr Tile(ShopUIWrapItemAttr[] rows, string itemId)
    {
        StdItem std = ItemMgr.i.GetStdItem(itemId);
        ShopUI.SelectType(std.shopTypeSub.type);
        ShopUI.SelectSub(std.shopTypeSub.sub);
        for (int page = 0; page < 4; page++)
        {
            foreach (ShopUIWrapItemAttr row in rows.Where(r => r.gameObject.activeSelf && r.mData != null))
            {
                int n = row.mData.mShopItems.FindIndex(i => i.sId == itemId);
                if (n >= 0)
                {
                    return row.goodsItems[n];
                }
            }
            PlayerSteps.Click(ShopUI.i, "OnClickRightArrow");
        }
        return null;
    }

    // A good bought as a player does: its tile clicked, the count set in ItemDetailUI, OK.
    public static void Buy(ShopUIWrapItemAttr[] rows, string itemId, int count)
    {
        UICamera.Notify(Tile(rows, itemId).gameObject, "OnClick", null);
        Assert.True(GameRun.Until(() => UIParent.GetUI<ItemDetailUI>() != null));
        GameRun.Frames(2);
        ItemDetailUI detail = UIParent.GetUI<ItemDetailUI>();
        for (int n = 1; n < count; n++)
        {
            detail.AddBuyCount();
        }
        detail.gameObject.SendMessage("OnClickOk");
        GameRun.Frames(2);
    }

    // The food bag opened from the menu.
    public static BagUI OpenBag()
    {
        UIParent.GetUI<MenuUI>().OnClickFeed();
        Assert.True(GameRun.Until(() => BagUI.IsOpen));
        return BagUI.i;
    }

    // The rows (their places in the list) that the list's view shows: those within its clip region.
    private static int[] Shown(ShopUIWrapItemAttr[] rows)
    {
        UIPanel panel = Part<YxUIWrapContent>(ShopUI.i, "itemWrap").mPanel;
        Vector4 clip = panel.finalClipRegion;
        return rows.Where(r => r.gameObject.activeSelf && Math.Abs(panel.transform.InverseTransformPoint(r.transform.position).x - clip.x) < clip.z / 2)
            .Select(r => r.realIdx).OrderBy(n => n).ToArray();
    }

    public static ShopUIWrapItemAttr[] ShopRows()
    {
        return Cells<ShopUIWrapItemAttr>(Part<YxUIWrapContent>(ShopUI.i, "itemWrap"));
    }

    // Goods bought through the shop, for a test that needs them in the bag.
    public static void BuyGoods(params object[] idCounts)
    {
        OpenShop();
        ShopUIWrapItemAttr[] rows = ShopRows();
        for (int n = 0; n < idCounts.Length; n += 2)
        {
            string id = (string)idCounts[n];
            int before = BagMgr.i.GetItemNumByItemId(id);
            Buy(rows, id, (int)idCounts[n + 1]);
            Assert.True(GameRun.Until(() => BagMgr.i.GetItemNumByItemId(id) == before + (int)idCounts[n + 1] * ItemMgr.i.GetStdItem(id).buyAddNum));
        }
        ShopUI.i.OnClickClose();
        GameRun.Frames(2);
    }

    // The food bag's cell that holds the item.
    public static BagItemAttr Cell(BagUI bag, string itemId)
    {
        return Cells<BagItemAttr>(bag.wrapContent).First(c => c.mData != null && c.mData.sId == itemId);
    }

    [Fact]
    public void ShopListsEachTypeAndBuysWithGoldAndBones()
    {
        GameRun.Player();
        OpenShop();
        ShopUIWrapTypeAttr[] types = Cells<ShopUIWrapTypeAttr>(Part<YxUIWrapContent>(ShopUI.i, "typeWrap"));
        ShopUIWrapSubAttr[] subs = Cells<ShopUIWrapSubAttr>(Part<YxUIWrapContent>(ShopUI.i, "subWrap"));
        ShopUIWrapItemAttr[] rows = ShopRows();
        ShopUI.MoveToIndex(0);
        // A finger's drag on a goods row scrolls the goods on, and not the types above them.
        Transform typeScroll = Part<YxUIWrapContent>(ShopUI.i, "typeWrap").ScrollView.transform;
        Vector3 typesAt = typeScroll.localPosition;
        Assert.Equal(new[] { 0, 1, 2 }, Shown(rows));
        DragCell(House.i.roomFg.gameObject, rows[1], new Vector2(-240, 0));
        Assert.Equal(new[] { 2, 3, 4 }, Shown(rows));
        Assert.Equal(typesAt, typeScroll.localPosition);
        // Each type tab but the recharge (4, PayTests), then its second sub tab: two goods or more,
        // each hot on the first sub.
        foreach (ShopUIWrapTypeAttr type in types.Where(t => t.mData.shopType != 4))
        {
            type.OnClick();
            Assert.True(rows[0].mData.mShopItems.Count >= 2, "hot goods of type " + type.mData.shopType);
            subs.First(s => s.mData.subIndex == 1).OnClick();
            Assert.Equal(1, ShopUI.CurSelectSubIndex);
            Assert.True(rows[0].mData.mShopItems.Count >= 2, "goods of type " + type.mData.shopType);
        }
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, types.Select(t => t.mData.shopType).ToArray());

        // The arrows: the right one pages the food tab's hot goods (rows of two, three rows a page)
        // on to the last row, the bubble shampoo, and no further; the left one back to the first
        // page and no further; on a sub that fits one page they move nothing.
        types[0].OnClick();
        YxUIWrapContent items = Part<YxUIWrapContent>(ShopUI.i, "itemWrap");
        int last = items.ItemList.Count - 1;
        Assert.Equal(new[] { 0, 1, 2 }, Shown(rows));
        PlayerSteps.Click(ShopUI.i, "OnClickRightArrow");
        Assert.Equal(new[] { 3, 4, 5 }, Shown(rows));
        for (int n = 0; n < last && !Shown(rows).Contains(last); n++)
        {
            PlayerSteps.Click(ShopUI.i, "OnClickRightArrow");
        }
        Assert.Equal(new[] { last - 2, last - 1, last }, Shown(rows));
        Assert.Equal(new[] { "21400101", "21400102" }, rows.Single(r => r.realIdx == last).mData.mShopItems.Select(i => i.sId));
        PlayerSteps.Click(ShopUI.i, "OnClickRightArrow");
        Assert.Equal(new[] { last - 2, last - 1, last }, Shown(rows));
        for (int n = 0; n < last && !Shown(rows).Contains(0); n++)
        {
            PlayerSteps.Click(ShopUI.i, "OnClickLeftArrow");
        }
        PlayerSteps.Click(ShopUI.i, "OnClickLeftArrow");
        Assert.Equal(new[] { 0, 1, 2 }, Shown(rows));
        subs.First(s => s.mData.subIndex == 1).OnClick();
        int[] firstPage = Shown(rows);
        PlayerSteps.Click(ShopUI.i, "OnClickRightArrow");
        Assert.Equal(firstPage, Shown(rows));

        // A sofa for gold, a lamp for bones.
        int gold = Gold;
        int bones = Bones;
        Buy(rows, "40100040", 1);
        Assert.True(GameRun.Until(() => BagMgr.i.GetItemNumByItemId("40100040") >= 1));
        Assert.Equal(gold - 80, Gold);
        Buy(rows, "40100041", 1);
        Assert.True(GameRun.Until(() => BagMgr.i.GetItemNumByItemId("40100041") >= 1));
        Assert.Equal(bones - 1, Bones);
        Assert.True(ServerNum("40100041") >= 1);
        // Two photo albums, which don't stack: a bag cell each, two in the bag.
        int albums = BagMgr.i.GetItemNumByItemId("41000101");
        Buy(rows, "41000101", 2);
        Assert.True(GameRun.Until(() => BagMgr.i.GetItemNumByItemId("41000101") == albums + 2));

        // One teddy bear more than the bones left (the mini games' winnings vary): refused before
        // any request.
        int from = GameRun.Log.Length;
        Buy(rows, "61100041", bones);
        GameRun.Frames(10);
        Assert.Equal(0, Home.Sent(from, "shop", "2"));
        Assert.Equal(bones - 1, Bones);

        ShopUI.i.OnClickClose();
        GameRun.Frames(2);
        Assert.Null(ShopUI.i);
        // The finger's next touch, on the room's floor at the screen's corner: the room, which took
        // the finger's drag on the goods as the interface's (YxBaseFG's first on UI), takes it again.
        GameObject room = House.i.roomFg.gameObject;
        room.GetComponent<FingerDownDetector>().Raise(new FingerDownEvent { Position = new Vector2(5, 5) });
        room.GetComponent<FingerUpDetector>().Raise(new FingerUpEvent { Position = new Vector2(5, 5) });
        GameRun.Frames(1);
    }

    [Fact]
    public void BagListsUsesAFoodAndSellsAnItem()
    {
        GameRun.Player();
        BuyGoods("20400040", 1, "20200040", 1, "20301001", 1, "20400040", 1);
        BagUI bag = OpenBag();
        BagItemAttr[] cells = Cells<BagItemAttr>(bag.wrapContent);
        BagUI.FreshBagUI();
        int held = BagMgr.i.GetItemsByBagTypeSub(UserMgr.i.strMyUserId, 0, 0).Count;
        Assert.True(held >= 3);
        Assert.Equal(held + "/15", bag.bagCapacity.text);
        BagItemAttr meal = cells.First(c => c.mData != null && c.mData.sId == "20400040");
        int meals = meal.mData.num;
        // The meal bought again is the same entry, by its key too.
        Assert.Same(meal.mData, BagMgr.i.GetItemByKey(meal.mData.key));

        // A meal is used outside training: one fewer, in the bag and on the server.
        int from = GameRun.Log.Length;
        meal.OnClickItem();
        Assert.True(GameRun.Until(() => Answered("bag", "5", from) == 1));
        Assert.Equal(1, Home.Sent(from, "bag", "5"));
        Assert.Equal(meals - 1, BagMgr.i.GetItemNumByItemId("20400040"));
        Assert.Equal(meals - 1, ServerNum("20400040"));

        // A training cookie is not: an alert, and nothing sent.
        from = GameRun.Log.Length;
        cells.First(c => c.mData != null && c.mData.sId == "20301001").OnClickItem();
        ClickTip(true);
        Assert.Equal(0, Home.Sent(from, "bag", "5"));

        // The "+" cell after the page's cells: a bag card bought for gold, five cells more.
        int gold = Gold;
        cells.First(c => c.gameObject.activeSelf && c.wrapData != null && c.wrapData.isLast).OnClickItem();
        ClickTip(true);
        Assert.True(GameRun.Until(() => bag.bagCapacity.text == held + "/20"));
        Assert.Equal(gold - 50, Gold);
        ClickTip(true);

        // Selling the milk: one confirm, the item leaves the bag; closing the bag commits the sale,
        // which pays the quoted price.
        gold = Gold;
        bag.OnClickRecycle();
        cells.First(c => c.mData != null && c.mData.sId == "20200040").OnClickItem();
        ClickTip(true);
        GameRun.Frames(5);
        Assert.Null(PlayerSteps.Tip());
        Assert.Equal(0, BagMgr.i.GetItemNumByItemId("20200040"));
        from = GameRun.Log.Length;
        bag.OnClickClose(null);
        Assert.True(GameRun.Until(() => Gold == gold + 10));
        Assert.Equal(1, Home.Sent(from, "bag", "3"));
        Assert.Equal(0, ServerNum("20200040"));
        Assert.True(GameRun.Until(() => !BagUI.IsOpen));
    }

    [Fact]
    public void BagRulesSaleOfHeldEntriesAndCardCells()
    {
        GameRun.Boot();
        GameRun.Other seller = new GameRun.Other("Vendor", 1);
        JsonObject bought = seller.Send("shop", "2", "\"item_id\":\"20200040\",\"count\":3");
        string key = bought["bag_data"].AsObject().First().Key;
        int gold = bought["money_data"]["game_money"].GetValue<int>();

        // The whole entry goes for the one price; a key the bag does not hold pays nothing.
        JsonObject sold = seller.Send("bag", "3", "\"item_id\":\"" + key + ",20200040_999999\"");
        Assert.Equal(gold + GameServer.GameData.SalePrice, sold["money_data"]["game_money"].GetValue<int>());
        Assert.DoesNotContain(key, seller.Send("bag", "1", "\"t_user_id\":" + seller.userId)["bag_data"]["bag_data_json"].AsObject().Select(kv => kv.Key));
        JsonObject again = seller.Send("bag", "3", "\"item_id\":\"" + key + "\"");
        Assert.Equal(gold + GameServer.GameData.SalePrice, again["money_data"]["game_money"].GetValue<int>());

        // Bag cards: each gives the page five cells more, which the bag's answer keeps.
        seller.Send("bag", "10", "\"bag_type\":1,\"bag_sub\":0");
        JsonObject card = seller.Send("bag", "10", "\"bag_type\":1,\"bag_sub\":0");
        Assert.Equal(GameServer.GameData.BaseCells + 2 * GameServer.GameData.CardCells, card["cell_cnt"]["1_0"].GetValue<int>());
        Assert.Equal(gold + GameServer.GameData.SalePrice - 100, card["money_data"]["game_money"].GetValue<int>());
        Assert.Equal(card["cell_cnt"].ToJsonString(), seller.Send("bag", "1", "\"t_user_id\":" + seller.userId)["bag_data"]["cell_cnt"].ToJsonString());
    }

    [Fact]
    public void PowerButtonBuysEnergyThatIsUsedAtOnce()
    {
        GameRun.Player();
        // Power down to 2 and two bones paid for, by the test's own calls, read on signing in again.
        GameServer.Account acc = GameRun.server.data.AccountOf(UserMgr.i.MyUserId);
        lock (GameRun.server.data.sync)
        {
            acc.power = 2;
            acc.powerTime = DateTime.Now;
        }
        GameRun.server.data.Recharge(UserMgr.i.MyUserId, 2);
        AccountTests.SignInAgain();
        UserData me = UserMgr.i.MyUserData;
        Assert.Equal(2, me.Power);
        int gold = Gold;
        int bones = Bones;

        MainUI.i.userUI.OnClickAddPower();
        Assert.True(GameRun.Until(() => ShopUI.i != null && ShopUI.CurSelectTypeIndex == 0 && ShopUI.CurSelectSubIndex == 4));
        GameRun.Frames(2);
        ShopUIWrapItemAttr[] rows = ShopRows();
        Assert.Equal(new[] { "20501001", "20501002" }, rows[0].mData.mShopItems.Select(i => i.sId).ToArray());
        Buy(rows, "20501001", 1);
        Assert.True(GameRun.Until(() => me.Power == 7 && acc.power == 7));
        Assert.Equal(gold - 30, Gold);
        Buy(rows, "20501002", 1);
        Assert.True(GameRun.Until(() => me.Power == 17 && acc.power == 17));
        Assert.Equal(bones - 2, Bones);
        Assert.Equal(0, BagMgr.i.GetItemNumByItemId("20501001") + BagMgr.i.GetItemNumByItemId("20501002"));
        Assert.Equal("17/" + me.MaxPower, Part<UILabel>(MainUI.i.userUI, "userPower").text);

        // More than the bones left: refused before any request.
        int from = GameRun.Log.Length;
        Buy(rows, "20501002", (bones - 2) / 2 + 1);
        GameRun.Frames(10);
        Assert.Equal(0, Home.Sent(from, "shop", "2"));
        ShopUI.i.OnClickClose();
        GameRun.Frames(2);
        Assert.Null(ShopUI.i);
        lock (GameRun.server.data.sync)
        {
            acc.power = GameServer.GameData.MaxPower;
        }
    }

    // Each kind of bag item used from the food bag (bag cmd 5, answered by its kind): the bag card
    // gives the page five cells, the adopt card a pet place for good, the activity box its meals
    // (refused in the bathroom, away from where it is played), and the amulet fills the pet and
    // drops coins that pay as they are picked up.
    [Fact]
    public void EachKindOfBagItemIsUsed()
    {
        GameRun.Player();
        BuyGoods("60500001", 1, "60200001", 1, "20d00001", 1, "22400001", 1);
        BagUI bag = OpenBag();
        BagUI.FreshBagUI();
        // The "+" cell, at the page's end, with a bag card held: the card is used on the page.
        int grid = BagMgr.i.GetBagGrid(0, 0);
        bag.wrapContent.MoveRelative(grid);
        Cells<BagItemAttr>(bag.wrapContent).First(c => c.gameObject.activeSelf && c.wrapData != null && c.wrapData.isLast).OnClickItem();
        ClickTip(true);
        Assert.Equal(LocalLang.BAG_EXT_CARD_USE_SUCESS, PlayerSteps.ClickTipOK());
        Assert.Equal(grid + 5, BagMgr.i.GetBagGrid(0, 0));
        Assert.Equal(0, BagMgr.i.GetItemNumByItemId("60500001"));

        // The adopt card, confirmed: a place more, as the user data read again still has it.
        int places = UserMgr.i.MyUserData.maxAdoptNumberForever;
        Cell(bag, "60200001").OnClickItem();
        ClickTip(true);
        Assert.True(GameRun.Until(() => UserMgr.i.MyUserData.maxAdoptNumberForever == places + 1));
        GameBridge.logicMgr.GetLogic<UserLogic>().GetUserInfo(UserMgr.i.MyUserId, false);
        GameRun.Frames(30);
        Assert.Equal(places + 1, UserMgr.i.MyUserData.maxAdoptNumberForever);

        // The activity box is refused in the bathroom, where nothing is played; in the lobby it
        // gives its two meals.
        bag.OnClickClose(null);
        House.i.EnterFloor1BathRoom();
        GameRun.Frames(10);
        bag = OpenBag();
        int from = GameRun.Log.Length;
        Cell(bag, "20d00001").OnClickItem();
        GameRun.Frames(5);
        Assert.True(Contests.Noted(LocalLang.ENTER_LOBBY_PLAY_BALL));
        Assert.Equal(0, Home.Sent(from, "bag", "5"));
        bag.OnClickClose(null);
        House.i.EnterFloor1Lobby();
        GameRun.Frames(10);
        bag = OpenBag();
        int meals = BagMgr.i.GetItemNumByItemId("20400040");
        Cell(bag, "20d00001").OnClickItem();
        Assert.True(GameRun.Until(() => BagMgr.i.GetItemNumByItemId("20400040") == meals + 2));
        Assert.Equal(0, BagMgr.i.GetItemNumByItemId("20d00001"));

        // The amulet on the chosen pet: the bag closes on its coins, which pay once picked up.
        PetData pet = GlobalParameters.CurSelectedPetData;
        int gold = Gold;
        Cell(bag, "22400001").OnClickItem();
        Assert.True(GameRun.Until(() => !BagUI.IsOpen && PetAICtrl.i.ItemTier.GetComponentsInChildren<PickedCoin>().Length > 0));
        Assert.Equal(PetGrowMgr.i.GetDataByLv(pet.level).m_nEatMax, pet.m_eat.mValue);
        foreach (PickedCoin coin in PetAICtrl.i.ItemTier.GetComponentsInChildren<PickedCoin>())
        {
            House.i.roomFg.OnFingerDownImpl(new FingerDownEvent { Selection = coin.gameObject });
        }
        Assert.True(GameRun.Until(() => Gold == gold + 20));
        Assert.Equal(0, ServerNum("22400001"));
    }

    // A good sold in a limited count (its purchase answered with its bag index row): its tile
    // counts down with each one bought; sold out, a third is refused before any request.
    [Fact]
    public void LimitedGoodCountsDownToSoldOut()
    {
        GameRun.Player();
        // The bag index, which the game asks for a while after entering.
        Assert.True(GameRun.Until(() => BagIdxMgr.i.GetBagIdxData("20400041") != null));
        OpenShop();
        ShopUIWrapItemAttr[] rows = ShopRows();
        Assert.Equal(string.Format(LocalLang.GOODS_COUNT_LEFT, 2), Part<UILabel>(Tile(rows, "20400041"), "leftLable").text);
        for (int left = 1; left >= 0; left--)
        {
            Buy(rows, "20400041", 1);
            Assert.True(GameRun.Until(() => BagIdxMgr.i.GetBagIdxData("20400041").nowSaleCnt == 2 - left));
            GameRun.Frames(2);
            Assert.Equal(left > 0 ? string.Format(LocalLang.GOODS_COUNT_LEFT, left) : LocalLang.SALED_OUT, Part<UILabel>(Tile(rows, "20400041"), "leftLable").text);
        }
        int from = GameRun.Log.Length;
        Buy(rows, "20400041", 1);
        GameRun.Frames(5);
        Assert.True(Contests.Noted(string.Format(LocalLang.GOOD_IS_SOLD_OUT, ItemMgr.i.GetStdItem("20400041").name)));
        Assert.Equal(0, Home.Sent(from, "shop", "2"));
        Assert.Equal(2, ServerNum("20400041"));
        ShopUI.i.OnClickClose();
        GameRun.Frames(2);
    }

    // A full food bag takes no good that it does not hold, whatever unbound goods are in it: the
    // shop refuses it before any request (a player of its own, its bag filled with other foods).
    [Fact]
    public void FullBagRefusesAGoodThatItDoesNotHold()
    {
        GameRun.Player();
        string name;
        string pwd;
        PlayerSteps.NewGuestPastTheGuide("Hoarder", out name, out pwd);
        string[] foods = { "20301001", "20400040", "20200040", "61100040", "20100101", "20100102", "20200101", "20200102", "20400101", "21400101", "21500101", "21500102", "22400001", "20d00001", "62200001", "62200002" };
        System.Collections.Generic.List<string> left = foods.Where(id => BagMgr.i.GetDataByItemId(id) == null).ToList();
        while (BagMgr.i.GetItemsByBagTypeSub(UserMgr.i.strMyUserId, 0, 0).Count < BagMgr.i.GetBagGrid(0, 0))
        {
            PlayerSteps.Buy(left[0]);
            left.RemoveAt(0);
        }
        OpenShop();
        int from = GameRun.Log.Length;
        Buy(ShopRows(), left[0], 1);
        Assert.Equal(LocalLang.BAG_NO_MORE_SPACE, PlayerSteps.ClickTipOK());
        Assert.Equal(0, Home.Sent(from, "shop", "2"));
        ShopUI.i.OnClickClose();
        GameRun.Frames(2);
        PlayerSteps.BackToTheSharedPlayer(name, pwd);
    }

    // The goods read again after the logout's GC, as the next sign-in reads them: a good whose item
    // has no shop tab (the first row, put on sale) is passed over, the rest listed, each hot one once.
    [Fact]
    public void GoodsReadAgainAreEachListedOnce()
    {
        GameRun.Player();
        string cfg = UnityTools.GetResources<string>("xml/cfg_shop", true);
        int hot = ShopMgr.i.GetHotItemList(0).Count;
        try
        {
            ShopMgr.i.GC();
            ShopMgr.i.xml = cfg.Replace("item_id=\"60e00101\" price=\"30\" currency_type=\"1\" sale=\"0\"", "item_id=\"60e00101\" price=\"30\" currency_type=\"1\" sale=\"1\"");
            Assert.NotNull(ShopMgr.i.GetShopList(2, 1));
        }
        finally
        {
            ShopMgr.i.GC();
            ShopMgr.i.xml = cfg;
        }
        OpenShop();
        ShopUI.SelectType(0);
        ShopUI.SelectSub(0);
        Assert.Equal(hot, Part<YxUIWrapContent>(ShopUI.i, "itemWrap").ItemList.Sum(r => ((ShopUIItemWrapData)r).mShopItems.Count));
        ShopUI.i.OnClickClose();
        GameRun.Frames(2);
    }

    // The gold as the server holds it, changed by the test's own call and read again as the game
    // loads its home.
    public static void GoldSetTo(int gold)
    {
        Home.Grant(true, gold - Gold);
        int asked = GameRun.Log.Length;
        GameBridge.logicMgr.GetLogic<LoadLogic>().GetUserData(null);
        Assert.True(GameRun.Until(() => GameRun.Log.IndexOf("EnterMyHouse", asked) >= 0 && Gold == gold));
        House.i.EnterFloor1Lobby();
        GameRun.Frames(10);
    }

    // The expired scarf clicked in the dress bag, its renewal's price confirmed; the bag closed.
    private static BagItem Renew()
    {
        BagItem scarf = BagMgr.i.GetDataByItemId("10100042");
        Assert.True(scarf.isExpire);
        MenuUI.i.OnClickMainButton();
        MenuUI.i.OnClickDress();
        Assert.True(GameRun.Until(() => BagUI.i != null && BagUI.IsOpen));
        Home.ClickCell(scarf);
        Assert.Equal(string.Format(LocalLang.REPARE_TIPS, scarf.std.name, 16, LocalLang.GOLD), PlayerSteps.ClickTipOK());
        GameRun.Frames(5);
        BagUI.i.OnClickClose(null);
        MenuUI.i.MenuClose();
        GameRun.Frames(10);
        return scarf;
    }

    // A scarf whose days are over (the server's clock moved on by the test's own call) is renewed
    // from the dress bag for four fifths of its price, its days counted again; with too little
    // gold the game refuses it first.
    [Fact]
    public void ExpiredScarfIsRenewedForItsPrice()
    {
        Home.AtHome();
        Home.Buy("10100042");
        int gold = Gold;
        try
        {
            GameServer.GameData.clockOffset = TimeSpan.FromDays(8);
            GoldSetTo(15);
            Assert.True(Renew().isExpire);
            Assert.True(Contests.Noted(LocalLang.POOR_GOLD));

            GoldSetTo(gold);
            BagItem renewed = Renew();
            Assert.True(GameRun.Until(() => !renewed.isExpire && Gold == gold - 16));
            Assert.Equal(GameServer.GameData.Clock.AddDays(7).Date, renewed.expireDay.Date);
        }
        finally
        {
            GameServer.GameData.clockOffset = TimeSpan.Zero;
        }
    }

    // Two pets bought in the shop (shop cmd 3), one after the other, each price taken on the
    // server too: the game buys one at a time (a second added to the count is not); each comes as
    // the pet shop's gift with the next ping and is named as it is received (ReceivePetFromGiftUI,
    // which the gift's messenger, the shop's pet, opens when the gift is tapped at the door), while
    // the player's own pet walks (which its AI picks now and then, at times only minutes later) or,
    // from midnight to 8 o'clock, sleeps (GameTool.IsSleep).
    [Fact]
    public void PetBoughtInTheShopComesWithThePing()
    {
        GameRun.Player();
        int guide = UserGuideMgr.i.guideRecord.nCurrentGuideID;
        foreach (string name in new[] { "Candy", "Toffee" })
        {
            OpenShop();
            int gold = Gold;
            GiftData gift;
            try
            {
                // The new player's guide, which hides the gifts at the door, set aside meanwhile.
                UserGuideMgr.i.guideRecord.nCurrentGuideID = 0;
                int from = GameRun.Log.Length;
                Buy(ShopRows(), "60100120", 2);
                Assert.True(GameRun.Until(() => Answered("shop", "3", from) == 1));
                ShopUI.i.OnClickClose();
                GameRun.Frames(2);
                Assert.True(Home.RunUntil(() => Home.Pet.isMoving || GameTool.IsSleep() && Home.Pet.curPetAIParam.curPlayBehavior.name == "sleep", 30 * 300));
                gift = PetsTests.DoorGift("60100120");
                Assert.True(GameRun.Until(() => ReceivePetFromGiftUI.i != null));
            }
            finally
            {
                UserGuideMgr.i.guideRecord.nCurrentGuideID = guide;
            }
            Assert.Equal(gold - 50, Gold);
            Assert.Equal(gold - 50, GameRun.server.data.AccountOf(UserMgr.i.MyUserId).gameMoney);
            Assert.Equal(GameServer.GameData.PetShopId, gift.userData.userId);
            GameRun.Frames(2);
            ReceivePetFromGiftUI.i.inputPetsName.value = name;
            ReceivePetFromGiftUI.i.OnClickOK();
            PetData pet = null;
            Assert.True(GameRun.Until(() => (pet = UserMgr.i.MyUserData.GetAllVisablePetDatas().FirstOrDefault(p => p.m_NickName == name)) != null
                && PetAICtrl.i.GetBind(pet.PetKey) != null && ReceivePetFromGiftUI.i == null));
            Assert.Equal(2, pet.m_PetType);
            Assert.NotSame(gift, GiftMgr.i.GetFirstData());
            PetsTests.GiveUp(pet);
        }
    }

    // The sofa (vip_off 1) bought by a VIP 3 player (bones paid for by the test's own Recharge) for
    // off[3] of its price, with the extreme card bought in VipUI for extreamOff[3], and with no VIP
    // for its list price: the detail shows that price, and the game and the server take it alike.
    // The gold (the test's own call) pays the VIP 3 price and leaves 79, short of the list price
    // but not of the card's: the detail offers the buy.
    [Fact]
    public void AVipBuysForTheLowerPriceOfItsLevelAndCard()
    {
        GameRun.Player();
        System.Action asFound = AwardsTests.PaidStateAsFound();
        try
        {
            GameRun.server.data.AccountOf(UserMgr.i.MyUserId).gameMoney = 72 + 79;
            AwardsTests.PaidAndRead(UserData.vipArr[2] - GameRun.server.data.AccountOf(UserMgr.i.MyUserId).paid);
            Assert.Equal(3, UserMgr.i.MyUserData.VipLevel);
            BuySofaFor(72);
            AwardsTests.OpenVip().NormalUdp();
            ClickTip(true);
            PlayerSteps.ClickTipOK();
            VipUI.i.CloseUI();
            GameRun.Frames(2);
            Assert.Equal(3, UserMgr.i.MyUserData.ExtremeVIP);
            BuySofaFor(68);
        }
        finally
        {
            asFound();
        }
        BuySofaFor(80);
    }

    // The sofa's tile clicked: the detail's price (its VIP price for a VIP, the line through the
    // list price) and buy button, OK, and the gold taken on the game and on the server.
    private static void BuySofaFor(int price)
    {
        OpenShop();
        int gold = Gold;
        GameServer.Account me = GameRun.server.data.AccountOf(UserMgr.i.MyUserId);
        int held = me.gameMoney;
        UICamera.Notify(Tile(ShopRows(), "40100040").gameObject, "OnClick", null);
        Assert.True(GameRun.Until(() => UIParent.GetUI<ItemDetailUI>() != null));
        GameRun.Frames(2);
        ItemDetailUI detail = UIParent.GetUI<ItemDetailUI>();
        bool vip = UserMgr.i.MyUserData.IsVip;
        Assert.Equal(price.ToString(), (vip ? detail.label_VipPrice : detail.label_PrePrice).text);
        Assert.Equal(vip, detail.spriteDiscountLine.gameObject.activeSelf);
        Assert.Equal(LocalLang.BUY, detail.label_ConfirmBtn.text);
        detail.gameObject.SendMessage("OnClickOk");
        Assert.True(GameRun.Until(() => me.gameMoney == held - price));
        Assert.Equal(gold - price, Gold);
        ShopUI.i.OnClickClose();
        GameRun.Frames(2);
    }
}
