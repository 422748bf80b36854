/// @ 接收回谢对话框
using UnityEngine;

using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;

public class ThksBackedDialog : YxBaseUI 
{

    private const int INPUT_LIMIT = 50;
    public UIInput input;
    public UILabel labClear, labPublish;
    public UITexture icon;
    public UILabel labNickName, labLv, labLvTitle;

    public GameObject gameOAdd;

    private GiftData data;

    public void Open(GiftData data) 
    {
        // A null gift leaves the dialog hidden and unchanged.
        if (data == null)
            return;

        GameTool.SetActive(this.gameObject, true);
        this.data = data;

        // As in the receive dialog, the add-friend option is hidden for the player's own gifts and
        // for existing friends.
        if (data.userData.userId == UserMgr.i.MyUserId || FrdMgr.i.ContainsFrd(data.userData.userId))
        {
            GameTool.SetActive(gameOAdd, false);
        }
        else
        {
            GameTool.SetActive(gameOAdd, true);
        }

        FreshLanguage();
        InitTxt();
    }

    /// <summary>
    /// 刷新语言
    /// </summary>
    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetInputFont(input);
        GameTool.SetUILabelFont(labClear, labPublish, labLv, labNickName, labLvTitle);
    }

    private void InitTxt() 
    {
        // The text box is emptied on every Open, so an earlier draft is not kept.
        input.value = string.Empty;

        GameTool.SetUILabelText(labClear, LocalLang.CLEAR);
        GameTool.SetUILabelText(labPublish, LocalLang.THKS_BACK);
        GameTool.SetUILabelText(labLv, data.userData.m_nLv.ToString());
        GameTool.SetUILabelText(labLvTitle, "LV.");
        GameTool.SetUILabelText(labNickName, data.userData.m_NickName);
        input.defaultText = LocalLang.THKS_BACK_HINT;
    }

    public void OnClose()
    {
        // Only hides this dialog; it does not bring the receive dialog back.
        GameTool.SetActive(this.gameObject, false);
    }

    public void OnClear() 
    {
        input.value = string.Empty;
    }

    public void OnClickAddFrd()
    {
        GameTool.SetActive(gameOAdd, false);
        FrdDto dto = GameTool.GetDto<FrdDto>();
        dto.m_tUserId = data.userData.userId;
        GetLogic<FrdLogic>().AddFrd(dto);
    }

    public void OnClickSendThksBack() 
    {
        // The length limit comes from GetLimitWordLength(50). A longer text shows an alert quoting
        // that limit and sends nothing.
        if (input.value.Length > GameTool.GetLimitWordLength(INPUT_LIMIT))
        {
            TipMgr.i.Alert(string.Format(LocalLang.INPUT_LIMIT_HINT, GameTool.GetLimitWordLength(INPUT_LIMIT)));
            return;
        }

        GiftDto dto = GameTool.GetDto<GiftDto>();
        dto.id = data.id;
        // An empty message is sent as LocalLang.NOTHING.
        dto.sendWord = GameTool.isEmpty(input.value) ? LocalLang.NOTHING : input.value;
        dto.tUserId = data.userData.userId;
        // The state is changed on the GiftData shared through GiftReceiveUI. BackToReceiveDialog
        // therefore reopens it in the BACK_TO_SEND state, which ChekBtns handles in its default
        // branch with the thank-back and send-back buttons.
        data.state = GiftState.BACK_TO_SEND;

        GetLogic<GiftLogic>().ThksBack(dto);
        // Returns to the receive dialog right after sending, without waiting for a reply.
        GiftReceiveUI.i.BackToReceiveDialog();
    }
}
