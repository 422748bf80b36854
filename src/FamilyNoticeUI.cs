/*
 * Shows a family's declaration and notice list. Show stores the family, displays its declaration,
 * shows the modify and publish buttons according to the viewer's powers, clears the list and
 * requests notices. Replies arrive in FreshUI, which either rebuilds the list from the FamilyMgr
 * cache or updates the declaration label. Both buttons open an input dialog whose text is sent by
 * the matching callback, and that reply routes back to FreshUI. Start wires scroll-to-head to
 * RequestData, which relies on Show having set infoData.
 */
using UnityEngine;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Logic;
using System.Collections.Generic;
using Com.Zalsafen.Common.Tool;

public class FamilyNoticeUI : YxBaseUI
{
    /// <summary>
    /// Character limits passed to the input dialog for declaration and notice text.
    /// </summary>
    private const int DECLARATION_LIMIT = 50;
    private const int PUBLIC_NOTICE_LIMIT = 50;
    
    public UILabel lbTitle;
    public UILabel lbDeclaration;
    public GameObject btnModifyDeclaration;
    public GameObject btnPublicNotice;
    public UIPanel uiPanel;
    public YxUIWrapContent wrapContent;

    FamilyInfoData infoData;

    void Start()
    {
        FreshLanguage();
        lbTitle.text = LocalLang.FAMILY_DECLARATION;
        GameTool.SetBtnText(btnModifyDeclaration, LocalLang.MODIFY);
        GameTool.SetBtnText(btnPublicNotice, LocalLang.RELEASE_NOTICE);
        wrapContent.gotoHeadFreshDelegate = RequestData;
    }

    public void Show(FamilyInfoData infoData)
    {
        this.infoData = infoData;
        GameTool.SetActive(true, gameObject);
        // Clears stale rows before the asynchronous reply arrives.
        InitListParams();
        lbDeclaration.text = infoData.declaration;
        GameTool.SetActive(btnModifyDeclaration, FamilyMgr.i.MeetMyPower(FamilyPowerEnum.Public_Declaration));
        GameTool.SetActive(btnPublicNotice, FamilyMgr.i.MeetMyPower(FamilyPowerEnum.Public_Notice));
        RequestData();
    }

    /// <summary>
    /// Requires infoData from Show; it also runs when the list is pulled to its head.
    /// </summary>
    void RequestData()
    {
        FamilyDto dto = GameTool.GetDto<FamilyDto>();
        dto.familyId = infoData.id;
        dto.uiCallback = FreshUI;
        GetLogic<FamilyLogic>().GetFamilyNotice(dto);
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(lbTitle, lbDeclaration);
        GameTool.SetBtnFont(btnModifyDeclaration, btnPublicNotice);
    }

    void InitListParams()
    {
        uiPanel.clipOffset = Vector2.zero;
        // Same scroll reset as the other family lists, except the panel rests at y -95.
        uiPanel.transform.localPosition = new Vector3(0, -95f, 0);
        uiPanel.baseClipRegion = new Vector4(0, 0, uiPanel.baseClipRegion.z, uiPanel.baseClipRegion.w);
        wrapContent.ItemList = new List<YxWrapItemData>();
    }

    void Update()
    {
	
    }

    public void OnCLickBtn(GameObject btn)
    {
        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);
        if (btn == btnModifyDeclaration)
        {
            // Power is checked again at click time even though Show already hid the button, and a
            // lack of power shows an alert instead of the dialog.
            if (!FamilyMgr.i.MeetMyPower(FamilyPowerEnum.Public_Declaration))
            {
                TipMgr.i.Alert(LocalLang.POWER_LACK);
                return;
            }
            InputDialogUI.OpenUI(CallBackModifyDeclaration, LocalLang.SAVE, DECLARATION_LIMIT, LocalLang.INPUT_FAMILY_NOTICE_HINT);
        }
        else if (btn == btnPublicNotice)
        {
            if (!FamilyMgr.i.MeetMyPower(FamilyPowerEnum.Public_Notice))
            {
                TipMgr.i.Alert(LocalLang.POWER_LACK);
                return;
            }
            InputDialogUI.OpenUI(CallBackPublicNotice, LocalLang.RELEASE_NOTICE, PUBLIC_NOTICE_LIMIT, LocalLang.PLEASE_INPUT_NOTICE);
        }
    }

    void CallBackModifyDeclaration(object param)
    {
        FamilyDto dto = GameTool.GetDto<FamilyDto>();
        dto.familyId = infoData.id;
        // Direct cast: the dialog parameter must be a string or null, and anything else throws.
        dto.word = (string)param;
        dto.uiCallback = FreshUI;
        GetLogic<FamilyLogic>().PublicDeclaration(dto);
    }

    void CallBackPublicNotice(object param)
    {
        FamilyDto dto = GameTool.GetDto<FamilyDto>();
        dto.familyId = infoData.id;
        dto.word = (string)param;
        dto.uiCallback = FreshUI;
        GetLogic<FamilyLogic>().PublicNotice(dto);
    }

    public override void FreshUI(BaseDto dto)
    {
        base.FreshUI(dto);
        DebugTool.LogError("=========================刷新界面:" + dto.IsSuccess + ", dto.cmd:" + dto.cmd);
        if (!dto.IsSuccess)
        {
            return;
        }
        switch (dto.cmd)
        {
            // Codes 8 and 9 both reset the list and refill it from cache key "8".
            case "8":
                InitListParams();
                wrapContent.ItemList = FamilyMgr.i.GetCacheData("8");
                break;
            case "9":
                InitListParams();
                wrapContent.ItemList = FamilyMgr.i.GetCacheData("8");
                break;
            case "7":
                TipMgr.i.Alert(LocalLang.OPT_SUCCC);
                // The new declaration is read back from the reply DTO, stored on infoData and
                // shown, so the label changes only after a successful reply.
                infoData.declaration = dto.ParseDto<FamilyDto>().word;                
                lbDeclaration.text = infoData.declaration;
                break;
        }
    }
}
