using System;
using System.Linq;
using System.Text.Json.Nodes;
using Com.Zalsafen.Game.Manager;
using UnityEngine;
using Xunit;

// The beauty contest (StreetMainUI's beauty button -> BeautyScene, BeautyUI, BeautyMgr): pets
// signed up on Thursday and Friday of the server's week, votes from level 15 that add up, the
// ranking and who voted for whom; after Sunday 22:00 the week's contest has finished.
public class BeautyTests
{
    private static GameServer.GameData Server
    {
        get { return GameRun.server.data; }
    }

    // The other player's main pet, grown to the contest's level, signed up as its own game sends it.
    private static JsonObject SignUp(GameRun.Other other)
    {
        int petId = Server.AccountOf(other.userId).mainPetId;
        Server.SetPetLevel(petId, 20);
        Server.Recharge(other.userId, 20);
        return other.Send("bty", "2", "\"user_id\":" + other.userId + ",\"pets_id\":" + petId + ",\"clothes\":\"\"");
    }

    private static JsonObject Vote(GameRun.Other other, int userId, int signId)
    {
        return other.Send("bty", "3", "\"t_user_id\":" + userId + ",\"sign_id\":" + signId + ",\"item_id\":\"\",\"idx\":\"\"");
    }

    private static void Enter()
    {
        Contests.ToStreet();
        int mark = GameRun.Log.Length;
        Contests.StreetButton("m_BtnBeauty");
        Assert.True(GameRun.Until(() => BeautyScene.i != null && Contests.Answer(mark, "bty", "1") != null));
        GameRun.Frames(10);
    }

    private static void Leave()
    {
        AccountTests.InFrame(() => BeautyUI.i.OnBtnClick(BeautyUI.i.mBtnReturn));
        Assert.True(GameRun.Until(() => BeautyScene.i == null && StreetScene.i != null));
        Contests.Home();
    }

    // The contestant's info as the player walks up to its number (the find box takes the player
    // there), and the vote button clicked.
    private static BeautyInfoAttr Find(int no)
    {
        BeautyUI.i.DoFind(no.ToString());
        GameRun.Frames(5);
        BeautyInfoAttr info = BeautyUI.i.m_gBeautyInfo.GetComponent<BeautyInfoAttr>();
        Assert.Equal(no, info.GetCurrNo());
        return info;
    }

    private static BeautyItem Slot(int no)
    {
        return BeautyScene.i.beautyUnitList.SelectMany(u => u.GetComponent<NBeautyUnit>().pets).Single(p => p.m_nNo == no);
    }

    // The finger's tap on the contestant's box, as BeautyFG takes it; the box tapped.
    private static Bounds Tap(int no)
    {
        GameObject fg = BeautyScene.i.m_BeautyFG.gameObject;
        Bounds box = Slot(no).GetComponents<Collider>().Single().bounds;
        Vector2 at = BeautyScene.i.mainCamera.GetComponent<Camera>().WorldToScreenPoint(box.center);
        Assert.InRange(at.x, 0, Screen.width);
        Assert.False(UICamera.Raycast(at));
        fg.GetComponent<FingerDownDetector>().Raise(new FingerDownEvent { Position = at });
        fg.GetComponent<FingerUpDetector>().Raise(new FingerUpEvent { Position = at });
        return box;
    }

    // The finger down at the screen's centre, the apply panel closed, and dragged to x: the
    // player's pet walks along the street that way until the finger is up at x.
    private static void Drag(float x)
    {
        GameObject fg = BeautyScene.i.m_BeautyFG.gameObject;
        Vector2 centre = new Vector2(Screen.width / 2, Screen.height / 2);
        fg.GetComponent<FingerDownDetector>().Raise(new FingerDownEvent { Position = centre });
        fg.GetComponent<FingerMotionDetector>().Raise(new FingerMotionEvent { Position = new Vector2(x, centre.y), Phase = FingerMotionPhase.Started });
    }

    // The finger up at x, where it was dragged.
    private static void Lift(float x)
    {
        BeautyScene.i.m_BeautyFG.GetComponent<FingerUpDetector>().Raise(new FingerUpEvent { Position = new Vector2(x, Screen.height / 2) });
    }

    [Fact]
    public void PetsSignUpOnThursdayAndVotesAddUp()
    {
        GameRun.Player();
        GameServer.GameData.SetClock(DayOfWeek.Thursday);
        PetData pet = UserMgr.i.MyUserData.m_MainPetData;
        GameServer.Account me = Server.AccountOf(UserMgr.i.MyUserId);
        int[] money = { me.rmbMoney, me.bindMoney };
        try
        {
            GameRun.Other bea = new GameRun.Other("Bea", 2);
            GameRun.Other cid = new GameRun.Other("Cid", 3);
            Assert.Equal("0", SignUp(bea)["ret_val"].ToString());
            Assert.Equal("0", SignUp(cid)["ret_val"].ToString());
            int beaNo = BeautyNo(bea.userId);
            int cidNo = BeautyNo(cid.userId);
            Assert.Equal(beaNo + 1, cidNo);
            Server.SetPetLevel(pet.m_PetId, 20);
            Server.Recharge(UserMgr.i.MyUserId, 50);
            Contests.Reload();
            Enter();
            Assert.Equal("Bea", BeautyMgr.i.GetDataByNo(beaNo).m_data.m_strUserName);
            Assert.Equal("0", Slot(beaNo).m_txtVote.text);

            // Below level 15 the vote goes nowhere.
            BeautyInfoAttr info = Find(cidNo);
            Assert.Equal("Cid", info.m_lblName.text);
            // The finger's tap on Bea's pet, beside Cid's at the centre, shows Bea's info.
            Bounds box = Tap(beaNo);
            Assert.True(info.gameObject.activeSelf);
            Assert.Equal(new object[] { beaNo, "Bea" }, new object[] { info.GetCurrNo(), info.m_lblName.text });
            // The box tapped is where Bea's pet stands.
            Assert.True(Vector3.Distance(new Vector3(box.center.x, box.min.y, box.center.z), BeautyScene.i.tfBeautyPets.Find("_" + beaNo).position) < 1);
            // A drag from the screen's centre, the apply panel closed, moves along the street, and
            // held to the left it stops at the first platform's limit.
            Camera camera = BeautyScene.i.mainCamera.GetComponent<Camera>();
            float x = camera.transform.position.x;
            Drag(0);
            GameRun.Frames(5);
            Assert.True(camera.transform.position.x < x);
            Assert.True(GameRun.Until(() => !BeautyScene.i.m_BeautyFG.CanHeadLeft));
            x = camera.transform.position.x;
            GameRun.Frames(5);
            Assert.Equal(x, camera.transform.position.x);
            Lift(0);
            info = Find(cidNo);
            int mark = GameRun.Log.Length;
            info.OnBtnClick(info.m_BtnVote);
            Assert.Equal(string.Format(LocalLang.Beauty.BEAUTY_NO_ENOUGH_VOTE_LEVEL, 15), AccountTests.ClickTipOK());
            Assert.Empty(Contests.Sent(mark, "bty", "3"));

            // At level 15 the vote is paid and counted for the pet found, not for its neighbour.
            PlayerSteps.SetLevel(15);
            info = Find(cidNo);
            info.OnBtnClick(info.m_BtnVote);
            PlayerSteps.ClickTipOK();
            Assert.True(GameRun.Until(() => Slot(cidNo).m_txtVote.text == "1"));
            Assert.Equal("0", Slot(beaNo).m_txtVote.text);
            Assert.True(Contests.Noted(LocalLang.Beauty.BEAUTY_SUCCESS_VOTE));

            // The player's pet signs up for 20 bones and gets the next number.
            int bones = UserMgr.i.MyUserData.moneyData.TotalBone;
            BeautyPetWrapItem row = ShopTests.Cells<BeautyPetWrapItem>(BeautyUI.i.petWrapContent)[0];
            BeautyUI.i.OnBtnClick(BeautyUI.i.mBtnRegister);
            Assert.True(BeautyUI.i.applyPanel.activeSelf);
            Assert.Equal(pet.m_NickName, row.lblPetName.text);
            row.OnBtnClick(row.objFlag);
            BeautyUI.i.OnBtnClick(BeautyUI.i.btnApplyOK);
            PlayerSteps.ClickTipOK();
            Assert.Equal(LocalLang.Beauty.BEAUTY_SUCCESS_SIGN_UP, AccountTests.ClickTipOK());
            int myNo = BeautyNo(UserMgr.i.MyUserId);
            Assert.True(GameRun.Until(() => BeautyMgr.i.GetDataByNo(myNo) != null));
            Assert.Equal(pet.m_NickName, BeautyMgr.i.GetDataByNo(myNo).m_petdata.m_NickName);
            Assert.Equal(bones - 20, UserMgr.i.MyUserData.moneyData.TotalBone);
            // One pet a week: a second sign-up is refused, and the game then knows it has one.
            mark = GameRun.Log.Length;
            BeautyUI.i.OnBtnClick(BeautyUI.i.mBtnRegister);
            row.OnBtnClick(row.objFlag);
            BeautyUI.i.OnBtnClick(BeautyUI.i.btnApplyOK);
            PlayerSteps.ClickTipOK();
            Assert.Equal(LocalLang.Beauty.BEAUTY_HAS_PARTICIPATE, AccountTests.ClickTipOK());
            BeautyUI.i.OnBtnClick(BeautyUI.i.mBtnRegister);
            Assert.Equal(LocalLang.Beauty.BEAUTY_HAS_PARTICIPATE, AccountTests.ClickTipOK());
            Assert.Single(Contests.Sent(mark, "bty", "2"));
            Assert.Equal(bones - 20, UserMgr.i.MyUserData.moneyData.TotalBone);

            // Bea votes twice for the player's pet: the ranking puts it first, and the player sees
            // who voted.
            Server.SetLevel(bea.userId, 15);
            Server.Recharge(bea.userId, 4);
            Assert.Equal("0", Vote(bea, UserMgr.i.MyUserId, myNo)["ret_val"].ToString());
            Assert.Equal("0", Vote(bea, UserMgr.i.MyUserId, myNo)["ret_val"].ToString());
            BeautyUI.i.OnBtnClick(BeautyUI.i.mBtnRank);
            Assert.True(GameRun.Until(() => BeautyUI.i.wrapContent.ItemList != null && BeautyUI.i.wrapContent.ItemList.Count >= 2));
            BeautyData[] ranked = BeautyUI.i.wrapContent.ItemList.Cast<BeautyData>().ToArray();
            Assert.Equal(new[] { UserMgr.i.strMyUserId, cid.userId.ToString() }, ranked.Take(2).Select(d => d.m_data.m_strUserId));
            Assert.Equal(new[] { 2, 1 }, ranked.Take(2).Select(d => d.m_nVote));
            // Cid's row carries its popularity: the player's vote.
            Assert.Equal(1, ranked[1].m_data.m_nPopular);
            BeautyUI.i.OnBtnClick(BeautyUI.i.btnCloseRank);

            BeautyUI.i.OnBtnClick(BeautyUI.i.m_BtnVoteInfo);
            Assert.True(GameRun.Until(() => BeautyUI.i.voteInfoContent.ItemList != null && BeautyUI.i.voteInfoContent.ItemList.Count > 0));
            BeautyData voter = (BeautyData)BeautyUI.i.voteInfoContent.ItemList.Single();
            Assert.Equal(new object[] { "Bea", 2 }, new object[] { voter.m_data.m_strUserName, voter.m_nVote });
            BeautyUI.i.OnBtnClick(BeautyUI.i.tabMyVoteInfo);
            voter = (BeautyData)BeautyUI.i.voteInfoContent.ItemList.Single();
            Assert.Equal(new object[] { "Cid", 1 }, new object[] { voter.m_data.m_strUserName, voter.m_nVote });
            BeautyUI.i.OnBtnClick(BeautyUI.i.voteInfoBtnClose);

            // Cid's row of the ranking, chosen, visits Cid's home.
            BeautyUI.i.OnBtnClick(BeautyUI.i.mBtnRank);
            BeautyWrapItem cidRow = ShopTests.Cells<BeautyWrapItem>(BeautyUI.i.wrapContent).Single(r => r.gameObject.activeSelf && r.userName.text == "Cid");
            cidRow.OnBtnClick(cidRow.gameObject);
            Assert.True(cidRow.btns.activeSelf);
            // (A visit closer than two seconds to the game's last is dropped: clicked until sent.)
            mark = GameRun.Log.Length;
            Assert.True(GameRun.Until(() =>
            {
                cidRow.OnBtnClick(cidRow.btnVisit);
                return Contests.Sent(mark, "user", "3").Any();
            }));
            Assert.True(GameRun.Until(() => House.i != null && UserMgr.i.curVisitUserId == cid.userId));
            Contests.Home();
        }
        finally
        {
            GameServer.GameData.SetClock(null);
            // The player's pet, level and bones as the test found them.
            Server.SetPetLevel(pet.m_PetId, 1);
            me.rmbMoney = money[0];
            me.bindMoney = money[1];
            PlayerSteps.SetLevel(1);
            Contests.Reload();
        }
    }

    // The server's clock on the next Thursday, moved the given weeks on: a contest week with no
    // sign-up yet.
    private static void ThursdayWeeksAhead(int weeks)
    {
        GameServer.GameData.SetClock(DayOfWeek.Thursday);
        GameServer.GameData.SetClock(GameServer.GameData.Clock.AddDays(7 * weeks));
    }

    // Seven others signed up, the player enters from the street's button with no find: the scene
    // stands as for number 1, so a tap on 2 and on 7, on platforms of their own, shows each one's
    // info, and a walk towards the higher numbers reaches 7.
    [Fact]
    public void OnEntryATapAndAWalkReachEachContestant()
    {
        GameRun.Player();
        // Four weeks ahead of the other tests' contests, so that the seven are numbers 1 to 7.
        ThursdayWeeksAhead(4);
        try
        {
            string[] names = { "Ada", "Bo", "Cy", "Di", "Ed", "Flo", "Gil" };
            foreach (string name in names)
            {
                Assert.Equal("0", SignUp(new GameRun.Other(name, 2))["ret_val"].ToString());
            }
            Enter();
            BeautyInfoAttr info = BeautyUI.i.m_gBeautyInfo.GetComponent<BeautyInfoAttr>();
            Tap(2);
            Assert.True(info.gameObject.activeSelf);
            Assert.Equal(new object[] { 2, "Bo" }, new object[] { info.GetCurrNo(), info.m_lblName.text });
            // Number 7, on the next platform, comes to the screen's centre.
            Drag(Screen.width);
            Assert.True(GameRun.Until(() => info.gameObject.activeSelf && info.GetCurrNo() == 7));
            Lift(Screen.width);
            Tap(7);
            Assert.True(info.gameObject.activeSelf);
            Assert.Equal(new object[] { 7, "Gil" }, new object[] { info.GetCurrNo(), info.m_lblName.text });
            Leave();
        }
        finally
        {
            GameServer.GameData.SetClock(null);
            Contests.Home();
        }
    }

    // Out of Thursday and Friday no pet signs up; from Sunday 22:00 no vote counts and the week's
    // contest shows its pets numbered by their votes.
    [Fact]
    public void SignUpOnThursdayAndFridayOnlyAndTheContestEndsOnSundayNight()
    {
        GameRun.Player();
        GameServer.Account me = Server.AccountOf(UserMgr.i.MyUserId);
        int bones = me.rmbMoney;
        try
        {
            GameServer.GameData.SetClock(DayOfWeek.Friday);
            GameRun.Other dot = new GameRun.Other("Dot", 3);
            Assert.Equal("0", SignUp(dot)["ret_val"].ToString());
            GameServer.GameData.SetClock(DayOfWeek.Saturday);
            GameRun.Other eve = new GameRun.Other("Eve", 4);
            Assert.Equal("1", SignUp(eve)["ret_val"].ToString());
            Enter();
            int mark = GameRun.Log.Length;
            BeautyUI.i.OnBtnClick(BeautyUI.i.mBtnRegister);
            Assert.True(Contests.Noted(LocalLang.Beauty.BEAUTY_NOT_REGISTER_TIME));
            Assert.False(BeautyUI.i.applyPanel.activeSelf);
            Assert.Empty(Contests.Sent(mark, "bty", "2"));
            Leave();

            // A vote confirmed once Sunday 22:00 has passed is refused, and no success is told.
            GameServer.GameData.SetClock(DayOfWeek.Sunday, 21, 59);
            Server.Recharge(UserMgr.i.MyUserId, 2);
            PlayerSteps.SetLevel(15);
            Contests.Reload();
            Enter();
            BeautyInfoAttr late = Find(BeautyNo(dot.userId));
            late.OnBtnClick(late.m_BtnVote);
            GameServer.GameData.SetClock(DayOfWeek.Sunday, 22, 1);
            // The notices of earlier votes shown first, and their text wiped from the label.
            NoticeUI notice = UIParent.GetUI<NoticeUI>();
            Assert.True(GameRun.Until(() =>
            {
                notice.labText.text = "";
                return !Contests.Noted(LocalLang.Beauty.BEAUTY_SUCCESS_VOTE);
            }));
            mark = GameRun.Log.Length;
            Assert.Equal(string.Format(LocalLang.Beauty.BEAUTY_VOTE_TIPS_2, 2), PlayerSteps.ClickTipOK());
            Assert.True(GameRun.Until(() => Contests.Answer(mark, "bty", "3") != null));
            GameRun.Frames(2);
            Assert.False(Contests.Noted(LocalLang.Beauty.BEAUTY_SUCCESS_VOTE));
            Leave();

            GameServer.GameData.SetClock(DayOfWeek.Sunday, 22, 30);
            Enter();
            Assert.True(BeautyMgr.i.BeautyIsFinished);
            int count = GameRun.Send("{\"msg\":\"bty\",\"cmd\":\"4\",\"sign_id\":0,\"cookie_data\":{\"cookie_user_id\":\"" + dot.userId + "\"}}")["bty_data"].AsObject().Count;
            int[] votes = Enumerable.Range(1, count).Select(n => BeautyMgr.i.GetDataByNo(n).m_nVote).ToArray();
            Assert.Equal(votes.OrderByDescending(v => v), votes);
            Assert.Contains(Enumerable.Range(1, count), n => BeautyMgr.i.GetDataByNo(n).m_data.m_strUserName == "Dot");
            BeautyInfoAttr info = Find(1);
            mark = GameRun.Log.Length;
            info.OnBtnClick(info.m_BtnVote);
            Assert.True(Contests.Noted(LocalLang.Beauty.BEAUTY_NOT_VOTE_TIME));
            Assert.Empty(Contests.Sent(mark, "bty", "3"));
            Server.SetLevel(eve.userId, 15);
            Server.Recharge(eve.userId, 2);
            Assert.Equal("1", Vote(eve, dot.userId, BeautyNo(dot.userId))["ret_val"].ToString());
            Leave();
        }
        finally
        {
            GameServer.GameData.SetClock(null);
            me.rmbMoney = bones;
            PlayerSteps.SetLevel(1);
            Contests.Home();
        }
    }

    // The number that the player's pet got in the week's contest.
    private static int BeautyNo(int userId)
    {
        JsonObject ret = GameRun.Send("{\"msg\":\"bty\",\"cmd\":\"1\",\"sign_id\":0,\"cookie_data\":{\"cookie_user_id\":\"" + userId + "\"}}");
        return ret["bty_data"].AsObject().Select(kv => kv.Value).Where(e => (int)e["bty_data_json"]["user_data"]["user_id"] == userId).Select(e => (int)e["sign_id"]).Single();
    }

    // The find box opens on its button, its tween bringing it open with the random button shown;
    // the random find takes the player to a contestant and closes the box.
    [Fact]
    public void FindBoxOpensAndTheRandomFindJumpsToAContestant()
    {
        GameRun.Player();
        try
        {
            GameServer.GameData.SetClock(DayOfWeek.Thursday);
            Assert.Equal("0", SignUp(new GameRun.Other("Fay", 2))["ret_val"].ToString());
            Assert.Equal("0", SignUp(new GameRun.Other("Gus", 3))["ret_val"].ToString());
            Enter();
            // A walk first, so that the player's pet stands between contestants.
            Drag(Screen.width);
            GameRun.Frames(7);
            Lift(Screen.width);
            float walked = BeautyScene.i.m_curAI.transform.position.x;
            BeautyUI ui = BeautyUI.i;
            ui.OnBtnClick(ui.m_BtnFind);
            Assert.Equal(UIState.Opening, ui.m_FindState);
            Assert.True(GameRun.Until(() => ui.m_FindState == UIState.Open));
            Assert.True(ui.m_BtnRand.activeSelf);

            int mark = GameRun.Log.Length;
            ui.OnBtnClick(ui.m_BtnRand);
            string line = GameRun.Log.Substring(mark).Split('\n').First(l => l.StartsWith("DoRand "));
            int no = int.Parse(line.Substring("DoRand ".Length).Trim());
            Assert.True(GameRun.Until(() => ui.m_FindState == UIState.Close));
            Assert.False(ui.m_BtnRand.activeSelf);
            BeautyInfoAttr info = ui.m_gBeautyInfo.GetComponent<BeautyInfoAttr>();
            Assert.True(info.gameObject.activeSelf);
            Assert.Equal(no, info.GetCurrNo());
            Assert.Equal(Slot(no).transform.position.x, BeautyScene.i.m_curAI.transform.position.x, 1);
            Assert.True(Math.Abs(walked - Slot(no).transform.position.x) > 1);
            Leave();
        }
        finally
        {
            GameServer.GameData.SetClock(null);
            Contests.Home();
        }
    }

    // A find for a number in a block past the last shows the tip and leaves the box open, its find
    // button working: a find past the last then jumps to the last.
    [Fact]
    public void AFindFarPastTheLastLeavesTheBoxOpenForTheNextFind()
    {
        GameRun.Player();
        // Five weeks ahead of the other tests' contests, so that the two are numbers 1 and 2.
        ThursdayWeeksAhead(5);
        try
        {
            Assert.Equal("0", SignUp(new GameRun.Other("Hal", 2))["ret_val"].ToString());
            Assert.Equal("0", SignUp(new GameRun.Other("Ivy", 3))["ret_val"].ToString());
            Enter();
            BeautyUI ui = BeautyUI.i;
            ui.OnBtnClick(ui.m_BtnFind);
            Assert.True(GameRun.Until(() => ui.m_FindState == UIState.Open));
            UIInput input = ui.m_InputFind.GetComponent<UIInput>();
            input.value = "47";
            int mark = GameRun.Log.Length;
            ui.OnBtnClick(ui.m_BtnFind);
            Assert.Equal(LocalLang.Beauty.BEAUTY_EXCEED_MAX_NO, AccountTests.ClickTipOK());
            Assert.NotNull(Contests.Answer(mark, "bty", "1"));
            Assert.Equal(UIState.Open, ui.m_FindState);

            input.value = "12";
            mark = GameRun.Log.Length;
            ui.OnBtnClick(ui.m_BtnFind);
            Assert.True(GameRun.Until(() => ui.m_FindState == UIState.Close));
            Assert.NotNull(Contests.Answer(mark, "bty", "1"));
            BeautyInfoAttr info = ui.m_gBeautyInfo.GetComponent<BeautyInfoAttr>();
            Assert.Equal(new object[] { 2, "Ivy" }, new object[] { info.GetCurrNo(), info.m_lblName.text });
            Assert.Equal(Slot(2).transform.position.x, BeautyScene.i.m_curAI.transform.position.x, 1);
            Leave();
        }
        finally
        {
            GameServer.GameData.SetClock(null);
            Contests.Home();
        }
    }
}
