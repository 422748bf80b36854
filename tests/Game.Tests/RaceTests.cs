using System.Linq;
using System.Text.Json.Nodes;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using Xunit;

// The race (StreetMainUI's race button -> SportChooseUI's race, from pet level 15 -> RaceScene,
// RaceUI, RaceMgr): a primary promotion race against two players of the street, started by a click
// after the GO (at the boost's speed only inside its window), run over frames to its place and
// award, its items met by the racers (the finger's rubs speeding the pet on a speed mat), a bet on
// one of three racers settled by the place it comes, and a hurdle race whose coins count.
public class RaceTests
{
    private static GameServer.GameData Server
    {
        get { return GameRun.server.data; }
    }

    private static void Chooser()
    {
        Contests.ToStreet();
        Contests.StreetButton("m_BtnRace");
        Assert.True(GameRun.Until(() => SportChooseUI.i != null && UIParent.GetUI<SportChooseUI>() != null));
    }

    // The day's races as the server answers them; the option buttons then show.
    private static RaceUI WaitForOptions(int mark)
    {
        Assert.True(GameRun.Until(() => RaceUI.i != null && Contests.Answer(mark, "race", "1") != null));
        GameRun.Frames(2);
        Assert.True(RaceUI.i.options.activeSelf);
        return RaceUI.i;
    }

    // The pet's eat, drink and clean as the server keeps them, set to the values given (a test's
    // own call, kept within their maximums); the values they had.
    private static int[] Care(PetData pet, params int[] values)
    {
        string[] keys = { "eat", "drink", "clean" };
        JsonNode json = GameRun.Send("{\"msg\":\"pets\",\"cmd\":\"1\",\"t_user_id\":" + UserMgr.i.MyUserId + "}")["pets_data"][pet.m_PetId.ToString()]["pets_data_json"];
        int[] had = keys.Select(k => (int)json[k]).ToArray();
        for (int n = 0; n < keys.Length; n++)
        {
            Server.SetPetCare(UserMgr.i.MyUserId, pet.m_PetId, keys[n], values[n % values.Length]);
        }
        return had;
    }

    private static int Gold()
    {
        return Server.AccountOf(UserMgr.i.MyUserId).gameMoney;
    }

    // At pet level 14 the chooser refuses; at 15 the race opens with the day's races, and the
    // primary promotion lines up the player's pet with two of the street's players'.
    [Fact]
    public void RaceOpensFromPetLevel15WithRivalsFromTheStreet()
    {
        GameRun.Player();
        new GameRun.Other("Gus", 2);
        new GameRun.Other("Hal", 3);
        PetData pet = GlobalParameters.CurSelectedMyPetData;
        int level = pet.level;
        int[] care = null;
        try
        {
            Server.SetPetLevel(pet.m_PetId, 14);
            Contests.Reload();
            Chooser();
            SportChooseUI.i.OnBtnClick(SportChooseUI.i.btnRace);
            Assert.Equal(string.Format(LocalLang.RACE.RACE_NOT_ENOUGH_LEVEL, 15), AccountTests.ClickTipOK());
            Assert.True(RaceScene.i == null);
            SportChooseUI.i.OnBtnClick(SportChooseUI.i.btnClose);
            Contests.Home();

            Server.SetPetLevel(pet.m_PetId, 15);
            care = Care(pet, 1000);
            Contests.Reload();
            RaceUI ui = Open();
            ui.OnBtnClick(ui.opt2);
            Assert.Equal(string.Format(LocalLang.RACE.RACE_PROMOTION_DES_1, RaceMgr.i.ChampionPoints, LocalLang.RACE.RACE_INTERMEDIATE, 20), ui.lblPromotionDes.text);
            ui.OnBtnClick(ui.btnStage1);
            Assert.True(ui.racersPanel.activeSelf);
            Assert.Equal(UserMgr.i.MyUserId, ui.racers[0].mUserData.userId);
            int[] rivals = ui.racers.Skip(1).Where(r => r.mUserData != null).Select(r => r.mUserData.userId).ToArray();
            Assert.Equal(2, rivals.Distinct().Count(id => id != UserMgr.i.MyUserId && Server.AccountOf(id) != null));
            ui.OnBtnClick(ui.btnRacersClose);
            Assert.True(ui.options.activeSelf);
            AccountTests.InFrame(() => ui.OnBtnClick(ui.btnBack));
            Assert.True(GameRun.Until(() => RaceScene.i == null && StreetScene.i != null));
        }
        finally
        {
            Server.SetPetLevel(pet.m_PetId, level);
            if (care != null)
            {
                Care(pet, care);
            }
            Contests.Reload();
        }
    }

    // The start's boost: the racer's speed at a click inside the window after the GO.
    private static float Boost
    {
        get { return RaceMgr.i.SpecialStartSpeed * RaceMgr.i.SpeedFactor; }
    }

    // A click on the race's screen, as its gestures report a tap.
    private static void Click()
    {
        RaceScene.i.transform.FindChild("_RaceFG").GetComponent<TapRecognizer>().Raise(new TapGesture { Position = new UnityEngine.Vector2(640, 360) });
    }

    // A finger rubbed across the race's screen, right and back: a stroke of 100 pixels.
    private static void Rub(UnityEngine.GameObject fg)
    {
        FingerMotionDetector motion = fg.GetComponent<FingerMotionDetector>();
        fg.GetComponent<FingerDownDetector>().Raise(new FingerDownEvent { Position = new UnityEngine.Vector2(400, 300) });
        motion.Raise(new FingerMotionEvent { Position = new UnityEngine.Vector2(400, 300), Phase = FingerMotionPhase.Started });
        motion.Raise(new FingerMotionEvent { Position = new UnityEngine.Vector2(600, 300), Phase = FingerMotionPhase.Updated });
        motion.Raise(new FingerMotionEvent { Position = new UnityEngine.Vector2(500, 300), Phase = FingerMotionPhase.Updated });
        fg.GetComponent<FingerUpDetector>().Raise(new FingerUpEvent { Position = new UnityEngine.Vector2(500, 300) });
    }

    private static RaceUI Open()
    {
        Chooser();
        int mark = GameRun.Log.Length;
        AccountTests.InFrame(() => SportChooseUI.i.OnBtnClick(SportChooseUI.i.btnRace));
        return WaitForOptions(mark);
    }

    [Fact]
    public void PromotionRaceRunsToItsAwardAndABetIsSettledByThePlace()
    {
        GameRun.Player();
        new GameRun.Other("Gus", 2);
        new GameRun.Other("Hal", 3);
        PetData pet = GlobalParameters.CurSelectedMyPetData;
        int level = pet.level;
        int[] care = null;
        try
        {
            Server.SetPetLevel(pet.m_PetId, 15);
            care = Care(pet, 1000);
            Contests.Reload();
            RaceUI ui = Open();

            // The primary promotion against two of the street's players.
            ui.OnBtnClick(ui.opt2);
            ui.OnBtnClick(ui.btnStage1);
            int gold = Gold();
            int mark = GameRun.Log.Length;
            ui.OnBtnClick(ui.btnRacersOK);
            ui.OnBtnClick(ui.btnReady);
            // Clicked as soon as the GO shows, before the boost window: the racer starts from a
            // stand. Each row of items lies across all the lanes; the bananas and hurdles that the
            // pet runs into slow it.
            Assert.True(GameRun.Until(() => ui.sprGo.activeSelf));
            Click();
            GameRun.Frames(1);
            Assert.True(RaceScene.i.IsStartRace);
            Assert.True(RaceScene.i.PetRunSpeed < Boost);
            float speed = 0f;
            bool slowed = false;
            Assert.True(GameRun.Until(() =>
            {
                slowed |= RaceScene.i.PetRunSpeed < speed;
                speed = RaceScene.i.PetRunSpeed;
                return ui.resultPanel.activeSelf;
            }));
            Assert.True(slowed);
            int place = (int)Contests.Sent(mark, "race", "2").Single()["race_place"];
            Assert.Equal("NO." + place, ui.lblRank.text);
            RaceAwardItem award = RaceMgr.i.GetRaceAward((int)RaceType.PROMOTIONPRIMARYRACE, place);
            Assert.Equal("X" + award.gold, ui.lblGoldAward.text);
            Assert.Equal("X" + award.exp, ui.lblExpAward.text);
            Assert.Equal(gold + award.gold, Gold());
            Assert.True(GameRun.Until(() => UserMgr.i.MyUserData.moneyData.Gold == gold + award.gold));

            // Again: the day's races count the promotion run.
            mark = GameRun.Log.Length;
            ui.OnBtnClick(ui.btnResultOK);
            ui = WaitForOptions(mark);
            Assert.Equal(1, RaceMgr.i.racePromotionNum);

            // Again, its items drawn from the Random seeded here (the test's own call), a speed mat
            // first on the pet's lane; clicked a few frames after the GO, inside the boost window:
            // the racer starts at the boost's speed. Rubs off the mat do nothing; on it, each
            // stroke back speeds the racer.
            ui.OnBtnClick(ui.opt2);
            ui.OnBtnClick(ui.btnStage1);
            UnityEngine.Random.seed = 7;
            ui.OnBtnClick(ui.btnRacersOK);
            ui.OnBtnClick(ui.btnReady);
            Assert.True(GameRun.Until(() => ui.sprGo.activeSelf));
            GameRun.Frames(4);
            Click();
            GameRun.Frames(1);
            Assert.True(RaceScene.i.PetRunSpeed >= Boost);
            RaceFG fg = RaceScene.i.transform.FindChild("_RaceFG").GetComponent<RaceFG>();
            speed = RaceScene.i.PetRunSpeed;
            Rub(fg.gameObject);
            Assert.Equal(speed, RaceScene.i.PetRunSpeed);
            Assert.True(Home.RunUntil(() => fg.isMatTouched, 30 * 10));
            speed = RaceScene.i.PetRunSpeed;
            Rub(fg.gameObject);
            Assert.True(RaceScene.i.PetRunSpeed > speed);
            Assert.True(GameRun.Until(() => ui.resultPanel.activeSelf));
            mark = GameRun.Log.Length;
            ui.OnBtnClick(ui.btnResultOK);
            ui = WaitForOptions(mark);

            // A bet of 10 gold on the first of three racers: won at first place, lost at any other.
            ui.OnBtnClick(ui.opt4);
            Assert.Equal(3, ui.racers.Count(r => r.mUserData != null));
            // A racer picked, the panel closed and the bet opened again: the bet waits for a new pick.
            ui.ChoosePlayer(ui.racers[1].gameObject);
            ui.OnBtnClick(ui.btnRacersClose);
            ui.OnBtnClick(ui.opt4);
            ui.OnBtnBet(ui.btnAdd2);
            ui.OnBtnBet(ui.btnBetOK);
            Assert.Equal(LocalLang.RACE.RACE_TIPS_5, AccountTests.ClickTipOK());
            ui.OnBtnClick(ui.btnRacersClose);
            ui.OnBtnClick(ui.opt4);
            ui.ChoosePlayer(ui.racers[0].gameObject);
            ui.OnBtnBet(ui.btnAdd2);
            Assert.Equal(new[] { "0", "0", "0", "1", "0" }, ui.betAmount.Select(l => l.text));
            gold = Gold();
            mark = GameRun.Log.Length;
            ui.OnBtnBet(ui.btnBetOK);
            Assert.True(GameRun.Until(() => ui.resultPanel.activeSelf));
            int betPlace = (int)Contests.Answer(mark, "race", "4")["race_place"];
            string name = ui.racers[0].mPetData.m_NickName;
            Assert.Equal(betPlace == 1 ? gold + 10 : gold - 10, Gold());
            Assert.Equal(betPlace == 1 ? string.Format(LocalLang.RACE.RACE_RESULT_TIPS_9, name, LocalLang.RACE.RACE_GOLD, 10) : string.Format(LocalLang.RACE.RACE_RESULT_TIPS_10, name), ui.lblReusltDes.text);

            // A hurdle race, its items drawn from the Random seeded here (the test's own call): the
            // pet runs its lane until a hurdle stops it, and the gold coin that it meets on the way
            // counts, paid at the end (race cmd 5).
            mark = GameRun.Log.Length;
            ui.OnBtnClick(ui.btnResultOK);
            ui = WaitForOptions(mark);
            ui.OnBtnClick(ui.opt3);
            // Its friends' ranking holds the player's row.
            Assert.True(GameRun.Until(() => ShopTests.Cells<RaceFrdRankWrapItem>(ui.frdWrapContent).Any(r => r.gameObject.activeSelf && r.lblUserName.text == UserMgr.i.MyUserData.m_NickName)));
            UnityEngine.Random.seed = 4;
            ui.OnBtnClick(ui.btnLeft);
            ui.OnBtnClick(ui.btnReady);
            Assert.True(GameRun.Until(() => ui.sprGo.activeSelf));
            gold = Gold();
            mark = GameRun.Log.Length;
            Click();
            Assert.True(GameRun.Until(() => ui.resultPanel.activeSelf));
            Assert.Equal(10, (int)Contests.Sent(mark, "race", "5").Single()["collected_coin_num"]);
            Assert.Equal(gold + 10, Gold());

            AccountTests.InFrame(() => ui.OnBtnClick(ui.btnBack));
            Assert.True(GameRun.Until(() => RaceScene.i == null && StreetScene.i != null));
        }
        finally
        {
            Server.SetPetLevel(pet.m_PetId, level);
            if (care != null)
            {
                Care(pet, care);
            }
            Contests.Reload();
        }
    }

    // What the server counts of a player's races: the award of race_award for the type and place
    // (none for a place without a row), three promotions a day, a bet won or lost by the place
    // drawn and never more than the player has, the best hurdle distance and its place, and the
    // day's races counted again from the next day.
    [Fact]
    public void ServerAwardsCountsAndSettlesTheRaces()
    {
        GameRun.Boot();
        GameRun.Other ian = new GameRun.Other("Ian", 2);
        GameServer.Account acc = Server.AccountOf(ian.userId);
        string pet = "\"pets_id\":" + acc.mainPetId;
        try
        {
            int gold = acc.gameMoney;
            JsonObject ret = ian.Send("race", "2", pet + ",\"race_type\":1,\"race_place\":2");
            Assert.Equal(gold + 50, (int)ret["money_data"]["game_money"]);
            Assert.Equal(5, (int)ret["user_data"]["user_exp"]);
            Assert.Equal(1, (int)ret["race_data"]["race_data_json"]["race_challenge_last_num"]);
            ret = ian.Send("race", "2", pet + ",\"race_type\":2,\"race_place\":4");
            Assert.Equal(gold + 50, (int)ret["money_data"]["game_money"]);
            Assert.Equal("1", ian.Send("race", "2", pet + ",\"race_type\":2,\"race_place\":0")["ret_val"].ToString());
            ian.Send("race", "2", pet + ",\"race_type\":2,\"race_place\":1");
            ret = ian.Send("race", "2", pet + ",\"race_type\":2,\"race_place\":1");
            Assert.Equal(3, (int)ret["race_data"]["race_data_json"]["race_promotion_last_num"]);
            Assert.Equal(6, (int)ret["race_data"]["race_data_json"]["race_promotion_point"]);
            Assert.Equal("1", ian.Send("race", "2", pet + ",\"race_type\":2,\"race_place\":1")["ret_val"].ToString());

            gold = acc.gameMoney;
            Assert.Equal("1", ian.Send("race", "4", "\"race_type\":7,\"race_bet_pet_idx\":1,\"race_bet_money_type\":1,\"race_bet_money_amount\":" + (gold + 1))["ret_val"].ToString());
            ret = ian.Send("race", "4", "\"race_type\":7,\"race_bet_pet_idx\":2,\"race_bet_money_type\":1,\"race_bet_money_amount\":7");
            Assert.Equal((int)ret["race_place"] == 1 ? gold + 7 : gold - 7, (int)ret["money_data"]["game_money"]);

            ret = ian.Send("race", "5", pet + ",\"race_type\":6,\"race_hurdle_best_distance\":5000.5,\"collected_coin_num\":3");
            Assert.Equal(0, (int)ret["rank"]);
            ret = ian.Send("race", "5", pet + ",\"race_type\":6,\"race_hurdle_best_distance\":12");
            Assert.Equal(5000.5f, (float)ret["race_data"]["race_hurdle_best_distance"]);
            Assert.Equal("1", ian.Send("race", "5", pet + ",\"race_type\":6,\"race_hurdle_best_distance\":1")["ret_val"].ToString());
            Assert.Contains(ian.userId.ToString(), ian.Send("race", "3", "\"race_rank_type\":2")["race_data"].AsObject().Select(kv => kv.Key));

            GameServer.GameData.SetClock(System.DateTime.Now.AddDays(1).DayOfWeek, 9);
            ret = ian.Send("race", "1");
            Assert.Equal(new[] { 0, 0, 0 }, new[] { "race_challenge_last_num", "race_promotion_last_num", "race_hurdle_last_num" }.Select(k => (int)ret["race_data"]["race_data_json"][k]));
        }
        finally
        {
            GameServer.GameData.SetClock(null);
        }
    }

    // The challenge race's rivals from the street's friend list, which its option opens: a friend's
    // row tapped brings that friend's pet as a racer (pets cmd 16, the main pets by user id); two
    // friends, two racers. The player's own row brings nothing. A player of the test's own, whose
    // adds leave the shared player's daily friend task as it was.
    [Fact]
    public void ChallengeRaceTakesTheTappedFriendsAsRacers()
    {
        GameRun.Player();
        string name;
        string pwd;
        PlayerSteps.NewGuestPastTheGuide("Racer", out name, out pwd);
        GameRun.Other[] friends = { new GameRun.Other("Ivy", 4), new GameRun.Other("Jon", 10) };
        foreach (GameRun.Other f in friends)
        {
            FrdMgr.i.SendAdd(f.userId);
            Assert.True(GameRun.Until(() => FrdMgr.i.ContainsFrd(f.userId)));
        }
        PetData pet = GlobalParameters.CurSelectedMyPetData;
        Server.SetPetLevel(pet.m_PetId, 15);
        Care(pet, 1000);
        Contests.Reload();
        RaceUI ui = Open();
        ui.OnBtnClick(ui.opt1);
        // The rows of the friend list that the option opened.
        System.Func<int, FrdItemAttr> row = id => ShopTests.Cells<FrdItemAttr>(FrdListUI.i.mWrap)
            .FirstOrDefault(r => r.gameObject.activeSelf && r.mData != null && r.mData.mUserData != null && r.mData.mUserData.userId == id);
        Assert.True(GameRun.Until(() => friends.All(f => row(f.userId) != null)));

        int mark = GameRun.Log.Length;
        row(UserMgr.i.MyUserId).OnClickSelf();
        GameRun.Frames(5);
        Assert.Empty(Contests.Sent(mark, "pets", "16"));
        foreach (GameRun.Other f in friends)
        {
            row(f.userId).OnClickSelf();
            Assert.True(GameRun.Until(() => ui.racers.Any(r => r.mUserData != null && r.mUserData.userId == f.userId)));
        }
        Assert.Equal(new[] { 4, 10 }, ui.racers.Where(r => r.mUserData != null && r.mUserData.userId != UserMgr.i.MyUserId).Select(r => r.mPetData.m_PetType));
        ui.OnBtnClick(ui.btnRacersClose);
        AccountTests.InFrame(() => ui.OnBtnClick(ui.btnBack));
        Assert.True(GameRun.Until(() => RaceScene.i == null && StreetScene.i != null));
        Contests.Home();
        PlayerSteps.BackToTheSharedPlayer(name, pwd);
    }
}
