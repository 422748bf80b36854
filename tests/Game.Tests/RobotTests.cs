using System;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Game.Manager;
using UnityEngine;
using Xunit;

// The robots from MainUI: RobotUI takes a battery from the bag (BagUI's energy bag), the functions
// picked, and Ok sends them (user cmd 14); the server's user_data_json feed_robot/defend_robot
// {expire, type} switch the robot on, MainUI shows it until its time is over and the feed robot
// fills the pets' care.
public class RobotTests
{
    // The battery picked in the bag that the battery slot opens on the batteries' tab, as the bag's
    // row for it is clicked.
    private static void PickBattery(BagItem battery)
    {
        RobotUI.i.OnClicknBatterySlot();
        Assert.True(GameRun.Until(() => BagUI.i != null && Home.TabSelected(3)));
        Home.ClickCell(battery);
        GameRun.Frames(2);
        Assert.Equal(battery.sId, RobotUI.i.batteryId);
    }

    private static void SwitchOn(string mainUIHandler, BagItem battery, bool first, bool second)
    {
        PlayerSteps.Click(MainUI.i, mainUIHandler);
        Assert.True(GameRun.Until(() => RobotUI.i != null));
        GameRun.Frames(2);
        PickBattery(battery);
        if (RobotUI.i.bIsFirstSel != first)
        {
            RobotUI.i.OnClickFirstSprite();
        }
        if (RobotUI.i.bIsSecondSel != second)
        {
            RobotUI.i.OnClickSecondSprite();
        }
        RobotUI.i.OnClickOk();
    }

    [Fact]
    public void BatteriesSwitchTheRobotsOn()
    {
        GameRun.Player();
        UserData me = UserMgr.i.MyUserData;

        // No battery: the slot offers the shop, which opens as the robot screen closes.
        PlayerSteps.Click(MainUI.i, "OnClickWeiYangJiQiRen");
        Assert.True(GameRun.Until(() => RobotUI.i != null));
        GameRun.Frames(2);
        RobotUI.i.OnClicknBatterySlot();
        PlayerSteps.ClickTipOK();
        Assert.True(GameRun.Until(() => RobotUI.i == null && UIParent.GetUI<ShopUI>() != null));
        UIParent.GetUI<ShopUI>().OnClickClose();
        GameRun.Frames(2);

        BagItem day = PlayerSteps.Buy("211010a0");
        BagItem week = PlayerSteps.Buy("211010a1");

        // A day's battery in the feed robot, set to feed: a hungry pet is fed.
        PetData pet = me.m_MainPetData;
        pet.m_eat.mValue = 10;
        SwitchOn("OnClickWeiYangJiQiRen", day, true, false);
        Assert.True(GameRun.Until(() => me.careRobotType == CareRobotType.Auto_Feed && !RobotMgr.i.IsFeedRobotOverrude));
        Assert.InRange((me.careRobotEndTime - BaseData.nowServerDateTime).TotalHours, 23.9, 24.1);
        Assert.True(GameRun.Until(() => pet.m_eat.mValue == pet.m_eat.mMax));
        Assert.Equal("feedRobotBg", MainUI.i.feedRobotBg.spriteName);
        Assert.Equal(0, PlayerSteps.Count("211010a0"));
        RobotUI.i.OnClickQuit();
        GameRun.Frames(2);

        // Two seconds before its time is over, the robot set to pick exp as well, without a battery:
        // when the time is over MainUI shows it off.
        GameServer.GameData.clockOffset = me.careRobotEndTime - DateTime.Now - TimeSpan.FromSeconds(2);
        try
        {
            PlayerSteps.Click(MainUI.i, "OnClickWeiYangJiQiRen");
            Assert.True(GameRun.Until(() => RobotUI.i != null));
            RobotUI.i.OnClickSecondSprite();
            RobotUI.i.OnClickOk();
            Assert.True(GameRun.Until(() => me.careRobotType == CareRobotType.Auto_Feed_Pick));
            Assert.Equal("feedRobotBg", MainUI.i.feedRobotBg.spriteName);
            Assert.True(GameRun.Until(() => MainUI.i.feedRobotBg.spriteName == "rightIconBg"));
            Assert.True(GameRun.Until(() => RobotMgr.i.IsFeedRobotOverrude));
        }
        finally
        {
            GameServer.GameData.clockOffset = TimeSpan.Zero;
        }
        RobotUI.i.OnClickQuit();
        GameRun.Frames(2);

        // A week's battery in the guard robot, both functions: it keeps strangers off and picks coins.
        SwitchOn("OnClickShouHuJiQiRen", week, true, true);
        Assert.True(GameRun.Until(() => me.guardRobotType == GuardRobotType.Prevent_Stranger_Pick_Coin && !RobotMgr.i.IsGuardRobotOverrude));
        Assert.InRange((me.guardRobotEndTime - BaseData.nowServerDateTime).TotalDays, 6.99, 7.01);
        Assert.True(RobotMgr.i.IsAutoPickGoldOn && RobotMgr.i.IsAutoDefendStranger);
        Assert.Equal("guardRobotBg", MainUI.i.guardRobotBg.spriteName);
        RobotUI.i.OnClickQuit();
        GameRun.Frames(2);
    }
}
