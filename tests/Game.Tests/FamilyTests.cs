using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using Xunit;

// Families through the street's family button (FamilyListUI) and another player who leads one; the server's rules of joining and of the leader's powers (cfg_family_power).
public class FamilyTests
{
    private static GameRun.Other Leader(string nick, string family)
    {
        GameRun.Other leader = new GameRun.Other(nick, 1);
        GameServer.Account acc = GameRun.server.data.AccountOf(leader.userId);
        acc.gameMoney = 5000;
        acc.rmbMoney = 100;
        Assert.Equal("0", leader.Send("family", "3", "\"id\":0,\"family_name\":\"" + Social.B64(family) + "\",\"declaration\":\"" + Social.B64("all welcome") + "\"")["ret_val"].ToString());
        return leader;
    }

    [Fact]
    public void FamilyCreatedJoinedAndListedAndTooLowALevelCreatesNone()
    {
        GameRun.Player();
        int me = UserMgr.i.MyUserId;
        GameRun.Other cat = Leader("Cat", "Cats");
        int mark = GameRun.Log.Length;

        StreetMainUI street = Social.ToStreet();
        street.SendMessage("OnBtnClick", street.m_BtnFamily);
        Assert.True(GameRun.Until(() => FamilyListUI.i != null));
        FamilyListUI ui = FamilyListUI.i;
        Assert.True(GameRun.Until(() => ui.wrapContent.ItemList != null && ui.wrapContent.ItemList.Any(f => ((FamilyInfoData)f).name == "Cats")));
        FamilyInfoData cats = (FamilyInfoData)ui.wrapContent.ItemList.First(f => ((FamilyInfoData)f).name == "Cats");
        Assert.Equal("Cat", cats.leaderUserName);
        Assert.Equal(1, cats.memNub);

        // A level-1 player may not found a family (level 35).
        ui.OnClickCreateFamily();
        ui.createFamilyUI.inputName.value = "Dogs";
        ui.createFamilyUI.OnClickCreateConfirm();
        Assert.Equal(string.Format(LocalLang.HINT_MIN_LEVEL, 35), PlayerSteps.ClickTipOK());
        ui.createFamilyUI.OnClickClose();
        Assert.Equal(0, Home.Sent(mark, "family", "3"));

        // The family's row clicked, then the join request with its introduction.
        ShopTests.Cells<FamilyListItem>(ui.wrapContent).First(r => r.gameObject.activeSelf && r.lbFamilyName.text == "Cats").OnClickItem();
        Assert.Equal("all welcome", ui.lbFamilyDeclaration.text);
        ui.OnclickRequestJoin();
        GameRun.Frames(2);
        InputDialogUI input = UIParent.GetUI<InputDialogUI>();
        input.input.value = "I bring treats";
        input.OnPublish();
        Assert.Equal(LocalLang.SEND_REQUEST_SUCC, PlayerSteps.ClickTipOK());
        ui.OnClose();
        GameRun.Frames(2);

        // The leader sees the request and takes the player in; the list shows two members.
        JsonObject requests = cat.Send("family", "17", "\"id\":0")["family_data"]["family_data_json"]["request_data"].AsObject();
        Assert.Contains(requests, r => r.Value["user_id"].GetValue<int>() == me && r.Value["content"].GetValue<string>() == Social.B64("I bring treats"));
        Assert.Equal("0", cat.Send("family", "20", "\"id\":0,\"t_user_id\":" + me)["ret_val"].ToString());
        Assert.True(cat.Send("family", "13", "\"id\":0")["family_data"]["family_data_json"]["mem_data"].AsObject().ContainsKey(me.ToString()));
        street.SendMessage("OnBtnClick", street.m_BtnFamily);
        GameRun.Frames(3);
        ui = FamilyListUI.i;
        Assert.True(GameRun.Until(() => ui.wrapContent.ItemList != null && ui.wrapContent.ItemList.Any(f => ((FamilyInfoData)f).name == "Cats" && ((FamilyInfoData)f).memNub == 2)));

        // The player leaves the family from its page.
        FamilyProfileUI page = Page();
        page.OnClickBtn(page.btnExitFamily);
        PlayerSteps.ClickTipOK();
        Assert.Equal(LocalLang.OPT_SUCCC, PlayerSteps.ClickTipOK());
        Assert.False(UserMgr.i.MyUserData.HasFamily);
        Social.GoHome();
    }

    // The player joins Ada's family, who hands it over; Ada and Ben do the day's five daily tasks,
    // 50 liveness each, the family's 100. On the family's page the player donates 3600 paid bones
    // (family cmd 6), which the family's top level 2 (cmd 22) and its storage's levels 2 and 3
    // (cmd 27) take 1000, 1000 and 1500 of and a new name (cmd 23) 100; at its top the family is
    // refused another level, and the manage tabs show the levels; the news tab's rows read each
    // event's words (none of Ada letting herself in as she founded it). Ada and Ben leave and the
    // player dismisses the family.
    [Fact]
    public void BonesDonatedFamilyUpgradedAndRenamedAndItsNewsRead()
    {
        GameRun.Player();
        int me = UserMgr.i.MyUserId;
        string nick = UserMgr.i.MyUserData.m_NickName;
        GameServer.Account acc = GameRun.server.data.AccountOf(me);
        GameRun.Other ada = Leader("Ada", "Bats");
        GameRun.Other ben = new GameRun.Other("Ben", 1);
        ben.Send("family", "4", "\"id\":" + GameRun.server.data.AccountOf(ada.userId).familyId + ",\"content\":\"\"");
        Assert.Equal("0", ada.Send("family", "20", "\"id\":0,\"t_user_id\":" + ben.userId)["ret_val"].ToString());

        StreetMainUI street = Social.ToStreet();
        street.SendMessage("OnBtnClick", street.m_BtnFamily);
        Assert.True(GameRun.Until(() => FamilyListUI.i != null && FamilyListUI.i.wrapContent.ItemList != null && FamilyListUI.i.wrapContent.ItemList.Any(f => ((FamilyInfoData)f).name == "Bats")));
        FamilyListUI ui = FamilyListUI.i;
        ShopTests.Cells<FamilyListItem>(ui.wrapContent).First(r => r.gameObject.activeSelf && r.lbFamilyName.text == "Bats").OnClickItem();
        ui.OnclickRequestJoin();
        GameRun.Frames(2);
        UIParent.GetUI<InputDialogUI>().OnPublish();
        Assert.Equal(LocalLang.SEND_REQUEST_SUCC, PlayerSteps.ClickTipOK());
        ui.OnClose();
        Assert.Equal("0", ada.Send("family", "20", "\"id\":0,\"t_user_id\":" + me)["ret_val"].ToString());
        Assert.Equal("0", ada.Send("family", "24", "\"id\":0,\"t_user_id\":" + me)["ret_val"].ToString());
        foreach (GameRun.Other o in new[] { ada, ben })
        {
            o.Send("task", "3", "\"val\":\"1_2_4_5_6\"");
            Assert.Equal(50, GameRun.server.data.AccountOf(o.userId).familyLiveness);
        }
        // Paid bones by the test's own call, the shared player's VIP kept as it was.
        int paid = acc.paid;
        GameRun.server.data.Recharge(me, 3600);
        acc.paid = paid;
        GameBridge.logicMgr.GetLogic<UserLogic>().GetUserData(new UserDto());
        Assert.True(GameRun.Until(() => UserMgr.i.MyUserData.moneyData.Bone == acc.rmbMoney));
        int bones = acc.rmbMoney;
        street.SendMessage("OnBtnClick", street.m_BtnFamily);
        Assert.True(GameRun.Until(() => FamilyListUI.i != null));
        FamilyProfileUI page = Page();

        page.OnClickBtn(page.btnDonateMoney);
        DonateMoneyUI donate = page.donateMoneyUI;
        donate.iptDonateMoney.value = "3600";
        donate.OnClickDonate();
        Assert.Equal(string.Format(LocalLang.DONATE_MONEY_CONFIRM, 3600), PlayerSteps.ClickTipOK());
        Assert.Equal(LocalLang.OPT_SUCCC, PlayerSteps.ClickTipOK());
        Assert.Equal(bones - 3600, acc.rmbMoney);
        Assert.Equal(acc.rmbMoney.ToString(), donate.lbBoneNum.text);
        Assert.True(GameRun.Until(() => page.lbDonateMoney.text == "3600"));
        donate.OnClickClose();

        page.OnClickBtn(page.btnMgr);
        FamilyUpgradeUI upgrade = page.mgrUI.upgradeUI;
        upgrade.upgradeItem.OnClickBtn(upgrade.upgradeItem.btnUpgrade);
        Assert.Equal(string.Format(LocalLang.CONFIRM_UPGRADE, 1000, 100), PlayerSteps.ClickTipOK());
        Assert.Equal(LocalLang.VIP.VIP_UPD_SUCCESS, PlayerSteps.ClickTipOK());
        upgrade.upgradeItem.OnClickBtn(upgrade.upgradeItem.btnUpgrade);
        Assert.Equal(LocalLang.IS_TOP_LEVEL, PlayerSteps.ClickTipOK());
        foreach (int cost in new[] { 1000, 1500 })
        {
            upgrade.upgradeStorageItem.OnClickBtn(upgrade.upgradeStorageItem.btnUpgrade);
            Assert.Equal(string.Format(LocalLang.CONFIRM_UPGRADE_STORAGE, cost), PlayerSteps.ClickTipOK());
            Assert.Equal(LocalLang.VIP.VIP_UPD_SUCCESS, PlayerSteps.ClickTipOK());
        }
        page.mgrUI.OnClickBtn(page.mgrUI.btnMgr);
        page.mgrUI.OnClickBtn(page.mgrUI.btnUpgrade);
        Assert.Equal(new[] { "2", "2", "3", "4" }, new[] { upgrade.upgradeItem.lbLv.text, upgrade.upgradeItem.lbToLv.text, upgrade.upgradeStorageItem.lbLv.text, upgrade.upgradeStorageItem.lbToLv.text });
        page.mgrUI.OnClickBtn(page.mgrUI.btnMgr);
        FamilyMgrUI mgr = page.mgrUI.mgrUI;
        mgr.OnClickBtn(mgr.btnModifyFamilyName);
        mgr.familyNamePair.OnClickInput();
        GameRun.Frames(2);
        InputDialogUI input = UIParent.GetUI<InputDialogUI>();
        input.input.value = "Wolves";
        input.OnPublish();
        mgr.OnClickBtn(mgr.btnSave);
        Assert.Equal(string.Format(LocalLang.CONFIRM_MODIFY_FAMILY_MONEY, 100), PlayerSteps.ClickTipOK());
        Assert.Equal(LocalLang.MODIFY_SUCC, PlayerSteps.ClickTipOK());
        JsonObject family = ada.Send("family", "5", "\"id\":0")["family_data"].AsObject();
        Assert.Equal(Social.B64("Wolves"), family["family_name"].GetValue<string>());
        Assert.Equal(2, family["level"].GetValue<int>());
        Assert.Equal(3, family["family_data_json"]["storage_level"].GetValue<int>());
        Assert.Equal(0, family["donate_money"].GetValue<int>());
        Assert.True(GameRun.Until(() => page.lbDonateMoney.text == "0" && page.lbLv.text == "2"));

        page.OnClickBtn(page.btnDeclaration);
        page.declarationUI.OnClickBtn(page.declarationUI.btnDynamic);
        FamilyDynamicUI news = page.declarationUI.dynamicUI;
        Assert.True(GameRun.Until(() => news.wrapContent.ItemList != null && news.wrapContent.ItemList.Count == 7));
        GameRun.Frames(2);
        string[] rows = ShopTests.Cells<FamilyDynamicItem>(news.wrapContent).Where(r => r.gameObject.activeSelf).Select(r => r.lbContent.text).ToArray();
        string[] words =
        {
            string.Format(LangMgr.GetMsgContent("FAMILY_DYNAMIC_8"), nick, 3),
            string.Format(LangMgr.GetMsgContent("FAMILY_DYNAMIC_8"), nick, 2),
            string.Format(LangMgr.GetMsgContent("FAMILY_DYNAMIC_2"), nick, 2),
            nick + " donated 3600 bones to the family.",
            string.Format(LangMgr.GetMsgContent("FAMILY_DYNAMIC_11"), "Ada", nick),
        };
        Assert.Equal(words.OrderBy(w => w), rows.OrderBy(w => w));

        ada.Send("family", "19", "\"id\":0");
        ben.Send("family", "19", "\"id\":0");
        page.OnClickBtn(page.btnClose);
        street.SendMessage("OnBtnClick", street.m_BtnFamily);
        Assert.True(GameRun.Until(() => FamilyListUI.i != null));
        page = Page();
        page.OnClickBtn(page.btnDismissFamily);
        PlayerSteps.ClickTipOK();
        Assert.Equal(LocalLang.OPT_SUCCC, PlayerSteps.ClickTipOK());
        Assert.False(UserMgr.i.MyUserData.HasFamily);
        Social.GoHome();
    }

    // The family's page, as the list's "enter family" button opens it once the list has shown its
    // families (FamilyListUI.i still names a list closed before until the new one wakes).
    private static FamilyProfileUI Page()
    {
        Assert.True(GameRun.Until(() => UIParent.GetUI<FamilyListUI>() == FamilyListUI.i && FamilyListUI.i.wrapContent.ItemList != null));
        FamilyListUI.i.OnClickEnterFamily();
        Assert.True(GameRun.Until(() => FamilyProfileUI.i != null && UIParent.GetUI<FamilyListUI>() == null));
        GameRun.Frames(3);
        return FamilyProfileUI.i;
    }

    // The click that asks the phone's photo picker for a picture, with GAME_PHOTO naming one.
    public static void PickPhoto(System.Action click)
    {
        string photo = Path.Combine(UnityEngine.Application.temporaryCachePath, "picked.png");
        File.WriteAllBytes(photo, new UnityEngine.Texture2D(40, 40).EncodeToPNG());
        System.Environment.SetEnvironmentVariable("GAME_PHOTO", photo);
        try
        {
            click();
        }
        finally
        {
            System.Environment.SetEnvironmentVariable("GAME_PHOTO", null);
        }
    }

    // The shown row of a list that matches.
    private static T Row<T>(YxUIWrapContent list, System.Func<T, bool> match) where T : YxWrapItemAttr
    {
        return ShopTests.Cells<T>(list).FirstOrDefault(r => r.gameObject.activeSelf && match(r));
    }

    // A pet's row in one of the storage's lists, clicked as the row's button calls the view.
    private static void ClickPet(FamilyStorageUI storage, YxUIWrapContent list, PetData pet)
    {
        storage.OnClickItem(ShopTests.Cells<FamilyPetItem>(list).First(r => r.gameObject.activeSelf && r.GetData() == pet));
    }

    // The player founds a family (level 35, and its gold and bones by the test's own grant). On its
    // page: the badge, a photo from the phone (file cmd 4); the storage rented for 20 bones (family
    // cmd 29) with its countdown; saving with nothing moved is refused; the second pet put into the
    // storage and taken out again (cmd 30), the pet's store kept, its row apart from the carried
    // ones'. Entered again, the page shows the badge and the rent that the server kept; the leader
    // answers two join requests and gives the new member a position by their rows, and fires it;
    // then the family is dismissed.
    [Fact]
    public void BadgeChangedStorageRentedAPetStoredAndMembersManagedByTheirRows()
    {
        GameRun.Player();
        Assert.False(UserMgr.i.MyUserData.HasFamily);
        int level = UserMgr.i.MyUserData.m_nLv;
        PetData second = PetsTests.SecondPet();
        GameServer.Account acc = GameRun.server.data.AccountOf(UserMgr.i.MyUserId);
        PlayerSteps.SetLevel(35);
        Home.Grant(true, GameServer.GameData.FamilyCreateGold);
        GameRun.server.data.Recharge(acc.userId, GameServer.GameData.FamilyCreateBone + GameServer.GameData.FamilyStorageBones);
        GameBridge.logicMgr.GetLogic<UserLogic>().GetUserData(new UserDto());
        Assert.True(GameRun.Until(() => UserMgr.i.MyUserData.moneyData.Bone == acc.rmbMoney && UserMgr.i.MyUserData.moneyData.Gold == acc.gameMoney));

        StreetMainUI street = Social.ToStreet();
        street.SendMessage("OnBtnClick", street.m_BtnFamily);
        Assert.True(GameRun.Until(() => FamilyListUI.i != null));
        FamilyListUI.i.OnClickCreateFamily();
        FamilyListUI.i.createFamilyUI.inputName.value = "Dogs";
        FamilyListUI.i.createFamilyUI.OnClickCreateConfirm();
        PlayerSteps.ClickTipOK();
        Assert.True(GameRun.Until(() => FamilyProfileUI.i != null));
        GameRun.Frames(3);
        FamilyProfileUI page = FamilyProfileUI.i;
        FamilyInfoData dogs = FamilyMgr.i.GetMyFamilyInfoData();

        PickPhoto(page.ClickHead);
        Assert.True(GameRun.Until(() => dogs.headVer == 1));

        int bones = acc.bindMoney + acc.rmbMoney;
        page.OnClickBtn(page.btnStorage);
        Assert.Equal(string.Format(LocalLang.CONFIRM_OPEN_FAMILY_STORAGE, 20), PlayerSteps.ClickTipOK());
        Assert.Equal(LocalLang.OPT_SUCCC, PlayerSteps.ClickTipOK());
        FamilyStorageUI storage = page.storageUI;
        Assert.True(storage.gameObject.activeSelf);
        Assert.Equal(bones - GameServer.GameData.FamilyStorageBones, acc.bindMoney + acc.rmbMoney);
        Assert.Contains(storage.lbLeaveTime.text, new[] { string.Format(LocalLang.REMAIN_TIME, 19, 23, 59), string.Format(LocalLang.REMAIN_TIME, 20, 0, 0) });

        storage.OnClickSave();
        Assert.Equal(LocalLang.NO_MODIFY, PlayerSteps.ClickTipOK());
        ClickPet(storage, storage.carryWrapContent, second);
        // The stored pet's row and the carried ones' stand apart: a finger on each touches that row.
        foreach (YxUIWrapContent list in new[] { storage.storageWrapContent, storage.carryWrapContent })
        {
            FamilyPetItem row = ShopTests.Cells<FamilyPetItem>(list).First(r => r.gameObject.activeSelf);
            ShopTests.Touches(row);
        }
        storage.OnClickSave();
        Assert.Equal(LocalLang.SAVE_INFO_CONFIRM, PlayerSteps.ClickTipOK());
        Assert.Equal(LocalLang.SAVE_SUCC, PlayerSteps.ClickTipOK());
        Assert.Equal(GameServer.GameData.FamilyStore, (int)acc.pets[second.m_PetId]["store"]);
        ClickPet(storage, storage.storageWrapContent, second);
        storage.OnClickSave();
        Assert.Equal(LocalLang.SAVE_INFO_CONFIRM, PlayerSteps.ClickTipOK());
        Assert.Equal(LocalLang.SAVE_SUCC, PlayerSteps.ClickTipOK());
        Assert.Equal(1, (int)acc.pets[second.m_PetId]["store"]);

        page.OnClickBtn(page.btnClose);
        // Two others ask to join before the page is entered again, which keeps its lists a while.
        GameRun.Other eve = new GameRun.Other("Eve", 1);
        GameRun.Other fox = new GameRun.Other("Fox", 1);
        eve.Send("family", "4", "\"id\":" + acc.familyId + ",\"content\":\"\"");
        fox.Send("family", "4", "\"id\":" + acc.familyId + ",\"content\":\"\"");
        street.SendMessage("OnBtnClick", street.m_BtnFamily);
        Assert.True(GameRun.Until(() => FamilyListUI.i != null));
        page = Page();
        Assert.Equal(1, FamilyMgr.i.GetMyFamilyInfoData().headVer);
        Assert.Equal(acc.familyStorageDue.ToString("yyyy-MM-dd HH:mm:ss"), FamilyMgr.i.GetMyFamilyMem().StorageDueTime.ToString("yyyy-MM-dd HH:mm:ss"));

        // On the members' page the leader takes one in and ignores the other by their rows' buttons
        // (family cmd 20, 21), and raises the new member by its row (cmd 15); with two members the
        // family can't be disbanded, and the member is fired by its row (cmd 14).
        page.OnClickBtn(page.btnMem);
        FamilyMemTotalUI members = page.memTotalUI;
        members.OnClickBtn(members.btnRequest);
        FamilyRequestItem asker = null;
        foreach (string nick in new[] { "Eve", "Fox" })
        {
            Assert.True(GameRun.Until(() => (asker = Row<FamilyRequestItem>(members.requestUI.wrapContent, r => r.lbName.text == nick)) != null));
            asker.OnClickItem();
            asker.OnClickBtn(nick == "Eve" ? asker.btnAgree : asker.btnIgnore);
            PlayerSteps.ClickTipOK();
            Assert.True(GameRun.Until(() => Row<FamilyRequestItem>(members.requestUI.wrapContent, r => r.lbName.text == nick) == null));
        }
        Assert.Equal(acc.familyId, GameRun.server.data.AccountOf(eve.userId).familyId);
        Assert.Equal(0, GameRun.server.data.AccountOf(fox.userId).familyId);
        members.OnClickBtn(members.btnPosition);
        FamilyPositionItem eveRow = null;
        Assert.True(GameRun.Until(() => (eveRow = Row<FamilyPositionItem>(members.positionUI.wrapContent, r => r.lbName.text == "Eve")) != null));
        eveRow.OnClickItem();
        eveRow.OnClickBtn(eveRow.btnRaise);
        PlayerSteps.ClickTipOK();
        Assert.True(GameRun.Until(() => eveRow.lbPosition.text == FamilyMgr.i.GetFamilyPositionName(2)));
        Assert.Equal(2, GameRun.server.data.AccountOf(eve.userId).familyPosition);
        page.OnClickBtn(page.btnDismissFamily);
        Assert.Equal("A family with 2 or more members cannot be disbanded.", PlayerSteps.ClickTipOK());
        eveRow.OnClickBtn(eveRow.btnRemove);
        PlayerSteps.ClickTipOK();
        Assert.Equal(LocalLang.OPT_SUCCC, PlayerSteps.ClickTipOK());
        Assert.Equal(0, GameRun.server.data.AccountOf(eve.userId).familyId);

        page.OnClickBtn(page.btnDismissFamily);
        PlayerSteps.ClickTipOK();
        Assert.Equal(LocalLang.OPT_SUCCC, PlayerSteps.ClickTipOK());
        Assert.False(UserMgr.i.MyUserData.HasFamily);
        Social.GoHome();
        PlayerSteps.SetLevel(level);
        PetsTests.GiveUp(second);
    }

    // Joining: one family at a time; a request to a missing family fails; only a position with
    // the power answers requests; the leader hands over before leaving; the family's level-ups
    // are paid from its money.
    [Fact]
    public void FamilyRulesOnTheServer()
    {
        GameRun.Boot();
        GameRun.Other ada = Leader("Ada", "Owls");
        GameRun.Other ben = new GameRun.Other("Ben", 1);
        GameRun.Other cid = new GameRun.Other("Cid", 1);
        int owls = GameRun.server.data.AccountOf(ada.userId).familyId;
        Assert.Equal("101", ben.Send("family", "4", "\"id\":" + (owls + 100) + ",\"content\":\"\"")["ret_type"].ToString());
        ben.Send("family", "4", "\"id\":" + owls + ",\"content\":\"\"");
        cid.Send("family", "4", "\"id\":" + owls + ",\"content\":\"\"");
        Assert.Equal("0", ada.Send("family", "20", "\"id\":0,\"t_user_id\":" + ben.userId)["ret_val"].ToString());
        Assert.Equal("103", ben.Send("family", "20", "\"id\":0,\"t_user_id\":" + cid.userId)["ret_type"].ToString());
        Assert.Equal("102", ben.Send("family", "4", "\"id\":" + owls + ",\"content\":\"\"")["ret_type"].ToString());
        Assert.Equal("106", ada.Send("family", "22", "\"id\":0,\"level\":2")["ret_type"].ToString());

        Assert.Equal("103", ada.Send("family", "19", "\"id\":0")["ret_type"].ToString());
        ada.Send("family", "24", "\"id\":0,\"t_user_id\":" + ben.userId);
        Assert.Equal("0", ada.Send("family", "19", "\"id\":0")["ret_val"].ToString());
        JsonObject family = ben.Send("family", "5", "\"id\":0")["family_data"].AsObject();
        Assert.Equal(ben.userId, family["user_id"].GetValue<int>());
        Assert.Equal(1, family["family_data_json"]["mem_data_cnt"].GetValue<int>());
        Assert.Equal(0, GameRun.server.data.AccountOf(ada.userId).familyId);
    }
}
