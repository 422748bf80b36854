/*
 * Shows a family's message board. Show records the family, shows the publish button only to
 * members with the message power, empties the list and asks FamilyLogic for the messages. Replies
 * come back through FreshUI, which fills the wrap list from the FamilyMgr cache. Pulling the list
 * to its head re-requests through the same path. Publishing opens an input dialog whose text is
 * sent by CallBackLeaveMsg, and that reply also lands in FreshUI.
 */
using UnityEngine;
using Com.Zalsafen.Common.UI;
using System.Collections.Generic;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Data;

public class FamilyMsgBoradUI : YxBaseUI 
{
    /// <summary>
    /// Character limit handed to the input dialog for a new message.
    /// </summary>
    private const int LIMIT_LEAVE_MSG = 50;

    public UIPanel uiPanel;
    public YxUIWrapContent wrapContent;
    public GameObject btnPublicMsg;

    private FamilyInfoData infoData;

    public void Show(FamilyInfoData infoData)
    {
        this.infoData = infoData;
        GameTool.SetActive(true, gameObject);
        GameTool.SetActive(FamilyMgr.i.MeetMyPower(FamilyPowerEnum.Public_Msg), btnPublicMsg);
        // The list is emptied before the request so rows from a previously shown family don't
        // linger while the reply is pending.
        InitListParams();
        RequestDatas();
    }

    /// <summary>
    /// Needs Show to have run first so infoData is set; Start also hooks it up as the
    /// scroll-to-head refresh.
    /// </summary>
    void RequestDatas()
    {
        FamilyDto dto = GameTool.GetDto<FamilyDto>();
        dto.familyId = infoData.id;
        dto.uiCallback = FreshUI;
        GetLogic<FamilyLogic>().GetMsgBorad(dto);
    }

    void Start()
    {
        FreshLanguage();
        GameTool.SetBtnLabelTxt(btnPublicMsg, LocalLang.PUBLISH + LocalLang.LEAVE_MSG);
        // Pulling the list past its head re-runs the request, so this relies on Show having been
        // called first.
        wrapContent.gotoHeadFreshDelegate = RequestDatas;
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetBtnFont(btnPublicMsg);
    }

    public override void FreshUI(BaseDto dto)
    {
        base.FreshUI(dto);
        DebugTool.LogError("=========================刷新界面:" + dto.IsSuccess + ", dto.cmd:" + dto.cmd
            + ", count:" + FamilyMgr.i.GetFamilyMsgBorad().Count);
        if (!dto.IsSuccess)
        {
            return;
        }
        switch (dto.cmd)
        {
            // Command codes 10 and 11 are handled the same way: the list is reset and then
            // refilled from cache key "11".
            case "10":
            case "11":
                InitListParams();
                wrapContent.ItemList = FamilyMgr.i.GetCacheData("11");
                break;
        }
    }

    void InitListParams()
    {
        // Resets the scroll: clip offset goes to zero, the panel returns to y -25 and the clip
        // centre goes to the origin, while its width and height (z, w) are kept.
        uiPanel.clipOffset = Vector2.zero;
        uiPanel.transform.localPosition = new Vector3(0, -25f, 0);
        uiPanel.baseClipRegion = new Vector4(0, 0, uiPanel.baseClipRegion.z, uiPanel.baseClipRegion.w);
        wrapContent.ItemList = new List<YxWrapItemData>();
    }

    void Update()
    {
	
    }

    public void OnClickBtn(GameObject btn)
    {
        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);
        if (btn == btnPublicMsg)
        {            
            InputDialogUI.OpenUI(CallBackLeaveMsg, LocalLang.LEAVE_MSG, LIMIT_LEAVE_MSG, LocalLang.PLEASE_INPUT_LEAVE_MSG);
        }

    }    

    public void CallBackLeaveMsg(object str)
    {
        // `as` yields null when the dialog passes a non-string, and that null is sent as the word.
        string word = str as string;
        FamilyDto dto = GameTool.GetDto<FamilyDto>();
        dto.word = word;
        dto.familyId = infoData.id;
        dto.uiCallback = FreshUI;
        GetLogic<FamilyLogic>().PublicMsg(dto);
    }
}
