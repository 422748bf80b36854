using System.Linq;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;
using Xunit;

// Exp, coins and the level-up from the house: the pet's care drops exp balls for the pet and the
// user from the day's pools and coins from the touch pool (PropManager, as the care calls it), which
// hop once on the floor and rest there; a finger down picks each (RoomFG), it flies to the user
// panel, and the server settles the picked
// exp (user cmd 10) and coins (cmd 11); a new level opens the level-up popup. The street's
// treasure cases give their prizes (cmd 16). A double-exp card used from the bag shows MainUI's
// badge until its end and doubles the picked exp. Care hearts, picked, raise the player's care (cmd 17).
public class ExpTests
{
    private static void FingerDown(Component pickup)
    {
        House.i.roomFg.OnFingerDownImpl(new FingerDownEvent { Selection = pickup.gameObject });
    }

    // Each of the pickups fell, hopped once on the floor and rests there (still, a trigger).
    private static void Rest(Component[] pickups)
    {
        Assert.True(Home.RunUntil(() => pickups.All(p => p.rigidbody.isKinematic && p.collider.isTrigger), 30 * 8));
        Assert.All(pickups, p => Assert.InRange(p.collider.bounds.min.y, GlobalParameters.CurFloorPositionY - 10, GlobalParameters.CurFloorPositionY));
    }

    [Fact]
    public void PickedExpRaisesTheLevelAndPickedCoinsTheGold()
    {
        GameRun.Player();
        string name;
        string pwd;
        PlayerSteps.NewGuestPastTheGuide("Leveler", out name, out pwd);
        UserData me = UserMgr.i.MyUserData;
        PetData pet = me.m_MainPetData;
        Transform petTf = PetAICtrl.i.CurrPetAI.transform;
        Assert.Equal(1, me.m_nLv);
        // A popup of the sign-in (an award) closed first.
        while (UserUpgradeUI.i != null)
        {
            UserUpgradeUI.i.OnConfirmBtnClick();
            GameRun.Frames(2);
        }
        Assert.Equal(GameServer.GameData.DayExpPool, me.UserExpPool);

        // 120 exp of care: balls for the pet and for the user, taken from the day's pools.
        GameHelper.GetPropManager().CreatPickedExp(120, petTf, pet.m_PetId);
        GameRun.Frames(60);
        PickedExp[] balls = PetAICtrl.i.ItemTier.GetComponentsInChildren<PickedExp>();
        Assert.Equal(120, balls.Where(b => b.IsPetExp).Sum(b => b.ExpValue));
        Assert.Equal(120, balls.Where(b => !b.IsPetExp).Sum(b => b.ExpValue));
        Assert.Equal(GameServer.GameData.DayExpPool - 120, me.UserExpPool);
        Rest(balls);

        // Each picked once, a second finger on a flying ball counts nothing more: the user reaches
        // level 2 (100 exp) and the popup shows, the pet's exp counts within its new level.
        foreach (PickedExp ball in balls)
        {
            FingerDown(ball);
            FingerDown(ball);
        }
        Assert.True(GameRun.Until(() => me.UserExp == 120 && pet.PetExp == 20));
        Assert.Equal(2, me.m_nLv);
        Assert.Equal(2, pet.level);
        Assert.Equal(GameServer.GameData.DayExpPool - 120, me.PetsExpPool);
        Assert.True(GameRun.Until(() => UserUpgradeUI.i != null));
        // Its Start, which fills the text, runs on the next frame.
        GameRun.Frames(1);
        Assert.Equal(string.Format(LocalLang.CONGRATULATION_UPGRADE, me.m_NickName, 2), UserUpgradeUI.i.normal_CongratulateContent.text);
        UserUpgradeUI.i.OnConfirmBtnClick();
        GameRun.Frames(2);
        Assert.Null(UserUpgradeUI.i);

        // 14 coins of touching the pet (10, 3 and 1) from the touch pool, picked: gold, which the
        // server settles.
        int gold = me.moneyData.Gold;
        GameHelper.GetPropManager().CreatPickedCoin(14, petTf, CoinSource.TouchPet);
        GameRun.Frames(2);
        Assert.Equal(GameServer.GameData.DayStrokeCoins - 14, me.StrokeCoins);
        PickedCoin[] coins = PetAICtrl.i.ItemTier.GetComponentsInChildren<PickedCoin>();
        Rest(coins);
        foreach (PickedCoin coin in coins)
        {
            FingerDown(coin);
        }
        Assert.True(GameRun.Until(() => me.moneyData.Gold == gold + 14));
        Assert.True(GameRun.Until(() => ServerGold(me.userId) == gold + 14));

        // The street's treasure cases (user cmd 16), where the street places them: each gives its
        // item and gold, shown as prizes; three a day, the fourth is refused before any request.
        StreetMainUI street = Social.ToStreet();
        int nextDoor = me.nPlate - 1;
        for (int n = 1; n <= GameServer.GameData.MaxTreasureCases; n++)
        {
            gold = me.moneyData.Gold;
            StreetCase(street, nextDoor).OnTap();
            Assert.True(GameRun.Until(() => PlayerSteps.Count(GameServer.GameData.TreasureItemId) == n && me.moneyData.Gold == gold + GameServer.GameData.TreasureGold));
            Assert.Equal(n, me.TreasureCaseCnt);
            // A prize popup for the gold and one for the item.
            Assert.True(GameRun.Until(() => UserUpgradeUI.i != null));
            for (int popups = 0; popups < 2; popups++)
            {
                Assert.NotNull(UserUpgradeUI.i);
                UserUpgradeUI.i.OnConfirmBtnClick();
                GameRun.Frames(2);
            }
            Assert.Null(UserUpgradeUI.i);
        }
        int from = GameRun.Log.Length;
        StreetCase(street, nextDoor).OnTap();
        Assert.True(GameRun.Until(() => PlayerSteps.Tip() != null));
        Assert.Equal(LocalLang.OPEN_CASE_NUM_HAVE_USE_UP, PlayerSteps.Tip().m_lblText.text);
        PlayerSteps.ClickTipOK();
        Assert.DoesNotContain("\"cmd\":\"16\"", GameRun.Log.Substring(from));
        street.gameObject.SendMessage("OnBtnClick", street.m_BtnBackHome);
        Assert.True(GameRun.Until(() => House.i != null && MainUI.i != null && MainUI.i.gameObject.activeInHierarchy));

        PlayerSteps.BackToTheSharedPlayer(name, pwd);
    }

    [Fact]
    public void PickedCareHeartsRaiseTheCareKeptAfterSigningInAgain()
    {
        GameRun.Player();
        Contests.Home();
        UserData me = UserMgr.i.MyUserData;
        int care = me.m_nCare;
        int pool = me.UserCarePool;
        Assert.True(pool >= 2);

        // Two hearts of care from the day's pool (PropManager, as the care calls it); each picked
        // once, a second finger on a flying heart counts nothing more.
        GameHelper.GetPropManager().CreatPickedCare(2, PetAICtrl.i.CurrPetAI.transform);
        GameRun.Frames(2);
        PickedCare[] hearts = PetAICtrl.i.ItemTier.GetComponentsInChildren<PickedCare>();
        Assert.Equal(2, hearts.Length);
        Assert.Equal(pool - 2, me.UserCarePool);
        Rest(hearts);
        foreach (PickedCare heart in hearts)
        {
            FingerDown(heart);
            FingerDown(heart);
        }
        Assert.True(GameRun.Until(() => AccountTests.Label(MainUI.i.userUI, "userCare") == (care + 2).ToString()));
        GameRun.Frames(30);
        Assert.Equal(care + 2, me.m_nCare);
        Assert.Equal(pool - 2, me.UserCarePool);

        AccountTests.SignInAgain();
        Assert.Equal(care + 2, UserMgr.i.MyUserData.m_nCare);
        Assert.Equal((care + 2).ToString(), AccountTests.Label(MainUI.i.userUI, "userCare"));
    }

    // The case that the street places next door: the street's roll of the case plates around the
    // player's (its Random seeded so that the first is next door), and the find box to that plate.
    private static TreasureCase StreetCase(StreetMainUI street, int plate)
    {
        Random.seed = 2;
        StreetMgr.i.SetEnterStreetTime();
        Assert.True(StreetMgr.i.IsTreasureCasesPlate(plate));
        StreetTests.Find(street, plate.ToString());
        TreasureCase box = null;
        Assert.True(GameRun.Until(() => (box = Object.FindObjectsOfType<TreasureCase>().FirstOrDefault()) != null));
        return box;
    }

    [Fact]
    public void ADoubleExpCardShowsItsBadgeAndDoublesPickedExp()
    {
        Home.AtHome();
        UserData me = UserMgr.i.MyUserData;
        ShopTests.BuyGoods("62200001", 1, "62200002", 1);
        Assert.False(MainUI.i.mBtnDoubleExp.activeInHierarchy);
        ShopTests.OpenBag();

        // The use's confirm cancelled: nothing is sent.
        int from = GameRun.Log.Length;
        Home.ClickCell(BagMgr.i.GetDataByItemId("62200001"));
        ShopTests.ClickTip(false);
        GameRun.Frames(5);
        Assert.Equal(0, Home.Sent(from, "bag", "5"));

        // An hour's card, then one of two hours more: the badge shows, the end is the server's.
        double hours = 0;
        foreach (string card in new[] { "62200001", "62200002" })
        {
            hours += card == "62200001" ? 1 : 2;
            if (!BagUI.IsOpen)
            {
                ShopTests.OpenBag();
            }
            Home.ClickCell(BagMgr.i.GetDataByItemId(card));
            ShopTests.ClickTip(true);
            Assert.True(GameRun.Until(() => System.Math.Abs((me.doubleExpEndTime - Com.Zalsafen.Common.Data.BaseData.nowServerDateTime).TotalHours - hours) < 0.01));
            Assert.True(MainUI.i.mBtnDoubleExp.activeInHierarchy);
            Assert.Equal(0, PlayerSteps.Count(card));
        }
        Home.CloseBag();

        // Exp picked while it runs counts twice.
        int exp = me.UserExp;
        PickedExp[] before = PetAICtrl.i.ItemTier.GetComponentsInChildren<PickedExp>();
        GameHelper.GetPropManager().CreatPickedExp(10, Home.Pet.transform, me.m_MainPetData.m_PetId);
        GameRun.Frames(60);
        PickedExp[] balls = PetAICtrl.i.ItemTier.GetComponentsInChildren<PickedExp>().Where(b => !b.IsPetExp && !before.Contains(b)).ToArray();
        Assert.Equal(10, balls.Sum(b => b.ExpValue));
        foreach (PickedExp ball in balls)
        {
            FingerDown(ball);
        }
        Assert.True(GameRun.Until(() => me.UserExp == exp + 20));
        while (UserUpgradeUI.i != null)
        {
            UserUpgradeUI.i.OnConfirmBtnClick();
            GameRun.Frames(2);
        }

        // Fifteen seconds before its end, signed in again: the badge shows until the end.
        GameServer.GameData.clockOffset = me.doubleExpEndTime - System.DateTime.Now - System.TimeSpan.FromSeconds(15);
        try
        {
            AccountTests.SignInAgain();
            Assert.True(MainUI.i.mBtnDoubleExp.activeInHierarchy);
            Assert.True(GameRun.Until(() => !MainUI.i.mBtnDoubleExp.activeInHierarchy));
        }
        finally
        {
            GameServer.GameData.clockOffset = System.TimeSpan.Zero;
        }
    }

    private static int ServerGold(int userId)
    {
        return GameRun.Send("{\"msg\":\"user\",\"cmd\":\"3\",\"t_user_id\":" + userId + "}")["money_data"]["game_money"].GetValue<int>();
    }
}
