using System.Linq;
using System.Text.Json.Nodes;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;
using Xunit;

// Pet care from the menu's feed bag: a food bowl, a water bowl and a milk bowl set down in the room
// fall to the floor, and the pet runs to each and eats or drinks it empty (pets cmd 3 keeps what it
// took, the daily feeding task pays its exp), and a meal used on the pet (bag cmd 5); the treats
// are refused outside training.
public class PetCareTests
{
    // A bowl's cell clicked: the bowl, set down above the floor, falls and lands on it (the engine's
    // physics), and the pet comes to it; what the pet took at the answer.
    private static void SetDown(BagItem item, string care, int mark, int sent)
    {
        NNPetAI pet = Home.Pet;
        int had = Home.ServerCare(care);
        int food = item.num;
        Home.ClickCell(item);
        GameRun.Frames(2);
        Transform bowl = ItemManager.GetItemTf(item);
        Assert.True(bowl.position.y > GlobalParameters.CurFloorPositionY + 40);
        Assert.True(Home.RunUntil(() => bowl.rigidbody.isKinematic, 30 * 5));
        Assert.Equal(GlobalParameters.CurFloorPositionY, bowl.position.y);
        // The pet comes to it, once done with a walk to its place at the screen that it may be on.
        Assert.True(Home.RunUntil(() => pet.curPetAIParam.curPlayBehavior.name == "feed", 30 * 10));
        Assert.True(Home.RunUntil(() => Home.Sent(mark, "pets", "3") == sent, 30 * 30));
        // Its bites took it to empty, not below: the count sent is 0.
        Assert.Equal("0", Contests.Sent(mark, "pets", "3").Last()["num"].ToString());
        // What the bowl lost went into the pet; the answer brings the pet's values to the server's.
        Assert.True(GameRun.Until(() => Home.ServerCare(care) == had + food));
        Assert.Equal(0, BagMgr.i.GetItemNumByItemId(item.sId));
    }

    [Fact]
    public void BowlsAndMealFeedThePetAndLeaveTheBag()
    {
        Home.AtHome();
        Home.Care("eat", 10);
        Home.Care("drink", 10);
        NNPetAI pet = Home.Pet;
        BagItem bowl = BagMgr.i.GetDataByItemId("20100101") ?? Home.Buy("20100101");
        BagItem water = Home.Buy("20200101");
        BagItem milk = Home.Buy("20200040");
        BagItem meal = Home.Buy("20400101");
        BagItem treat = BagMgr.i.GetDataByItemId("20301001") ?? Home.Buy("20301001");
        int treats = BagMgr.i.GetItemNumByItemId("20301001");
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

        SetDown(bowl, "eat", mark, 1);
        Assert.True(GameRun.Until(() => pet.mPetData.m_eat.mValue == Home.ServerCare("eat")));
        SetDown(water, "drink", mark, 2);
        Assert.True(GameRun.Until(() => pet.mPetData.m_drink.mValue == Home.ServerCare("drink")));
        SetDown(milk, "drink", mark, 3);
        Assert.True(GameRun.Until(() => pet.mPetData.m_drink.mValue == Home.ServerCare("drink")));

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
        // The care icons shown over the eating pet each go when their fade ends.
        Assert.True(Home.RunUntil(() => CareIcons() == 0, 30 * 2));
        Home.CloseBag();
        Social.CloseNotices();
    }

    // The care icons over the pets (PetCareUIMgr), on the interface's bottom layer.
    private static int CareIcons()
    {
        Transform layer = UIParent.GetUICamera(UILayerDef.BottomLayer).transform;
        return Enumerable.Range(0, layer.childCount).Count(n => layer.GetChild(n).name == "PetCareUI");
    }

    // The banner's note on show.
    private static string Note()
    {
        return UIParent.GetUI<NoticeUI>().labText.text;
    }

    // A bath from the menu: the bath screen opens on the selected pet; rinsing before washing and
    // brushing before rinsing are refused, as the bath's tips say; washing with a shampoo, rinsing
    // and brushing with a brush, each rubbed in by the finger to its step's end, make the pet
    // clean, which pets cmd 17 keeps with the shampoo and the brush used; each step's note shows
    // in turn; the one-key clean (pets cmd 20) costs three bones and makes it clean at once.
    [Fact]
    public void BathWashesThePetWithShampooAndOneKey()
    {
        Home.AtHome();
        Home.Care("clean", 160);
        NNPetAI pet = Home.Pet;
        Home.Tap(Home.Part(pet, PetLocEnum.Head));
        BagItem shampoo = BagMgr.i.GetDataByItemId("21400101") ?? Home.Buy("21400101");
        BagItem brush = BagMgr.i.GetDataByItemId("21500101") ?? Home.Buy("21500101");
        int brushes = brush.num;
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

        // Rinsing comes after washing, brushing after rinsing, as the tips say.
        BatheUI.i.Water();
        Assert.Equal(LocalLang.BATH.BATH_TIPS_STEP2, PlayerSteps.ClickTipOK());
        Assert.False(BatheUI.i.isWater);
        BatheUI.i.Brush();
        Assert.Equal(LocalLang.BATH.BATH_TIPS_STEP3, PlayerSteps.ClickTipOK());
        Assert.False(BatheUI.i.isBrush);

        // Washed with the shampoo from the bag, rinsed, then brushed with the brush, each rubbed in
        // on the pet's body by the finger until its step ends; lifted, the rubbing stops. Each
        // step's note shows once the one before is gone.
        BatheUI.i.Wash();
        Assert.True(BatheUI.i.isWash);
        Assert.True(Rub(pet, () => BatheUI.i.IsWashDone));
        Assert.True(GameRun.Until(() => Note() == LocalLang.BATH.BATH_STEP1_END));
        Assert.True(pet.mPetData.m_clean.mValue > 160);
        BatheUI.i.Water();
        Assert.True(BatheUI.i.isWater);
        Assert.True(Rub(pet, () => BatheUI.i.IsWaterDone));
        Assert.True(GameRun.Until(() => Note() == LocalLang.BATH.BATH_STEP2_END));
        BatheUI.i.Brush();
        Assert.True(BatheUI.i.isBrush);
        int clean = pet.mPetData.m_clean.mValue;
        Assert.False(Rub(pet, () => false, 45));
        Assert.True(pet.mPetData.m_clean.mValue > clean);
        clean = pet.mPetData.m_clean.mValue;
        GameRun.Frames(30);
        Assert.Equal(clean, pet.mPetData.m_clean.mValue);
        Assert.True(Rub(pet, () => pet.mPetData.m_clean.mValue == pet.mPetData.m_clean.mMax));
        Assert.True(GameRun.Until(() => Note() == LocalLang.BATH.BATH_STEP3_END));
        BatheUI.i.CloseUI();
        Assert.True(GameRun.Until(() => Home.Sent(mark, "pets", "17") == 1 && Home.ServerCare("clean") == pet.mPetData.m_clean.mMax));
        Assert.True(GameRun.Until(() => BagMgr.i.GetItemNumByItemId("21500101") < brushes));

        // One key: three bones (the test's own grant), clean at once.
        Home.Care("clean", 80);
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

    // A player of its own with a shampoo and no brush: the bath's brush asks to go to the shop,
    // which opens on the bath's goods; the brush bought there goes into the bath's brush slot and
    // closes the shop, and both change buttons then open the food bag on the bath's tab, whose
    // cells go into their slots. Another with a brush and no shampoo: the bath asks at once, and
    // the shampoo bought there goes into its slot, and the washing starts.
    [Fact]
    public void BathShopsForTheBrushAndShampooThatItLacks()
    {
        GameRun.Player();
        string name;
        string pwd;
        PlayerSteps.NewGuestPastTheGuide("Bather", out name, out pwd);
        BagItem shampoo = OpenBath("21400101");
        BatheUI.i.Brush();
        Assert.Equal(LocalLang.BATH.HAVE_NO_BRUSH, PlayerSteps.ClickTipOK());
        BuyFromBath("21500101");
        Assert.False(BatheUI.i.flagBrushEmpty.activeSelf);

        BatheUI.i.OnBtnClick(BatheUI.i.btnChangeFoam);
        Assert.True(GameRun.Until(() => BagUI.IsOpen && Home.TabSelected(1)));
        Home.ClickCell(shampoo);
        Assert.True(GameRun.Until(() => !BagUI.IsOpen && BatheUI.i.isWash));
        BatheUI.i.OnBtnClick(BatheUI.i.btnChangeBrush);
        Assert.True(GameRun.Until(() => BagUI.IsOpen && Home.TabSelected(1)));
        Home.ClickCell(BagMgr.i.GetDataByItemId("21500101"));
        Assert.True(GameRun.Until(() => !BagUI.IsOpen));
        BatheUI.i.CloseUI();
        GameRun.Frames(10);

        // The next player of its own; the first binds a name on the way.
        string first;
        string firstPwd;
        PlayerSteps.NewGuestPastTheGuide("Bather", out first, out firstPwd);
        OpenBath("21500101");
        Assert.Equal(LocalLang.BATH.HAVE_NO_SHAMPOO, PlayerSteps.ClickTipOK());
        BuyFromBath("21400101");
        Assert.False(BatheUI.i.flagWashEmpty.activeSelf);
        Assert.True(BatheUI.i.isWash);
        BatheUI.i.CloseUI();
        GameRun.Frames(10);
        PlayerSteps.BackToTheSharedPlayer(name, pwd);
    }

    // The item bought, its bag cell clicked: the bath opens.
    private static BagItem OpenBath(string itemId)
    {
        Home.AtHome();
        BagItem item = Home.Buy(itemId);
        MenuUI.i.OnClickMainButton();
        MenuUI.i.OnClickFeed();
        Assert.True(GameRun.Until(() => BagUI.i != null && BagUI.IsOpen));
        Home.ClickCell(item);
        PlayerSteps.ClickTipOK();
        Assert.True(GameRun.Until(() => BatheUI.i != null));
        GameRun.Frames(5);
        return item;
    }

    // The shop that the bath's tip opened, on the Food shop's bath goods: the item bought there
    // closes it.
    private static void BuyFromBath(string itemId)
    {
        Assert.True(GameRun.Until(() => ShopUI.i != null && ShopUI.CurSelectTypeIndex == 0 && ShopUI.CurSelectSubIndex == 2));
        GameRun.Frames(2);
        ShopTests.Buy(ShopTests.ShopRows(), itemId, 1);
        Assert.True(GameRun.Until(() => BagMgr.i.GetItemNumByItemId(itemId) > 0 && UIParent.GetUI<ShopUI>() == null));
    }

    // The finger put on the pet's body and moved on it, frame by frame, until done or the frames run
    // out, then lifted.
    private static bool Rub(NNPetAI pet, System.Func<bool> done, int frames = 30 * 10)
    {
        GameObject body = Home.Part(pet, PetLocEnum.Body);
        Vector2 at = Home.OnScreen(body.GetComponents<Collider>().Single().bounds.center);
        GameObject room = House.i.roomFg.gameObject;
        room.GetComponent<FingerDownDetector>().Raise(new FingerDownEvent { Position = at, Selection = body });
        for (int n = 0; n < frames && !done(); n++)
        {
            FingerMotionPhase phase = n == 0 ? FingerMotionPhase.Started : FingerMotionPhase.Updated;
            room.GetComponent<FingerMotionDetector>().Raise(new FingerMotionEvent { Position = at + new Vector2(n % 10, 0), Selection = body, Phase = phase });
            GameRun.Frames(1);
        }
        room.GetComponent<FingerUpDetector>().Raise(new FingerUpEvent { Position = at, Selection = body });
        return done();
    }

    // Droppings: the pet relieves itself (shit cmd 3 keeps it in the house, and the pet's day), and
    // the dropping falls to rest on the floor; dragged by the finger and let go on the floor it
    // stays, let go on the menu's main button it is cleaned away (shit cmd 2); one that another
    // player cleaned first is refused.
    [Fact]
    public void DroppingMadeAndCleanedOnce()
    {
        Home.AtHome();
        NNPetAI pet = Home.Pet;
        Vector2 button = UICamera.currentCamera.WorldToScreenPoint(MenuUI.i.mainBtnTf.GetComponents<Collider>().Single().bounds.center);
        ShitController shit = Dropping(pet);
        int mark = GameRun.Log.Length;
        Assert.True(pet.mPetData.IsShitToday);
        Assert.Single(ServerDroppings());

        // Let go on the floor beside it, the finger on it: it stays, here and on the server.
        Vector2 at = Home.OnScreen(shit.transform.position);
        Reach(at, shit.gameObject);
        Home.DragTo(Home.Under(at), at, at + new Vector2(-80, 0));
        GameRun.Frames(5);
        Assert.Equal(1, House.i.shitTier.childCount);
        Assert.True(Home.OnScreen(shit.transform.position).x < at.x - 40);
        Assert.Equal(0, Home.Sent(mark, "shit", "2"));

        // Let go on the menu's main button, which shows the broom while it is over it: cleaned away.
        Home.DragTo(shit.gameObject, Home.OnScreen(shit.transform.position), button, () => Assert.Equal("dustOn", MenuUI.i.mainBtnTf.GetComponent<UISprite>().spriteName));
        Assert.True(GameRun.Until(() => ShopTests.Answered("shit", "2", mark) == 1 && House.i.shitTier.childCount == 0));
        Assert.Empty(ServerDroppings());
        Assert.Equal("bag", MenuUI.i.mainBtnTf.GetComponent<UISprite>().spriteName);

        // Another player cleaned the next one first: the server says it is gone already.
        Home.AtHome();
        shit = Dropping(pet);
        GameRun.Other other = new GameRun.Other("Sweeper", 3);
        Assert.Equal("0", other.Send("shit", "2", "\"t_user_id\":" + UserMgr.i.MyUserId + ",\"id\":" + shit.name)["ret_val"].ToString());
        Home.DragTo(shit.gameObject, Home.OnScreen(shit.transform.position), button);
        Assert.True(GameRun.Until(() => PlayerSteps.Tip() != null));
        Assert.Equal(0, House.i.shitTier.childCount);
        Home.CloseTip();
    }

    // The finger at the dropping's point until it touches the dropping, the pet having stepped off
    // it; an exp ball, coin or heart lying over it is picked first by the touch, as RoomFG picks it.
    private static void Reach(Vector2 at, GameObject dropping)
    {
        GameObject room = House.i.roomFg.gameObject;
        Assert.True(Home.RunUntil(() =>
        {
            GameObject on = Home.Under(at);
            if (on.GetComponents<ItemBase>().Any(i => i is PickedExp || i is PickedCoin || i is PickedCare))
            {
                room.GetComponent<FingerDownDetector>().Raise(new FingerDownEvent { Position = at, Selection = on });
                room.GetComponent<FingerUpDetector>().Raise(new FingerUpEvent { Position = at, Selection = on });
            }
            return on == dropping;
        }, 30 * 300));
    }

    // The pet, called to its place at the screen as entering a room calls it, relieves itself there
    // with its back to the screen; the dropping, once the server keeps it, on the floor behind it.
    private static ShitController Dropping(NNPetAI pet)
    {
        Vector3 slot = PetAICtrl.i.GetScreenPos(PetAICtrl.i.mPetList.Count, pet.petsModIdx, PetAICtrl.i.GetSceenCenterPos());
        for (int n = 0; n < 3 && (pet.isMoving || (pet.transform.position - slot).magnitude >= 10); n++)
        {
            PetAICtrl.i.AllPetGotoScreen();
            GameRun.Frames(5);
            Assert.True(Home.RunUntil(() => !pet.isMoving, 30 * 30));
        }
        Assert.True((pet.transform.position - slot).magnitude < 10);
        // Turned from the screen, so that what it leaves behind it lies toward the camera, not
        // under the pet's body in the camera's view.
        GameRun.Frames(30);
        pet.transform.localEulerAngles = new Vector3(0, 180, 0);
        NAIUtils.SetState(pet, "humer", "zl_ladabian");
        Assert.True(GameRun.Until(() => House.i.shitTier.childCount > 0 && House.i.shitTier.GetChild(0).GetComponent<ShitController>() != null));
        ShitController shit = House.i.shitTier.GetChild(0).GetComponent<ShitController>();
        Assert.True(Home.RunUntil(() => shit.collider.bounds.min.y == GlobalParameters.CurFloorPositionY && shit.rigidbody.velocity == Vector3.zero, 30));
        return shit;
    }

    private static JsonObject ServerDroppings()
    {
        return (JsonObject)GameRun.Send("{\"msg\":\"shit\",\"cmd\":\"1\",\"t_user_id\":" + UserMgr.i.MyUserId + ",\"cookie_data\":{\"cookie_user_id\":\"" + UserMgr.i.MyUserId + "\"}}")["shit_data"]["shit_data_json"];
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
        Home.Tap(Home.Part(pet, PetLocEnum.Head));
        Home.ClickCell(meal);
        Assert.True(GameRun.Until(() => !pet.mPetData.m_IsSick && Home.ServerCare("health") == 100));
        Assert.Equal(100, pet.mPetData.m_health.mValue);
        Home.CloseBag();
    }
}
