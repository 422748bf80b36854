using System.Linq;
using System.Reflection;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.UI;
using UnityEngine;
using Xunit;

// Tasks and achievements against the game's own tables (cfg_task, cfg_achieve): the daily task
// "Make three friends" (2) finished by adding friends, the level-5 task (3) that a level-1 player
// does not advance, and the achievement "First friend" (11001) whose award is taken; both award a
// friendship treat (20301060).
public class TaskTests
{
    // The task window's list of a type.
    private static YxUIWrapContent List(TaskUI ui, int type)
    {
        return ShopTests.Part<YxUIWrapContent>(ui, type == 3 ? "dailyItemWrap" : "itemWrap");
    }

    // The tasks that the list of a type shows.
    private static TaskUIItemWrapData[] Listed(TaskUI ui, int type)
    {
        return List(ui, type).ItemList.Cast<TaskUIItemWrapData>().ToArray();
    }

    // The rows of that list on the screen.
    private static TaskUIWrapItemAttr[] Rows(TaskUI ui, int type)
    {
        return ShopTests.Cells<TaskUIWrapItemAttr>(List(ui, type)).Where(r => r.gameObject.activeInHierarchy).ToArray();
    }

    [Fact]
    public void TaskFinishedGivesItsAwardAndAnAchievementAwardIsTaken()
    {
        GameRun.Player();
        int me = UserMgr.i.MyUserId;
        const string treat = "20301060";
        int treats = BagMgr.i.GetItemNumByItemId(treat);
        GameServer.Account acc = GameRun.server.data.AccountOf(me);

        // The task window (MainUI's task button) lists the daily task on its daily tab, and the
        // level-5 task among the main ones.
        TaskUI tasks = OpenTasks();
        Assert.True(GameRun.Until(() => Listed(tasks, 1).Any(t => t.nTaskId == 3)));
        // Task 3's row names it with the level that it needs, and its View opens its detail.
        TaskUIWrapItemAttr row3 = Rows(tasks, 1).First(r => r.mData.nTaskId == 3);
        Assert.Equal("A wide circle", ShopTests.Part<UILabel>(row3, "Lable_TaskName").text);
        Assert.True(row3.label_taskNeedLvNotice.gameObject.activeSelf);
        Assert.Equal(string.Format(LocalLang.NEED_N_LV, 5), row3.label_taskNeedLvNotice.text);
        row3.SendMessage("OnClickLookAt");
        Assert.True(GameRun.Until(() => TaskItemUI.i != null));
        GameRun.Frames(2);
        Assert.Equal("A wide circle", TaskItemUI.i.label_TaskName.text);
        Assert.Equal("Add three friends at level 5.", TaskItemUI.i.label_TaskDesc.text);
        TaskItemUI.i.CloseUI();
        GameRun.Frames(2);
        // The daily tab shows the daily rows in its own panel; task 2 needs no level.
        Social.Tab(tasks.tabs[2]);
        Assert.True(tasks.dailyTaskPanel.activeSelf);
        Assert.Contains(Listed(tasks, 3), t => t.nTaskId == 2);
        TaskUIWrapItemAttr row2 = Rows(tasks, 3).First(r => r.mData.nTaskId == 2);
        Assert.Equal("Make three friends", ShopTests.Part<UILabel>(row2, "Lable_TaskName").text);
        Assert.False(row2.label_taskNeedLvNotice.gameObject.activeSelf);
        Assert.Empty(Rows(tasks, 1));
        tasks.SendMessage("OnClickClose");
        GameRun.Frames(2);

        // Three new friends, as a friend row's add sends them; the third at the latest finishes it.
        AddFriends("Pal");
        Assert.True(GameRun.Until(() => acc.dailyDone.Contains(2) && BagMgr.i.GetItemNumByItemId(treat) == treats + 1));
        Assert.True(TaskMgr.i.IsComplete(2));
        Assert.DoesNotContain(GameBridge.logicMgr.GetLogic<TaskLogic>().GetTypeWrapItemList(3), t => ((TaskUIItemWrapData)t).nTaskId == 2);
        Assert.True(GameRun.Until(() => UIParent.GetUI<TaskNoticeUI>() != null));
        Social.CloseNotices();
        // Task 3 needs level 5: the adds did not count for it.
        Assert.False(TaskMgr.i.taskRecord.dataDict.ContainsKey(3) || TaskMgr.i.IsComplete(3) || acc.taskProgress.ContainsKey(3));

        // The achievement list, and its reached row's award taken by a click on the row.
        AchievementUI.OpenUI();
        GameRun.Frames(3);
        AchievementUI ui = AchievementUI.i;
        Social.Tab(ui.tabs[0]);
        YxUIWrapContent list = (YxUIWrapContent)typeof(AchievementUI).GetField("itemWrap", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ui);
        AchievementUIWrapItemAttr row = ShopTests.Cells<AchievementUIWrapItemAttr>(list).First(r => r.gameObject.activeSelf && r.mData.nID == 11001);
        Assert.True(row.mData.data.nProgress >= row.mData.item.nTargetNum && row.mData.data.nStatus != 1);
        row.SendMessage("OnClickItem");
        Assert.True(GameRun.Until(() => BagMgr.i.GetItemNumByItemId(treat) == treats + 2 && AchievementMgr.i.IsComplete(11001)));
        Assert.Equal(1, acc.achieve[11001][1]);
        UIParent.RemoveUI<AchievementUI>();
        Social.CloseNotices();
    }

    // The names of the daily tasks whose rows stand in the list's view.
    private static string[] InView(TaskUI ui)
    {
        return ShopTests.InView<TaskUIWrapItemAttr>(List(ui, 3)).Select(r => ShopTests.Part<UILabel>(r, "Lable_TaskName").text).ToArray();
    }

    // Three new players added as friends, as a friend row's add sends them (daily task 2).
    private static void AddFriends(string name)
    {
        for (int n = 0; n < 3; n++)
        {
            int id = new GameRun.Other(name + n, 1).userId;
            FrdMgr.i.SendAdd(id);
            Assert.True(GameRun.Until(() => FrdMgr.i.ContainsFrd(id)));
        }
    }

    // The task window from MainUI's task button, once the tasks that it asks for (a new player's
    // window: task cmd 1) have come and its lists are drawn with them.
    private static TaskUI OpenTasks()
    {
        int mark = GameRun.Log.Length;
        MainUI.i.SendMessage("OnClickTask");
        Assert.True(GameRun.Until(() => UIParent.GetUI<TaskUI>() != null));
        GameRun.Frames(2);
        Assert.True(GameRun.Until(() => ShopTests.Answered("task", "1", mark) == Home.Sent(mark, "task", "1")));
        return UIParent.GetUI<TaskUI>();
    }

    // The player's gold and bound bones on the client, once they are the server's.
    private static bool Paid(GameServer.Account acc, int gold, int bones)
    {
        MoneyData money = UserMgr.i.MyUserData.moneyData;
        return money.Gold == gold && money.BindBone == bones && acc.gameMoney == gold && acc.bindMoney == bones;
    }

    // A new player's five daily tasks, each done by use: three friends, the pet dressed in a hat
    // and fed, the street and a notice on its board. The gift bag's Claim at four is refused and
    // pays nothing; at five it pays the bag's gold and bones.
    [Fact]
    public void FiveDailyTasksDoneTheGiftBagIsClaimed()
    {
        GameRun.Player();
        string name;
        string pwd;
        PlayerSteps.NewGuestPastTheGuide("Daily", out name, out pwd);
        GameServer.Account acc = GameRun.server.data.AccountOf(UserMgr.i.MyUserId);
        // The task window opens on its main tab, its three rows apart; daily, main and daily again
        // each switch the list.
        TaskUI tasks = OpenTasks();
        Assert.True(tasks.tabs[0].GetComponent<UIToggle>().value);
        Assert.True(GameRun.Until(() => Rows(tasks, 1).Length == 3));
        Assert.Equal(3, Rows(tasks, 1).Select(r => r.transform.localPosition).Distinct().Count());
        Social.Tab(tasks.tabs[2]);
        Assert.True(tasks.dailyTaskPanel.activeSelf);
        Social.Tab(tasks.tabs[0]);
        Assert.False(tasks.dailyTaskPanel.activeSelf);
        Social.Tab(tasks.tabs[2]);
        Assert.True(tasks.dailyTaskPanel.activeSelf);
        // The daily rows show three of the five tasks; a finger's drag on the list brings the
        // fifth ("Dress up") into view, the list's own recycling moving a row on.
        Assert.DoesNotContain("Dress up", InView(tasks));
        int dragged = GameRun.Log.Length;
        ShopTests.DragCell(House.i.roomFg.gameObject, Rows(tasks, 3)[1], new Vector2(-240, 0));
        Assert.Contains("[YxUIWrapContent.FreshItemPos]", GameRun.Log.Substring(dragged));
        Assert.Contains("Dress up", InView(tasks));
        tasks.SendMessage("OnClickClose");
        GameRun.Frames(2);
        AddFriends("Mate");
        BagItem hat = PlayerSteps.Buy("10100101");
        MenuUI.i.OnClickMainButton();
        MenuUI.i.OnClickDress();
        Assert.True(GameRun.Until(() => BagUI.IsOpen && UIParent.GetUI<DressModeUI>() != null));
        Home.ClickCell(hat);
        Home.CloseBag();
        Assert.True(GameRun.Until(() => acc.dailyDone.SetEquals(new[] { 2, 6 })));
        Home.AtHome();
        MenuUI.i.OnClickMainButton();
        MenuUI.i.OnClickFeed();
        Assert.True(GameRun.Until(() => BagUI.IsOpen));
        Home.ClickCell(BagMgr.i.GetDataByItemId(GameServer.GameData.FirstFood));
        Assert.True(Home.RunUntil(() => TaskMgr.i.IsComplete(1), 30 * 60));
        Home.CloseBag();
        StreetTests.GoTo("gotoStreet");
        Assert.True(GameRun.Until(() => StreetUI.i != null && acc.dailyDone.SetEquals(new[] { 1, 2, 5, 6 })));
        Social.CloseNotices();

        // At four the Claim is refused: nothing paid.
        int gold = acc.gameMoney;
        int bones = acc.bindMoney;
        Assert.True(GameRun.Until(() => Paid(acc, gold, bones)));
        tasks = OpenTasks();
        Social.Tab(tasks.tabs[2]);
        Assert.Equal("4/5", tasks.label_reward.text);
        int mark = GameRun.Log.Length;
        tasks.OnClickReward();
        Assert.True(GameRun.Until(() => GameRun.Log.IndexOf("{\"ret_val\":\"1\",\"msg\":\"task\",\"cmd\":\"4\"", mark) > 0));
        GameRun.Frames(5);
        Assert.True(Paid(acc, gold, bones) && !TaskMgr.i.taskRecord.bIsRewarded);
        tasks.SendMessage("OnClickClose");
        Social.CloseNotices();

        // The fifth, a notice published on the street's board; then the Claim pays the gift bag.
        StreetMainUI street = UIParent.GetUI<StreetUI>().mStreetMainUI;
        street.SendMessage("OnBtnClick", street.m_BtnNotice);
        Assert.True(GameRun.Until(() => PublicNoticeUI.i != null));
        GameRun.Frames(2);
        PublicNoticeUI board = PublicNoticeUI.i;
        Social.Tab(board.tabs[1]);
        board.OnClickPublish();
        PlayerSteps.ClickTipOK();
        UIParent.GetUI<InputDialogUI>().input.value = "Daily walk";
        UIParent.GetUI<InputDialogUI>().OnPublish();
        Assert.True(GameRun.Until(() => acc.dailyDone.Contains(4)));
        board.OnClickClose();
        Social.CloseNotices();
        gold = acc.gameMoney;
        bones = acc.bindMoney;
        Assert.True(GameRun.Until(() => Paid(acc, gold, bones)));
        tasks = OpenTasks();
        Social.Tab(tasks.tabs[2]);
        Assert.Equal("5/5", tasks.label_reward.text);
        tasks.OnClickReward();
        Assert.True(GameRun.Until(() => Paid(acc, gold + GameServer.GameData.DailyGiftGold, bones + GameServer.GameData.DailyGiftBone)));
        Assert.True(TaskMgr.i.taskRecord.bIsRewarded);
        Assert.Equal("5/5", tasks.label_reward.text);
        tasks.SendMessage("OnClickClose");
        Social.CloseNotices();
        PlayerSteps.BackToTheSharedPlayer(name, pwd);
    }
}
