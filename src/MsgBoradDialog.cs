/*
 * Popup for writing a message-board entry. Open shows it, empties the input and may replace the
 * placeholder with a hint. OnPublish checks the text for emptiness and length, then passes it to
 * MsgBoradLogic.LeaveMsg with MsgBoradUI.i.FreshUI as the result callback, and hides the popup.
 * OnClickAddFrd reads the userData stored by Open, so Open must have run first.
 */
using UnityEngine;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Common.Tool;

public class MsgBoradDialog : YxBaseUI {
    private const int INPUT_LIMIT = 50;
    public UIInput input;
    public UILabel labClear;
    public UILabel labPublish;

    private UserData userData;
    /// <summary>
    /// A null data returns before the popup is shown. The hint replaces defaultText only when it is
    /// non-empty, so otherwise the previous placeholder stays.
    /// </summary>
    public void Open(UserData data, string hintInputText) {
        if (data == null)
            return;
        GameTool.SetActive(gameObject, true);
        FreshLanguage();
        InitTxt();
        userData = data;
        input.value = string.Empty;
        if (!CommonUtils.IsEmpty(hintInputText)) {
            input.defaultText = hintInputText;
        }
    }

    public override void FreshLanguage() {
        base.FreshLanguage();
        GameTool.SetInputFont(input);
        GameTool.SetUILabelFont(labClear, labPublish);
    }

    private void InitTxt() {

        GameTool.SetUILabelText(labClear, LocalLang.CLEAR);
        GameTool.SetUILabelText(labPublish, LocalLang.LEAVE_MSG);
    }

    public void OnClose() {
        GameTool.SetActive(gameObject, false);
    }

    public void OnClear() {
        input.value = string.Empty;
    }

    public void OnClickAddFrd() {
        FrdDto dto = GameTool.GetDto<FrdDto>();
        dto.m_tUserId = userData.userId;
        this.GetLogic<FrdLogic>().AddFrd(dto);
    }

    public void OnPublish() {
        if (GameTool.isEmpty(input.value)) {
            TipMgr.i.Alert(LocalLang.LACK_INPUT_HINT);
            return;
        }
        // The limit is GameTool.GetLimitWordLength applied to INPUT_LIMIT, and the same value is
        // formatted into the alert text.
        if (input.value.Length > GameTool.GetLimitWordLength(INPUT_LIMIT)) {
            TipMgr.i.Alert(string.Format(LocalLang.INPUT_LIMIT_HINT, GameTool.GetLimitWordLength(INPUT_LIMIT)));
            return;
        }
        MsgBoradDto dto = GameTool.GetDto<MsgBoradDto>();
        dto.content = input.value;
        // MsgBoradUI.i is set in that window's Awake and cleared in its GC, so the callback
        // reaches the board only while it is open.
        dto.uiCallback = MsgBoradUI.i.FreshUI;
        this.GetLogic<MsgBoradLogic>().LeaveMsg(dto);
        OnClose();
    }
}
