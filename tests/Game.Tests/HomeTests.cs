using System.Linq;
using System.Text.Json.Nodes;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;
using Xunit;

// What the home, care, practice, dress-up and painting tests share: the shared player's pet, its
// server side, buying through the shop's own logic and the requests the game sent.
internal static class Home
{
    // The shared player at home in the lobby with its pet settled (not walking, in its AI), as a
    // test that starts at MainUI finds it after whatever ran before.
    public static void AtHome()
    {
        GameRun.Player();
        if (GlobalParameters.CurLocation != Location.Lobby)
        {
            House.i.EnterHouseLoc(Location.Lobby);
        }
        GameRun.Frames(30 * 3);
        RunUntil(() => !Pet.isMoving && Pet.curPetAIParam.curPlayState.name == "ai", 30 * 30);
    }

    public static NNPetAI Pet
    {
        get { return PetAICtrl.i.GetBind(PetAICtrl.i.mMyPetList[0]); }
    }

    // The pet as the server keeps it now (pets cmd 1), and its care values.
    public static JsonObject ServerPet()
    {
        JsonObject pets = (JsonObject)GameRun.Send("{\"msg\":\"pets\",\"cmd\":\"1\",\"t_user_id\":" + UserMgr.i.MyUserId + "}")["pets_data"];
        return (JsonObject)pets[UserMgr.i.MyUserData.m_MainPetData.m_PetId.ToString()];
    }

    // The pet's care value set on the server, as the game then reads the pet.
    public static void Care(string key, int value)
    {
        GameRun.server.data.SetPetCare(UserMgr.i.MyUserId, UserMgr.i.MyUserData.m_MainPetData.m_PetId, key, value);
        PetDataMgr.i.ParsePetData(Com.Zalsafen.Common.Tool.CommonUtils.GetVal<System.Collections.Hashtable>(new System.Collections.Hashtable { { "pet", ServerPet().ToJsonString() } }, "pet"), true);
    }

    public static int ServerCare(string key)
    {
        return ServerPet()["pets_data_json"][key].GetValue<int>();
    }

    // Buys as a shop cell does (ShopLogic, shop cmd 2) and waits for the item in the bag; the test's
    // own grant pays for it, so the player keeps its money.
    public static BagItem Buy(string itemId, int count = 1)
    {
        Grant(ShopMgr.i.GetData(itemId).currencyType == CurrencyType.Gold, (int)ShopMgr.i.GetData(itemId).price * count);
        int had = BagMgr.i.GetItemNumByItemId(itemId);
        ShopDto dto = new ShopDto();
        dto.itemId = itemId;
        dto.count = count;
        GameBridge.logicMgr.GetLogic<ShopLogic>().DoBuyShopItem(dto);
        Assert.True(GameRun.Until(() => BagMgr.i.GetItemNumByItemId(itemId) > had));
        return BagMgr.i.GetDataByItemId(itemId);
    }

    public static void Grant(bool gold, int amount)
    {
        GameServer.Account acc = GameRun.server.data.AccountOf(UserMgr.i.MyUserId);
        lock (GameRun.server.data.sync)
        {
            if (gold)
            {
                acc.gameMoney += amount;
            }
            else
            {
                acc.bindMoney += amount;
            }
        }
    }

    // A bag cell clicked: the open bag's own row that shows the item, through the handler that
    // the row's button calls.
    public static void ClickCell(BagItem item)
    {
        BagItemAttr row = null;
        Assert.True(GameRun.Until(() => (row = BagUI.i.wrapContent.mChildren.Cast<BagItemAttr>().FirstOrDefault(c => c.gameObject.activeSelf && c.mData == item)) != null));
        row.OnClickItem();
    }

    // The open bag's tab of the sub: shown, and selected.
    public static bool TabSelected(int sub)
    {
        Transform tab = BagUI.i.gItemTypesParent.GetChild(sub);
        return tab.gameObject.activeSelf && ShopTests.Part<UISprite>(tab.GetComponent<SubItemAttr>(), "sprite_selectedbg").gameObject.activeSelf;
    }

    public static void CloseBag()
    {
        if (BagUI.i != null && BagUI.IsOpen)
        {
            BagUI.i.OnClickClose(null);
        }
        MenuUI.i.MenuClose();
        GameRun.Frames(10);
    }

    // The requests of msg/cmd that the game sent since the log's length mark.
    public static int Sent(int mark, string msg, string cmd)
    {
        return GameRun.Log.Substring(mark).Split('\n').Count(l => l.Contains("[HTTPClientManager.SendMsg]")
            && l.Contains("\"msg\":\"" + msg + "\"") && l.Contains("\"cmd\":\"" + cmd + "\""));
    }

    public static void CloseTip()
    {
        TipUI tip = PlayerSteps.Tip();
        if (tip != null)
        {
            tip.gameObject.SendMessage("OnBtnClick", tip.m_BtnOK);
            GameRun.Frames(2);
        }
    }

    // The pet's body part as the pet's prefab has it: the collider whose PetFG names the part.
    public static GameObject Part(NNPetAI pet, PetLocEnum loc)
    {
        return pet.GetComponentsInChildren<PetFG>().Single(fg => fg.mLoc == loc && fg.mTargetGo == pet.gameObject).gameObject;
    }

    // One finger's drag on the object, as FingerGestures reports it.
    public static DragGesture Drag(GameObject on, ContinuousGesturePhase phase, Vector2 total, Vector2 from = default(Vector2))
    {
        DragGesture g = new DragGesture { Selection = on, Phase = phase, TotalMove = total, Position = from + total };
        g.Fingers.Add(new FingerGestures.Finger(0));
        return g;
    }

    // Where the room's camera shows the point, in screen pixels.
    public static Vector2 OnScreen(Vector3 world)
    {
        Vector3 p = House.i.ActCamera.GetComponent<Camera>().WorldToScreenPoint(world);
        return new Vector2(p.x, p.y);
    }

    // A tap on the object, as the room's recognizer raises it.
    public static void Tap(GameObject on)
    {
        House.i.roomFg.GetComponent<TapRecognizer>().Raise(new TapGesture { Selection = on });
    }

    // What a finger at the screen point touches: the nearest collider on the house camera's ray.
    public static GameObject Under(Vector2 at)
    {
        RaycastHit hit;
        Assert.True(Physics.Raycast(House.i.ActCamera.GetComponent<Camera>().ScreenPointToRay(at), out hit));
        return hit.collider.gameObject;
    }

    // A tap at the first point of the object's collider, its middle first, that the finger on the
    // screen touches, once it touches one (nothing that moves stands before all of it; a pet asleep
    // before the door may leave only an edge of its gift).
    public static void TapAt(GameObject on)
    {
        float[] steps = { 0f, 0.45f, -0.45f, 0.3f, -0.3f, 0.15f, -0.15f };
        Vector2 at = Vector2.zero;
        Assert.True(RunUntil(() =>
        {
            Bounds box = on.GetComponent<Collider>().bounds;
            return steps.Any(v => steps.Any(u => steps.Any(w => Under(at = OnScreen(box.center + Vector3.Scale(box.size, new Vector3(u, v, w)))) == on)));
        }, 30 * 60));
        House.i.roomFg.GetComponent<TapRecognizer>().Raise(new TapGesture { Position = at, Selection = on });
    }

    // A finger put down on the object at a screen point, dragged to another over a few frames and
    // lifted there (after what there checks), as the room's detectors and drag recognizer report it.
    public static void DragTo(GameObject on, Vector2 from, Vector2 to, System.Action there = null)
    {
        GameObject room = House.i.roomFg.gameObject;
        DragRecognizer drag = room.GetComponent<DragRecognizer>();
        room.GetComponent<FingerDownDetector>().Raise(new FingerDownEvent { Position = from, Selection = on });
        drag.Raise(Drag(on, ContinuousGesturePhase.Started, Vector2.zero, from));
        for (int n = 1; n <= 3; n++)
        {
            GameRun.Frames(1);
            drag.Raise(Drag(on, ContinuousGesturePhase.Updated, (to - from) * (n / 3f), from));
        }
        if (there != null)
        {
            there();
        }
        drag.Raise(Drag(on, ContinuousGesturePhase.Ended, to - from, from));
        room.GetComponent<FingerUpDetector>().Raise(new FingerUpEvent { Position = to, Selection = on });
    }

    public static bool RunUntil(System.Func<bool> done, int frames)
    {
        for (int n = 0; n < frames && !done(); n++)
        {
            GameRun.Frames(1);
        }
        return done();
    }
}

// The home: the pet's AI walks it about the room, and touches on its body reach the room's handler
// through its parts (PetFG -> BaseAI.mPetEventHandler): a tap plays a reaction, a stroke raises the
// mood that pets cmd 18 keeps.
public class HomeTests
{
    [Fact]
    public void PetWalksReactsToATapAndIsStroked()
    {
        Home.AtHome();
        Home.Care("emotion", 60);
        Random.seed = 14;
        NNPetAI pet = Home.Pet;
        Vector3 from = pet.transform.localPosition;
        Assert.True(Home.RunUntil(() => pet.isMoving, 30 * 90));
        Assert.True(Home.RunUntil(() => !pet.isMoving, 30 * 30));
        Assert.NotEqual(from, pet.transform.localPosition);

        // A finger's tap on the head: the room's handler plays a reaction, then the pet goes back to
        // its AI.
        GameObject head = Home.Part(pet, PetLocEnum.Head);
        int tapped = GameRun.Log.Length;
        Home.TapAt(head);
        Assert.Contains("Pet Event - OnTap : Head", GameRun.Log.Substring(tapped));
        Assert.Equal("humer_opt", pet.curPetAIParam.curPlayState.name);
        // Standing it shakes its head or barks; sitting it barks, waves, scratches or paws; lying
        // (asleep, from midnight to eight) it licks the screen.
        Assert.Contains(pet.curPetAIParam.curPlayBehavior.name, new[] { "zl_shakehead", "zl_bark", "dz_bark", "dz_waitou_l", "dz_taishou_r", "dz_htnbz_l", "dz_htnbz_r", "px_tianpingmu" });
        Assert.True(Home.RunUntil(() => pet.curPetAIParam.curPlayState.name == "ai", 30 * 15));

        // One on the tail, once the pet stands or walks with its tail in the finger's reach: it
        // chases it.
        GameObject tail = Home.Part(pet, PetLocEnum.Tail);
        NEActionType[] up = { NEActionType.STAND, NEActionType.MOVE };
        Assert.True(Home.RunUntil(() => up.Contains(pet.curPetAIParam.curPlayAction.actionType)
            && Home.Under(Home.OnScreen(tail.GetComponent<Collider>().bounds.center)) == tail, 30 * 300));
        Home.TapAt(tail);
        Assert.Equal("zl_zhuiweiba", pet.curPetAIParam.curPlayBehavior.name);
        Assert.True(Home.RunUntil(() => pet.curPetAIParam.curPlayState.name == "ai", 30 * 15));

        // A stroke up from a leg while the pet stands is no gesture: nothing happens.
        int mark = GameRun.Log.Length;
        GameObject leg = Home.Part(pet, PetLocEnum.LegL);
        DragRecognizer drag = House.i.roomFg.GetComponent<DragRecognizer>();
        drag.Raise(Home.Drag(leg, ContinuousGesturePhase.Started, new Vector2(0, 80)));
        Assert.NotEqual("touch", pet.curPetAIParam.curPlayBehavior.name);
        drag.Raise(Home.Drag(leg, ContinuousGesturePhase.Ended, Vector2.zero));

        // A stroke down the back: the pet sits and is touched; its mood rises each second and, let
        // go, the server keeps it.
        int mood = pet.mPetData.m_emotion.mValue;
        GameObject back = Home.Part(pet, PetLocEnum.Back);
        drag.Raise(Home.Drag(back, ContinuousGesturePhase.Started, new Vector2(0, -80)));
        Assert.Equal("touch", pet.curPetAIParam.curPlayBehavior.name);
        GameRun.Frames(30 * 3);
        Assert.True(pet.mPetData.m_emotion.mValue > mood);
        drag.Raise(Home.Drag(back, ContinuousGesturePhase.Ended, Vector2.zero));
        Assert.True(GameRun.Until(() => Home.Sent(mark, "pets", "18") == 1));
        Assert.True(GameRun.Until(() => Home.ServerCare("emotion") == pet.mPetData.m_emotion.mValue));
        Assert.Equal("ai", pet.curPetAIParam.curPlayState.name);
    }

    // The pet's face follows its mood: a happy pet shows the happy face, which goes once the mood
    // falls to normal.
    [Fact]
    public void HappyFaceGoesWhenTheMoodFalls()
    {
        Home.AtHome();
        NNPetAI pet = Home.Pet;
        Home.Care("emotion", pet.mPetData.m_emotion.mMax);
        Assert.True(Home.RunUntil(() => pet.lastFaceAnim == "f_happy", 30 * 200));
        Assert.True(pet.animation["f_happy"].enabled);
        Home.Care("emotion", pet.mPetData.m_emotion.mMax / 2);
        Assert.True(Home.RunUntil(() => pet.lastFaceAnim == string.Empty, 30 * 200));
        Assert.False(pet.animation["f_happy"].enabled);
    }

    // The doors from the lobby, swiped as the room hands a drag to the door's part: the bedroom's
    // opens into the bedroom and back, where the pet comes again to stand on the floor; the
    // bathroom's only says that it is not open.
    [Fact]
    public void BedroomThroughItsDoorAndBack()
    {
        // On a player of its own, past the guide, during which the doors stay shut.
        GameRun.Player();
        string name;
        string pwd;
        PlayerSteps.NewGuestPastTheGuide("Sleeper", out name, out pwd);
        Home.AtHome();
        Swipe(House.i.BathDoor, -120);
        Assert.Equal(LocalLang.DONT_OPEN, PlayerSteps.ClickTipOK());
        Assert.Equal(Location.Lobby, GlobalParameters.CurLocation);

        Swipe(House.i.BedDoor, 120);
        Assert.True(GameRun.Until(() => GlobalParameters.CurLocation == Location.BedRoom));
        NNPetAI pet = Home.Pet;
        // The door swings shut (a second) before it opens again.
        GameRun.Frames(45);
        Swipe(House.i.BedDoor, -120);
        Assert.True(GameRun.Until(() => GlobalParameters.CurLocation == Location.Lobby && Home.Pet != pet));
        Assert.Equal(House.FLOOR_Y_1, Home.Pet.transform.localPosition.y);
        PlayerSteps.BackToTheSharedPlayer(name, pwd);
    }

    // A sideways drag across the door's part (doorA).
    internal static void Swipe(Transform door, float x)
    {
        GameObject part = door.Find("doorA").gameObject;
        DragRecognizer drag = House.i.roomFg.GetComponent<DragRecognizer>();
        drag.Raise(Home.Drag(part, ContinuousGesturePhase.Started, Vector2.zero));
        drag.Raise(Home.Drag(part, ContinuousGesturePhase.Updated, new Vector2(x, 0)));
        drag.Raise(Home.Drag(part, ContinuousGesturePhase.Ended, new Vector2(x, 0)));
    }

    // Each place's AI hands touches to its own handler; a pet left alone may move, loop, jump or
    // play, and swaps its screen idles (a random act) only while in one.
    [Fact]
    public void PlacesHaveTheirHandlersAndRandomBehaviours()
    {
        Assert.IsType<RoomPetEventHandler>(AIFactory.i.GetAIByKey(NAIConst.KEY_ROOM).mPetEventHandler);
        Assert.IsType<TrainPetEventHandler>(AIFactory.i.GetAIByKey(NAIConst.KEY_TRAINING).mPetEventHandler);
        Assert.IsType<BathPetEventHandler>(AIFactory.i.GetAIByKey(NAIConst.KEY_BATH).mPetEventHandler);
        Assert.IsType<FurnPetEventHandler>(AIFactory.i.GetAIByKey(NAIConst.KEY_ON_FURN).mPetEventHandler);

        BaseAI room = AIFactory.i.GetAIByKey(NAIConst.KEY_ROOM);
        RandomBehavParam idle = new RandomBehavParam { bCanMove = true, bCanJump = true };
        System.Collections.Generic.HashSet<RandomAIBehavType> seen = new System.Collections.Generic.HashSet<RandomAIBehavType>();
        for (int n = 0; n < 200; n++)
        {
            seen.Add(room.GetRandomAIBehavType(idle));
        }
        Assert.Equal(new[] { RandomAIBehavType.Loop, RandomAIBehavType.RandomMove, RandomAIBehavType.Jump }.OrderBy(t => t), seen.OrderBy(t => t));
        idle.bCanRand = true;
        for (int n = 0; n < 200; n++)
        {
            seen.Add(room.GetRandomAIBehavType(idle));
        }
        Assert.Contains(RandomAIBehavType.RandomAct, seen);
    }
}
