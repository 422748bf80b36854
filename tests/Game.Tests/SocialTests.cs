using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.UI;
using UnityEngine;
using Xunit;

// What the social tests share: texts as the game sends them, the tip, a tab clicked, and another
// player in a park room on the socket.
internal static class Social
{
    public static string B64(string s)
    {
        return Convert.ToBase64String(Encoding.UTF8.GetBytes(s));
    }

    // The task and achievement notices that the test's doings popped up, closed with their button
    // until none is left, so the next test starts at MainUI alone.
    public static void CloseNotices()
    {
        GameRun.Frames(30);
        for (int n = 0; n < 10; n++)
        {
            TaskNoticeUI task = UIParent.GetUI<TaskNoticeUI>();
            AchievementNoticeUI achieve = UIParent.GetUI<AchievementNoticeUI>();
            if (task != null && task.gameObject.activeSelf)
            {
                task.CloseUI();
            }
            else if (achieve != null)
            {
                achieve.CloseUI();
            }
            else
            {
                return;
            }
            GameRun.Frames(2);
        }
    }

    // The street, as its way there from home goes (GotoElementAttr, Location.Street).
    public static StreetMainUI ToStreet()
    {
        StreetMgr.i.m_StartPlate = UserMgr.i.MyUserData.nPlate;
        StateManager.GetInstance().SetState(StateManager.SceneState.Street);
        Assert.True(GameRun.Until(() => UIParent.GetUI<StreetUI>() != null && GlobalParameters.CurLocation == Location.Street));
        GameRun.Frames(5);
        return UIParent.GetUI<StreetUI>().mStreetMainUI;
    }

    // Home again from outside the house, as the way home goes (GotoElementAttr, Location.Lobby).
    public static void GoHome()
    {
        UserMgr.i.curVisitUserId = UserMgr.i.MyUserId;
        GameHelper.GetPaintMgr().IsWallFloorInited = false;
        House.OpenScene();
        Assert.True(GameRun.Until(() => House.i != null && MainUI.i != null && GlobalParameters.CurLocation == Location.Lobby));
        GameRun.Frames(10);
    }

    // A view's tab clicked, wired as the views data gives its prefab.
    public static void Tab(GameObject tabObj)
    {
        UICamera.Notify(tabObj, "OnClick", null);
        GameRun.Frames(2);
    }

    // Another player in a park room, signed in on the socket with its login as the game does.
    public sealed class Peer
    {
        public readonly Sfs2X.SmartFox sfs = new Sfs2X.SmartFox();
        private readonly List<string> got = new List<string>();

        public Peer(GameRun.Other other, string room)
        {
            bool joined = false;
            sfs.ThreadSafeMode = false;
            sfs.AddEventListener(Sfs2X.Core.SFSEvent.CONNECTION, e => sfs.Send(new Sfs2X.Requests.LoginRequest(other.userId.ToString(), other.loginRand, "park", null)));
            sfs.AddEventListener(Sfs2X.Core.SFSEvent.LOGIN, e => sfs.Send(new Sfs2X.Requests.JoinRoomRequest(room)));
            sfs.AddEventListener(Sfs2X.Core.SFSEvent.ROOM_JOIN, e => joined = true);
            sfs.AddEventListener(Sfs2X.Core.SFSEvent.EXTENSION_RESPONSE, e =>
            {
                lock (got)
                {
                    got.Add(((Sfs2X.Entities.Data.ISFSObject)e.Params["params"]).ToJson());
                }
            });
            sfs.Connect("127.0.0.1", 18081);
            Assert.True(GameRun.Until(() => joined));
        }

        public void Send(string msg, string fields)
        {
            sfs.Send(new Sfs2X.Requests.ExtensionRequest(msg, Sfs2X.Entities.Data.SFSObject.NewFromJsonData(fields), sfs.LastJoinedRoom));
        }

        // The first message received that holds the text.
        public JsonObject Got(string text)
        {
            string line = null;
            GameRun.Until(() =>
            {
                lock (got)
                {
                    line = got.FirstOrDefault(g => g.Contains(text));
                }
                return line != null;
            });
            return line == null ? null : (JsonObject)JsonNode.Parse(line);
        }
    }
}

// Friends, the message board, the news and the notices, through their screens and managers, with
// other players as the server stand-in sees them.
public class SocialTests
{
    // The rows of the street's friend list (FrdListUI's first tab) that show these players.
    private static FrdItemAttr[] Rows(params GameRun.Other[] players)
    {
        return ShopTests.Cells<FrdItemAttr>(FrdListUI.i.mWrap).Where(r => r.gameObject.activeSelf && !r.mData.bIsLast && players.Any(p => p.userId == r.mData.userId)).ToArray();
    }

    [Fact]
    public void TwoFriendsAddedOneRemovedAndABlockStopsAnAdd()
    {
        GameRun.Player();
        int me = UserMgr.i.MyUserId;
        GameRun.Other ann = new GameRun.Other("Ann", 1);
        GameRun.Other bob = new GameRun.Other("Bob", 1);
        GameRun.Other cal = new GameRun.Other("Cal", 1);
        cal.Send("frd", "4", "\"t_user_id\":" + me);

        // The street's friend list opens on the friends tab.
        Social.ToStreet();
        Assert.True(GameRun.Until(() => FrdListUI.i != null && FrdListUI.i.mCurrTab == 1 && FrdListUI.i.gFrdList.activeSelf));
        GameRun.Frames(5);
        int mark = GameRun.Log.Length;

        // An add, as the street's house card confirms it (HomeInfoAttr.DoAddFrd): the answer's
        // lists make Ann a friend and show that Cal blocked the player.
        FrdMgr.i.SendAdd(ann.userId);
        Assert.True(GameRun.Until(() => Rows(ann).Length == 1));
        Assert.True(FrdMgr.i.ContainsBlacked(cal.userId));
        FrdMgr.i.SendAdd(cal.userId);
        Assert.Equal(LocalLang.IN_BLACKED, PlayerSteps.ClickTipOK());
        FrdMgr.i.SendAdd(bob.userId);
        Assert.True(GameRun.Until(() => Rows(ann, bob).Length == 2));
        Assert.Equal(new[] { "Ann", "Bob" }, Rows(ann, bob).Select(r => r.mlblName.text).OrderBy(n => n));
        Assert.Equal(2, Home.Sent(mark, "frd", "2"));

        // The player's own row offers no delete; Ann's row deletes her after a confirm, and the
        // list shows Bob alone.
        FrdItemAttr own = ShopTests.Cells<FrdItemAttr>(FrdListUI.i.mWrap).First(r => r.mData.userId == me);
        PlayerSteps.Click(own, "OnClickSelf");
        Assert.True(own.gMenu.activeSelf);
        Assert.False(own.mBtnDel.gameObject.activeSelf);
        FrdItemAttr row = Rows(ann)[0];
        PlayerSteps.Click(row, "OnClickSelf");
        Assert.False(own.gMenu.activeSelf);
        Assert.True(row.mBtnDel.gameObject.activeSelf);
        PlayerSteps.Click(row, "OnClickDelete");
        Assert.Equal(LocalLang.IF_DELETE_UR_FRD, PlayerSteps.ClickTipOK());
        Assert.True(GameRun.Until(() => Rows(ann).Length == 0));
        Assert.Single(Rows(bob));
        Assert.False(FrdMgr.i.ContainsFrd(ann.userId));
        // The others see it: Bob has the player as a friend, Ann no longer.
        Assert.True(bob.Send("frd", "1")["frd_data"]["frd_data_json"]["frd_list"].AsObject().ContainsKey(me.ToString()));
        Assert.False(ann.Send("frd", "1")["frd_data"]["frd_data_json"]["frd_list"].AsObject().ContainsKey(me.ToString()));
        Social.CloseNotices();
        Social.GoHome();
        Assert.True(FrdListUI.i == null && UIParent.GetUI<FrdListUI>() == null);

        // Bob is on line (his game pings). The street's second entry reads the saved list; the
        // street's ping carries the friends' ids, and its answer brings his last ping, so the
        // player's list holds him on line.
        bob.Send("ping_pong", "2", "\"gift_max_id\":0");
        mark = GameRun.Log.Length;
        Social.ToStreet();
        Assert.True(GameRun.Until(() => FrdListUI.i != null && Rows(bob).Length == 1));
        for (int n = 0; n < 10 && !Contests.Sent(mark, "ping_pong", "2").Any(r => r.ContainsKey("frd_list")); n++)
        {
            int answered = ShopTests.Answered("ping_pong", "2", mark);
            CallFunctions.PingPongData();
            Assert.True(GameRun.Until(() => ShopTests.Answered("ping_pong", "2", mark) > answered));
        }
        Assert.True(GameRun.Until(() => FrdMgr.i.GetData(EFrdType.EFT_FRD, bob.userId).mUserData.mIsOnline));
        Social.GoHome();
    }

    // The rows of a list that show data, in the list's order.
    private static T[] Shown<T>(YxUIWrapContent wrap) where T : YxWrapItemAttr
    {
        return ShopTests.Cells<T>(wrap).Where(r => r.gameObject.activeSelf && r.realIdx >= 0).OrderBy(r => r.realIdx).ToArray();
    }

    [Fact]
    public void BoardPostReadWrittenAndDeletedAndAnEmptyPostRefused()
    {
        GameRun.Player();
        int me = UserMgr.i.MyUserId;
        GameRun.Other eve = new GameRun.Other("Eve", 1);
        eve.Send("msg_board", "2", "\"t_user_id\":" + me + ",\"max_id\":0,\"content\":\"" + Social.B64("hello from Eve") + "\"");

        House.i.OpenMsgBoard();
        GameRun.Frames(3);
        NewsAndBoradUI ui = NewsAndBoradUI.i;
        Assert.True(GameRun.Until(() => Shown<MsgBoradItem>(ui.uiWrapContentBorad).Length == 1));
        Assert.Equal("【Eve】hello from Eve", Shown<MsgBoradItem>(ui.uiWrapContentBorad)[0].content.text);

        ui.OnLeaveMsg();
        GameRun.Frames(2);
        InputDialogUI input = UIParent.GetUI<InputDialogUI>();
        input.input.value = string.Empty;
        input.OnPublish();
        Assert.Equal(LocalLang.LACK_INPUT_HINT, PlayerSteps.ClickTipOK());
        input.input.value = "my own note";
        input.OnPublish();
        Assert.True(GameRun.Until(() => Shown<MsgBoradItem>(ui.uiWrapContentBorad).Length == 2));
        MsgBoradItem[] rows = Shown<MsgBoradItem>(ui.uiWrapContentBorad);
        Assert.Equal(new[] { "【Eve】hello from Eve", "【Tester】my own note" }, rows.Select(r => r.content.text).OrderBy(t => t));

        // Eve's row opened: the owner of the board deletes it from there.
        MsgBoradItem eves = rows.Single(r => r.content.text.Contains("Eve"));
        eves.OnClickItem();
        Assert.True(eves.btnDel.activeSelf);
        eves.OnDel();
        Assert.True(GameRun.Until(() => Home.Sent(0, "msg_board", "3") > 0 && Shown<MsgBoradItem>(ui.uiWrapContentBorad).Length == 1));
        Assert.Equal("【Tester】my own note", Shown<MsgBoradItem>(ui.uiWrapContentBorad)[0].content.text);
        GameRun.Frames(5);
        // The news' tab turns the board off, the gifts' tab asks for the gifts, and the board's tab
        // has the board again.
        Social.Tab(ui.tabNews.gameObject);
        Assert.False(ui.goMsgBorad.activeSelf);
        int mark = GameRun.Log.Length;
        Social.Tab(ui.tabGift.gameObject);
        Assert.Equal(1, Home.Sent(mark, "gift", "1"));
        Social.Tab(ui.tabMsgBorad.gameObject);
        Assert.True(ui.goMsgBorad.activeSelf && !ui.goNews.activeSelf);
        ui.OnClickClose();
        GameRun.Frames(2);
        JsonObject board = eve.Send("msg_board", "1", "\"t_user_id\":" + me + ",\"max_id\":0")["msg_board_data"]["msg_board_data_json"].AsObject();
        Assert.Equal(new[] { Social.B64("my own note") }, board.Select(p => p.Value["content"].GetValue<string>()));
    }

    // Two players add the player as a friend, one of them twice: the news rows show each once,
    // with the news' text.
    [Fact]
    public void NewsShowsWhoAddedThePlayer()
    {
        GameRun.Player();
        GameRun.Other fay = new GameRun.Other("Fay", 1);
        GameRun.Other gil = new GameRun.Other("Gil", 1);
        fay.Send("frd", "2", "\"t_user_id\":" + UserMgr.i.MyUserId);
        fay.Send("frd", "2", "\"t_user_id\":" + UserMgr.i.MyUserId);
        gil.Send("frd", "2", "\"t_user_id\":" + UserMgr.i.MyUserId);

        MainUI.i.userUI.SendMessage("OnClickNews");
        GameRun.Frames(3);
        NewsAndBoradUI ui = NewsAndBoradUI.i;
        int[] two = { fay.userId, gil.userId };
        Assert.True(GameRun.Until(() => ui.uiWrapContentNews.ItemList.Count(d => two.Contains(((FreshNewsData)d).userData.userId)) == 2));
        // Each row shows the text of the news it holds: who added the player, once each.
        FreshNewsItem[] rows = Shown<FreshNewsItem>(ui.uiWrapContentNews);
        FreshNewsData[] news = rows.Select(r => (FreshNewsData)ui.uiWrapContentNews.ItemList[r.realIdx]).ToArray();
        Assert.Equal(rows.Select(r => r.content.text), news.Select(n => n.GetContent()));
        FreshNewsData[] added = news.Where(n => two.Contains(n.userData.userId)).ToArray();
        Assert.Equal(new[] { "Fay", "Gil" }, added.Select(n => n.userData.m_NickName).OrderBy(n => n));
        Assert.All(added, n => Assert.Equal("10003", n.msgId));
        Assert.All(added, n => Assert.Equal("Added you as a friend.", n.GetContent()));
        ui.OnClickClose();
        GameRun.Frames(2);
    }

    [Fact]
    public void NoticePublishedForBonesIsReadByOthersAndTheSystemTabHasNoPublish()
    {
        GameRun.Player();
        int me = UserMgr.i.MyUserId;
        GameRun.Other gus = new GameRun.Other("Gus", 1);
        // Gus's notice first, paid by the test's own grant to him.
        GameRun.server.data.AccountOf(gus.userId).bindMoney += 5;
        Assert.Equal("0", gus.Send("gg", "2", "\"type\":2,\"max_id\":0,\"content\":\"" + Social.B64("Found a red collar") + "\"")["ret_val"].ToString());
        // The test's own grant pays for the notice, so the player keeps its bones; the game reads
        // its money again as it reads the user's data.
        int bones = UserMgr.i.MyUserData.moneyData.TotalBone;
        GameRun.server.data.AccountOf(me).bindMoney += 5;
        GameBridge.logicMgr.GetLogic<UserLogic>().GetUserData(new UserDto());
        Assert.True(GameRun.Until(() => UserMgr.i.MyUserData.moneyData.TotalBone == bones + 5));

        // The board opens on its named system tab, whose list it asks for, without publish.
        StreetMainUI street = Social.ToStreet();
        int mark = GameRun.Log.Length;
        street.SendMessage("OnBtnClick", street.m_BtnNotice);
        Assert.True(GameRun.Until(() => PublicNoticeUI.i != null));
        GameRun.Frames(2);
        PublicNoticeUI ui = PublicNoticeUI.i;
        Assert.True(ui.tabs[0].GetComponent<UIToggle>().value);
        Assert.Equal(new[] { LocalLang.SYSTEM_NOTICE, LocalLang.PUBLIC_NOTICE }, ui.tabs.Select(t => GameTool.GetBtnLabel(t).text));
        Assert.Contains(Contests.Sent(mark, "gg", "1"), o => o["type"].ToString() == "1");
        Assert.False(ui.btnPublish.activeSelf);
        Social.Tab(ui.tabs[1]);
        Assert.True(ui.btnPublish.activeSelf);
        Assert.True(GameRun.Until(() => Shown<PublicNoticeItem>(ui.uiWrapContent).Any(r => r.labContent.text == "【Gus】Found a red collar")));
        int before = ui.uiWrapContent.ItemList.Count;

        ui.OnClickPublish();
        Assert.Equal(string.Format(LocalLang.PUBLISH_NOTICE_CONFIRM, 5), PlayerSteps.ClickTipOK());
        GameRun.Frames(2);
        InputDialogUI input = UIParent.GetUI<InputDialogUI>();
        input.input.value = "Lost ball, blue";
        input.OnPublish();
        Assert.True(GameRun.Until(() => ui.uiWrapContent.ItemList.Count == before + 1));
        // Both notices listed in the public tab's rows.
        string[] listed = Shown<PublicNoticeItem>(ui.uiWrapContent).Select(r => r.labContent.text).ToArray();
        Assert.Contains("【Gus】Found a red collar", listed);
        Assert.Contains("【Tester】Lost ball, blue", listed);
        Assert.True(GameRun.Until(() => UserMgr.i.MyUserData.moneyData.TotalBone == bones));
        Assert.Equal(bones, GameRun.server.data.AccountOf(me).bindMoney + GameRun.server.data.AccountOf(me).rmbMoney);
        ui.OnClickClose();
        GameRun.Frames(2);

        JsonObject seen = gus.Send("gg", "1", "\"type\":2,\"max_id\":0")["gg_data"]["gg_data_json"].AsObject();
        Assert.Contains(seen, n => n.Value["content"].GetValue<string>() == Social.B64("Lost ball, blue") && n.Value["user_id"].GetValue<int>() == me);
        Social.CloseNotices();
        Social.GoHome();
    }

    // The server's friend rules: a block stops an add and ends the friendship; the lists name
    // those who blocked the player; a delete is for both.
    [Fact]
    public void FriendRulesOnTheServer()
    {
        GameRun.Boot();
        GameRun.Other hal = new GameRun.Other("Hal", 1);
        GameRun.Other ivy = new GameRun.Other("Ivy", 1);
        string t = "\"t_user_id\":";
        Assert.Equal("0", hal.Send("frd", "2", t + ivy.userId)["ret_val"].ToString());
        Assert.True(ivy.Send("frd", "1")["frd_data"]["frd_data_json"]["frd_list"].AsObject().ContainsKey(hal.userId.ToString()));
        Assert.Equal("1", hal.Send("frd", "2", t + hal.userId)["ret_val"].ToString());

        JsonObject blocked = ivy.Send("frd", "4", t + hal.userId);
        Assert.False(blocked["frd_data"]["frd_data_json"]["frd_list"].AsObject().ContainsKey(hal.userId.ToString()));
        JsonObject halLists = hal.Send("frd", "1");
        Assert.True(halLists["frd_data"]["frd_data_json"]["blacked_list"].AsObject().ContainsKey(ivy.userId.ToString()));
        Assert.Equal("Ivy", Encoding.UTF8.GetString(Convert.FromBase64String(halLists["user_data"][ivy.userId.ToString()]["nick_name"].GetValue<string>())));
        Assert.Equal("3", hal.Send("frd", "2", t + ivy.userId)["ret_type"].ToString());

        // Deleting from the block list lets the other add again; a delete ends it for both.
        ivy.Send("frd", "3", t + hal.userId);
        Assert.Equal("0", hal.Send("frd", "2", t + ivy.userId)["ret_val"].ToString());
        hal.Send("frd", "3", t + ivy.userId);
        Assert.Empty(ivy.Send("frd", "1")["frd_data"]["frd_data_json"]["frd_list"].AsObject());
    }

    // The board's rules: an empty post is refused; only the board's owner or the poster deletes;
    // max_id gives the posts after it; a clear empties one's own board.
    [Fact]
    public void BoardRulesOnTheServer()
    {
        GameRun.Boot();
        GameRun.Other jon = new GameRun.Other("Jon", 1);
        GameRun.Other kim = new GameRun.Other("Kim", 1);
        GameRun.Other lee = new GameRun.Other("Lee", 1);
        string onJon = "\"t_user_id\":" + jon.userId + ",\"max_id\":0,\"content\":\"";
        Assert.Equal("1", kim.Send("msg_board", "2", onJon + Social.B64("  ") + "\"")["ret_val"].ToString());
        int first = kim.Send("msg_board", "2", onJon + Social.B64("one") + "\"")["msg_board_data"]["max_id"].GetValue<int>();
        lee.Send("msg_board", "2", onJon + Social.B64("two") + "\"");

        JsonObject after = kim.Send("msg_board", "1", "\"t_user_id\":" + jon.userId + ",\"max_id\":" + first)["msg_board_data"].AsObject();
        Assert.Equal(new[] { Social.B64("two") }, after["msg_board_data_json"].AsObject().Select(p => p.Value["content"].GetValue<string>()));
        Assert.Equal(jon.userId, after["user_id"].GetValue<int>());

        Assert.Equal("1", lee.Send("msg_board", "3", "\"id\":" + first)["ret_val"].ToString());
        Assert.Equal("0", kim.Send("msg_board", "3", "\"id\":" + first)["ret_val"].ToString());
        jon.Send("msg_board", "4");
        Assert.Empty(kim.Send("msg_board", "1", "\"t_user_id\":" + jon.userId + ",\"max_id\":0")["msg_board_data"]["msg_board_data_json"].AsObject());
    }

    // The notices' rules: the system type is the system user's alone; a notice costs 5 bones,
    // bound ones first; only its writer deletes it.
    [Fact]
    public void NoticeRulesOnTheServer()
    {
        GameRun.Boot();
        GameRun.Other max = new GameRun.Other("Max", 1);
        GameRun.Other ned = new GameRun.Other("Ned", 1);
        GameServer.Account acc = GameRun.server.data.AccountOf(max.userId);
        acc.bindMoney = 3;
        acc.rmbMoney = 4;
        string text = ",\"max_id\":0,\"content\":\"" + Social.B64("sale") + "\"";
        Assert.Equal("1", max.Send("gg", "2", "\"type\":1" + text)["ret_val"].ToString());
        JsonObject ok = max.Send("gg", "2", "\"type\":2" + text);
        Assert.Equal(0, acc.bindMoney);
        Assert.Equal(2, acc.rmbMoney);
        Assert.Equal("3", max.Send("gg", "2", "\"type\":2" + text)["ret_type"].ToString());

        int id = ok["gg_data"]["max_id"].GetValue<int>();
        Assert.Equal("1", ned.Send("gg", "3", "\"type\":2,\"max_id\":0,\"id\":" + id)["ret_val"].ToString());
        Assert.Equal("0", max.Send("gg", "3", "\"type\":2,\"max_id\":0,\"id\":" + id)["ret_val"].ToString());
        Assert.DoesNotContain(ned.Send("gg", "1", "\"type\":2,\"max_id\":0")["gg_data"]["gg_data_json"].AsObject(), n => n.Key == id.ToString());
    }

    // The pets' intimacy: the same for both pets, never below the lowest band (-40), only with
    // another player's pet; ending the relation forgets it.
    [Fact]
    public void InteractionRulesOnTheServer()
    {
        GameRun.Boot();
        GameRun.Other oli = new GameRun.Other("Oli", 1);
        GameRun.Other pam = new GameRun.Other("Pam", 1);
        int oliPet = GameRun.server.data.AccountOf(oli.userId).mainPetId;
        int pamPet = GameRun.server.data.AccountOf(pam.userId).mainPetId;
        string pair = "\"pets_id\":" + oliPet + ",\"t_pets_id\":" + pamPet;
        Assert.Equal("1", oli.Send("inter", "2", "\"pets_id\":" + oliPet + ",\"t_pets_id\":" + oliPet + ",\"val\":5")["ret_val"].ToString());
        Assert.Equal(20, oli.Send("inter", "2", pair + ",\"val\":20")["inter_data"]["inter_data_json"][pamPet.ToString()]["val"].GetValue<int>());

        JsonObject seen = pam.Send("inter", "1", "\"pets_id\":" + pamPet)["inter_data"][pamPet.ToString()]["inter_data_json"][oliPet.ToString()].AsObject();
        Assert.Equal(20, seen["val"].GetValue<int>());
        Assert.Equal(oli.userId, seen["user_id"].GetValue<int>());
        Assert.Equal(-40, oli.Send("inter", "2", pair + ",\"val\":-90")["inter_data"]["inter_data_json"][pamPet.ToString()]["val"].GetValue<int>());
        oli.Send("inter", "3", pair);
        Assert.Empty(pam.Send("inter", "1", "\"pets_id\":" + pamPet)["inter_data"][pamPet.ToString()]["inter_data_json"].AsObject());
    }
}
