/*
 * Lists a family's members sorted by position and carries out fire and transfer requests raised
 * from FamilyPositionItem rows. Show stores the family, clears the list and the shared row
 * selection, and requests the members. Every reply, including those for fire and transfer, comes
 * back to FreshUI, which rebuilds the list from the FamilyMgr cache.
 */
using UnityEngine;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Logic;
using System.Collections.Generic;
using Com.Zalsafen.Common.Tool;

public class FamilyPositionUI : YxBaseUI 
{
    public UIPanel uiPanel;
    public YxUIWrapContent wrapContent;

    FamilyInfoData infoData;

    public void Show(FamilyInfoData infoData)
    {
        this.infoData = infoData;
        GameTool.SetActive(true, gameObject);
        InitListParams();
        RequestDatas();
        // Clears a selection left from an earlier showing so the next click does not unchoose a
        // stale row.
        FamilyPositionItem.current = null;
    }

    void RequestDatas()
    {
        FamilyDto dto = GameTool.GetDto<FamilyDto>();
        dto.familyId = infoData.id;
        dto.uiCallback = FreshUI;
        dto.reqMemType = FamilyMemRequestType.Position;
        GetLogic<FamilyLogic>().GetMsgMem(dto);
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
            case "13":
                FreshDatas(dto);
                break;
            case "14":
            // Codes 14 and 24 show a success alert, refresh the profile header with the viewer's
            // family info, then rebuild the list.
            case "24":                
                TipMgr.i.Alert(LocalLang.OPT_SUCCC);
                FamilyProfileUI.i.FreshFamilyInfo(FamilyMgr.i.GetMyFamilyInfoData());
                FreshDatas(dto);
                break;
        }
    }

    void FreshDatas(BaseDto dto)
    {
        InitListParams();
        List<YxWrapItemData> memDatas = FamilyMgr.i.GetCacheData("13");
        // Sorted by ref, so SortMem may replace the list instance before it is assigned.
        FamilyMgr.i.SortMem(FamilyMemRequestType.Position, ref memDatas);
        wrapContent.ItemList = memDatas;
    }

    /// <summary>
    /// Reached from a row's confirm callback; the reply is routed to FreshUI like the member fetch.
    /// </summary>
    public void CallBackTransfer(FamilyMemData memData)
    {
        FamilyDto dto = GameTool.GetDto<FamilyDto>();
        dto.familyId = infoData.id;
        dto.userId = memData.userId;
        dto.reqMemType = FamilyMemRequestType.Position;
        dto.uiCallback = FreshUI;
        GetLogic<FamilyLogic>().TransferFamily(dto);
    }

    /// <summary>
    /// Called by a row after the fire confirmation; it uses this panel's infoData for the family
    /// id.
    /// </summary>
    public void CallBackFireMem(FamilyMemData memData)
    {
        FamilyDto dto = GameTool.GetDto<FamilyDto>();
        dto.familyId = infoData.id;
        dto.userId = memData.userId;
        dto.uiCallback = FreshUI;
        dto.reqMemType = FamilyMemRequestType.Position;
        GetLogic<FamilyLogic>().FireMem(dto);
    }

    void InitListParams()
    {
        uiPanel.clipOffset = Vector2.zero;
        uiPanel.transform.localPosition = new Vector3(0, -25f, 0);
        uiPanel.baseClipRegion = new Vector4(0, 0, uiPanel.baseClipRegion.z, uiPanel.baseClipRegion.w);
        wrapContent.ItemList = new List<YxWrapItemData>();
    }

    void Update()
    {
	
    }
}
