/*
 * Message-board window, held in a static singleton from Awake until GC. Start sets labels, shows
 * Clear only in the user's own room and requests the board through MsgBoradLogic. Pulling the list
 * back to its head requests it again without the time limit. Request, delete and clear results
 * return through FreshUI, which drops failed results, while local data arrives through
 * FreshUILocal. Both paths rebuild the wrap list from MsgBoradMgr's record. Row actions, the
 * leave-message dialog and the view dialog all go through this window.
 */
using UnityEngine;
using Com.Zalsafen.Common.UI;
using System.Collections.Generic;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Data;

public class MsgBoradUI : YxBaseUI {
    static MsgBoradUI _i;
    public static MsgBoradUI i { get { return _i; } }

    public YxUIWrapContent uiWrapContent;
    public UIPanel itemPanel;
    public MsgBoradDialog replyDialog;
    public GameObject btnLeaveMsg;
    public GameObject btnClear;
    public UILabel labTitle;
    public MsgViewDialog msgViewDialog;

    public static void OpenUI() {
        UIParent.AddUIToLayer<MsgBoradUI>(UILayerDef.MiddleLayer);
    }

    void Awake() {
        _i = this;
    }

	/// <summary>
	/// 初始化显示。
	/// </summary>
    void Start() {
        Init();
    }

    private void Init() {
        FreshLanguage();
        GameTool.SetBtnText(btnLeaveMsg, LocalLang.LEAVE_MSG);
        GameTool.SetBtnText(btnClear, LocalLang.CLEAR);
        GameTool.SetUILabelText(labTitle, LocalLang.MSG_BORAD);
        GameTool.SetActive(replyDialog.gameObject, false);
        if (UserMgr.i.IsMyRoom) {
            GameTool.SetActive(btnClear, true);
        }else {
            GameTool.SetActive(btnClear, false);
            // With Clear hidden, the leave-message button is moved to the centre.
            btnLeaveMsg.transform.localPosition = Vector3.zero;
        }
        // The first load asks for the time limit; the head-refresh delegate registered next asks
        // without it.
        RequestDatasNeedLimitTime();
        uiWrapContent.gotoHeadFreshDelegate = RequestDatasNotNeedLimitTime;
    }


    public override void FreshLanguage() {
        base.FreshLanguage();
        GameTool.SetUILabelFont(labTitle);
        GameTool.SetBtnFont(btnLeaveMsg, btnClear);
    }

    /// <summary>
    /// FreshUILocal is registered as uiLocalDataCallback, so that path skips the IsSuccess check
    /// that FreshUI applies.
    /// </summary>
    public void RequestDatas(bool limitTime) {
        MsgBoradDto dto = GameTool.GetDto<MsgBoradDto>();
        dto.uiCallback = FreshUI;
        dto.uiLocalDataCallback = FreshUILocal;
        dto.needToLimitTime = limitTime;
        this.GetLogic<MsgBoradLogic>().GetMsgBoradData(dto);
    }

    public void RequestDatasNotNeedLimitTime() {
        RequestDatas(false);
    }

    public void RequestDatasNeedLimitTime() {
        RequestDatas(true);
    }

    /// <summary>
    /// ui回调.
    /// </summary>
    /// <param name="dto"></param>
    public void FreshUI(BaseDto dto) {
        // Null or unsuccessful results leave the list as it is.
        if (dto == null) return;
        MsgBoradDto resultDto = dto.ParseDto<MsgBoradDto>();
        if (!resultDto.IsSuccess) {
            return;
        }
        FreshUILocal(resultDto); 
    }

    private void FreshUILocal(BaseDto dto) {
        MsgBoradDto resultDto = dto.ParseDto<MsgBoradDto>();
        // Commands "1" to "4" all rebuild the list the same way; any other command is ignored.
        switch (resultDto.cmd) {
            case "2":
            case "1":
            case "3":
            case "4":
                if (null == itemPanel)
                    return;
                // The panel goes back to y -30 with zero clip offset, so the rebuilt list starts
                // scrolled to its top.
                itemPanel.transform.localPosition = new Vector3(0, -30, 0);
                itemPanel.clipOffset = new Vector2(0, 0);
                // Record -1 is copied element by element into a new list typed as the base
                // YxWrapItemData, which is what ItemList takes.
                MsgBoradRecord rcd = MsgBoradMgr.i.GetRecord(-1);
                List<YxWrapItemData> yxWrapItemDatas = new List<YxWrapItemData>();
                for (int j = 0; j < rcd.datas.Count; j++) {
                    yxWrapItemDatas.Add(rcd.datas[j]);
                }
                uiWrapContent.ItemList = yxWrapItemDatas;
                break;
            default:
                break;
        } 
    }

    public void AddToBlackList(MsgBoradData data) {
        FrdLogic logic = this.GetLogic<FrdLogic>();
        FrdDto dto = GameTool.GetDto<FrdDto>();
        dto.msg = "frd";
        // The blacklist request sends msg "frd" and cmd "4", targeting the entry's author.
        dto.cmd = "4";
        dto.m_tUserId = data.userData.userId;
        logic.BlackFrd(dto);
    }

    public void DelMsg(MsgBoradData data) {
        MsgBoradDto dto = GameTool.GetDto<MsgBoradDto>();
        dto.id = data.id;
        dto.uiCallback = FreshUI;
        this.GetLogic<MsgBoradLogic>().DelMsg(dto);
    }

    public void OnLeaveMsg() {
        string str = LocalLang.INPUT_HINT;
        if (UserMgr.i.IsMyRoom) {
            // In the user's own room the dialog gets the user's data; otherwise it gets the
            // visited user's data, looked up by VisitId.
            replyDialog.Open(UserMgr.i.MyUserData, str);
        } else {
            replyDialog.Open(UserMgr.i.GetUserData(UserMgr.i.VisitId), str);
        }
    }

    public void OnClickClearMsg() {
        // Clearing needs confirmation; only the OK callback, CallBackOk, sends ClearMsg.
        TipMgr.i.Confirm(LocalLang.HINT, LocalLang.CLEAR_MSG_BORAD_HINT, LocalLang.CONFIRM,
            new CallFunc(CallBackOk), null, LocalLang.CANCEL, null, null, TipLevel.TIP);
    }

    public void CallBackOk(object param) {
        MsgBoradDto dto = GameTool.GetDto<MsgBoradDto>();
        dto.uiCallback = FreshUI;
        this.GetLogic<MsgBoradLogic>().ClearMsg(dto);
    }

    public void HideAllBtns() {
        // Only active children that are MsgBoradItem are touched; inactive recycled rows are
        // skipped.
        for (int i = 0; i < uiWrapContent.mChildren.Count; ++i) {
            YxWrapItemAttr yxWrapItemAttr = uiWrapContent.mChildren[i];
            if (GameTool.IsActive(yxWrapItemAttr.gameObject) && yxWrapItemAttr is MsgBoradItem) {
                MsgBoradItem tmp = yxWrapItemAttr as MsgBoradItem;
                tmp.HideBtns();
            }
        }
    }

    public void OnClickClose() {
        GC();
    }

    /// <summary>
    /// The singleton is cleared first, so later callbacks through MsgBoradUI.i see null. The window
    /// is then hidden, removed from UIParent and the close sound plays.
    /// </summary>
    public override void GC() {
        _i = null;
        base.GC();
        GameTool.SetActive(gameObject, false);
        UIParent.RemoveUI<MsgBoradUI>();
        AudioFactory.i.PlaySound("Audio/Sound/btn_xx", false);
    }

    public void OpenViewDialog(MsgBoradData msgBoradData) {
        msgViewDialog.Open(msgBoradData);
    }
}
