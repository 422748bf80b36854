using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;
using Xunit;

// The steps that the robot, storage, yard toy and exp tests share, each as the game's views do it.
public static class PlayerSteps
{
    // A button wired to the handler as a prefab wires it, clicked as NGUI delivers a click.
    public static void Click(MonoBehaviour target, string method)
    {
        GameObject go = new GameObject("btn" + method);
        go.AddComponent<UIButton>().onClick.Add(new EventDelegate(target, method));
        UICamera.Notify(go, "OnClick", null);
        Object.Destroy(go);
        GameRun.Frames(2);
    }

    public static TipUI Tip()
    {
        TipUI tip = UIParent.GetUI<TipUI>();
        return tip != null && tip.IsAct ? tip : null;
    }

    // The tip's OK button as its prefab wires it: the button sends OnBtnClick with itself.
    public static string ClickTipOK()
    {
        Assert.True(GameRun.Until(() => Tip() != null));
        TipUI tip = Tip();
        string text = tip.m_lblText.text;
        tip.gameObject.SendMessage("OnBtnClick", tip.m_BtnOK);
        GameRun.Frames(2);
        return text;
    }

    // A purchase as the shop's goods row sends it, answered with the bag's new count.
    public static BagItem Buy(string itemId)
    {
        int before = Count(itemId);
        ShopDto dto = new ShopDto();
        dto.itemId = itemId;
        dto.count = 1;
        GameBridge.logicMgr.GetLogic<ShopLogic>().DoBuyShopItem(dto);
        Assert.True(GameRun.Until(() => Count(itemId) > before));
        return BagMgr.i.GetDataByItemId(itemId);
    }

    public static int Count(string itemId)
    {
        BagItem item = BagMgr.i.GetDataByItemId(itemId);
        return item == null ? 0 : item.num;
    }

    // The player's level set on the server by the test's own call, and read again as the game
    // reads a user's info.
    public static void SetLevel(int level)
    {
        GameRun.server.data.SetLevel(UserMgr.i.MyUserId, level);
        GameBridge.logicMgr.GetLogic<UserLogic>().GetUserInfo(UserMgr.i.MyUserId, false);
        Assert.True(GameRun.Until(() => UserMgr.i.MyUserData.m_nLv == level));
    }

    // A player of the test's own, so that what it does stays off the shared player (bound first,
    // so that it can sign in again; true when it was a guest): a new guest from LoginUI ("New
    // account") with the first pet, at the start of its guide.
    public static bool NewGuest(string nick, out string name, out string pwd)
    {
        bool guest = AccountTests.BindIfGuest(out name, out pwd);
        LoginUI login = AccountTests.SwitchAccount();
        login.OnClickBtnNew();
        login.inputNewNickName.value = nick;
        login.toggleNewMale.value = true;
        login.OnToggleNewMale();
        login.OnClickNewConfirm();
        Assert.True(GameRun.Until(() => login.tfRegisterEnd.gameObject.activeSelf));
        login.OnClickRegisterOK();
        Assert.True(GameRun.Until(() => PetChooseUI.i != null));
        GameRun.Frames(5);
        PetChooseUI choose = PetChooseUI.i;
        choose.OnClickAdopt(choose.wrapContent.data);
        choose.inputPetsName.value = "Max";
        choose.toggleBoy.value = true;
        choose.OnToggleBoy();
        choose.OnClickPetsBtnOK();
        Assert.True(GameRun.Until(() => UIParent.GetUI<PetChooseUI>() == null && GameBridge.yxClient.IsEnterGame && PetAICtrl.i.CurrPetAI != null));
        GameRun.Frames(30);
        return guest;
    }

    // Such a player past the guide (skipped, and the skip answered), which holds the level-up popup
    // back.
    public static void NewGuestPastTheGuide(string nick, out string name, out string pwd)
    {
        NewGuest(nick, out name, out pwd);
        int mark = GameRun.Log.Length;
        UIParent.GetUI<UserGuideUI>().SkipGuide();
        Assert.True(GameRun.Until(() => UIParent.GetUI<UserGuideUI>() == null && !UserGuideMgr.i.IsGuideGoing && ShopTests.Answered("task", "5", mark) > 0));
    }

    // That player, a guest, binds a name on switching account; the shared player signs in again.
    public static void BackToTheSharedPlayer(string name, string pwd)
    {
        AccountTests.BindOnSwitch("lvl" + UserMgr.i.MyUserId, "pass16");
        AccountTests.SignInToMainUI(UIParent.GetUI<LoginUI>(), name, pwd);
    }
}
