/*
 * Drives one top-level interaction button and its row of sub-buttons on the interaction screen.
 * Init binds the pet pair and the XML entries for this menu's type to each InterSubMenu, and
 * ClickMenu checks the level gate, refreshes the sub-buttons and asks InterUI to open them. A
 * sub-button click goes through DoSomething, which checks relation level, power and relation
 * state, routes the conceive entry to the baby screens, applies park checks, and then sends the
 * interaction, deducts power and starts the pet animation. Expand and collapse animations step
 * menus and sub-buttons along InterUI.i.points, and every finished chain reports to one static
 * counter shared with InterSubMenu, which decides when the next menu may expand.
 */
using System.Collections.Generic;
using UnityEngine;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Const;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Tool;

public class InterMenu : YxBaseUI
{
    /// <summary>
    /// Resting positions indexed by type, so type must be 0 to 3.
    /// </summary>
    static Vector3[] interPosArr = new Vector3[4]
    {
        new Vector3(-140,140,0),
        new Vector3(0, 200, 0),
        new Vector3(140, 140, 0),
        new Vector3(200, 0, 0),
    };

    /// <summary>
    /// Selects this menu's slot everywhere: interPosArr, InterMgr's XML table, InterUI.i.menus and
    /// the intimacy level gate in ClickMenu.
    /// </summary>
    public int type = 0;

    public GameObject menu;
    public GameObject subMenu;
    public InterSubMenu[] subMenus;

    private InterData interData;

    private Dictionary<int, InterXmlData> xmlDataDic;
    private bool isShow = false;

    void Awake()
    {
        GameTool.SetActive(menu, true);
    }


    public void Reset()
    {
        // Snaps the menu to its resting slot and disables its tween, so an animation that was cut
        // off cannot move it afterwards.
        menu.transform.localPosition = interPosArr[type];
        TweenPosition tween = menu.GetComponent<TweenPosition>();
        if (tween != null)
        {
            tween.enabled = false;
        }

        for (int i = 0; i < subMenus.Length; i++)
        {
            InterSubMenu subMenu = subMenus[i];
            subMenu.Reset();
        }
    }

    public void Init(InterData interData)
    {
        this.interData = interData;
        xmlDataDic = InterMgr.i.GetXmlDataDic(type);
        for (int i = 0; i < subMenus.Length; i++)
        {
            InterSubMenu subMenu = subMenus[i];
            // Sub-buttons are matched to XML entries by their index field; one with no entry gets
            // null, and DoSomething then does nothing for it.
            InterXmlData xmlData = xmlDataDic.ContainsKey(subMenu.index) ? xmlDataDic[subMenu.index] : null;
            subMenu.init(interData, xmlData);
        }
    }
    public void ClickMenu()
    {
        if (type == InterConst.INTER_MENU_INTIMACY)
        {
            // Both pets must reach INTER_OPEN_HUG_LVL before the intimacy menu opens.
            if (interData.petData.level < InterConst.INTER_OPEN_HUG_LVL || interData.tPetData.level < InterConst.INTER_OPEN_HUG_LVL)
            {
                TipMgr.i.Alert(string.Format(LocalLang.INTER_LEVEL_LIMIT_DOUBLE_HINT, InterConst.INTER_OPEN_HUG_LVL.ToString()));
                return;
            }
        }

        AudioFactory.i.PlaySound("Audio/Sound/inter_menu", false);

        InterUI ui = UIParent.GetUI<InterUI>();
        // Refreshes the sub-buttons' enabled state before InterUI shows them, so each shows the
        // lock state for the current relation level.
        Fresh();
        ui.OpenSubMenu(type);
    }


    public void Fresh()
    {
        for (int i = 0; i < subMenus.Length; i++)
        {
            InterSubMenu subMenu = subMenus[i];
            subMenu.Fresh();
        }
    }

    #region 播菜单动画
    /// <summary>
    /// Shared by every InterMenu and InterSubMenu, so completion is counted across all chains
    /// playing at once, not per object.
    /// </summary>
    private static int TotalCallBackCount;
    private static int CurCallBackCount = 0;//表示菜单全部动画完成

    public static void CallBackFinishTotalTweenPosition()
    {
        CurCallBackCount++;
        Com.Zalsafen.Common.Tool.DebugTool.LogError("===============================================================CallBackFinishTotalTweenPosition:" + CurCallBackCount);
        // Fires once every expected chain has finished. If the finished pass was for the menu
        // already shown, it was a collapse, and nothing is shown afterwards; otherwise the clicked
        // menu becomes the shown one and expands.
        if (TotalCallBackCount == CurCallBackCount)
        {
            if (curShow == curClick)
            {
                curShow = null;//重置
            }
            else
            {
                curShow = curClick;
                PlayToShow();
            }
        }
    }

    /// <summary>
    /// Expanding pushes every menu after curShow one step per sub-button so that the sub-buttons
    /// fit in the gap, then activates and slides out each of curShow's sub-buttons.
    /// </summary>
    private static void PlayToShow()
    {
        for (int i = curShow.type + 1; i < InterUI.i.menus.Length; i++)
        {
            InterMenu menu = InterUI.i.menus[i];
            menu.PlayTweenPosition(true);
        }

        for (int i = 0; i < curShow.subMenus.Length; i++)
        {
            InterSubMenu subMenu = curShow.subMenus[i];
            GameTool.SetActive(subMenu.gameObject, true);
            subMenu.PlayTweenPoisiton(true);
        }
    }


    /// <summary>
    /// The menu whose sub-buttons are currently expanded, or null when none is.
    /// </summary>
    private static InterMenu curShow;

    /// <summary>
    /// Compared with curShow when all animations finish, to decide between resetting and expanding
    /// this menu.
    /// </summary>
    private static InterMenu curClick;




    private void PlayTweenPosition(bool isForward)
    {
        // The shown menu does not move itself; instead its sub-buttons play the same direction.
        if (this == curShow)
        {
            for (int i = 0; i < subMenus.Length; i++)
            {
                InterSubMenu subMenu = subMenus[i];
                subMenu.PlayTweenPoisiton(isForward);
            }
        }
        else
        {
            this.curCount = 0;
            // A following menu moves one point for each of curShow's sub-buttons, so the gap
            // matches the number of buttons being inserted or removed.
            this.TotalCount = curShow.subMenus.Length;
            this.isForward = isForward;
            DebugTool.LogError("=====================================type:" + type +
                ", curIndex:" + this.curIndex +
                ", curCount:" + this.curCount +
                ", TotalCount:" + this.TotalCount + ", isForward:" + isForward);
            StartPlayTweenPosition();
        }
    }


    /// <summary>
    /// Index into InterUI.i.points where this menu rests; it starts at 0 as an int default and is
    /// moved only by completed chains.
    /// </summary>
    private int curIndex;
    private bool isForward;

    private int TotalCount;
    private int curCount;

    private void StartPlayTweenPosition()
    {
        TweenPosition tween = menu.GetComponent<TweenPosition>();
        if (isForward)
        {
            // Forward steps one point up per tween; for example, with curIndex 2 and three steps,
            // it moves 2→3, 3→4 and 4→5.
            tween.from = InterUI.i.points[curIndex + curCount];
            tween.to = InterUI.i.points[curIndex + curCount + 1];
        }
        else
        {
            // Reverse mirrors this downward; from curIndex 5 with three steps it moves 5→4, 4→3
            // and 3→2.
            tween.from = InterUI.i.points[curIndex - curCount];
            tween.to = InterUI.i.points[curIndex - curCount - 1];
        }


        // Each step is a 0.2 s tween whose finish callback chains the next step.
        YXTweenTool.SetTweenPosition(menu, 0.2f, tween.from, tween.to, new EventDelegate.Callback(CallBackOnFinish));
    }

    private void CallBackOnFinish()
    {
        curCount++;
        DebugTool.LogError("===================================== menu CallBackOnFinish type:" + type + ", curCount:" + curCount +
            ", index:" + curIndex);

        if (curCount == TotalCount)
        {
            if (isForward)
            {
                // curIndex only changes once the whole chain has finished, so the example above
                // ends at 5 going forward and at 2 going back.
                curIndex += curCount;
            }
            else
            {
                curIndex -= curCount;
            }

            DebugTool.LogError("=====================================menu 结束 type:" + type + ", curIndex:" + curIndex + ", isForward:" + isForward);

            CallBackFinishTotalTweenPosition();
        }
        else
        {
            StartPlayTweenPosition();
        }
    }

    #endregion


    private void ShowSubMenu(bool isShow)
    {
        // Children without a TweenPosition are skipped; the others play forward to show and in
        // reverse to hide.
        for (int i = 0; i < subMenu.transform.childCount; i++)
        {
            TweenPosition tween = subMenu.transform.GetChild(i).GetComponent<TweenPosition>();
            if (tween != null)
            {
                if (isShow)
                {
                    tween.PlayForward();
                }
                else
                {
                    tween.PlayReverse();
                }
            }
        }
    }

    public void CloseSubMenu()
    {
        isShow = false;
        ShowSubMenu(isShow);
    }
    public void ClickSubMenu(GameObject obj)
    {
        InterSubMenu subMenu = obj.GetComponent<InterSubMenu>();
        if (subMenu != null)
        {
            DoSomething(subMenu);
        }
    }
    /// <summary>
    /// Checks run in order and stop at the first failure: XML entry present, relation level, power,
    /// then relation state. Each failure shows its own alert or confirm.
    /// </summary>
    private bool DoSomething(InterSubMenu subMenu)
    {
        InterXmlData xmlData = subMenu.GetInterXmlData();
        if (xmlData == null)
        {
            return false;
        }
        int index = InterMgr.i.GetRealRelationIndex(interData);
        if (index < xmlData.lvl)
        {
            // The level name comes from the same-sex or the different-sex table, indexed by the
            // entry's required level.
            TipMgr.i.Alert(string.Format(LocalLang.INTER_LIMIT_HINT, interData.IsSameSex ? InterMgr.SameInterLevelName[xmlData.lvl] : InterMgr.DifferentInterLevelName[xmlData.lvl]));
            return false;
        }

        if (UserMgr.i.MyUserData.Power < xmlData.power)
        {
            // Not enough power offers the power shop through a confirm dialog instead of a plain
            // alert.
            TipMgr.i.Confirm(string.Format(LocalLang.HINT_POWER_LACK, xmlData.power), ShopMgr.i.OpenShopPower);
            return false;
        }

        if (!CanInteract())
        {
            return false;
        }

        //因为生孩是跳转到选择伴侣问题，所以这里这样特殊处理
        if (xmlData.type == 2 && xmlData.id == 3)
        {
            DebugTool.LogError("----------------------------------------DoSomething interData.state:" + interData.state + ", interData.baby:" + interData.baby);
            if (interData.IsSameSex)
            {
                TipMgr.i.Alert(LocalLang.SAME_SEX_CANNOT_CONCEIVE);
                return false;
            }
            if (interData.state != 6)
            {
                TipMgr.i.Alert(LocalLang.INTER_NEED_LOVER);
                return false;
            }
            // The daily counter only counts on the server day of the last time; on a new day it
            // starts again at 0 before the limit of 5 is checked.
            if (!CommonUtils.IsSameDay(BaseData.nowServerDateTime, interData.xoTime))
            {
                interData.xoCnt = 0;
            }
            if (interData.xoCnt >= 5)
            {
                TipMgr.i.Alert(string.Format(LocalLang.OVER_MAKE_LOVE_LIMIT, 5));
                return false;
            }

            double intervalMinute = BaseData.nowServerDateTime.Subtract(interData.xoTime).TotalMinutes;
            // The remaining wait is rounded up; for example, 44.2 minutes since the last time
            // gives ceil(0.8), so 1 minute.
            if (intervalMinute < 45)
            {
                TipMgr.i.Alert(string.Format(LocalLang.MAKE_LOVE_INTERVAL_HINT, 45, Mathf.CeilToInt((float)(45 - intervalMinute)).ToString()));
                return false;
            }

            // Baby states without a pending or active pregnancy open the request screen; a request
            // newer than two hours only repeats the sent notice, and a birth state opens the birth
            // screen.
            switch (interData.baby)
            {
                case (int)PregnantEnum.PREGNANCY_NONE://能怀孕
                case (int)PregnantEnum.PREGNANCY_BARREN://不孕不育
                case (int)PregnantEnum.PREGNANCY_BOY://已经有男孩
                case (int)PregnantEnum.PREGNANCY_GIRL://已经有女孩
                    InterUI.i.ShowRequstBabyUI();//进入申请怀孕页面

                    break;
                case (int)PregnantEnum.PREGNANCY_BOY_REQ://已经发送请求
                case (int)PregnantEnum.PREGNANCY_GIRL_REQ://已经发送请求
                    if ((BaseData.nowServerDateTime - interData.reqBabyTime).TotalHours > 2)
                    {
                        InterUI.i.ShowRequstBabyUI();//进入申请怀孕页面
                    }
                    else
                    {
                        NoticeUI.INote(LocalLang.REQUEST_SEND_SUCC);
                    }

                    break;
                case (int)PregnantEnum.PREGNANCY_BOY_PREG://怀孕中
                case (int)PregnantEnum.PREGNANCY_GIRL_PREG://怀孕中
                    NoticeUI.INote(LocalLang.CANNOT_INTER_WHEN_PREGNANCY);
                    break;
                case (int)PregnantEnum.PREGNANCY_BOY_BIRTH://生孩
                case (int)PregnantEnum.PREGNANCY_GIRL_BIRTH://生孩
                    PetBirthUI.OpenUI(interData, xmlData);
                    break;
            }
            // The conceive entry never reaches the generic send below, whatever the baby state.
            return true;
        }

        // In the park the checks below return before any power is spent or any request is sent.
        if (GlobalParameters.CurLocation == Location.Park && Park.ins != null)
        {
            if (!GameBridge.yxClient.socketManager.IsConnected)
            {
                TipMgr.i.Alert(LocalLang.LOST_CONNECT);
                return true;
            }
            //互动的时候看这个玩家是不是屏蔽了
            if (ParkMgr.i.CheckBlockAndHint(PetAICtrl.i.OtherPetAI.mPetData.userId))
            {
                //已经屏蔽不让玩家去互动
                return true;
            }

            // Either side being busy stops the interaction; the log line only reports the busy
            // flags.
            if (ParkMgr.i.CheckBusyAndHint(UserMgr.i.MyUserId) || ParkMgr.i.CheckBusyAndHint(PetAICtrl.i.OtherPetAI.mPetData.userId))
            {
                DebugTool.LogError("===================================处于忙的状态userid:" + ParkMgr.i.IsBusy(UserMgr.i.MyUserId) + ", otherUserId:" + PetAICtrl.i.OtherPetAI.mPetData.userId + ParkMgr.i.IsBusy(PetAICtrl.i.OtherPetAI.mPetData.userId));

                return true;
            }
        }

        if (xmlData.type == 2)
        {
            TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_INTER_QIMMI_HUDONG, 1);
        }

        InterDto dto = GameTool.GetDto<InterDto>();
        dto.interData = interData;
        dto.uiCallback = FreshUI;
        // Random.Range with int bounds excludes the upper bound, so any entry of vals can be
        // picked.
        int index2 = Random.Range(0, xmlData.vals.Length);//获取到的值
        dto.addVal = xmlData.vals[index2];

        GameBridge.logicMgr.GetLogic<InterLogic>().SendUpdInterData(dto);

        // Power is taken off locally as soon as the request is sent and floored at 0, without
        // waiting for the reply.
        UserMgr.i.MyUserData.Power -= xmlData.power;
        if (UserMgr.i.MyUserData.Power < 0)
        {
            UserMgr.i.MyUserData.Power = 0;
        }

        if (GlobalParameters.CurLocation == Location.Park && Park.ins != null)
        {
            DebugTool.LogError("=================================在公园里的互动interXMLData.cmd:" + xmlData.cmd + ",interDto.addVal:" + dto.addVal + ", val:" + interData.val);
            ParkDto parkDto = GameTool.GetDto<ParkDto>();
            parkDto.userId = UserMgr.i.MyUserId;
            parkDto.tUserId = PetAICtrl.i.OtherPetAI.mPetData.userId;
            parkDto.interCmd = xmlData.cmd;
            // The park request carries the current value plus the rolled gain, so the other side
            // gets the new total rather than the increment.
            parkDto.interVal = interData.val + dto.addVal;
            GameBridge.logicMgr.GetLogic<ParkLogic>().SendStartInter(parkDto);

            // In the park the animation is tied to Park's callback and the park request; elsewhere
            // it plays with only the command.
            PetAICtrl.i.StartInterAction(PetAICtrl.i.MyPetAI, PetAICtrl.i.OtherPetAI, parkDto.interCmd, Park.ins.CallbackInter, parkDto);
        }
        else
        {
            PetAICtrl.i.StartInterAction(PetAICtrl.i.MyPetAI, PetAICtrl.i.OtherPetAI, xmlData.cmd);
        }




        return true;
    }

    public override void FreshUI(BaseDto dto)
    {
        base.FreshUI(dto);
        // On success, InterUI redraws the current menu to show the updated values.
        if (dto.IsSuccess)
        {
            InterUI.i.FreshCurMenu();
        }

    }


    /// <summary>
    /// Returns true unless a relation-upgrade step is pending. The real relation being LOVER passes
    /// at once; otherwise the tier derived from the raw value decides. Reaching the friend tier
    /// with a different-sex pet, or the lover tier with any pet, needs a gift-backed confirmation
    /// first, and repeat states only show a reminder.
    /// </summary>
    private bool CanInteract()
    {
        int index = InterMgr.i.GetRealRelationIndex(interData);
        if (index == (int)InterRelationEnum.LOVER)
        {
            return true;
        }
        int val = InterMgr.i.GetRelationIndexByVal(interData.val);
        if (val == (int)InterRelationEnum.GOOD_FRIEND)//可以成为恋人，不管是同性还是异性
        {
            if (!interData.IsSameSex)//异性
            {
                // State NONE means no request yet: if either side already has a partner this only
                // alerts, otherwise it offers the gift screen.
                if (interData.state == (int)StateEnum.NONE)//没有交流过
                {
                    if (InterMgr.i.HasPartner(interData))
                    {
                        TipMgr.i.Alert(LocalLang.HAS_PARTNER_HINT);
                    }
                    else
                    {
                        TipMgr.i.Confirm(LocalLang.TO_BE_LOVING_HINT, OnSendGift);
                    }

                    return false;
                }
                else if (interData.state == (int)StateEnum.ASK_FOR_LOVER)//这次是请求玩家
                {
                    TipMgr.i.Alert(LocalLang.GB_REPEAT_HINT);
                    return false;
                }
                else if (interData.state == (int)StateEnum.ANSWER_FOR_LOVER)//另外的玩家请求了这个玩家，这次是这个玩家回复的
                {
                    TipMgr.i.Alert(LocalLang.GB_REPEAT_HINT);
                    return false;
                }
            }
        }
        else if (val == (int)InterRelationEnum.LOVER)
        {
            // The lover tier also needs both pets at INTER_LAST_OPEN_LVL before any state is
            // looked at.
            if (interData.petData.level < InterConst.INTER_LAST_OPEN_LVL || interData.tPetData.level < InterConst.INTER_LAST_OPEN_LVL)
            {
                TipMgr.i.Alert(string.Format(LocalLang.QH_LACK_LEVEL, InterConst.INTER_LAST_OPEN_LVL));
                return false;
            }

            // NONE and DEF_ASK both allow a new request; the wording depends on whether the pair
            // is same-sex.
            if (interData.state == (int)StateEnum.NONE || interData.state == (int)StateEnum.DEF_ASK)
            {
                if (interData.IsSameSex)//同性
                {
                    if (InterMgr.i.HasPartner(interData))
                    {
                        TipMgr.i.Alert(LocalLang.HAS_PARTNER_HINT);
                    }
                    else
                    {
                        TipMgr.i.Confirm(LocalLang.TO_BE_FOUNDATION_FRIEND_HINT, OnSendGift);
                    }
                }
                else//异性
                {
                    if (InterMgr.i.HasPartner(interData))
                    {
                        TipMgr.i.Alert(LocalLang.HAS_PARTNER_HINT);
                    }
                    else
                    {
                        TipMgr.i.Confirm(LocalLang.TO_BE_LOVER_HINT, OnSendGift);
                    }
                }

                return false;
            }
            else if (interData.state == (int)StateEnum.QH_ASK_FOR_YOUR)//基友同性间的弹框
            {
                if (interData.IsSameSex)
                {
                    TipMgr.i.Alert(LocalLang.QH_SAME_SEX_REPEAT_HINT);
                }
                else
                {
                    TipMgr.i.Alert(LocalLang.QH_REPEAT_HINT);
                }

                return false;
            }
            else if (interData.state == (int)StateEnum.TQH_YOU_ASK_QH)//同性间的弹框
            {
                if (interData.IsSameSex)
                {
                    TipMgr.i.Alert(LocalLang.TQH_SAME_SEX_REPEAT_HINT);
                }
                else
                {
                    TipMgr.i.Alert(LocalLang.TQH_REPEAT_HINT);
                }
                return false;
            }
        }
        // States not listed above, and a same-sex pair at the friend tier, fall through to
        // allowed.
        return true;
    }

    /// <summary>
    /// The dialog parameter is ignored; the gift screen opens with this menu's interaction data.
    /// </summary>
    private void OnSendGift(object param)
    {
        GiftUI.Open(GiftType.FROM_INTER, interData);
    }
}
