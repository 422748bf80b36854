/*
 * Runs a full-screen dialog that configures one of two robots, chosen by the static robotType
 * string set in OpenUI. On Start, it shows the remaining time and the robot's current two-function
 * choice from the local user data. The player can toggle the two function boxes and pick a battery
 * through RobotMgr's energy bag. OK turns the two flags into a code of 1, 2 or 3. It sends a robot
 * message through UserLogic only when the code changed on a robot that has not expired, or when a
 * battery was picked; otherwise it just closes. The static instance and RobotMgr's
 * chargeSuccessCallBack route charge results back here, which resets the battery state and
 * rebuilds the view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using Logic = Com.Zalsafen.Game.Logic;

public class RobotUI : YxBaseUI
{

    public UILabel label_RobotName;
    public UILabel label_RemainTimeName;
    public UILabel label_RemainTime;
    public UILabel label_FunctionFirstName;
    public UILabel label_FunctionSecondName;
    public UILabel label_PutInBattery;
    public UILabel label_OkBtnName;
    public UILabel label_QuitBtnName;

    public UISprite sprite_FunctionFirst;
    public UISprite sprite_FunctionSecond;
    public UISprite sprite_FuncFirstBg;
    public UISprite sprite_FuncSecondBg;
    public UITexture texture_BatteryIcon;

    public UISprite sprite_RobotIcon;
    public UISprite sprite_RobotIconBox;

    /// <summary>
    /// These end times are copied from user data in InitUI and used only for the remaining-time
    /// text.
    /// </summary>
    private DateTime careRobotEndTime;
    private DateTime guardRobotEndTime;
    /// <summary>
    /// These flags mirror the two function checkboxes. They are set from user data in
    /// InitFeedRobotData or InitGuardRobotData and flipped by OnClickFirstSprite and
    /// OnClickSecondSprite.
    /// </summary>
    public bool bIsFirstSel = false;
    public bool bIsSecondSel = false;
    /// <summary>
    /// A value of "0" or empty means no battery is picked. OnClickOk sends for any other value and
    /// then resets it to "0".
    /// </summary>
    public string batteryId = "0";
    public ulong batteryIndx = 0;

    /// <summary>
    /// robotFuncType is built in OnClickOk: 1 means first box only, 2 means second only and 3 means
    /// both. preRobotFuncType holds the numeric value of the type stored in user data, so OnClickOk
    /// can tell whether the choice changed.
    /// </summary>
    public int robotFuncType = 0;
    public int preRobotFuncType = 0;

    /// <summary>
    /// The battery picked from the bag. Its count is lowered when OnClickOk sends, and
    /// ChargeSuccess clears it.
    /// </summary>
    private BagItem batteryItem;
    private bool bIsTest = false;

    /// <summary>
    /// Set to the newest instance in Awake.
    /// </summary>
    private static RobotUI ins;
    //UI类型
    public static string robotType = string.Empty;

    //实例
    public static RobotUI i
    {
        get
        {
            return ins;
        }
    }
    //打开UI
    public static void OpenUI(string strType)
    {
        UIParent.AddUIToLayer<RobotUI>(UILayerDef.FullScreenLayer);
        // robotType is assigned after AddUIToLayer; InitUI reads it from Start.
        robotType = strType;
    }

    //初始化
    public void Awake()
    {
        ins = this;
        // RobotMgr calls ChargeSuccess through this field; CloseUI sets it back to null.
        RobotMgr.i.chargeSuccessCallBack = ChargeSuccess;
    }

    public void Start()
    {
        FreshLanguage();
        InitUI();
    }

    //界面数据初始化
    public void InitUI()
    {
        //初始化电池图标为空
        texture_BatteryIcon.mainTexture = null;

        //设置文字
        label_RemainTimeName.text = LocalLang.EXPIRE_TIME;
        label_OkBtnName.text = LocalLang.CONFIRM;
        label_QuitBtnName.text = LocalLang.CANCEL;
        label_PutInBattery.text = LocalLang.PUT_IN_BATTERY;

        //初始化UI
        switch (robotType)
        {
            case "feed_robot":
                label_RobotName.text = LocalLang.FEED_ROBOT_NAME;
                sprite_RobotIcon.spriteName = "feedRobot";
                {
                    UserData myInfo = UserMgr.i.MyUserData;
                    if (myInfo == null)
                    {
                        // Without user data the method returns before InitFeedRobotData, so the
                        // function boxes keep their earlier state.
                        return;
                    }
                    careRobotEndTime = myInfo.careRobotEndTime;
                    preRobotFuncType = (byte)myInfo.careRobotType;
                    // An expired robot shows HAVE_EXPIRED, and under one hour shows
                    // NOT_ENOUTH_HOUR. Otherwise it shows whole days and leftover hours. For
                    // example, 50.5 hours gives TotalDays 2.1, truncated to 2, and 50.5 % 24 =
                    // 2.5, truncated to 2, so the text reads 2 days 2 hours inside an NGUI colour
                    // tag.
                    if (RobotMgr.i.IsFeedRobotOverrude)
                    {
                        label_RemainTime.text = LocalLang.HAVE_EXPIRED;
                    }
                    else if ((careRobotEndTime - BaseData.nowServerDateTime).TotalHours < 1)
                    {
                        label_RemainTime.text = LocalLang.NOT_ENOUTH_HOUR;
                    }
                    else
                    {
                        label_RemainTime.text = CommonUtils.BuildString("[804000]", string.Format(LocalLang.GOODS_TIMES_LEFT, (int)(careRobotEndTime - BaseData.nowServerDateTime).TotalDays, (int)((careRobotEndTime - BaseData.nowServerDateTime).TotalHours % 24)), "[-]");
                    }
                    // InitFeedRobotData rereads the user data and sets preRobotFuncType again with
                    // the same value.
                    InitFeedRobotData();
                }
                break;
            case "defend_robot":
                label_RobotName.text = LocalLang.GUARD_ROBOT_NAME;
                sprite_RobotIcon.spriteName = "guardRobot";
                {
                    UserData myInfo = UserMgr.i.MyUserData;
                    if (myInfo == null)
                    {
                        return;
                    }
                    // This branch follows the same steps as the feed branch, using the guard end
                    // time, the guard type and IsGuardRobotOverrude.
                    guardRobotEndTime = myInfo.guardRobotEndTime;
                    preRobotFuncType = (byte)myInfo.guardRobotType;
                    if (RobotMgr.i.IsGuardRobotOverrude)
                    {
                        label_RemainTime.text = LocalLang.HAVE_EXPIRED;
                    }
                    else if ((guardRobotEndTime - BaseData.nowServerDateTime).TotalHours < 1)
                    {
                        label_RemainTime.text = LocalLang.NOT_ENOUTH_HOUR;
                    }
                    else
                    {
                        label_RemainTime.text = CommonUtils.BuildString("[804000]", string.Format(LocalLang.GOODS_TIMES_LEFT, (int)(guardRobotEndTime - BaseData.nowServerDateTime).TotalDays, (int)((guardRobotEndTime - BaseData.nowServerDateTime).TotalHours % 24)), "[-]");
                    }
                    InitGuardRobotData();
                }
                break;
        }
    }

    //初始化喂养机器人数据
    private void InitFeedRobotData()
    {
        UserData myInfo = UserMgr.i.MyUserData;
        if (myInfo == null)
        {
            return;
        }
        preRobotFuncType = (byte)myInfo.careRobotType;

        label_FunctionFirstName.text = LocalLang.AUTO_FEED_FUNC;
        label_FunctionSecondName.text = LocalLang.AUTO_PICK_UP_EXP;

        // Each stored type maps to the checkboxes: Auto_Feed checks the first only, Auto_Pick_Exp
        // the second only, Auto_Feed_Pick both and None neither. Checked boxes show "selBg" with
        // the mark, and unchecked ones show "funcBox". Any other value leaves the flags untouched.
        switch (myInfo.careRobotType)
        {
            case CareRobotType.Auto_Feed:
                {
                    sprite_FunctionFirst.gameObject.SetActive(true);
                    sprite_FuncFirstBg.spriteName = "selBg";
                    sprite_FunctionSecond.gameObject.SetActive(false);
                    sprite_FuncSecondBg.spriteName = "funcBox";
                    bIsFirstSel = true;
                    bIsSecondSel = false;
                }
                break;
            case CareRobotType.Auto_Pick_Exp:
                {
                    sprite_FunctionFirst.gameObject.SetActive(false);
                    sprite_FuncFirstBg.spriteName = "funcBox";
                    sprite_FunctionSecond.gameObject.SetActive(true);
                    sprite_FuncSecondBg.spriteName = "selBg";
                    bIsFirstSel = false;
                    bIsSecondSel = true;
                }
                break;
            case CareRobotType.Auto_Feed_Pick:
                {
                    sprite_FunctionFirst.gameObject.SetActive(true);
                    sprite_FuncFirstBg.spriteName = "selBg";
                    sprite_FunctionSecond.gameObject.SetActive(true);
                    sprite_FuncSecondBg.spriteName = "selBg";
                    bIsFirstSel = true;
                    bIsSecondSel = true;
                }
                break;
            case CareRobotType.None:
                {
                    sprite_FunctionFirst.gameObject.SetActive(false);
                    sprite_FuncFirstBg.spriteName = "funcBox";
                    sprite_FunctionSecond.gameObject.SetActive(false);
                    sprite_FuncSecondBg.spriteName = "funcBox";
                    bIsFirstSel = false;
                    bIsSecondSel = false;
                }
                break;
        }
    }

    //初始化守卫机器人数据
    private void InitGuardRobotData()
    {
        UserData myInfo = UserMgr.i.MyUserData;
        if (myInfo == null)
        {
            return;
        }
        preRobotFuncType = (byte)myInfo.guardRobotType;

        label_FunctionFirstName.text = LocalLang.DEFEND_STRANGER;
        label_FunctionSecondName.text = LocalLang.AUTO_PICK_UP_GOLD;

        // Prevent_Stranger checks the first box only, Auto_Pick_Coin the second only,
        // Prevent_Stranger_Pick_Coin both and None neither.
        switch (myInfo.guardRobotType)
        {
            case GuardRobotType.Prevent_Stranger:
                {
                    sprite_FunctionFirst.gameObject.SetActive(true);
                    sprite_FuncFirstBg.spriteName = "selBg";
                    sprite_FunctionSecond.gameObject.SetActive(false);
                    sprite_FuncSecondBg.spriteName = "funcBox";
                    bIsFirstSel = true;
                    bIsSecondSel = false;
                }
                break;
            case GuardRobotType.Auto_Pick_Coin:
                {
                    sprite_FunctionFirst.gameObject.SetActive(false);
                    sprite_FuncFirstBg.spriteName = "funcBox";
                    sprite_FunctionSecond.gameObject.SetActive(true);
                    sprite_FuncSecondBg.spriteName = "selBg";
                    bIsFirstSel = false;
                    bIsSecondSel = true;
                }
                break;
            case GuardRobotType.Prevent_Stranger_Pick_Coin:
                {
                    sprite_FunctionFirst.gameObject.SetActive(true);
                    sprite_FuncFirstBg.spriteName = "selBg";
                    sprite_FunctionSecond.gameObject.SetActive(true);
                    sprite_FuncSecondBg.spriteName = "selBg";
                    bIsFirstSel = true;
                    bIsSecondSel = true;
                }
                break;
            case GuardRobotType.None:
                {
                    sprite_FunctionFirst.gameObject.SetActive(false);
                    sprite_FuncFirstBg.spriteName = "funcBox";
                    sprite_FunctionSecond.gameObject.SetActive(false);
                    sprite_FuncSecondBg.spriteName = "funcBox";
                    bIsFirstSel = false;
                    bIsSecondSel = false;
                }
                break;
        }
    }
    //添加本地化文件
    public override void FreshLanguage()
    {
        GameTool.SetUILabelFont(label_RobotName);
        GameTool.SetUILabelFont(label_RemainTimeName);
        GameTool.SetUILabelFont(label_RemainTime);
        GameTool.SetUILabelFont(label_FunctionFirstName);
        GameTool.SetUILabelFont(label_FunctionSecondName);
        GameTool.SetUILabelFont(label_PutInBattery);
        GameTool.SetUILabelFont(label_OkBtnName);
        GameTool.SetUILabelFont(label_QuitBtnName);
    }
    //关闭UI
    public void CloseUI()
    {
        // Also closes RobotMgr's bag UI, then removes this dialog. The charge callback is detached
        // so RobotMgr no longer calls into it.
        RobotMgr.i.CloseBagUI();
        UIParent.RemoveUI<RobotUI>();
        RobotMgr.i.chargeSuccessCallBack = null;
        AudioFactory.i.PlaySound("Audio/Sound/btn_xx", false);
    }

    //点击确认按钮
    public void OnClickOk()
    {
        // TestFunc writes new types into user data. preRobotFuncType was already captured in
        // InitUI, so the comparison below is not affected.
        if (bIsTest)
        {
            TestFunc();
        }
        // If neither box is checked, no branch assigns a code, so robotFuncType keeps its previous
        // value, which is 0 on a fresh dialog.
        if (bIsFirstSel && bIsSecondSel)
        {
            robotFuncType = 3;
        }
        else
        {
            if (bIsFirstSel)
            {
                robotFuncType = 1;
            }
            if (bIsSecondSel)
            {
                robotFuncType = 2;
            }
        }
        
        if ("feed_robot" == robotType)
        {
            // The message is sent when the code differs from the stored one on a robot that has
            // not expired, or when a battery was picked. For example, stored 1 with both boxes
            // checked gives 3 and sends; stored 3, unchanged and with no battery, just closes. On
            // an expired robot only a battery triggers a send. The dialog stays open after
            // sending.
            if ((preRobotFuncType != robotFuncType && !RobotMgr.i.IsFeedRobotOverrude) || ("0" != batteryId && !CommonUtils.IsEmpty(batteryId)))
            {
                UserDto dto = new UserDto();
                dto.batteryId = batteryId;
                dto.robotType = robotType;
                dto.robotFuncType = robotFuncType;
                dto.batteryIndx = batteryIndx;
                dto.uiCallback = SettingCallBack;
                GameBridge.logicMgr.GetLogic<Logic.UserLogic>().SendRobotMsg(dto);
                // The battery count is lowered locally right after sending, without waiting for
                // SettingCallBack.
                if (batteryItem != null)
                {
                    BagMgr.i.DecreaseItemNum(batteryItem);
                }
            }
            else
            {
                CloseUI();
            }
        }
        else if ("defend_robot" == robotType)
        {
            // The same rule and message as the feed branch, but using IsGuardRobotOverrude.
            if ((preRobotFuncType != robotFuncType && !RobotMgr.i.IsGuardRobotOverrude) || ("0" != batteryId && !CommonUtils.IsEmpty(batteryId)))
            {
                UserDto dto = new UserDto();
                dto.batteryId = batteryId;
                dto.robotType = robotType;
                dto.uiCallback = SettingCallBack;
                dto.robotFuncType = robotFuncType;
                dto.batteryIndx = batteryIndx;
                GameBridge.logicMgr.GetLogic<Logic.UserLogic>().SendRobotMsg(dto);
                if (batteryItem != null)
                {
                    BagMgr.i.DecreaseItemNum(batteryItem);
                }
            }
            else
            {
                CloseUI();
            }
        }
        // Reset unconditionally, so a second OK without picking a new battery counts as no
        // battery.
        batteryId = "0";
    }

    //设置机器人 回调
    private void SettingCallBack(BaseDto dto)
    {
        // Only a successful feed robot setting with code 1 or 3, both of which include the first
        // function, touches pets. Each non-null pet gets eat, drink, clean and emotion set to the
        // maxima of its level's PetGrowData, and health set to 100. A failed result changes
        // nothing here.
        if (dto.IsSuccess)
        {
            if (robotType == "feed_robot")
            {
                if (robotFuncType == 1 || robotFuncType == 3)
                {
                    var petDatas = UserMgr.i.MyUserData.GetAllMyPetDatas(false, true);
                    for (int i = 0; i < petDatas.Count; i++)
                    {
                        if (petDatas[i] == null)
                        {
                            continue;
                        }
                        PetGrowData data = PetGrowMgr.i.GetDataByLv(petDatas[i].level);
                        petDatas[i].m_eat.mValue = data.m_nEatMax;
                        petDatas[i].m_drink.mValue = data.m_nDrinkMax;
                        petDatas[i].m_clean.mValue = data.m_nCleanMax;
                        petDatas[i].m_emotion.mValue = data.m_nEmotionMax;
                        petDatas[i].m_health.mValue = 100;
                    }
                }
            }
        }
    }

    //点击退出按钮
    public void OnClickQuit()
    {
        CloseUI();
        RobotMgr.i.CloseBagUI();
    }

    //点击电池边框
    public void OnClicknBatterySlot()
    {
        // Looks for owned battery items of subtype ANGING_BATTERY. If there are none, confirming
        // opens the item mall and closes this dialog.
        List<BagItem> guideBg = BagMgr.i.GetItemsByTypeSub(UserMgr.i.strMyUserId, BagItemType.BATTERY, ItemSubType.ANGING_BATTERY);
        if (guideBg == null || guideBg.Count <= 0)
        {
            TipMgr.i.Confirm(LocalLang.DONT_HAVE_BATTERY, LocalLang.CONFIRM, (object param) =>
            {
                ShopUI.OpenUI(0, 0, (int)MallType.ITEM_MALL);
                CloseUI();
            }, null);
            return;
        }
        // The main menu is hidden while the energy bag is open; UseBatteryCallBack shows it again.
        RobotMgr.i.OpenEnergyBag(UseBatteryCallBack, ChargeSuccess);
        UIParent.GetUI<MainUI>().OnMenuUI(false);
    }

    //充能成功回调
    public void ChargeSuccess(object param)
    {
        NoticeUI.INote(LocalLang.SET_SUCCESS);
        // Clears the battery choice and rebuilds the view with InitUI, which rereads the end times
        // and types from user data.
        batteryId = "0";
        batteryIndx = 0;
        texture_BatteryIcon.mainTexture = null;
        batteryItem = null;
        InitUI();

        // MainUI's robot display is refreshed only when a MainUI instance exists.
        if (null != MainUI.i)
        {
            MainUI.i.FreshRobotUI();
        }
    }

    //使用电池 回调函数
    public void UseBatteryCallBack(object param)
    {
        // A param that is not a BagItem is ignored. The item is stored before the id check, so an
        // empty sId returns with batteryId unchanged and the bag still open.
        BagItem batteryItem = param as BagItem;
        if (batteryItem == null)
        {
            return;
        }
        this.batteryItem = batteryItem;
        string batterId = batteryItem.sId;
        ulong batteryIndx = batteryItem.idx;
        if (CommonUtils.IsEmpty(batterId))
        {
            return;
        }
        this.batteryId = batterId;
        this.batteryIndx = batteryIndx;
        //显示电池图标
        UnityTools.GetRes<Texture>(GameTool.GetIcon(batteryItem.std.iconId), batteryItem.std.iconId, UnityTools.TextureCallBack, texture_BatteryIcon, true);
        RobotMgr.i.CloseBagUI();
        UIParent.GetUI<MainUI>().OnMenuUI(true);
    }

    //点击说明按钮
    public void OnClickExplain()
    {
        // An unknown robotType opens no introduction.
        switch (robotType)
        {
            case "feed_robot":
                IntroduceUI.OpenUI(E_INTRODUCE_TYPE.E_FEED_ROBOT);
                break;
            case "defend_robot":
                IntroduceUI.OpenUI(E_INTRODUCE_TYPE.E_GUARD_ROBOT);
                break;
        }
    }

    //第一个图标
    public void OnClickFirstSprite()
    {
        // The toggle uses the same sprite pair as InitFeedRobotData and InitGuardRobotData, so the
        // view always matches bIsFirstSel.
        if (bIsFirstSel)
        {
            bIsFirstSel = false;
            sprite_FunctionFirst.gameObject.SetActive(false);
            sprite_FuncFirstBg.spriteName = "funcBox";
        }
        else
        {
            bIsFirstSel = true;
            sprite_FunctionFirst.gameObject.SetActive(true);
            sprite_FuncFirstBg.spriteName = "selBg";
        }
        
    }

    //第二个图标
    public void OnClickSecondSprite()
    {
        // Mirrors OnClickFirstSprite for the second function box and bIsSecondSel.
        if (bIsSecondSel)
        {
            bIsSecondSel = false;
            sprite_FunctionSecond.gameObject.SetActive(false);
            sprite_FuncSecondBg.spriteName = "funcBox";
        }
        else
        {
            bIsSecondSel = true;
            sprite_FunctionSecond.gameObject.SetActive(true);
            sprite_FuncSecondBg.spriteName = "selBg";
        }
    }

    //测试功能  可以同时选择拾取经验和拾取金币
    public void TestFunc()
    {
        // Only overwrites the local user data; no message is sent here.
        UserMgr.i.MyUserData.careRobotType = CareRobotType.Auto_Pick_Exp;
        UserMgr.i.MyUserData.guardRobotType = GuardRobotType.Auto_Pick_Coin;
    }
}
