using System.Linq;
using System.Text.Json.Nodes;
using Com.Zalsafen.Game.Const;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;
using Xunit;

// The interactions of the player's pet with another player's pet, met in that player's home: two
// interactions through InterUI, the love steps to lovers, a baby asked for and agreed, the birth,
// the baby taken and following its parent at home, the spring greeting; then the rules of the
// server's relations that they rest on.
public class PetInterTests
{
    private static UserData My
    {
        get { return UserMgr.i.MyUserData; }
    }

    // Another player, whose pet (a girl when asked) the player's boy meets.
    private static GameRun.Other Mate(string nick, bool girl)
    {
        GameRun.Other other = new GameRun.Other(nick, 1);
        if (girl)
        {
            other.Send("pets", "2", "\"type\":1,\"pets_sex\":2,\"pets_name\":\"" + Social.B64(nick) + "\"");
        }
        return other;
    }

    // The two players whom these tests share: Zoe with her girl, Bo with his boy.
    private static GameRun.Other zoe;
    private static GameRun.Other bo;

    private static GameRun.Other Zoe
    {
        get { return zoe ?? (zoe = Mate("Zoe", true)); }
    }

    private static GameRun.Other Bo
    {
        get { return bo ?? (bo = Mate("Bo", false)); }
    }

    // A pair with no relation yet: the other ends what there was, as a relation row ends it.
    private static GameRun.Other Fresh(GameRun.Other other, int tPetId)
    {
        other.Send("inter", "3", Pair(PetOf(other), tPetId));
        return other;
    }

    private static int PetOf(GameRun.Other other)
    {
        return GameRun.server.data.AccountOf(other.userId).mainPetId;
    }

    private static string Pair(int petId, int tPetId)
    {
        return "\"pets_id\":" + petId + ",\"t_pets_id\":" + tPetId;
    }

    // The game asks for its own user data, as the loading step does, and enters its lobby.
    private static void LoadHome()
    {
        int asked = GameRun.Log.Length;
        GameBridge.logicMgr.GetLogic<LoadLogic>().GetUserData(null);
        Assert.True(GameRun.Until(() => GameRun.Log.IndexOf("EnterMyHouse", asked) >= 0));
        House.i.EnterFloor1Lobby();
        GameRun.Frames(10);
    }

    // Both pets at the level (the test's own call), as the game reads them on loading home.
    private static void Level(GameRun.Other other, int level)
    {
        GameRun.server.data.SetPetLevel(My.m_nMainPetID, level);
        GameRun.server.data.SetPetLevel(PetOf(other), level);
        LoadHome();
    }

    // The player visits the other's home, as a friend's row does (a visit closer than two seconds
    // to the last is dropped by the game); the other's pet is chosen and InterUI opens on it.
    private static InterUI Visit(GameRun.Other other)
    {
        int mark = GameRun.Log.Length;
        Assert.True(GameRun.Until(() =>
        {
            UserMgr.i.VisitByUserId(other.userId);
            return Home.Sent(mark, "user", "3") > 0;
        }));
        Assert.True(GameRun.Until(() => House.i != null && UserMgr.i.curVisitUserId == other.userId && PetAICtrl.i.OtherPetAI != null
            && InterUI.i != null && InterUI.i.BelongToCurInterOther(PetAICtrl.i.OtherPetAI)));
        GameRun.Frames(10);
        return InterUI.i;
    }

    // One ping, as the game's timer sends it, and its answer handled. The game keeps one ping
    // request, so pings go one at a time: one of its own on its way is answered first (the answer
    // of a second sent meanwhile, which may bring what the other did, would be dropped).
    private static void Ping()
    {
        Assert.True(GameRun.Until(() => Home.Sent(GameRun.Log.LastIndexOf("msg : ping_pong") + 1, "ping_pong", "2") == 0));
        int mark = GameRun.Log.Length;
        CallFunctions.PingPongData();
        Assert.True(GameRun.Until(() => GameRun.Log.IndexOf("msg : ping_pong", mark) >= 0));
    }

    // The relation as the game holds it, once a ping brought what the other did.
    private static InterData Relation(GameRun.Other other, System.Func<InterData, bool> seen = null)
    {
        System.Func<InterData> data = () => InterMgr.i.GetInterData(My.m_nMainPetID, PetOf(other));
        Ping();
        Assert.True(GameRun.Until(() => seen == null || seen(data())));
        return data();
    }

    // The sub menu's entry clicked, as the prefab wires it to its menu; then its play to the end:
    // both pets back at their places and InterUI shown again.
    private static void Play(InterUI ui, int menu, int entry)
    {
        ui.menus[menu].ClickMenu();
        GameRun.Frames(30);
        ui.menus[menu].ClickSubMenu(ui.menus[menu].subMenus[entry].gameObject);
        Assert.True(GameRun.Until(() => !GlobalParameters.IsInterActionMode && ui.IsShowInter()));
    }

    // The newest gift of that state that came with a ping, read as GiftMgr.ParseMsgData reads the
    // ping's answer (the messenger that carries it in is a pet's walk).
    private static GiftData Arrived(int state)
    {
        Ping();
        System.Collections.Hashtable newest = null;
        foreach (string line in GameRun.Log.Split('\n').Where(l => l.StartsWith("[HTTPClientManager.OnResponse]") && l.Contains("\"msg\":\"ping_pong\"") && l.Contains("gift_data")))
        {
            System.Collections.Hashtable gifts = Com.Zalsafen.Common.JSON.JSONObject.Parse(line.Substring(line.IndexOf('{'))).GetRecd<System.Collections.Hashtable>("gift_data");
            foreach (System.Collections.Hashtable g in ((System.Collections.Hashtable)gifts["gift_data_json"]).Values)
            {
                if (System.Convert.ToInt32(g["state"]) == state && (newest == null || System.Convert.ToInt32(g["id"]) > System.Convert.ToInt32(newest["id"])))
                {
                    newest = g;
                }
            }
        }
        GiftData gift = new GiftData();
        gift.Parse(newest);
        return gift;
    }

    // The player agrees to what the other's gift asks, in the dialog that the messenger opens.
    private static void Agree(GameRun.Other other, int state, int relationState)
    {
        GiftReceiveUI.OpenUI(Arrived(state));
        Assert.True(GameRun.Until(() => GiftReceiveUI.i != null));
        GameRun.Frames(3);
        Assert.True(GiftReceiveUI.i.receiveDialog.btnAgree.activeSelf && !GiftReceiveUI.i.receiveDialog.btnSendGift.activeSelf);
        GiftReceiveUI.i.receiveDialog.OnClickAgree();
        Assert.True(GameRun.Until(() => GiftReceiveUI.i == null));
        Relation(other, d => d.state == relationState);
    }

    // The gift that the other player was sent, of that state: its id.
    private static string GiftTo(GameRun.Other other, int state)
    {
        return other.Send("gift", "1", "\"max_id\":0")["gift_data"]["gift_data_json"].AsObject().Last(g => g.Value["state"].GetValue<int>() == state).Key;
    }

    // The other asks with a gift, as GiftUI sends it for an interaction.
    private static JsonObject Ask(GameRun.Other other, string cmd)
    {
        return other.Send("inter", cmd, Pair(PetOf(other), My.m_nMainPetID) + ",\"item_id\":\"61100040\",\"content\":\"" + Social.B64("be mine") + "\"");
    }

    // The relation ended by its row (InterWrapItem) on the second tab of the pet's info, which asks
    // for the pet's relations and lists them.
    private static void Part(GameRun.Other other)
    {
        InterData data = InterMgr.i.GetInterData(My.m_nMainPetID, PetOf(other));
        PetInfoUI.Open(My.m_MainPetData);
        Assert.True(GameRun.Until(() => PetInfoUI.i != null));
        GameRun.Frames(2);
        Social.Tab(PetInfoUI.i.tab2.gameObject);
        InterWrapItem row = null;
        Assert.True(GameRun.Until(() => (row = ShopTests.Cells<InterWrapItem>(PetInfoUI.i.uiWrapContent)
            .FirstOrDefault(r => r.gameObject.activeInHierarchy && r.text.text.Contains(data.tNickName))) != null));
        row.OnClickItem();
        row.OnClickRemove();
        PlayerSteps.ClickTipOK();
        Assert.True(GameRun.Until(() => !My.m_MainPetData.HasPartner && data.state == 0));
        PetInfoUI.i.Close();
        Assert.True(GameRun.Until(() => PetInfoUI.i == null));
    }

    // The other asks with a gift to be sweethearts at the value's band; the player agrees in the
    // gift's dialog.
    private static void Sweethearts(GameRun.Other other, int val)
    {
        other.Send("inter", "2", Pair(PetOf(other), My.m_nMainPetID) + ",\"val\":" + val);
        Assert.Equal("0", Ask(other, "4")["ret_val"].ToString());
        Agree(other, GiftState.FROM_INTER_TO_INVITE, 3);
    }

    // Sweethearts grown to the top band get engaged: lovers, each the other's partner.
    private static void Lovers(GameRun.Other other)
    {
        other.Send("inter", "2", Pair(PetOf(other), My.m_nMainPetID) + ",\"val\":760");
        Assert.Equal("0", Ask(other, "7")["ret_val"].ToString());
        Agree(other, GiftState.WEDDING_LOVER_SEND, 6);
    }

    // The baby entry of the intimacy menu (type 2, entry 3) clicked, as DoSomething takes it.
    private static void Baby(InterUI ui)
    {
        ui.menus[InterConst.INTER_MENU_INTIMACY].ClickMenu();
        ui.menus[InterConst.INTER_MENU_INTIMACY].ClickSubMenu(ui.menus[InterConst.INTER_MENU_INTIMACY].subMenus[2].gameObject);
        GameRun.Frames(2);
    }

    // Lovers at the level that opens the intimacy menu, in the other's home, ready to interact.
    private static InterUI Intimate(GameRun.Other other)
    {
        Level(other, InterConst.INTER_OPEN_HUG_LVL);
        InterUI ui = Visit(other);
        ui.ClickInteraction();
        GameRun.Frames(30);
        return ui;
    }

    // The baby asked for in RequestBabyUI, the player's owner first, and agreed by the other as
    // its client sends it (InterLogic.SendAgreeBirth); late: first left unanswered for three hours
    // (the server's clock moved by the test's own call), when the baby entry asks again.
    private static void AskBaby(GameRun.Other other, InterUI ui, bool late = false)
    {
        Baby(ui);
        Assert.True(ui.requestBabyUI.gameObject.activeSelf);
        ui.requestBabyUI.OnClickSend();
        Assert.False(ui.requestBabyUI.gameObject.activeSelf);
        Assert.Equal(2, Relation(other, d => d.baby == 2 && d.reqBabyTime > System.DateTime.MinValue).baby);
        if (late)
        {
            try
            {
                GameServer.GameData.clockOffset = System.TimeSpan.FromHours(3);
                Relation(other);
                Baby(ui);
                Assert.True(ui.requestBabyUI.gameObject.activeSelf);
                ui.requestBabyUI.OnClose();
            }
            finally
            {
                GameServer.GameData.clockOffset = System.TimeSpan.Zero;
            }
            Relation(other);
        }
        Assert.Equal("0", other.Send("inter", "11", Pair(PetOf(other), My.m_nMainPetID) + ",\"baby\":2")["ret_val"].ToString());
        Relation(other, d => d.baby == 6);
    }

    // The birth's mark over the pet (Birth.Open, as its pet is made in the scene).
    private static Birth BirthOf(int petId)
    {
        Birth birth = null;
        Assert.True(GameRun.Until(() => (birth = Object.FindObjectsOfType<Birth>().FirstOrDefault(b => b.gameObject.activeInHierarchy
            && b.name.EndsWith("_" + petId))) != null));
        GameRun.Frames(2);
        return birth;
    }

    // A baby taken from SelectPetUI, ticked and named.
    private static PetData TakeBaby(string name)
    {
        Assert.True(GameRun.Until(() => SelectPetUI.i != null));
        GameRun.Frames(3);
        SelectPetUI select = SelectPetUI.i;
        UICamera.Notify(select.togg1.gameObject, "OnClick", null);
        select.OnSend();
        Assert.True(GameRun.Until(() => UIParent.GetUI<InputPetNameUI>() != null));
        GameRun.Frames(3);
        UIParent.GetUI<InputPetNameUI>().input.value = name;
        UIParent.GetUI<InputPetNameUI>().OnClickConfirm();
        Assert.True(GameRun.Until(() => My.GetAllVisablePetDatas().Any(p => p.m_NickName == name)));
        GameRun.Frames(5);
        while (SelectPetUI.i != null)
        {
            SelectPetUI.i.OnClose();
            GameRun.Frames(2);
        }
        return My.GetAllVisablePetDatas().First(p => p.m_NickName == name);
    }

    // Leaves the other's home and puts the player's pet back at its level.
    private static void Leave(int level)
    {
        InterUI.i.ExitInter();
        GameRun.server.data.SetPetLevel(My.m_nMainPetID, level);
        LoadHome();
        Social.CloseNotices();
        Assert.Equal(level, My.m_MainPetData.level);
    }

    [Fact]
    public void PetsSniffAndStandUpAtLevelFiveNotBelow()
    {
        GameRun.Player();
        int level = My.m_MainPetData.level;
        int pet = My.m_nMainPetID;
        GameRun.Other other = Fresh(Zoe, pet);
        // The other's pet greeted the player's first.
        other.Send("inter", "2", Pair(PetOf(other), pet) + ",\"val\":12");

        InterUI ui = Visit(other);
        Assert.Equal(12, Relation(other, d => d.val == 12).val);
        // Pets below level 5 don't interact: the game says so and sends nothing.
        int mark = GameRun.Log.Length;
        ui.ClickInteraction();
        Assert.Equal(string.Format(LocalLang.INTER_LEVEL_LIMIT_DOUBLE_HINT, InterConst.INTER_OPEN_LVL), PlayerSteps.ClickTipOK());
        Assert.Equal(0, Home.Sent(mark, "inter", "2"));

        Level(other, InterConst.INTER_OPEN_LVL);
        ui = Visit(other);
        ui.ClickInteraction();
        Assert.True(GameRun.Until(() => PetAICtrl.i.MyPetAI.mReachIAPos && PetAICtrl.i.OtherPetAI.mReachIAPos));
        // They meet at the screen's centre, the player's pet 80 to its right, the other's 80 to its left.
        Vector3 centre = PetAICtrl.i.GetSceenCenterPos(), mine = PetAICtrl.i.MyPetAI.transform.localPosition, its = PetAICtrl.i.OtherPetAI.transform.localPosition;
        Assert.Equal(new[] { centre.x + 80, centre.z, centre.x - 80, centre.z }.Select(Mathf.Round), new[] { mine.x, mine.z, its.x, its.z }.Select(Mathf.Round));
        // A sniff, then standing up: the value crosses into the friends' band, which the game sends.
        Play(ui, 0, 1);
        Play(ui, 0, 2);
        InterData data = InterMgr.i.GetInterData(pet, PetOf(other));
        Assert.InRange(data.val, 15, 19);
        Assert.Equal(LocalLang.FRIEND, ui.labInterName.text);
        Assert.True(Home.Sent(mark, "inter", "2") >= 1);
        JsonObject seen = other.Send("inter", "1", "\"pets_id\":" + PetOf(other))["inter_data"][PetOf(other).ToString()]["inter_data_json"][pet.ToString()].AsObject();
        Assert.Equal(data.val, seen["val"].GetValue<int>());
        Leave(level);
    }

    [Fact]
    public void LoveStepsWithGiftsMakeThePetsLovers()
    {
        GameRun.Player();
        int level = My.m_MainPetData.level;
        GameRun.Other other = Fresh(Zoe, My.m_nMainPetID);
        other.Send("inter", "2", Pair(PetOf(other), My.m_nMainPetID) + ",\"val\":120");
        Level(other, InterConst.INTER_OPEN_LVL);
        InterUI ui = Visit(other);
        Assert.Equal(LocalLang.GOOD_FRIEND, InterMgr.i.GetInterLevelName(Relation(other, d => d.val == 120)));
        ui.ClickInteraction();
        GameRun.Frames(30);

        // Good friends of the other sex: an interaction asks first to send a gift to be sweethearts.
        ui.menus[0].ClickMenu();
        ui.menus[0].ClickSubMenu(ui.menus[0].subMenus[1].gameObject);
        Assert.Equal(LocalLang.TO_BE_LOVING_HINT, PlayerSteps.ClickTipOK());
        Assert.True(GameRun.Until(() => GiftUI.i != null && GiftUI.i.uiGrid.GetComponentsInChildren<GiftItem>().Length >= 3));
        GiftUI.i.uiGrid.GetComponentsInChildren<GiftItem>().First(i => i.priceTxt.text == "20").OnClickIcon();
        GiftUI.i.OnSend();
        PlayerSteps.ClickTipOK();
        Assert.True(GameRun.Until(() => Relation(other).state == 1));
        GiftUI.i.OnClose();
        GameRun.Frames(2);
        // Asking again is the game's own mistake to catch.
        ui.menus[0].ClickSubMenu(ui.menus[0].subMenus[1].gameObject);
        Assert.Equal(LocalLang.GB_REPEAT_HINT, PlayerSteps.ClickTipOK());

        // The other agrees by the gift (as its GiftReceiveDialog does), grows to the top band and
        // asks to get engaged; the player agrees in the gift's dialog.
        Assert.Equal("0", other.Send("inter", "5", "\"id\":" + GiftTo(other, GiftState.FROM_INTER_TO_INVITE))["ret_val"].ToString());
        Assert.Equal(3, Relation(other, d => d.state == 3).state);
        other.Send("inter", "2", Pair(PetOf(other), My.m_nMainPetID) + ",\"val\":760");
        Assert.Equal("0", Ask(other, "7")["ret_val"].ToString());
        Agree(other, GiftState.WEDDING_LOVER_SEND, 6);
        InterData lovers = Relation(other, d => d.val == 760);
        Assert.Equal(LocalLang.LOVER, InterMgr.i.GetInterLevelName(lovers));
        Assert.Equal(PetOf(other), My.m_MainPetData.partner.m_PetId);
        Assert.Equal(6, other.Send("inter", "1", "\"pets_id\":" + PetOf(other))["inter_data"][PetOf(other).ToString()]["inter_data_json"][My.m_nMainPetID.ToString()]["state"].GetValue<int>());
        Part(other);
        Leave(level);
    }

    [Fact]
    public void LoversAskForABabyAndTheOtherAgrees()
    {
        GameRun.Player();
        int level = My.m_MainPetData.level;
        GameRun.Other other = Fresh(Zoe, My.m_nMainPetID);
        // Sweethearts, not yet lovers: asking for a baby is the game's own mistake to catch.
        Sweethearts(other, 500);
        InterUI ui = Intimate(other);
        int mark = GameRun.Log.Length;
        Baby(ui);
        Assert.Equal(LocalLang.INTER_NEED_LOVER, PlayerSteps.ClickTipOK());
        Assert.Equal(0, Home.Sent(mark, "inter", "10"));

        Lovers(other);
        AskBaby(other, ui, true);
        Assert.Equal(1, Home.Sent(mark, "inter", "10"));
        // Agreed: the baby entry now opens the try for it.
        Baby(ui);
        Assert.True(GameRun.Until(() => PetBirthUI.i != null));
        GameRun.Frames(3);
        // Its blessing's button opens the food bag on the blessings' tab.
        PetBirthUI.i.OnBtnClick(PetBirthUI.i.btnAddBlessing1);
        Assert.True(GameRun.Until(() => BagUI.IsOpen && Home.TabSelected(3)));
        BagUI.i.OnClickClose(null);
        GameRun.Frames(2);
        PetBirthUI.i.OnBtnClick(PetBirthUI.i.btnReturn);
        GameRun.Frames(2);
        Assert.Null(UIParent.GetUI<PetBirthUI>());
        Part(other);
        Leave(level);
    }

    [Fact]
    public void BabyMadeBornAtItsTimeAndTaken()
    {
        GameRun.Player();
        int level = My.m_MainPetData.level;
        GameRun.Other other = Fresh(Zoe, My.m_nMainPetID);
        int mother = PetOf(other);
        Sweethearts(other, 500);
        Lovers(other);
        InterUI ui = Intimate(other);
        AskBaby(other, ui);
        Baby(ui);
        Assert.True(GameRun.Until(() => PetBirthUI.i != null));
        GameRun.Frames(3);

        // The try: the wave beaten up to the top, four beats a second (the prefab's beat button).
        PetBirthUI birthUI = PetBirthUI.i;
        int mark = GameRun.Log.Length;
        for (int n = 0; n < 40 && Home.Sent(mark, "inter", "14") == 0; n++)
        {
            for (int beat = 0; beat < 4; beat++)
            {
                birthUI.gameObject.SendMessage("ClickBtnBeat");
            }
            GameRun.Frames(31);
        }
        string made = string.Format(LocalLang.XXOO_SUCC_HINT, "Zoe");
        Assert.Equal(made, PlayerSteps.ClickTipOK());
        Assert.True(GameRun.Until(() => UIParent.GetUI<PetBirthUI>() == null));
        Assert.True(PetDataMgr.i.GetPetData(mother).IsConceive);

        // Before its time the birth's mark only shows the wait: a click sends nothing.
        LoadHome();
        Visit(other);
        BirthOf(mother).OnClickBaby();
        GameRun.Frames(5);
        Assert.Equal(0, Home.Sent(mark, "inter", "15"));

        // Its time is up (the test's own call in place of three days): the birth, and the player,
        // asked first, takes a baby.
        GameRun.server.data.SetBabyTime(mother, 0);
        LoadHome();
        Visit(other);
        BirthOf(mother).OnClickBaby();
        Assert.Equal(LocalLang.READY_TO_BIRTH, PlayerSteps.ClickTipOK());
        PetData baby = TakeBaby("Bub");
        Assert.Equal(1, Home.Sent(mark, "inter", "15"));
        Assert.Contains(baby.parents, p => p.m_PetId == mother);
        // Of two parents of one type, the baby stays pure.
        Assert.Equal(new[] { 0, 100 }, new[] { baby.hunXue, baby.chunZhong });
        Assert.False(PetDataMgr.i.GetPetData(mother).IsConceive);
        // The other baby waits for the other player.
        JsonObject left = (JsonObject)other.Send("baby", "1")["baby_data"]["baby_data_json"].AsObject()
            .Single(r => r.Value["pets_data"].AsObject().ContainsKey(baby.m_PetId.ToString())).Value;
        Assert.Equal(My.userId, left["adopt_user_id"].GetValue<int>());
        Assert.Equal(2, left["pets_data"].AsObject().Count);
        Part(other);
        Leave(level);
        // At home (the yard, where pets don't sleep at night) a baby follows its parent when the
        // parent's AI asks it to, until it reaches it.
        House.i.EnterYard();
        NNPetAI child = null;
        Assert.True(Home.RunUntil(() => (child = PetAICtrl.i.mMyPetList.Select(PetAICtrl.i.GetBind)
            .FirstOrDefault(p => p.curPetAIParam.curPlayBehavior.name == "follow")) != null, 30 * 3600));
        Assert.Same(PetAICtrl.i.GetBind(My.m_MainPetData.PetKey), NAICmdMgr.i.GetAICmd(child, "follow").tarPet);
        // (The parent may walk on meanwhile, and the baby takes it up again each second.)
        Assert.True(Home.RunUntil(() => !child.isMoving && child.curPetAIParam.curPlayBehavior.name == "zl_ai", 30 * 300));
        House.i.EnterFloor1Lobby();
        PetsTests.GiveUp(baby);
    }

    [Fact]
    public void SpringGreetingTakesPowerAndGivesPointsInTheEventOnly()
    {
        GameRun.Player();
        int level = My.m_MainPetData.level;
        // The power that the greetings take, put back on the server by the test's own call.
        GameServer.Account acc = GameRun.server.data.AccountOf(UserMgr.i.MyUserId);
        int power0;
        System.DateTime powerTime;
        lock (GameRun.server.data.sync)
        {
            power0 = GameServer.GameData.Power(acc);
            powerTime = acc.powerTime;
        }
        System.Action powerBack = () =>
        {
            lock (GameRun.server.data.sync)
            {
                acc.power = power0;
                acc.powerTime = powerTime;
            }
        };
        try
        {
            // Inside the event's window (the server's clock moved by the test's own call): two
            // greetings, each for its power, each with its activity points.
            GameServer.GameData.SetClock(GameServer.GameData.SpringStart.AddDays(5).AddHours(12));
            InterUI ui = Visit(Zoe);
            Assert.True(ui.objBaiNian.activeSelf);
            int[] points = new int[2];
            for (int n = 0; n < 2; n++)
            {
                int power = My.Power;
                int mark = GameRun.Log.Length;
                ui.OnClickBaiNian();
                Assert.Equal(string.Format(LocalLang.BAINIAN_TIPS, 4, PetAICtrl.i.OtherPetAI.mPetData.m_NickName), PlayerSteps.ClickTipOK());
                Assert.True(GameRun.Until(() => Home.Sent(mark, "user", "21") == 1 && My.Power == power - GameServer.GameData.GreetingPower));
                points[n] = ActivityMgr.i.GetMyActPoint();
                Assert.True(GameRun.Until(() => !GlobalParameters.IsInterActionMode && ui.IsShowInter()));
            }
            Assert.Equal(points[0] + GameServer.GameData.GreetingPoints, points[1]);
            powerBack();
            Leave(level);

            // Outside it the greeting's button is hidden.
            GameServer.GameData.SetClock(null);
            ui = Visit(Zoe);
            Assert.False(ui.objBaiNian.activeSelf);
            Leave(level);
        }
        finally
        {
            GameServer.GameData.SetClock(null);
            powerBack();
        }
    }

    // The love steps on the server: of the other sex, at their bands, one ask at a time, answered
    // by the asked with the gift; each sees who asked; a partner is not asked again; parting
    // frees both.
    [Fact]
    public void LoveRulesOnTheServer()
    {
        GameRun.Player();
        int b = PetOf(Bo), c = PetOf(Zoe), me = My.m_nMainPetID;
        Fresh(Bo, c);
        Fresh(Bo, me);
        string gift = ",\"item_id\":\"61100040\",\"content\":\"\"";
        Bo.Send("inter", "2", Pair(b, me) + ",\"val\":120");
        Assert.Equal("9", Ret(Bo.Send("inter", "4", Pair(b, me) + gift)));
        Bo.Send("inter", "3", Pair(b, me));
        Bo.Send("inter", "2", Pair(b, c) + ",\"val\":99");
        Assert.Equal("2", Ret(Bo.Send("inter", "4", Pair(b, c) + gift)));
        Bo.Send("inter", "2", Pair(b, c) + ",\"val\":760");
        Assert.Equal("1", Ret(Bo.Send("inter", "7", Pair(b, c) + gift)));
        Assert.Equal("0", Ret(Bo.Send("inter", "4", Pair(b, c) + gift)));
        Assert.Equal("1", Ret(Bo.Send("inter", "4", Pair(b, c) + gift)));
        Assert.Equal(new[] { 1, 2 }, new[] { StateSeen(Bo, b, c), StateSeen(Zoe, c, b) });

        // Only the asked answers, by the gift; refused, they may ask again.
        string id = GiftTo(Zoe, GiftState.FROM_INTER_TO_INVITE);
        Assert.Equal("1", Ret(Bo.Send("inter", "5", "\"id\":" + id)));
        Assert.Equal("0", Ret(Zoe.Send("inter", "6", "\"id\":" + id)));
        Assert.Equal(0, StateSeen(Bo, b, c));
        Assert.Equal("0", Ret(Bo.Send("inter", "4", Pair(b, c) + gift)));
        Assert.Equal("0", Ret(Zoe.Send("inter", "5", "\"id\":" + GiftTo(Zoe, GiftState.FROM_INTER_TO_INVITE))));
        Assert.Equal("0", Ret(Zoe.Send("inter", "7", Pair(c, b) + gift)));
        Assert.Equal(new[] { 4, 5 }, new[] { StateSeen(Zoe, c, b), StateSeen(Bo, b, c) });
        Assert.Equal("0", Ret(Bo.Send("inter", "8", "\"id\":" + GiftTo(Bo, GiftState.WEDDING_LOVER_SEND))));
        Assert.Equal(6, StateSeen(Zoe, c, b));

        // A partner is asked by no one else; parting frees both.
        Zoe.Send("inter", "2", Pair(c, me) + ",\"val\":120");
        Assert.Equal("1", Ret(Zoe.Send("inter", "4", Pair(c, me) + gift)));
        Assert.Null(Bo.Send("inter", "16", Pair(b, c))["pets_data"]["pets_data_json"]["par_pet_id"]);
        Assert.Null(Zoe.Send("pets", "1", "\"t_user_id\":" + Zoe.userId)["pets_data"][c.ToString()]["pets_data_json"]["par_pet_id"]);
        Assert.Equal("0", Ret(Zoe.Send("inter", "4", Pair(c, me) + gift)));
        Zoe.Send("inter", "3", Pair(c, me));
    }

    // The baby on the server: asked by lovers once at a time, agreed by the other, tried after a
    // rest, born at its time, the one given the first choice first.
    [Fact]
    public void BabyRulesOnTheServer()
    {
        GameRun.Player();
        int b = PetOf(Bo), c = PetOf(Zoe), me = My.m_nMainPetID;
        Fresh(Bo, c);
        string gift = ",\"item_id\":\"61100040\",\"content\":\"\"";
        Bo.Send("inter", "2", Pair(b, c) + ",\"val\":760");
        Bo.Send("inter", "4", Pair(b, c) + gift);
        Zoe.Send("inter", "5", "\"id\":" + GiftTo(Zoe, GiftState.FROM_INTER_TO_INVITE));
        Bo.Send("inter", "7", Pair(b, c) + gift);
        Zoe.Send("inter", "8", "\"id\":" + GiftTo(Zoe, GiftState.WEDDING_LOVER_SEND));
        Assert.Equal("3", Ret(Bo.Send("inter", "10", Pair(b, me) + ",\"baby\":2")));

        // Asked with the other's owner first (3): once; agreed by the other only; seen from each side.
        Assert.Equal("0", Ret(Bo.Send("inter", "10", Pair(b, c) + ",\"baby\":3")));
        Assert.Equal("10", Ret(Bo.Send("inter", "10", Pair(b, c) + ",\"baby\":3")));
        string tryFields = ",\"baby_rate\":0,\"item_id\":\"\",\"idx\":\"\"";
        Assert.Equal("4", Ret(Bo.Send("inter", "14", Pair(b, c) + tryFields)));
        Assert.Equal("4", Ret(Bo.Send("inter", "11", Pair(b, c) + ",\"baby\":3")));
        Assert.Equal("0", Ret(Zoe.Send("inter", "11", Pair(c, b) + ",\"baby\":3")));
        Assert.Equal(new[] { 7, 6 }, new[] { BabySeen(Bo, b, c), BabySeen(Zoe, c, b) });
        // A pill (bones) raises the pair's rate.
        Assert.Equal(10, Bo.Send("inter", "13", Pair(b, c) + tryFields)["baby_rate"].GetValue<int>());

        // A failed try wants a rest before the next (the clock moved by the test's own call).
        Assert.Equal("0", Ret(Bo.Send("inter", "17", Pair(b, c) + tryFields)));
        Assert.Equal("7", Ret(Bo.Send("inter", "14", Pair(b, c) + tryFields)));
        try
        {
            GameServer.GameData.clockOffset = System.TimeSpan.FromMinutes(46);
            Assert.Equal(4320, Bo.Send("inter", "14", Pair(b, c) + tryFields)["pets_data"]["pets_data_json"]["baby_time"].GetValue<int>());
        }
        finally
        {
            GameServer.GameData.clockOffset = System.TimeSpan.Zero;
        }

        // Born at its time; the other's owner, given the first choice, takes first.
        Assert.Equal("8", Ret(Zoe.Send("inter", "15", "\"pets_id\":" + c)));
        GameRun.server.data.SetBabyTime(c, 0);
        Assert.Equal(Zoe.userId, Bo.Send("inter", "15", "\"pets_id\":" + c)["baby_data"]["user_id"].GetValue<int>());
        Assert.Equal(9, BabySeen(Bo, b, c));
        Assert.Equal("1", Ret(Bo.Send("inter", "15", "\"pets_id\":" + c)));
        Bo.Send("inter", "16", Pair(b, c));
    }

    private static string Ret(JsonObject answer)
    {
        return answer["ret_val"].ToString() == "0" ? "0" : answer["ret_type"].ToString();
    }

    private static JsonObject Seen(GameRun.Other by, int petId, int tPetId)
    {
        return by.Send("inter", "1", "\"pets_id\":" + petId)["inter_data"][petId.ToString()]["inter_data_json"][tPetId.ToString()].AsObject();
    }

    private static int StateSeen(GameRun.Other by, int petId, int tPetId)
    {
        return Seen(by, petId, tPetId)["state"].GetValue<int>();
    }

    private static int BabySeen(GameRun.Other by, int petId, int tPetId)
    {
        return Seen(by, petId, tPetId)["baby"].GetValue<int>();
    }
}
