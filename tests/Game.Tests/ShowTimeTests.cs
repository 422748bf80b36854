using System.Linq;
using System.Text.Json.Nodes;
using Com.Zalsafen.Game.Manager;
using UnityEngine;
using Xunit;

// The show time (StreetMainUI's show button, from level 12 -> ShowTimeScene, ShowTimeUI,
// PetPrimpMgr): the week's show with its theme and its players ranked by their best scores, and a
// score of the dressed pet for bones, judged on the stage and ranked.
public class ShowTimeTests
{
    private static GameServer.GameData Server
    {
        get { return GameRun.server.data; }
    }

    // The show as the street's button opens it: the curtains part, the stage shows the pet and the
    // week's list comes.
    private static ShowTimeUI Open()
    {
        int mark = GameRun.Log.Length;
        Contests.StreetButton("m_BtnLottery");
        Assert.True(GameRun.Until(() => ShowTimeUI.i != null && Contests.Answer(mark, "charm", "1") != null));
        GameRun.Frames(2);
        return ShowTimeUI.i;
    }

    private static void Leave(ShowTimeUI ui)
    {
        AccountTests.InFrame(() => ui.OnBtnClick(ui.btnExit));
        Assert.True(GameRun.Until(() => ShowTimeScene.i == null && StreetScene.i != null));
        Contests.Home();
    }

    [Fact]
    public void ShowOpensFromLevel12WithTheWeeksThemeAndAnUndressedPetIsNotScored()
    {
        GameRun.Player();
        GameRun.Other joy = new GameRun.Other("Joy", 2);
        JsonObject scored = joy.Send("charm", "2", "\"pets_id\":" + Server.AccountOf(joy.userId).mainPetId + ",\"max_score\":8000,\"clothes\":\"10100040\"");
        Assert.Equal("0", scored["ret_val"].ToString());
        // Ten more ranked below Joy, so that the ranking runs past its top ten.
        for (int n = 0; n < 10; n++)
        {
            GameRun.Other other = new GameRun.Other("Kit" + n, 1);
            other.Send("charm", "2", "\"pets_id\":" + Server.AccountOf(other.userId).mainPetId + ",\"max_score\":" + (100 + n) + ",\"clothes\":\"10100040\"");
        }
        int level = UserMgr.i.MyUserData.m_nLv;
        try
        {
            PlayerSteps.SetLevel(11);
            Contests.ToStreet();
            Contests.StreetButton("m_BtnLottery");
            Assert.Equal(string.Format(LocalLang.ShowTime.MLXC_NO_ENOUGH_LEVEL, 12), AccountTests.ClickTipOK());
            Assert.True(ShowTimeScene.i == null);

            PlayerSteps.SetLevel(12);
            ShowTimeUI ui = Open();
            JsonObject list = Contests.Answer(0, "charm", "1");
            Assert.Equal(PetPrimpMgr.i.mainTheme, ui.topic.text);
            Assert.Contains(ui.topic.text, new[] { "Spring", "Summer" });
            CharmWrapItemData top = (CharmWrapItemData)PetPrimpMgr.i.lst[0];
            Assert.Equal((int)list["mlxc_data"]["max_id"], PetPrimpMgr.i.lst.Count);
            Assert.True(PetPrimpMgr.i.lst.Cast<CharmWrapItemData>().Any(d => d.userData.userId == joy.userId && d.points == 8000));
            Assert.True(top.points >= 8000);
            Assert.Equal((int)list["user_rank"], PetPrimpMgr.i.MyRank);
            Assert.Equal(ui.topTenItem.Length, 10);
            Assert.True(ui.topTenItem[0].gameObject.activeSelf);
            // The whole ranking in the info panel: the jump to rank 11 brings its row into view.
            ui.OnBtnClick(ui.btnGetMoreInfo);
            ui.jumpDes.text = "11";
            ui.OnBtnClick(ui.btnJump);
            Assert.Contains(ShopTests.InView<CharmWrapItem>(ui.wrapContent), r => r.id.text == "11");
            ui.OnBtnClick(ui.btnCloseInfo);

            // No clothes on the pet (what earlier dress-ups left on it comes off as its bag cells
            // are clicked): nothing to judge, nothing sent.
            foreach (BagItem worn in BagMgr.i.GetPetCloths(GlobalParameters.CurSelectedMyPetData))
            {
                BagMgr.i.SwitchItem(worn, Vector3.zero);
            }
            int mark = GameRun.Log.Length;
            ui.OnBtnClick(ui.btnGetScore);
            Assert.Equal(string.Format(LocalLang.ShowTime.CONFIRM_USE_BONE_SCORE, PetPrimpMgr.i.NeedBone), AccountTests.ClickTipOK());
            Assert.Equal(LocalLang.ShowTime.MLXC_NEED_DRESS, AccountTests.ClickTipOK());
            Assert.Empty(Contests.Sent(mark, "charm", "2"));
            Leave(ui);
        }
        finally
        {
            PlayerSteps.SetLevel(level);
            Contests.Home();
        }
    }

    [Fact]
    public void DressedPetIsJudgedAndRanked()
    {
        GameRun.Player();
        int level = UserMgr.i.MyUserData.m_nLv;
        try
        {
            PlayerSteps.SetLevel(12);
            BagItem scarf = PlayerSteps.Buy("10100040");
            Contests.ToStreet();
            ShowTimeUI ui = Open();
            int bones = UserMgr.i.MyUserData.moneyData.TotalBone;
            // The scarf alone: what earlier dress-ups left on the pet comes off first.
            foreach (BagItem worn in BagMgr.i.GetPetCloths(GlobalParameters.CurSelectedMyPetData))
            {
                BagMgr.i.SwitchItem(worn, Vector3.zero);
            }
            BagMgr.i.SwitchItem(scarf, Vector3.zero);
            GameRun.Frames(5);
            Assert.NotEmpty(PetDressMgr.i.GetPetDressInfo(ShowTimeScene.i.targetPet));

            int mark = GameRun.Log.Length;
            ui.OnBtnClick(ui.btnGetScore);
            AccountTests.ClickTipOK();
            // The judges speak and the score rolls; the result shows 15 seconds on.
            Assert.True(GameRun.Until(() => ui.panelResult.activeSelf));
            JsonObject sent = Contests.Sent(mark, "charm", "2").Single();
            int score = (int)sent["max_score"];
            Assert.Contains("10100040", sent["clothes"].ToString().Split('_'));
            // The scarf's row (winter, hip-hop, quality 3, rarity 1): quality 3 * 5; a season
            // that is neither theme's (Spring, Summer) and a style that neither matches nor clashes
            // with the theme's, (5 - 0.3) * 500; rarity 1 plus the scarves held by all, 101 less
            // that, * 50.
            int held = BagIdxMgr.i.GetBagIdxData("10100040").allCnt;
            Assert.Equal(15 + 2350 + (100 - held) * 50, score);
            Assert.Equal(string.Format(LocalLang.ShowTime.MLXC_TOTAL_POINT, score), ui.lblTotalPoints.text);
            JsonObject answer = Contests.Answer(mark, "charm", "2");
            Assert.Equal(score, (int)answer["mlxc_data"]["max_score"]);
            Assert.Equal(((int)answer["user_rank"]).ToString(), ui.lblRankNew.text);
            Assert.Equal(bones - PetPrimpMgr.i.NeedBone, UserMgr.i.MyUserData.moneyData.TotalBone);
            Assert.Contains(PetPrimpMgr.i.lst.Cast<CharmWrapItemData>(), d => d.userData.userId == UserMgr.i.MyUserId && d.points == PetPrimpMgr.i.MyMaxScore);
            ui.OnBtnClick(ui.btnResultOK);
            Leave(ui);
        }
        finally
        {
            PlayerSteps.SetLevel(level);
            Contests.Home();
        }
    }
}
