using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Game.Const;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;
using Xunit;

// The pets' jobs against the server stand-in: a baby born to the player's pet and another
// player's, of mixed blood where the first pet is pure, a pet given up by its code to another player, switching between two pets, recycling and donating one;
// then the rules they rest on: the chooser's types in the tables and who takes a baby first.
public class PetsTests
{
    private static UserData My
    {
        get { return UserMgr.i.MyUserData; }
    }

    // The answer that the game gets for the msg and cmd of the request that send makes, from its log.
    private static JsonObject Answered(string msg, string cmd, System.Action send)
    {
        int from = GameRun.Log.Length;
        send();
        string line = null;
        string key = "\"msg\":\"" + msg + "\",\"cmd\":\"" + cmd + "\"";
        Assert.True(GameRun.Until(() => (line = GameRun.Log.Substring(from).Split('\n')
            .FirstOrDefault(l => l.StartsWith("[HTTPClientManager.OnResponse]") && l.Contains(key))) != null));
        return (JsonObject)JsonNode.Parse(line.Substring(line.IndexOf('{')));
    }

    private static int MainPet(GameRun.Other other)
    {
        return int.Parse(other.Send("user", "4", "\"t_user_id\":" + other.userId)["user_data"]["main_pets_id"].ToString());
    }

    // Windows of births from before are closed, as the player would: each close shows the next
    // birth that BabyMgr holds (a birth answered twice, to the sign-in's request and a later one,
    // is held again once shown).
    private static void CloseBabies()
    {
        while (SelectPetUI.i != null)
        {
            SelectPetUI.i.OnClose();
            GameRun.Frames(2);
        }
    }

    // The player's births, as the game asks for them (BabyLogic, as on entering the game).
    private static SelectPetUI ShowBabies()
    {
        CloseBabies();
        GameBridge.logicMgr.GetLogic<BabyLogic>().GetBaby();
        Assert.True(GameRun.Until(() => SelectPetUI.i != null));
        GameRun.Frames(3);
        return SelectPetUI.i;
    }

    // The babies of the player's main pet and the partner: SelectPetUI opens for the player, who
    // takes first.
    private static SelectPetUI OpenBabies(int partnerPetId)
    {
        CloseBabies();
        Assert.NotNull(GameRun.server.data.Birth(My.m_nMainPetID, partnerPetId));
        return ShowBabies();
    }

    // The baby in the slot ticked, named in InputPetNameUI.
    private static PetData TakeBaby(SelectPetUI select, int slot, string name)
    {
        UIToggle toggle = slot == 0 ? select.togg1 : select.togg2;
        UICamera.Notify(toggle.gameObject, "OnClick", null);
        select.OnSend();
        Assert.True(GameRun.Until(() => UIParent.GetUI<InputPetNameUI>() != null));
        GameRun.Frames(3);
        int count = My.GetAllVisablePetCnt();
        InputPetNameUI input = UIParent.GetUI<InputPetNameUI>();
        input.input.value = name;
        input.OnClickConfirm();
        Assert.True(GameRun.Until(() => My.GetAllVisablePetCnt() == count + 1));
        GameRun.Frames(5);
        CloseBabies();
        return My.GetAllVisablePetDatas().First(p => p.m_NickName == name);
    }

    // A pet besides the main one, at home with its AI: the baby of the player's and another's pet.
    public static PetData SecondPet()
    {
        GameRun.Player();
        PetData pet = My.GetAllVisablePetDatas().FirstOrDefault(p => p.m_PetId != My.m_nMainPetID && PetAICtrl.i.GetBind(p.PetKey) != null
            && p.m_lastTransferTime == System.DateTime.MinValue);
        return pet ?? TakeBaby(OpenBabies(MainPet(new GameRun.Other("Partner", 2))), 0, "Second");
    }

    private static RecyclePetUI OpenRecycle()
    {
        RecyclePetUI.OpenUI();
        Assert.True(GameRun.Until(() => UIParent.GetUI<RecyclePetUI>() != null));
        GameRun.Frames(2);
        return UIParent.GetUI<RecyclePetUI>();
    }

    // The rows' own cells clicked (PetChoiceItem.OnClickChoice) where their pets' ticks are not as tick says.
    private static void Tick(RecyclePetUI recycle, System.Func<PetData, bool> tick)
    {
        foreach (PetChoiceItem cell in ShopTests.Cells<PetChoiceItem>(recycle.wrapContent).Where(c => c.realIdx >= 0))
        {
            RecyclePetData row = (RecyclePetData)recycle.wrapContent.ItemList[cell.realIdx];
            if (row.isChecked != tick(row.petData))
            {
                cell.OnClickChoice();
            }
        }
    }

    // The pet ticked by its row's cell and recycled: the answer.
    private static JsonObject Recycle(RecyclePetUI recycle, PetData pet)
    {
        Tick(recycle, p => p == pet);
        recycle.OnClickRecycle();
        JsonObject answer = Answered("pets", "21", () => PlayerSteps.ClickTipOK());
        Assert.True(GameRun.Until(() => UIParent.GetUI<RecyclePetUI>() == null));
        return answer;
    }

    // A test gives up the pets it added: more pets than places would greet the next sign-in with
    // a hint.
    public static void GiveUp(PetData pet)
    {
        Assert.Equal("0", Recycle(OpenRecycle(), pet)["ret_val"].ToString());
    }

    // The pet plays its own behaviour, still, as a touch expects (PetEventHandler.OnTap).
    private static NNPetAI Still(PetData pet)
    {
        NNPetAI ai = null;
        Assert.True(GameRun.Until(() => (ai = PetAICtrl.i.GetBind(pet.PetKey)) != null && ai.curPetAIParam != null && !ai.isMoving
            && ai.curPetAIParam.curPlayBehavior != null && !string.IsNullOrEmpty(ai.curPetAIParam.curPlayBehavior.name)));
        return ai;
    }

    // The game asks for its own user data, as the loading step does, and enters the lobby.
    private static void ReloadHome()
    {
        int asked = GameRun.Log.Length;
        GameBridge.logicMgr.GetLogic<LoadLogic>().GetUserData(null);
        Assert.True(GameRun.Until(() => GameRun.Log.IndexOf("EnterMyHouse", asked) >= 0));
        House.i.EnterFloor1Lobby();
        GameRun.Frames(10);
    }

    // The pet's info, as a tap on the pet at home and its photo in the pet's panel open it: the
    // name and value of its blood that it shows.
    private static string[] BloodShown(PetData pet)
    {
        Home.Tap(Home.Part(PetAICtrl.i.GetBind(pet.PetKey), PetLocEnum.Head));
        MainUI.i.petsUI.SendMessage("OnClickDogPhoto");
        Assert.True(GameRun.Until(() => PetInfoUI.i != null));
        GameRun.Frames(2);
        string[] shown = { PetInfoUI.i.chunZhong.lbName.text, PetInfoUI.i.chunZhong.lbValue.text };
        PetInfoUI.i.Close();
        GameRun.Frames(2);
        return shown;
    }

    [Fact]
    public void BabyOfTwoPlayersPetsIsBornAndTaken()
    {
        Home.AtHome();
        // The first pet is pure.
        Assert.Equal(new[] { LocalLang.PURE_BLOOD + "：", "100" }, BloodShown(My.m_MainPetData));
        GameRun.Other other = new GameRun.Other("Mate", 3);
        SelectPetUI select = OpenBabies(MainPet(other));
        Assert.True(select.gameO1.activeSelf && select.gameO2.activeSelf);
        // Of two types, the babies are of mixed blood, half of each parent's.
        string mixed = LocalLang.MIXED_DEGREE + "：";
        Assert.Equal(new[] { mixed, "50", mixed, "50" }, new[] { select.lab1BloodTitle.text, select.labBlood1.text, select.lab2BloodTitle.text, select.labBlood2.text });

        // Sending before ticking a baby is the game's own mistake to catch.
        select.OnSend();
        Assert.Equal(LocalLang.LACK_SLT_DOG, PlayerSteps.ClickTipOK());
        Assert.NotNull(SelectPetUI.i);

        // The babies are of their parents' types: the player's (1) and the one the other chose (3).
        string[] icons = { select.icon1.spriteName, select.icon2.spriteName };
        Assert.Equal(new[] { GameTool.GetPetIconSpriteName(1), GameTool.GetPetIconSpriteName(3) }, icons.OrderBy(i => i));
        // The two ticks are one group: ticking one unticks the other, and the one ticked stays so.
        int slot = System.Array.IndexOf(icons, GameTool.GetPetIconSpriteName(3));
        UIToggle tick = slot == 0 ? select.togg1 : select.togg2, untick = slot == 0 ? select.togg2 : select.togg1;
        foreach (UIToggle t in new[] { untick, tick, tick })
        {
            UICamera.Notify(t.gameObject, "OnClick", null);
        }
        Assert.True(tick.value && !untick.value);
        PetData baby = TakeBaby(select, slot, "Pup");
        Assert.Equal(3, baby.m_PetType);
        Assert.Equal(My.userId, baby.userId);
        // Its parents, as PetInfoUI lists them: the other player's pet of its chosen type, and the player's.
        Assert.Equal(new[] { 1, 3 }, baby.parents.Select(p => p.m_PetType).OrderBy(t => t));
        Assert.Contains(baby.parents, p => p.userId == other.userId && p.m_PetType == 3);
        Assert.NotNull(PetAICtrl.i.GetBind(baby.PetKey));
        Assert.Null(UIParent.GetUI<InputPetNameUI>());
        Assert.Equal(new[] { mixed, "50" }, BloodShown(baby));

        // The other player takes the baby that is left, of the player's type.
        JsonObject left = (JsonObject)other.Send("baby", "1")["baby_data"]["baby_data_json"].AsObject().Single().Value;
        int leftId = left["pets_data"].AsObject().Select(kv => int.Parse(kv.Key)).Single(id => id != baby.m_PetId);
        JsonObject taken = other.Send("baby", "2", "\"baby_id\":" + left["baby_id"] + ",\"pets_id\":" + leftId + ",\"pets_name\":\"UGlw\"");
        Assert.Equal("1", taken["pets_data"]["type"].ToString());
        Assert.Empty(other.Send("baby", "1")["baby_data"]["baby_data_json"].AsObject());
        GiveUp(baby);
    }

    // The owner gives a pet up from PetInfoUI, confirmed, and reads its code there; another player
    // types it in AdoptUI, opened by the '+' of its self info (a code of no pet, and the owner's main
    // pet's, refused): the pet is that player's at its next reading of its pets, and no longer the
    // owner's.
    [Fact]
    public void GivenUpPetGoesToWhoTypesItsCode()
    {
        PetData pet = SecondPet();
        string mainCode = My.m_MainPetData.sendCode;
        PetInfoUI.Open(pet);
        Assert.True(GameRun.Until(() => PetInfoUI.i != null));
        GameRun.Frames(2);
        PetInfoUI.i.OnClickSend();
        Assert.Equal(string.Format(LocalLang.ADOPT_HINT, pet.m_NickName), PlayerSteps.ClickTipOK());
        string code = pet.sendCode;
        Assert.Equal(string.Format(LocalLang.ADOPT_NUM_HINT, code), PlayerSteps.ClickTipOK());
        PetInfoUI.i.Close();

        string name;
        string pwd;
        PlayerSteps.NewGuestPastTheGuide("Adopter", out name, out pwd);
        // The adoption from the '+' after the new player's one pet on its self info.
        MainUI.i.userUI.OnClickUserPhoto();
        Assert.True(GameRun.Until(() => SelfInfoUI.i != null));
        GameRun.Frames(2);
        PetIconItem plus = ShopTests.Cells<PetIconItem>(SelfInfoUI.i.uiWrapContent).Single(r => r.gameObject.activeSelf && r.addPlus.gameObject.activeSelf);
        Assert.Equal(1, plus.realIdx);
        plus.OnClickAdd();
        Assert.True(GameRun.Until(() => UIParent.GetUI<AdoptUI>() != null && SelfInfoUI.i == null));
        GameRun.Frames(2);
        AdoptUI adopt = UIParent.GetUI<AdoptUI>();
        // A code that leads to no pet, and the code of the owner's main pet, are refused.
        adopt.iptCode.value = "000000";
        Assert.Equal("2", Answered("pets", "10", adopt.OnClickConfirm)["ret_type"].ToString());
        Assert.True(Contests.Noted(LocalLang.ADOPT_FAIL));
        adopt.iptCode.value = mainCode;
        Assert.Equal("1", Answered("pets", "10", adopt.OnClickConfirm)["ret_type"].ToString());
        adopt.iptCode.value = code;
        Assert.Equal("0", Answered("pets", "10", adopt.OnClickConfirm)["ret_val"].ToString());
        Assert.True(Contests.Noted(LocalLang.ADOPT_SUC));
        adopt.OnClickClose();
        GameRun.Frames(2);
        Assert.Null(UIParent.GetUI<AdoptUI>());

        ReloadHome();
        PetData mine = My.GetPetData(pet.m_PetId);
        Assert.Equal(pet.m_NickName, mine.m_NickName);
        Assert.NotNull(PetAICtrl.i.GetBind(mine.PetKey));
        Assert.NotEqual(code, mine.sendCode);
        // The owner's pets, as its sign-in reads them.
        JsonObject owner = Answered("user", "1", () => PlayerSteps.BackToTheSharedPlayer(name, pwd));
        Assert.Equal(My.userId.ToString(), owner["user_data"]["user_id"].ToString());
        Assert.Null(owner["pets_data"][pet.m_PetId.ToString()]);
    }

    [Fact]
    public void TappingAPetMakesItTheCurrentOne()
    {
        PetData second = SecondPet();
        PetData main = My.m_MainPetData;
        House.i.EnterFloor1Lobby();
        // A touch on an ear or the back, where the home's handler plays no reaction.
        RoomPetEventHandler handler = new RoomPetEventHandler();

        handler.OnTap(Still(second), PetLocEnum.EarL);
        Assert.Same(second, My.CurSelPetData);
        Assert.Same(second, MainUI.i.petsUI.dogData);
        handler.OnTap(Still(main), PetLocEnum.Back);
        Assert.Same(main, My.CurSelPetData);
        Assert.Same(main, MainUI.i.petsUI.dogData);
        GiveUp(second);
    }

    [Fact]
    public void RecycleGivesUpTheTickedPet()
    {
        PetData second = SecondPet();
        RecyclePetUI recycle = OpenRecycle();
        RecyclePetData[] rows = recycle.wrapContent.ItemList.Cast<RecyclePetData>().ToArray();
        Assert.Equal(My.GetAllMyPetDatas(false, false).Count, rows.Length);

        // Ticking every pet is the game's own mistake to catch: one must stay.
        Tick(recycle, p => true);
        recycle.OnClickRecycle();
        Assert.Equal(LocalLang.RECYCLE_MUST_HAS_A_PET, PlayerSteps.ClickTipOK());

        Assert.Equal("0", Recycle(recycle, second)["ret_val"].ToString());
        Assert.Null(My.GetPetData(second.m_PetId));
        Assert.Null(PetAICtrl.i.GetBind(second.PetKey));
        Assert.Null(GameRun.Send("{\"msg\":\"pets\",\"cmd\":\"1\",\"t_user_id\":" + My.userId + "}")["pets_data"][second.m_PetId.ToString()]);
    }

    // The player's own account signs in from LoginUI: the screen of recycling if the game opened it.
    private static RecyclePetUI SignIn(string name)
    {
        AccountTests.SignInToGame(UIParent.GetUI<LoginUI>(), name, "pass16");
        return UIParent.GetUI<RecyclePetUI>();
    }

    // A player of its own with more pets past their first 3 days than places (three babies, the
    // server's clock moved on): the game opens the recycle screen at sign-in, a pet is sent away
    // there, and the next sign-in no longer opens it.
    [Fact]
    public void RecycleOpensAtSignInForPetsPastThePlaces()
    {
        GameRun.Player();
        string name;
        string pwd;
        PlayerSteps.NewGuestPastTheGuide("Keeper", out name, out pwd);
        int partner = MainPet(new GameRun.Other("Partner", 2));
        for (int n = 0; n < 3; n++)
        {
            TakeBaby(OpenBabies(partner), 0, "Pup" + n);
        }
        string mine = "acct" + My.userId;
        try
        {
            GameServer.GameData.SetClock(System.DateTime.Now.AddDays(4));
            AccountTests.BindOnSwitch(mine, "pass16");
            RecyclePetUI recycle = SignIn(mine);
            Assert.NotNull(recycle);
            Assert.Equal(4, recycle.wrapContent.ItemList.Count);
            // Recycling before ticking a pet is the game's own mistake to catch.
            recycle.OnClickRecycle();
            Assert.Equal(LocalLang.RECYCLE_PET_HINT, PlayerSteps.ClickTipOK());
            Assert.Equal("0", Recycle(recycle, My.GetAllMyPetDatas(false, false).First(p => p.m_PetId != My.m_nMainPetID))["ret_val"].ToString());

            AccountTests.SwitchAccount();
            Assert.Null(SignIn(mine));
        }
        finally
        {
            GameServer.GameData.SetClock(null);
        }
        AccountTests.SignInToMainUI(AccountTests.SwitchAccount(), name, pwd);
    }

    // The pet, grown to the donate level when the game next loads its home, donated from PetInfoUI
    // to the second of its jobs: PetDonateUI showing the blessing.
    private static PetDonateUI Donate(PetData pet)
    {
        GameRun.server.data.SetPetLevel(pet.m_PetId, PetConst.PET_DONATE_LEVEL);
        ReloadHome();
        PetInfoUI.Open(pet);
        Assert.True(GameRun.Until(() => PetInfoUI.i != null));
        GameRun.Frames(2);
        PetInfoUI.i.OnClickDonate();
        Assert.Equal(string.Format(LocalLang.DONATE.DONATE_PET, pet.m_NickName), PlayerSteps.ClickTipOK());
        Assert.True(GameRun.Until(() => PetDonateUI.i != null && PetInfoUI.i == null));
        GameRun.Frames(2);
        PetDonateUI donate = PetDonateUI.i;
        donate.jobs[1].OnSelectJob();
        donate.DoDonate();
        Assert.Equal("0", Answered("pets", "23", () => PlayerSteps.ClickTipOK())["ret_val"].ToString());
        GameRun.Frames(2);
        return donate;
    }

    [Fact]
    public void DonateGivesThePetToAJobForABlessing()
    {
        PetData second = SecondPet();
        // Below the donate level the game refuses by itself.
        PetInfoUI.Open(second);
        Assert.True(GameRun.Until(() => PetInfoUI.i != null));
        GameRun.Frames(2);
        PetInfoUI.i.OnClickDonate();
        Assert.Equal(string.Format(LocalLang.DONATE.CANNOT_DONATE_PET, PetConst.PET_DONATE_LEVEL), PlayerSteps.ClickTipOK());
        PetInfoUI.i.Close();

        PetDonateUI donate = Donate(second);
        // The jobs that the pet's type may take (donate_job), each with its blessing; the second
        // one alone shows picked.
        Assert.Equal(new[] { "Doctor", "Teacher" }, donate.jobs.Select(j => j.GetJobData().jobName));
        Assert.Equal(new[] { false, true }, donate.jobs.Select(j => j.selectedSign.activeSelf));
        Assert.True(donate.tipsPanel.activeSelf);
        Assert.Null(My.GetPetData(second.m_PetId));
        Assert.Null(PetAICtrl.i.GetBind(second.PetKey));
        Assert.NotNull(BagMgr.i.GetDataByItemId("21201001"));
        donate.CloseUI();
        GameRun.Frames(2);
        Assert.Null(PetDonateUI.i);
    }

    [Fact]
    public void EveryTypeOfTheChooserKeepsItsType()
    {
        GameRun.Player();
        // The types PetChooseUI offers, from its picker (the component as the prefab holds it).
        GameObject go = new GameObject("picker");
        go.SetActive(false);
        int[] types = (int[])typeof(PetsChooseWrapItemAttr).GetField("petsIdArr", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
            .GetValue(go.AddComponent<PetsChooseWrapItemAttr>());
        Object.Destroy(go);
        Assert.Equal(new[] { 1, 2, 3, 4, 10, 11, 17 }, types);
        foreach (int type in types)
        {
            PetData pet = PetDataMgr.i.ParsePetData(new System.Collections.Hashtable { { "pets_id", 900 + type }, { "user_id", "1" }, { "type", type } });
            Assert.Equal(type, pet.m_PetType);
            Assert.Equal(type + "_" + pet.petCfgData.m_strName, pet.petCfgData.mPrefabName);
            Assert.False(string.IsNullOrEmpty(ItemMgr.i.GetStdItem(pet.petCfgData.m_ItemId).name));
            Assert.True(PetPartCfgMgr.i.HasId(type));
            Assert.NotNull(PetDonateMgr.i.GetDonateJob(type).jobs);
        }
        // A type the table lacks is shown as the first; the player's own type 0 (no pet chosen yet)
        // is kept, as it opens the chooser.
        Assert.Equal(1, PetDataMgr.i.ParsePetData(new System.Collections.Hashtable { { "pets_id", 990 }, { "user_id", "1" }, { "type", 5 } }).m_PetType);
        Assert.Equal(0, PetDataMgr.i.ParsePetData(new System.Collections.Hashtable { { "pets_id", 991 }, { "user_id", UserMgr.i.strMyUserId }, { "type", 0 } }).m_PetType);
    }

    [Fact]
    public void PartnersOwnerTakesTheBabyThatIsLeft()
    {
        GameRun.Player();
        GameRun.Other other = new GameRun.Other("Bearer", 4);
        CloseBabies();
        JsonObject birth = GameRun.server.data.Birth(MainPet(other), My.m_nMainPetID);
        // The other player's pet bore the babies: that player chooses first.
        SelectPetUI select = ShowBabies();
        Assert.False(select.togg1.gameObject.activeSelf);
        select.OnSend();
        Assert.Equal(LocalLang.OTHER_PRIORITY, PlayerSteps.ClickTipOK());
        CloseBabies();

        string taken = birth["pets_data"].AsObject().First(kv => kv.Value["type"].ToString() == "4").Key;
        Assert.Equal("0", other.Send("baby", "2", "\"baby_id\":" + birth["baby_id"] + ",\"pets_id\":" + taken + ",\"pets_name\":\"QmVl\"")["ret_val"].ToString());
        // Only the baby that is left shows, and now the player may take it.
        select = ShowBabies();
        Assert.True(select.gameO1.activeSelf && select.togg1.gameObject.activeSelf);
        Assert.False(select.gameO2.activeSelf);
        UICamera.Notify(select.togg1.gameObject, "OnClick", null);
        select.OnSend();
        Assert.True(GameRun.Until(() => UIParent.GetUI<InputPetNameUI>() != null));
        GameRun.Frames(3);
        // The name field's own prompt is no name: nothing is sent.
        InputPetNameUI input = UIParent.GetUI<InputPetNameUI>();
        int asked = GameRun.Log.Length;
        input.OnClickConfirm();
        GameRun.Frames(5);
        Assert.DoesNotContain("\"msg\":\"baby\"", GameRun.Log.Substring(asked));
        input.input.value = "Left";
        input.OnClickConfirm();
        Assert.True(GameRun.Until(() => My.GetAllVisablePetDatas().Any(p => p.m_NickName == "Left")));
        GameRun.Frames(5);
        CloseBabies();
        PetData left = My.GetAllVisablePetDatas().First(p => p.m_NickName == "Left");
        Assert.Equal(1, left.m_PetType);
        GiveUp(left);

        // Without the first choice, the partner's owner may choose once three days have passed.
        System.Collections.Hashtable record = new System.Collections.Hashtable { { "user_id", other.userId }, { "t_user_id", My.userId }, { "baby", 8 },
            { "pets_data", new System.Collections.Hashtable { { "1", new System.Collections.Hashtable { { "pets_id", 1 }, { "type", 1 } } } } } };
        record["birth_time"] = BaseData.nowServerDateTime.AddDays(-2).ToString("yyyy-MM-dd HH:mm:ss");
        Assert.False(BabyMgr.i.ParseBabyData(record).CanChoose);
        record["birth_time"] = BaseData.nowServerDateTime.AddDays(-4).ToString("yyyy-MM-dd HH:mm:ss");
        Assert.True(BabyMgr.i.ParseBabyData(record).CanChoose);
    }

    // The gift of the item tapped at the house's door (the house's current gift), which brings its
    // messenger; gifts before it are tapped too, and what their messenger opens is closed (the new
    // player's guide, which hides them, set aside by the caller).
    public static GiftData DoorGift(string itemId)
    {
        FieldInfo shown = typeof(House).GetField("curGiftData", BindingFlags.Instance | BindingFlags.NonPublic);
        while (true)
        {
            Assert.True(GameRun.Until(() => House.i.doorGift.activeSelf));
            GiftData gift = (GiftData)shown.GetValue(House.i);
            GiftTests.TapDoorGift();
            if (gift.itemId == itemId)
            {
                return gift;
            }
            Assert.True(GameRun.Until(() => GiftReceiveUI.i != null || ReceivePetFromGiftUI.i != null));
            GameRun.Frames(2);
            if (GiftReceiveUI.i != null)
            {
                GiftReceiveUI.i.OnClose();
            }
            else
            {
                ReceivePetFromGiftUI.i.CloseUI();
            }
            GameRun.Frames(2);
        }
    }

    // A friend's gift of a pet (its item), tapped at the door and opened by its messenger:
    // ReceivePetFromGiftUI names it and sets its sex (pets cmd 19), and it comes home; with every
    // place taken, the next is refused before any request.
    [Fact]
    public void PetsGivenByAFriendAreReceivedUntilThePlacesAreFull()
    {
        GameRun.Player();
        GameRun.Other friend = new GameRun.Other("Breeder", 1);
        int places = My.maxAdoptNumber - My.GetAllVisablePetDatas(true).Count;
        for (int n = 0; n <= places; n++)
        {
            Assert.Equal("0", friend.Send("gift", "2", "\"t_user_id\":" + My.userId + ",\"item_id\":\"60100121\",\"content\":\"\"")["ret_val"].ToString());
        }
        int guide = UserGuideMgr.i.guideRecord.nCurrentGuideID;
        List<PetData> received = new List<PetData>();
        try
        {
            // The new player's guide, which hides the gifts at the door, set aside meanwhile.
            UserGuideMgr.i.guideRecord.nCurrentGuideID = 0;
            CallFunctions.PingPongData();
            for (int n = 0; n <= places; n++)
            {
                DoorGift("60100121");
                Assert.True(GameRun.Until(() => ReceivePetFromGiftUI.i != null));
                GameRun.Frames(2);
                ReceivePetFromGiftUI ui = ReceivePetFromGiftUI.i;
                ui.inputPetsName.value = "Given" + n;
                ui.toggleGirl.value = true;
                ui.OnToggleGirl();
                int asked = GameRun.Log.Length;
                ui.OnClickOK();
                if (n == places)
                {
                    GameRun.Frames(5);
                    Assert.True(Contests.Noted(LocalLang.BUP_PET_NOT_SPACE));
                    Assert.Equal(0, Home.Sent(asked, "pets", "19"));
                    ui.CloseUI();
                    break;
                }
                PetData pet = null;
                Assert.True(GameRun.Until(() => (pet = My.GetAllVisablePetDatas().FirstOrDefault(p => p.m_NickName == "Given" + n)) != null
                    && PetAICtrl.i.GetBind(pet.PetKey) != null && ReceivePetFromGiftUI.i == null));
                Assert.Equal(3, pet.m_PetType);
                Assert.Equal(SexDef.Female, pet.Sex);
                received.Add(pet);
            }
        }
        finally
        {
            UserGuideMgr.i.guideRecord.nCurrentGuideID = guide;
        }
        GameRun.Frames(2);
        foreach (PetData pet in received)
        {
            GiveUp(pet);
        }
    }

    // The care type of the player's pet changed in PetInfoUI (pets cmd 14): forbidden, then for
    // friends only, each kept by the server, which refuses another player (no friend) who would
    // bring the pet home.
    [Fact]
    public void CareTypeIsKeptAndRefusesStrangers()
    {
        PetData pet = SecondPet();
        GameRun.Other stranger = new GameRun.Other("Stranger", 2);
        string[] texts = { LocalLang.NO_LIMIT, LocalLang.FORBID_CARE, LocalLang.LIMIT_FRD };
        for (int type = 1; type <= 2; type++)
        {
            PetInfoUI.Open(pet);
            Assert.True(GameRun.Until(() => PetInfoUI.i != null));
            GameRun.Frames(2);
            PetInfoUI.i.OnClickCare();
            JsonObject changed = Answered("pets", "14", () => Assert.Equal(string.Format(LocalLang.CHANGE_CARE_STATE_HINT, texts[type - 1], texts[type]), PlayerSteps.ClickTipOK()));
            Assert.Equal("0", changed["ret_val"].ToString());
            Assert.Equal(type, pet.careType);
            PetInfoUI.i.Close();
            GameRun.Frames(2);
            Assert.Equal("3", stranger.Send("pets", "6", "\"t_user_id\":" + My.userId + ",\"t_pets_id\":" + pet.m_PetId)["ret_type"].ToString());
        }
        GiveUp(pet);
    }

    // A pet of another player's besides its main one, bought in the shop and received from its
    // gift (shop cmd 3, pets cmd 19).
    private static int BoughtPet(GameRun.Other other, string name)
    {
        other.Send("shop", "3", "\"item_id\":\"60100120\",\"count\":1");
        string gift = other.Send("gift", "1", "\"max_id\":0")["gift_data"]["gift_data_json"].AsObject().Last().Key;
        return (int)other.Send("pets", "19", "\"id\":" + gift + ",\"pets_name\":\"" + Social.B64(name) + "\",\"pets_sex\":1")["pets_data"]["pets_id"];
    }

    // The player visits the other's home, as a friend's row does (a visit closer than two seconds
    // to the last is dropped by the game), and the other's pets are known.
    private static void Visit(GameRun.Other other)
    {
        int mark = GameRun.Log.Length;
        Assert.True(GameRun.Until(() =>
        {
            UserMgr.i.VisitByUserId(other.userId);
            return Home.Sent(mark, "user", "3") > 0;
        }));
        Assert.True(GameRun.Until(() => House.i != null && UserMgr.i.curVisitUserId == other.userId && UserMgr.i.VisitData != null
            && UserMgr.i.VisitData.GetPetData(UserMgr.i.VisitData.m_nMainPetID) != null));
        GameRun.Frames(10);
    }

    private static int Bones()
    {
        GameServer.Account acc = GameRun.server.data.AccountOf(My.userId);
        return acc.bindMoney + acc.rmbMoney;
    }

    // Another player's pets brought home for their bones from PetInfoUI at that player's home
    // (pets cmd 6), paid on the server too: they stay with the player until the owner takes them
    // back. The owner's main pet the game refuses first.
    [Fact]
    public void AnotherPlayersPetsAreBroughtHomeForTheirBones()
    {
        GameRun.Player();
        GameRun.Other owner = new GameRun.Other("Lender", 2);
        int[] lent = { BoughtPet(owner, "Lent1"), BoughtPet(owner, "Lent2") };
        GameRun.server.data.Recharge(My.userId, 2 * PetInfoUI.GET_TO_HOME_BONE);
        int bones = Bones();
        Visit(owner);
        PetInfoUI.Open(UserMgr.i.VisitData.GetPetData(UserMgr.i.VisitData.m_nMainPetID));
        Assert.True(GameRun.Until(() => PetInfoUI.i != null));
        GameRun.Frames(2);
        PetInfoUI.i.OnClickGetToHome();
        Assert.Equal(LocalLang.CANNT_GET_MAIN_PET, PlayerSteps.ClickTipOK());
        PetInfoUI.i.Close();
        foreach (int id in lent)
        {
            PetData pet = UserMgr.i.VisitData.GetPetData(id);
            PetInfoUI.Open(pet);
            Assert.True(GameRun.Until(() => PetInfoUI.i != null));
            GameRun.Frames(2);
            PetInfoUI.i.OnClickGetToHome();
            Assert.Equal(string.Format(LocalLang.GET_TO_HOME_HINT, PetInfoUI.GET_TO_HOME_BONE, pet.m_NickName), PlayerSteps.ClickTipOK());
            Assert.Equal(LocalLang.ADOPT_SUCESS, PlayerSteps.ClickTipOK());
            PetInfoUI.i.Close();
            GameRun.Frames(2);
        }
        Assert.Equal(bones - 2 * PetInfoUI.GET_TO_HOME_BONE, Bones());
        Assert.True(GameRun.Until(() => ShopTests.Bones == Bones()));

        Social.GoHome();
        foreach (int id in lent)
        {
            Assert.True(GameRun.Until(() => My.GetAllVisablePetDatas().Any(p => p.m_PetId == id) && PetAICtrl.i.GetBind(My.GetPetData(id).PetKey) != null));
            Assert.Equal("0", owner.Send("pets", "7", "\"t_user_id\":" + My.userId + ",\"t_pets_id\":" + id)["ret_val"].ToString());
        }
        // Taken back, as the game sees at the owner's home.
        Visit(owner);
        Social.GoHome();
        Assert.DoesNotContain(My.GetAllVisablePetDatas(), p => lent.Contains(p.m_PetId));
    }

    // The player's pet that another player brought home (pets cmd 6), taken back (pets cmd 7):
    // entering the home, the game offers to fetch it and takes the player to that home; leaving
    // there for the street, the player takes it back, and it is at home again.
    [Fact]
    public void PetBroughtHomeByAnotherIsTakenBack()
    {
        PetData pet = SecondPet();
        GameRun.Other keeper = new GameRun.Other("Keeper", 4);
        Assert.Equal("0", keeper.Send("pets", "6", "\"t_user_id\":" + My.userId + ",\"t_pets_id\":" + pet.m_PetId)["ret_val"].ToString());
        ReloadHome();
        Assert.True(pet.IsAdopted);
        Contests.ToStreet();
        Social.GoHome();
        // The fetch is a visit, which the game drops when closer than two seconds to the last.
        FieldInfo visited = typeof(UserLogic).GetField("visitTime", BindingFlags.Instance | BindingFlags.NonPublic);
        Assert.True(GameRun.Until(() => (System.DateTime.Now - (System.DateTime)visited.GetValue(GameBridge.logicMgr.GetLogic<UserLogic>())).TotalSeconds > 2));
        Assert.Equal(string.Format(LocalLang.PET_IS_ADOPTED, pet.m_NickName, "Keeper"), PlayerSteps.ClickTipOK());
        Assert.True(GameRun.Until(() => House.i != null && UserMgr.i.curVisitUserId == keeper.userId && MainUI.i != null && MainUI.i.gameObject.activeInHierarchy));
        GameRun.Frames(10);

        MainUI.i.OnClickGoTo();
        UICamera.Notify(Contests.GotoElement("gotoStreet"), "OnClick", null);
        Assert.Equal(string.Format(LocalLang.ADOPT_YOUR_PET, pet.m_NickName), PlayerSteps.ClickTipOK());
        Assert.Equal(string.Format(LocalLang.GET_TO_HOME_SUCC, pet.m_NickName), PlayerSteps.ClickTipOK());
        Assert.True(GameRun.Until(() => StreetScene.i != null && UIParent.GetUI<StreetUI>() != null));
        Assert.False(pet.IsAdopted);
        Assert.Null(keeper.Send("pets", "1", "\"t_user_id\":" + keeper.userId)["pets_data"][pet.m_PetId.ToString()]);
        Social.GoHome();
        Assert.True(GameRun.Until(() => PetAICtrl.i.GetBind(pet.PetKey) != null));
        GiveUp(pet);
    }

    // The bones as the server holds them (bound ones), set by the test's own call and read again
    // as the game loads its home.
    private static void BonesSetTo(int bones)
    {
        Home.Grant(false, bones - Bones());
        ReloadHome();
        Assert.True(GameRun.Until(() => ShopTests.Bones == bones));
    }

    // The recycle screen's respite for its bones (pets cmd 22), paid on the server too: a deferred
    // card, a pet place more for its days. Short of the bones, the game offers the bone shop: its
    // recharge tab opens, and later tips show as before.
    [Fact]
    public void RespiteForItsBonesGivesAPlaceForItsDays()
    {
        GameRun.Player();
        int bones = Bones();
        BonesSetTo(99);
        RecyclePetUI recycle = OpenRecycle();
        recycle.OnClickRespite();
        Assert.True(GameRun.Until(() => PlayerSteps.Tip() != null));
        Assert.Equal(string.Format(LocalLang.BUY_USE_BONE_LACK, 99, 100), PlayerSteps.Tip().m_lblText.text);
        ShopTests.ClickTip(false);
        recycle.OnClickRespite();
        ShopTests.ClickTip(true);
        Assert.True(GameRun.Until(() => ShopUI.i != null && ShopUI.CurSelectTypeIndex == 4));
        ShopUI.i.OnClickClose();
        recycle.OnClose();
        GameRun.Frames(2);

        BonesSetTo(100);
        int places = My.maxAdoptNumber;
        recycle = OpenRecycle();
        recycle.OnClickRespite();
        Assert.Equal("0", Answered("pets", "22", () => Assert.Equal(string.Format(LocalLang.RESPITE_CONFIRM, 100), PlayerSteps.ClickTipOK()))["ret_val"].ToString());
        Assert.True(GameRun.Until(() => My.maxAdoptNumber == places + 1 && UIParent.GetUI<RecyclePetUI>() == null));
        Assert.Equal(0, Bones());
        Assert.Equal(0, ShopTests.Bones);
        Assert.Equal(GameServer.GameData.Clock.AddDays(7).Date, My.deferredCards.Single().expireDay.Date);
        BonesSetTo(bones);
    }

    // Two blessings of a kind, from the blessings' cell in the food bag, compounded into one of
    // the next stage for the stage's fee (bag cmd 11); short of the fee, the game refuses first.
    // Four beads make two pearls, and the two pearls one of stage 3.
    [Fact]
    public void TwoBlessingsAreCompoundedIntoTheNextStage()
    {
        while (BagMgr.i.GetItemNumByItemId("21201001") < 4)
        {
            Donate(SecondPet()).CloseUI();
        }
        int gold = ShopTests.Gold;
        ShopTests.GoldSetTo(199);
        BlessingCompoundCtrl compound = OpenCompound("21201001");
        compound.DoCompound();
        Assert.Equal(LocalLang.POOR_GOLD, PlayerSteps.ClickTipOK());
        compound.CloseUI();
        BagUI.i.OnClickClose(null);
        GameRun.Frames(2);

        ShopTests.GoldSetTo(gold + 700);
        Compound("21201001", "21202001", 200, "Blessing pearl");
        Compound("21201001", "21202001", 200, "Blessing pearl");
        Compound("21202001", "21203001", 300, "Stage 3 blessing pearl");
        Assert.Equal(gold, ShopTests.Gold);
    }

    // Two of the item compounded into one of the next for the fee; its button is OK then, which
    // closes the screen.
    private static void Compound(string from, string to, int fee, string name)
    {
        int gold = ShopTests.Gold;
        int sources = BagMgr.i.GetItemNumByItemId(from);
        int made = BagMgr.i.GetItemNumByItemId(to);
        BlessingCompoundCtrl compound = OpenCompound(from);
        compound.DoCompound();
        Assert.Equal(string.Format(LocalLang.DONATE.COMPOUND_CONFIRM_TIPS, fee, LocalLang.GOLD, name), PlayerSteps.ClickTipOK());
        Assert.Equal(LocalLang.DONATE.BLESSING_SUCC_COMPOUND, PlayerSteps.ClickTipOK());
        Assert.Equal(sources - 2, BagMgr.i.GetItemNumByItemId(from));
        Assert.Equal(made + 1, BagMgr.i.GetItemNumByItemId(to));
        Assert.True(GameRun.Until(() => ShopTests.Gold == gold - fee));
        Assert.Equal(made + 1, ShopTests.ServerNum(to));
        compound.DoCompound();
        GameRun.Frames(2);
        Assert.Null(PetDonateUI.i);
        BagUI.i.OnClickClose(null);
        GameRun.Frames(2);
    }

    // The item's cell in the food bag's blessings clicked: their screen, whose compound is confirmed.
    private static BlessingCompoundCtrl OpenCompound(string itemId)
    {
        BagUI bag = ShopTests.OpenBag();
        bag.SelectSub(BagUITypeDef.FEED, 3);
        ShopTests.Cell(bag, itemId).OnClickItem();
        Assert.True(GameRun.Until(() => PetDonateUI.i != null));
        GameRun.Frames(2);
        PetDonateUI.i.ConfirmPreCompound();
        return PetDonateUI.i.compoundCtrl;
    }
}
