using Com.Zalsafen.Game.Manager;
using UnityEngine;
using Xunit;

// The user guides: a player who has not done or skipped them gets the welcome notice at the entry,
// then meets them in turn, each the guide of the open main task (cfg_task guide_step, chained by
// pre_task_id; cfg_userGuide) whose award brings the next guide's item: the touch guide (2) strokes
// the pet that comes to the screen; the confetti, gift and balloon guides (3, 4, 5) set the item
// down from the menu's food bag (the balloon from its props tab), then feed the pet, give it water
// or feed it again, each step's hole and finger over the menu's button or its food bag; the bath
// (6) goes through the bathroom's door into a bath, washed and rinsed twice, and buys the brush in
// the shop that it opens, whose arrival ends it. A skip ends the guide and is kept by the server
// (the task record's skip_guide).
public class GuideTests
{
    private static UserGuideUI Guide()
    {
        return UIParent.GetUI<UserGuideUI>();
    }

    private static void AtStep(int guide, int step, string notice)
    {
        Assert.True(GameRun.Until(() => UserGuideMgr.i.guideRecord.nCurrentGuideID == guide && UserGuideMgr.i.guideRecord.nCurrentGuideStep == step && Guide() != null));
        Assert.True(Guide().guidePanel.gameObject.activeSelf);
        Assert.Equal(notice, Guide().smallPanel.gameObject.activeSelf ? Guide().smallNoticeLabel.text : Guide().notciLabel.text);
    }

    // The step's hole as the guide lays it (units of a 768-high screen from its top left), in
    // screen pixels.
    private static Rect Hole()
    {
        UserGuideUI ui = Guide();
        float px = Screen.height / 768f;
        float top = ui.topSprite.height * px;
        float bottom = -ui.bottomSprite.transform.localPosition.y * px;
        return new Rect(ui.leftSprite.width * px, Screen.height - bottom, ui.rightSprite.transform.localPosition.x * px - ui.leftSprite.width * px, bottom - top);
    }

    // The step's hole and finger over the menu's control at world: the hole holds its place on
    // the screen, the finger lies within half the main button's size (100 pixels) of it.
    private static void Over(Vector3 world)
    {
        UserGuideUI ui = Guide();
        float px = Screen.height / 768f;
        Vector2 at = MenuUI.i.transform.parent.GetComponent<Camera>().WorldToScreenPoint(world);
        Rect hole = Hole();
        Vector2 finger = new Vector2(ui.fingerTrans.localPosition.x * px, Screen.height + ui.fingerTrans.localPosition.y * px);
        Assert.True(hole.Contains(at) && Vector2.Distance(finger, at) < 50, hole + " " + finger + " " + at);
    }

    // The bathroom's door once the step's pan has ended: its collider, each corner as the house's
    // camera shows it, on the screen and within the step's hole; a finger swiped leftward from its
    // middle there, on what the camera's ray hits.
    private static void SwipeBathDoor()
    {
        Camera camera = House.i.ActCamera.GetComponent<Camera>();
        Assert.True(GameRun.Until(() => !camera.GetComponent<HouseCamera>().isMoveX));
        Rect hole = Hole();
        Bounds door = House.i.BathDoor.Find("doorA").GetComponent<Collider>().bounds;
        for (int n = 0; n < 8; n++)
        {
            Vector3 corner = door.center + Vector3.Scale(door.size / 2, new Vector3(n % 2 * 2 - 1, n / 2 % 2 * 2 - 1, n / 4 * 2 - 1));
            Vector2 p = Home.OnScreen(corner);
            Assert.True(hole.Contains(p) && new Rect(0, 0, Screen.width, Screen.height).Contains(p), hole + " " + p);
        }
        Vector2 at = Home.OnScreen(door.center);
        RaycastHit hit;
        Assert.True(Physics.Raycast(camera.ScreenPointToRay(at), out hit));
        Home.DragTo(hit.collider.gameObject, at, at + new Vector2(-120, 0));
    }

    // The menu's main button, its collider where the engine data places it.
    private static void OverMenu()
    {
        Over(MenuUI.i.mainBtnTf.GetComponent<Collider>().bounds.center);
    }

    // The guide's menu button and food bag from its step, the bag open.
    private static void MenuAndBag(int guide, int step, string menu)
    {
        AtStep(guide, step, menu);
        OverMenu();
        MenuUI.i.OnClickMainButton();
        AtStep(guide, step + 1, "Tap the food bag.");
        TweenPosition feed = MenuUI.i.btnsTweenPos[1];
        Over(feed.transform.parent.TransformPoint(feed.to));
        MenuUI.i.OnClickFeed();
        Assert.True(GameRun.Until(() => BagUI.IsOpen));
        GameRun.Frames(2);
    }

    // The bag cell of the item clicked; an item of the room is set down there.
    private static void SetDown(string itemId)
    {
        BagItem item = BagMgr.i.GetDataByItemId(itemId);
        Home.ClickCell(item);
        Assert.True(GameRun.Until(() => ItemManager.GetItemTf(item) != null));
    }

    // The guide ends at the bowl set down; the pet, its AI going again, empties it in the time
    // that a player's game takes, and the task's commit starts the next guide.
    private static void Emptied(int next)
    {
        Assert.True(GameRun.Until(() => Guide() == null && !UserGuideMgr.i.IsGuideGoing));
        Assert.True(GameRun.Until(() => UserGuideMgr.i.guideRecord.nCurrentGuideID == next));
    }

    // A stroke down the pet's back, as the room's drag recognizer reports it, held until done.
    private static void Stroke(System.Func<bool> done)
    {
        GameObject back = Home.Part(Home.Pet, PetLocEnum.Back);
        DragRecognizer drag = House.i.roomFg.GetComponent<DragRecognizer>();
        drag.Raise(Home.Drag(back, ContinuousGesturePhase.Started, new Vector2(0, -80)));
        Assert.True(GameRun.Until(done));
        drag.Raise(Home.Drag(back, ContinuousGesturePhase.Ended, Vector2.zero));
    }

    [Fact]
    public void NewPlayerFollowsEachGuideToItsEndAndASkipEndsIt()
    {
        GameRun.Player();
        string name;
        string pwd;
        bool guest = PlayerSteps.NewGuest("Newbie", out name, out pwd);
        int gold = UserMgr.i.MyUserData.moneyData.Gold;

        // The welcome notice; the touch guide, whose step sends the pet to the screen.
        Assert.Equal(E_GUIDE_UI_TYPE.E_GUIDE_FIRST_NOTICE, Guide().mType);
        Assert.True(Guide().enterNoticePanel.gameObject.activeSelf);
        Guide().OnClickBtnInEnterNotice();
        AtStep(2, 1, "Stroke your pet.");
        Assert.True(Home.RunUntil(() => Home.Pet.mIsCalling, 10));
        Assert.True(Home.RunUntil(() => !Home.Pet.mIsCalling, 30 * 20));
        Stroke(() => UserGuideMgr.i.guideRecord.nCurrentGuideID == 3);

        // The confetti; a tab is a step of guide 5 alone; the food bowl that the account starts
        // with, emptied, finishes the task with the feeding task (100030) and the daily one (1), in
        // one commit, which the pet's second end of the meal does not send again.
        MenuAndBag(3, 1, "Tap the menu button.");
        AtStep(3, 3, "Tap the confetti to set it down.");
        UICamera.Notify(BagUI.i.gItemTypesParent.GetChild(3).gameObject, "OnClick", null);
        GameRun.Frames(2);
        AtStep(3, 3, "Tap the confetti to set it down.");
        SetDown("21b00101");
        Assert.True(GameRun.Until(() => !BagUI.IsOpen));
        MenuAndBag(3, 4, "Tap the menu button again.");
        AtStep(3, 6, "Tap the food bowl to feed your pet.");
        int mark = GameRun.Log.Length;
        SetDown(GameServer.GameData.FirstFood);
        Emptied(4);

        // The meal's last care tick counts a touch half a second later, which may come after the
        // commit's answer opened the gift's task, as a stroke's ticks do now: the task asks for
        // water, and the guide still asks for its gift box.
        int frame = Time.frameCount;
        Stroke(() => Time.frameCount > frame + 60);
        Assert.True(TaskMgr.i.IsComplete(100032) && TaskMgr.i.IsComplete(100030) && TaskMgr.i.IsComplete(1));
        Assert.False(TaskMgr.i.IsComplete(100033));
        Assert.Equal(1, Home.Sent(mark, "task", "3"));

        // The gift box, then the water bowl that the account starts with.
        MenuAndBag(4, 1, "Tap the menu button.");
        AtStep(4, 3, "Tap the gift box to set it down.");
        SetDown("21900101");
        MenuAndBag(4, 4, "Tap the menu button again.");
        AtStep(4, 6, "Tap the water bowl to give your pet water.");
        SetDown(GameServer.GameData.FirstWater);
        Emptied(5);

        // The balloon from the props tab; then the menu again, which closes the overlay (step 6)
        // and keeps the guide, whose food bag opens it on the food bowl that the feeding task
        // (100030) brought.
        MenuAndBag(5, 1, "Tap the menu button.");
        AtStep(5, 3, "Pick the props tab.");
        UICamera.Notify(BagUI.i.gItemTypesParent.GetChild(3).gameObject, "OnClick", null);
        AtStep(5, 4, "Tap the balloon to set it down.");
        SetDown("21700101");
        AtStep(5, 5, "Tap the menu button again.");
        OverMenu();
        MenuUI.i.OnClickMainButton();
        Assert.True(GameRun.Until(() => Guide() == null));
        Assert.Equal(6, UserGuideMgr.i.guideRecord.nCurrentGuideStep);
        Assert.True(UserGuideMgr.i.IsGuideGoing);
        MenuUI.i.OnClickFeed();
        AtStep(5, 7, "Tap the food bowl to feed your pet.");
        SetDown(GameServer.GameData.FirstFood);
        Emptied(6);

        // The bath, with its award's shampoo: the bathroom's door, shut to others, opens in this
        // guide; washed and rinsed twice (a clean pet, by the test's own call, needs no rubbing).
        AtStep(6, 1, "Swipe the bathroom door open.");
        Home.Care("clean", Home.Pet.mPetData.m_clean.mMax);
        SwipeBathDoor();
        AtStep(6, 2, "Open the food bag and tap the shampoo.");
        OverMenu();
        Assert.Equal(Location.BathRoom, GlobalParameters.CurLocation);
        MenuUI.i.OnClickMainButton();
        MenuUI.i.OnClickFeed();
        Assert.True(GameRun.Until(() => BagUI.IsOpen));
        Home.ClickCell(BagMgr.i.GetDataByItemId("21400101"));
        AtStep(6, 3, "Rub the foam in, then tap the water.");
        Assert.True(BatheUI.i.isWash);
        BatheUI.i.Water();
        AtStep(6, 4, "Tap the shampoo to wash once more.");
        BatheUI.i.OnBtnClick(BatheUI.i.btnChangeFoam);
        Assert.True(GameRun.Until(() => BagUI.IsOpen && Home.TabSelected(1)));
        Home.ClickCell(BagMgr.i.GetDataByItemId("21400101"));
        AtStep(6, 5, "Rub it in, then tap the water again.");
        BatheUI.i.Water();
        AtStep(6, 6, "Tap the brush.");

        // With no brush, the brush opens the shop on Items/Scarves, which lists it; its tile opens
        // the detail and closes the shop, whose OK buys it; the brush, come into the bath, ends the
        // guide and finishes the bath's task.
        BatheUI.i.Brush();
        AtStep(6, 7, "Tap the brush in the shop.");
        Assert.True(GameRun.Until(() => ShopUI.i != null && ShopUI.CurSelectTypeIndex == 1 && ShopUI.CurSelectSubIndex == 1));
        UICamera.Notify(ShopTests.Tile(ShopTests.ShopRows(), "21500102").gameObject, "OnClick", null);
        AtStep(6, 8, "Tap OK to buy it.");
        Assert.True(GameRun.Until(() => ShopUI.i == null && UIParent.GetUI<ItemDetailUI>() != null));
        int treats = PlayerSteps.Count("20301060");
        UIParent.GetUI<ItemDetailUI>().gameObject.SendMessage("OnClickOk");
        Assert.Equal(9, UserGuideMgr.i.guideRecord.nCurrentGuideStep);
        Assert.True(GameRun.Until(() => BagMgr.i.GetItemNumByItemId("21500102") > 0 && !UserGuideMgr.i.IsGuideGoing));
        Assert.Null(Guide());
        Assert.True(BatheUI.i.isBrush);
        Assert.True(GameRun.Until(() => TaskMgr.i.IsComplete(100035) && PlayerSteps.Count("20301060") == treats + 1));
        Assert.Equal(gold + 100 - 15, UserMgr.i.MyUserData.moneyData.Gold);
        BatheUI.i.CloseUI();
        Social.CloseNotices();
        PlayerSteps.BackToTheSharedPlayer(name, pwd);

        // The shared player, in its first guide: the skip ends it, and holds at the next sign-in:
        // no notice, and the menu moves no guide.
        Assert.True(GameRun.Until(() => Guide() != null));
        Guide().SkipGuide();
        Assert.True(UserGuideMgr.i.bIsSkip);
        Assert.True(GameRun.Until(() => Guide() == null && GameRun.Log.Contains("OnResponse] http://127.0.0.1:18080/ : {\"ret_val\":\"0\",\"msg\":\"task\",\"cmd\":\"5\"")));
        AccountTests.SignInToMainUI(AccountTests.SwitchAccount(), name, pwd);
        Assert.Null(Guide());
        Assert.True(UserGuideMgr.i.bIsSkip);
        MenuUI.i.OnClickMainButton();
        MenuUI.i.OnClickMainButton();
        Assert.Null(Guide());
        Assert.Equal(0, UserGuideMgr.i.guideRecord.nCurrentGuideStep);
        if (guest)
        {
            LoadMgr.i.ClearAccount();
        }
    }
}
