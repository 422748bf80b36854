/*
 * Drives the park fireworks menu. A main button fans four option buttons out or folds them back.
 * Each option checks the connection, the bone balance and the VIP level before asking for
 * confirmation. On confirm, PlayFireWork either plays the effect on the selected pet and sends its
 * position to the server, or, while task 100021 is held and unfinished, only advances task
 * progress. FireWorkCallBack replays other users' fireworks at the position they sent and posts a
 * hint naming the user and the firework.
 */
using UnityEngine;
using System;
using System.Collections;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Tool;

/// <summary>
/// FireWork UI
/// </summary>
public class ParkFireWorkUI : YxBaseUI
{
	/// <summary>
	/// Set in Awake to whichever instance woke last; nothing in this class clears it.
	/// </summary>
	private static ParkFireWorkUI _i;

    public GameObject btnMain;
    public GameObject btn01;
    public GameObject btn02;
    public GameObject btn03;
    public GameObject btn04;

    /// <summary>
    /// False while the options are folded. MoveOptions flips it after starting the tweens, so it
    /// says which way the next main click will move them.
    /// </summary>
    private bool isOptionValid;
    /// <summary>
    /// Bound to PlayFireWork in Awake and passed to Confirm together with a firework id.
    /// PlayFireWork casts its argument back to int, so the parameter must stay an int id.
    /// </summary>
    private CallFunc callFunc;

    /// <summary>
    /// Expanded x offsets of the four options, 90 units apart; folding tweens each one back to
    /// zero.
    /// </summary>
    private int btn01X = -360;
    private int btn02X = -270;
    private int btn03X = -180;
    private int btn04X = -90;
	public static ParkFireWorkUI i
	{
        get
		{
			return _i;
		}
	}

    void Awake()
    {
        _i = this;
        callFunc = PlayFireWork;
    }

    /// <summary>
    /// Every option branch runs the same gate: bone balance first, then VIP level, then
    /// confirmation. Example: a cost of 20 with 15 bones shows the bone alert and returns, even if
    /// the VIP level is also too low.
    /// </summary>
    public void OnBtnClick(GameObject obj)
    {
        // While the socket is disconnected, every click is refused, including the main toggle.
        if (!GameBridge.yxClient.socketManager.IsConnected)
        {
            TipMgr.i.Alert(LocalLang.LOST_CONNECT);
            return;
        }
        if (obj == btnMain)
        {
            MoveOptions();
        }
        else if (obj == btn01)
        {
            // Buttons map to firework ids 1 to 4. The returned item is used without a check, so
            // each of these ids must exist in FireworksMgr.
            FireWorkEffectItem effectItem = FireworksMgr.i.GetFireWorkItem(1);
            int cost = effectItem.cost;
            int vip = effectItem.vip;

            if (UserMgr.i.MyUserData.HasEnoughBone(cost) == false)
            {
                TipMgr.i.Alert(String.Format(LocalLang.BUY_USE_BONE_LACK, UserMgr.i.MyUserData.moneyData.TotalBone, cost));
                return;
            }

            if (UserMgr.i.MyUserData.VipLevel < vip)
            {
                TipMgr.i.Alert(String.Format(LocalLang.POOR_VIP_LEVEL_TO_USE, vip));
                return;
            }
            TipMgr.i.Confirm(String.Format(LocalLang.SPEND_TO_BUY_FIREWORK, cost), callFunc, effectItem.id);
        }
        else if (obj == btn02)
        {
            FireWorkEffectItem effectItem = FireworksMgr.i.GetFireWorkItem(2);
            int cost = effectItem.cost;
            int vip = effectItem.vip;

            if (UserMgr.i.MyUserData.HasEnoughBone(cost) == false)
            {
                TipMgr.i.Alert(String.Format(LocalLang.BUY_USE_BONE_LACK, UserMgr.i.MyUserData.moneyData.TotalBone, cost));
                return;
            }

            if (UserMgr.i.MyUserData.VipLevel < vip)
            {
                TipMgr.i.Alert(String.Format(LocalLang.POOR_VIP_LEVEL_TO_USE, vip));
                return;
            }
            TipMgr.i.Confirm(String.Format(LocalLang.SPEND_TO_BUY_FIREWORK, cost), callFunc, effectItem.id);
        }
        else if (obj == btn03)
        {
            FireWorkEffectItem effectItem = FireworksMgr.i.GetFireWorkItem(3);
            int cost = effectItem.cost;
            int vip = effectItem.vip;

            if (UserMgr.i.MyUserData.HasEnoughBone(cost) == false)
            {
                TipMgr.i.Alert(String.Format(LocalLang.BUY_USE_BONE_LACK, UserMgr.i.MyUserData.moneyData.TotalBone, cost));
                return;
            }

            if (UserMgr.i.MyUserData.VipLevel < vip)
            {
                TipMgr.i.Alert(String.Format(LocalLang.POOR_VIP_LEVEL_TO_USE, vip));
                return;
            }
            TipMgr.i.Confirm(String.Format(LocalLang.SPEND_TO_BUY_FIREWORK, cost), callFunc, effectItem.id);
        }
        else if (obj == btn04)
        {
            FireWorkEffectItem effectItem = FireworksMgr.i.GetFireWorkItem(4);
            int cost = effectItem.cost;
            int vip = effectItem.vip;

            if (UserMgr.i.MyUserData.HasEnoughBone(cost) == false)
            {
                TipMgr.i.Alert(String.Format(LocalLang.BUY_USE_BONE_LACK, UserMgr.i.MyUserData.moneyData.TotalBone, cost));
                return;
            }

            if (UserMgr.i.MyUserData.VipLevel < vip)
            {
                TipMgr.i.Alert(String.Format(LocalLang.POOR_VIP_LEVEL_TO_USE, vip));
                return;
            }
            TipMgr.i.Confirm(String.Format(LocalLang.SPEND_TO_BUY_FIREWORK, cost), callFunc, effectItem.id);
        }
    }

    /// <summary>
    /// Expanding activates the buttons before tweening them out from zero. Folding tweens them back
    /// and leaves hiding to a coroutine, so the 0.3 second tween can play before the buttons
    /// disappear.
    /// </summary>
    void MoveOptions()
    {
        if (isOptionValid == false)
        {
            btn01.SetActive(true);
            btn02.SetActive(true);
            btn03.SetActive(true);
            btn04.SetActive(true);
            YXTweenTool.SetTweenPosition(btn01, 0.3f, Vector3.zero, new Vector3(btn01X, 0, 0), null);
            YXTweenTool.SetTweenPosition(btn02, 0.3f, Vector3.zero, new Vector3(btn02X, 0, 0), null);
            YXTweenTool.SetTweenPosition(btn03, 0.3f, Vector3.zero, new Vector3(btn03X, 0, 0), null);
            YXTweenTool.SetTweenPosition(btn04, 0.3f, Vector3.zero, new Vector3(btn04X, 0, 0), null);
        }
        else
        {
            YXTweenTool.SetTweenPosition(btn01, 0.3f, new Vector3(btn01X, 0, 0), Vector3.zero, null);
            YXTweenTool.SetTweenPosition(btn02, 0.3f, new Vector3(btn02X, 0, 0), Vector3.zero, null);
            YXTweenTool.SetTweenPosition(btn03, 0.3f, new Vector3(btn03X, 0, 0), Vector3.zero, null);
            YXTweenTool.SetTweenPosition(btn04, 0.3f, new Vector3(btn04X, 0, 0), Vector3.zero, null);
            StartCoroutine(WaitAndHideBtns());
        }
        this.isOptionValid = !this.isOptionValid;
    }

    private IEnumerator WaitAndHideBtns()
    {
        yield return new WaitForSeconds(.25f);
        this.btn01.SetActive(false);
        this.btn02.SetActive(false);
        this.btn03.SetActive(false);
        this.btn04.SetActive(false);
    }

    /// <summary>
    /// Stores the id as the current firework in both branches. Only when task 100021 is absent or
    /// complete does the effect play on the selected pet's bound object and get sent to the server;
    /// otherwise only task progress changes.
    /// </summary>
    public void PlayFireWork(object param)
    {
        int id = (int)param;
        FireworksMgr.curPlayFireId = id;
        if (!TaskMgr.i.IsHaveTask(100021) || TaskMgr.i.IsComplete(100021))
        {
            FireworksMgr.i.PlayFireWork(id, PetAICtrl.i.GetBind(GlobalParameters.CurSelectedMyPetData.PetKey).gameObject);
            SendPlayFireWorkMsg(id, FireworksMgr.i.GetOtherPlayPositon(PetAICtrl.i.GetBind(GlobalParameters.CurSelectedMyPetData.PetKey).gameObject));
        }
        else
        {
            FireWorkEffectItem item = FireworksMgr.i.GetFireWorkItem(id);
            if (item != null)
                this.StartCoroutine(WaitForSomeTimeToPopTask(item) );
        }
    }

    //只可以等几秒钟更新任务，要么烟花会出现问题！
    private System.Collections.IEnumerator WaitForSomeTimeToPopTask( FireWorkEffectItem item )
    {
        if(item!=null)
        {
            // The any-firework progress is counted at once. After three seconds, a cost of exactly
            // 5 or 20 also counts toward the matching cost task; any other cost adds nothing more.
            TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_PARK_PLAY_ANY_FIRE, 1, true);
            yield return new WaitForSeconds(3);
            if(item.cost == 5)
            {
                TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_PARK_PLAY_5BONE_FIRE, 1, true);
            }
            else if(item.cost ==20)
            {
                TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_PARK_PLAY_20BONE_FIRE, 1, true);
            }
        }
    }


    /// <summary>
    /// 发送烟花消息
    /// </summary>
    public void SendPlayFireWorkMsg(int id, Vector3 pos)
    {
        ParkDto dto = GameTool.GetDto<ParkDto>();
        dto.userId = UserMgr.i.MyUserId;
        dto.fireworkId = id;
        // Sent as Vector3.ToString text, which FireWorkCallBack turns back into a vector with
        // CommonUtils.ParseVector3.
        dto.position = pos.ToString();
        GetLogic<ParkLogic>().SendPlayFireWorkMsg(dto);
    }

    /// <summary>
    /// 烟花回调
    /// </summary>
    public void FireWorkCallBack(BaseDto dto)
    {
        ParkDto parkDto = dto.ParseDto<ParkDto>();
        // The sender's own fireworks are skipped here because PlayFireWork already played them. A
        // hint is still added for every user, including the sender, when both the item and that
        // user's park data are found.
        if (parkDto.userId != UserMgr.i.MyUserId)
        {
            FireworksMgr.i.PlayCallBackFireWork(parkDto.fireworkId, CommonUtils.ParseVector3(parkDto.position));
        }

        FireWorkEffectItem item = FireworksMgr.i.GetFireWorkItem(parkDto.fireworkId);
        if (item != null)
        {
            var tmpUserDto = Park.ins.GetUserData(parkDto.userId.ToString());
            if (null != tmpUserDto)
            {
                String str = String.Format(LocalLang.PARK_USE_FIREWORK_HINT, tmpUserDto.m_NickName, item.name);
                Park.ins.parkUi.AddHintText(str);
            }
        }
    }
}
