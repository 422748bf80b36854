using System.Text.Json.Nodes;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;
using Xunit;

// Pet care from the menu's feed bag: a bowl set down in the room, which the pet runs to and eats
// from (pets cmd 3 keeps what it ate, the daily feeding task pays its exp), and a meal used on the
// pet (bag cmd 5); the treats are refused outside training.
public class PetCareTests
{
    [Fact]
    public void BowlAndMealFeedThePetAndLeaveTheBag()
    {
        Home.AtHome();
        Home.Care("eat", 40);
        NNPetAI pet = Home.Pet;
        BagItem bowl = Home.Buy("20100101");
        BagItem meal = Home.Buy("20400101");
        BagItem treat = BagMgr.i.GetDataByItemId("20301001") ?? Home.Buy("20301001");
        int treats = BagMgr.i.GetItemNumByItemId("20301001");
        int eat = pet.mPetData.m_eat.mValue;
        int exp = UserMgr.i.MyUserData.UserExp;
        int mark = GameRun.Log.Length;

        MenuUI.i.OnClickMainButton();
        MenuUI.i.OnClickFeed();
        Assert.True(GameRun.Until(() => BagUI.i != null && BagUI.IsOpen));

        // A treat is for training only: refused with a tip, nothing used.
        Home.ClickCell(treat);
        Assert.True(GameRun.Until(() => PlayerSteps.Tip() != null));
        Home.CloseTip();
        Assert.Equal(treats, BagMgr.i.GetItemNumByItemId("20301001"));

        // The bowl is set down; once on the floor the pet runs to it and eats it empty.
        Home.ClickCell(bowl);
        GameRun.Frames(2);
        FoodPot pot = ItemManager.GetItemTf(bowl).GetComponent<FoodPot>();
        pot.SendMessage("OnTriggerEnter", House.i.CurrentTempFloor.GetComponent<Collider>());
        Assert.Equal("feed", pet.curPetAIParam.curPlayBehavior.name);
        Assert.True(Home.RunUntil(() => Home.Sent(mark, "pets", "3") == 1, 30 * 30));
        // What the bowl lost went into the pet; the answer brings the pet's values to the server's.
        Assert.True(GameRun.Until(() => pet.mPetData.m_eat.mValue == eat + 30));
        Assert.Equal(eat + 30, Home.ServerCare("eat"));
        Assert.Equal(0, BagMgr.i.GetItemNumByItemId("20100101"));

        // The meal, used on the pet, fills it up to the maxima of its states.
        Home.ClickCell(meal);
        Assert.True(GameRun.Until(() => Home.Sent(mark, "bag", "5") == 1 && Home.ServerCare("eat") == 100));
        Assert.True(GameRun.Until(() => pet.mPetData.m_eat.mValue == 100));
        Assert.Equal(100, pet.mPetData.m_drink.mValue);
        Assert.Equal(pet.mPetData.m_clean.mMax, pet.mPetData.m_clean.mValue);
        Assert.Equal(pet.mPetData.m_emotion.mMax, pet.mPetData.m_emotion.mValue);
        Assert.Equal(0, BagMgr.i.GetItemNumByItemId("20400101"));
        // The day's first bowl finished the daily task "Feed your pet" (task 3): its 10 exp.
        Assert.True(GameRun.Until(() => TaskMgr.i.IsComplete(1) && UserMgr.i.MyUserData.UserExp == exp + 10));
        Home.CloseBag();
        Social.CloseNotices();
    }

    // The banner's note on show.
    private static string Note()
    {
        return UIParent.GetUI<NoticeUI>().labText.text;
    }

    // A bath from the menu: the bath screen opens on the selected pet; rinsing before washing is
    // refused; washing with a shampoo and rinsing raise the pet's cleanliness, which pets cmd 17
    // keeps with the shampoo used; the one-key clean (pets cmd 20) costs three bones and makes it
    // clean at once; each step's note shows in turn.
    [Fact]
    public void BathWashesThePetWithShampooAndOneKey()
    {
        Home.AtHome();
        Home.Care("clean", 80);
        NNPetAI pet = Home.Pet;
        House.i.roomFg.GetComponent<TapRecognizer>().Raise(new TapGesture { Selection = Home.Part(pet, PetLocEnum.Head) });
        BagItem shampoo = BagMgr.i.GetDataByItemId("21400101") ?? Home.Buy("21400101");
        int clean = pet.mPetData.m_clean.mValue;
        int bones = UserMgr.i.MyUserData.moneyData.TotalBone;
        int mark = GameRun.Log.Length;

        MenuUI.i.OnClickMainButton();
        MenuUI.i.OnClickFeed();
        Assert.True(GameRun.Until(() => BagUI.i != null && BagUI.IsOpen));
        Home.ClickCell(shampoo);
        Assert.True(GameRun.Until(() => PlayerSteps.Tip() != null));
        PlayerSteps.Tip().gameObject.SendMessage("OnBtnClick", PlayerSteps.Tip().m_BtnOK);
        Assert.True(GameRun.Until(() => BatheUI.i != null));
        GameRun.Frames(5);

        // Rinsing comes after washing, as the tip says.
        BatheUI.i.Water();
        Assert.Contains("shampoo", PlayerSteps.ClickTipOK());
        Assert.False(BatheUI.i.isWater);

        // Washing with the shampoo from the bag, rubbed in until the pet is half clean, then
        // rinsed: each step's note shows once the one before is gone.
        BatheUI.i.Wash();
        Assert.True(BatheUI.i.isWash);
        BatheUI.i.CallToBathe();
        Assert.True(GameRun.Until(() => Note() == LocalLang.BATH.BATH_STEP1_END));
        BatheUI.i.StopBathe();
        Assert.True(pet.mPetData.m_clean.mValue > clean);
        BatheUI.i.Water();
        Assert.True(BatheUI.i.isWater);
        BatheUI.i.CallToBathe();
        Assert.True(GameRun.Until(() => Note() == LocalLang.BATH.BATH_STEP2_END));
        BatheUI.i.StopBathe();
        BatheUI.i.CloseUI();
        Assert.True(GameRun.Until(() => Home.Sent(mark, "pets", "17") == 1 && Home.ServerCare("clean") == pet.mPetData.m_clean.mValue));

        // One key: three bones (the test's own grant), clean at once.
        Home.Grant(false, 3);
        BatheUI.OpenUI();
        Assert.True(GameRun.Until(() => BatheUI.i != null));
        BatheUI.i.OnClickOneKeyClean();
        Assert.True(GameRun.Until(() => PlayerSteps.Tip() != null));
        PlayerSteps.Tip().gameObject.SendMessage("OnBtnClick", PlayerSteps.Tip().m_BtnOK);
        Assert.True(GameRun.Until(() => Home.Sent(mark, "pets", "20") == 1 && pet.mPetData.m_clean.mValue == pet.mPetData.m_clean.mMax));
        Assert.True(GameRun.Until(() => Note() == LocalLang.ONE_KEY_CLEAN_SUCCESS));
        Assert.True(GameRun.Until(() => UserMgr.i.MyUserData.moneyData.TotalBone == bones));
        Assert.Equal(pet.mPetData.m_clean.mMax, Home.ServerCare("clean"));
        BatheUI.i.CloseUI();
        GameRun.Frames(10);
    }

    // Droppings: the pet relieves itself (shit cmd 3 keeps it in the house, and the pet's day);
    // dragged onto the menu it is cleaned away (shit cmd 2); cleaning it twice is refused.
    [Fact]
    public void DroppingMadeAndCleanedOnce()
    {
        Home.AtHome();
        NNPetAI pet = Home.Pet;
        int mark = GameRun.Log.Length;
        NAIUtils.SetState(pet, "humer", "zl_ladabian");
        Assert.True(GameRun.Until(() => House.i.shitTier.childCount > 0 && House.i.shitTier.GetChild(0).GetComponent<ShitController>() != null));
        Assert.True(pet.mPetData.IsShitToday);
        ShitController shit = House.i.shitTier.GetChild(0).GetComponent<ShitController>();
        JsonObject house = GameRun.Send("{\"msg\":\"shit\",\"cmd\":\"1\",\"t_user_id\":" + UserMgr.i.MyUserId + ",\"cookie_data\":{\"cookie_user_id\":\"" + UserMgr.i.MyUserId + "\"}}");
        Assert.Single(house["shit_data"]["shit_data_json"].AsObject());

        // Dropped on the menu button: cleaned away.
        ShitMgr.i.RemoveShit(UserMgr.i.curVisitUserId, int.Parse(shit.name));
        shit.CallGC();
        Assert.True(GameRun.Until(() => ShopTests.Answered("shit", "2", mark) == 1 && House.i.shitTier.childCount == 0));
        house = GameRun.Send("{\"msg\":\"shit\",\"cmd\":\"1\",\"t_user_id\":" + UserMgr.i.MyUserId + ",\"cookie_data\":{\"cookie_user_id\":\"" + UserMgr.i.MyUserId + "\"}}");
        Assert.Empty(house["shit_data"]["shit_data_json"].AsObject());

        // Cleaned again (a second client still showing it): the server says it is gone already.
        GameBridge.logicMgr.GetLogic<ShitLogic>().BackShit(UserMgr.i.MyUserId, int.Parse(shit.name), null);
        Assert.True(GameRun.Until(() => PlayerSteps.Tip() != null));
        Home.CloseTip();
    }

    // Sickness: a pet whose health fell under 30 is sick and lies down sick; a meal cures it, on the
    // server too.
    [Fact]
    public void SickPetLiesDownAndAMealCuresIt()
    {
        Home.AtHome();
        NNPetAI pet = Home.Pet;
        Home.Care("health", 20);
        Assert.True(pet.mPetData.m_IsSick);
        Assert.True(Home.RunUntil(() => pet.curPetAIParam.curPlayBehavior.name == "sick", 30 * 60));

        BagItem meal = Home.Buy("20400101");
        MenuUI.i.OnClickMainButton();
        MenuUI.i.OnClickFeed();
        Assert.True(GameRun.Until(() => BagUI.i != null && BagUI.IsOpen));
        House.i.roomFg.GetComponent<TapRecognizer>().Raise(new TapGesture { Selection = Home.Part(pet, PetLocEnum.Head) });
        Home.ClickCell(meal);
        Assert.True(GameRun.Until(() => !pet.mPetData.m_IsSick && Home.ServerCare("health") == 100));
        Assert.Equal(100, pet.mPetData.m_health.mValue);
        Home.CloseBag();
    }
}
