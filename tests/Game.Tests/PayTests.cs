using System.Collections;
using System.Linq;
using System.Reflection;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;
using Xunit;

// The pay job: the recharge tab (UserUI's add-bone button, shop type 4) lists the cash goods; a
// good goes to the platform's store (IOSPlatform.DoPay, the native "pay"), whose stand-in answers
// through the game's native callback with the receipt of a purchase nobody paid; the pay server
// refuses it, no money comes, and the player reads the failure text. The gold button opens the same
// tab, whose exchanges (shop cmd 4) give gold for bones.
public class PayTests
{
    private static YxUIWrapContent Wrap(string field)
    {
        return (YxUIWrapContent)typeof(ShopUI).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ShopUI.i);
    }

    private static int ServerBones()
    {
        return GameRun.Send("{\"msg\":\"user\",\"cmd\":\"3\",\"t_user_id\":" + UserMgr.i.MyUserId + "}")["money_data"]["rmb_money"].GetValue<int>();
    }

    [Fact]
    public void RechargeEndsUnpaidWithNoMoney()
    {
        GameRun.Player();
        MainUI.i.userUI.OnClickAddBone();
        Assert.NotNull(ShopUI.i);
        Assert.True(GameRun.Until(() => ShopUI.CurSelectTypeIndex == 4));
        ShopUIWrapItemAttr row = (ShopUIWrapItemAttr)Wrap("itemWrap").mChildren[0];
        Assert.Equal(new[] { "70100130", "70100131" }, new[] { row.mData.mShopItems[0].sId, row.mData.mShopItems[1].sId });
        int bones = UserMgr.i.MyUserData.moneyData.Bone;
        int serverBones = ServerBones();

        for (int n = 0; n < 2; n++)
        {
            GoodsItemAttr good = row.goodsItems[n];
            UICamera.Notify(good.gameObject, "OnClick", null);
            ItemDetailUI detail = UIParent.GetUI<ItemDetailUI>();
            Assert.NotNull(detail);
            // A bone pack is bought one at a time: the count's arrows are hidden and ignored.
            Assert.False(detail.goRightArrow.activeSelf);
            detail.AddBuyCount();
            Assert.NotEqual("2", detail.label_BuyCount.text);

            int sent = GameRun.Log.Length;
            detail.gameObject.SendMessage("OnClickOk");
            Assert.Contains("\"content\":\"{\\\"product_id\\\":\\\"bones_" + (n == 0 ? "60" : "300") + "\\\"", GameRun.Log.Substring(sent));
            Assert.Equal(LocalLang.OPT_FAIL_TRY_LATE, AccountTests.ClickTipOK());
            Assert.Contains("http://127.0.0.1:18080/pay : {\"ret_val\":\"1\",\"msg\":\"pay\",\"cmd\":\"2\"", GameRun.Log.Substring(sent));
            Assert.Equal(bones, UserMgr.i.MyUserData.moneyData.Bone);
            Assert.Equal(serverBones, ServerBones());
            // The refused receipt is not kept for a later check.
            Assert.Empty((ArrayList)FileMgr.i.GetVal<Hashtable>("pay_ios", "pay_data")["pay_data"]);
        }
        ShopUI.i.OnClickClose();
        GameRun.Frames(2);
        Assert.Null(ShopUI.i);
    }

    [Fact]
    public void GoldTabExchangesBonesForGold()
    {
        GameRun.Player();
        // Three bones paid for by the test's own call, read when the player signs in again; the
        // bones that earlier tests left are put aside until the end, as each exchange asked for
        // takes a cell of the bag while the count is raised.
        GameServer.Account acc = GameRun.server.data.AccountOf(UserMgr.i.MyUserId);
        int[] left;
        lock (GameRun.server.data.sync)
        {
            left = new[] { acc.rmbMoney, acc.bindMoney };
            acc.rmbMoney = 0;
            acc.bindMoney = 0;
        }
        GameRun.server.data.Recharge(UserMgr.i.MyUserId, 3);
        AccountTests.SignInAgain();
        int bones = ShopTests.Bones;
        Assert.Equal(acc.rmbMoney + acc.bindMoney, bones);
        int gold = acc.gameMoney;

        MainUI.i.userUI.OnClickAddGold();
        Assert.True(GameRun.Until(() => ShopUI.i != null && ShopUI.CurSelectTypeIndex == 4));
        GameRun.Frames(2);
        ShopUIWrapItemAttr[] rows = ShopTests.ShopRows();
        Assert.Equal(new[] { "6ff00001", "6ff00002" }, rows[1].mData.mShopItems.Select(i => i.sId).ToArray());
        // Each answer is awaited before the game's bones are read.
        int sent = GameRun.Log.Length;
        ShopTests.Buy(rows, "6ff00001", 1);
        Assert.True(GameRun.Until(() => acc.gameMoney == gold + 100 && ShopTests.Answered("shop", "4", sent) == 1));
        ShopTests.Buy(rows, "6ff00002", 1);
        Assert.True(GameRun.Until(() => acc.gameMoney == gold + 350 && ShopTests.Answered("shop", "4", sent) == 2));
        Assert.Equal(bones - 3, ShopTests.Bones);
        Assert.Equal(bones - 3, acc.rmbMoney + acc.bindMoney);

        // More than the bones left: refused before any request.
        int from = GameRun.Log.Length;
        ShopTests.Buy(rows, "6ff00001", bones - 2);
        GameRun.Frames(10);
        Assert.Equal(0, Home.Sent(from, "shop", "4"));
        Assert.Equal(gold + 350, acc.gameMoney);
        ShopUI.i.OnClickClose();
        GameRun.Frames(2);
        Assert.Null(ShopUI.i);

        lock (GameRun.server.data.sync)
        {
            acc.rmbMoney += left[0];
            acc.bindMoney += left[1];
        }
        GameBridge.logicMgr.GetLogic<UserLogic>().GetUserData(new UserDto());
        Assert.True(GameRun.Until(() => ShopTests.Bones == acc.rmbMoney + acc.bindMoney));
    }
}
