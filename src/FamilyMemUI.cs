/*
 * Shows the family member list in a wrap-content scroll list. Show empties the list, resets the
 * scroll position and asks FamilyLogic for members, with FreshUI as the callback. A successful
 * reply with cmd "13" resets the list again and fills it with the reply's wrapDatas. A failed
 * reply leaves the list empty, as Show left it.
 */
using System.Collections.Generic;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Tool;
using UnityEngine;

public class FamilyMemUI : YxBaseUI
{
    public UIPanel uiPanel;
    public YxUIWrapContent wrapContent;
    
    private FamilyInfoData infoData;

    public void Show(FamilyInfoData infoData)
    {
        DebugTool.LogError("=========================刷新界面: FamilyMemUI");
        this.infoData = infoData;
        GameTool.SetActive(true, gameObject);
        // Clears the shared static FamilyMemItem.current before the rows are rebuilt.
        FamilyMemItem.current = null;
        // Emptying the list before the request keeps old rows from showing while the reply is
        // pending.
        InitListParams();
        RequestDatas();
    }

    private void RequestDatas()
    {
        FamilyDto dto = GameTool.GetDto<FamilyDto>();
        dto.familyId = infoData.id;
        dto.uiCallback = FreshUI;
        // Selects the member list as the kind of member request.
        dto.reqMemType = FamilyMemRequestType.Mem;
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
        switch(dto.cmd)
        {
            case "13":
                InitListParams();
                List<YxWrapItemData> list = FamilyMgr.i.GetCacheData("13");
                FamilyMgr.i.SortMem(FamilyMemRequestType.Mem, ref list);
                // The rows come from the reply parsed as a FamilyDto.
                wrapContent.ItemList = dto.ParseDto<FamilyDto>().wrapDatas;
                break;
        }
    }

    private void InitListParams()
    {
        // Puts the scroll back at the top: clip offset zero, panel back at y -25, and clip region
        // centred at the origin with its width (z) and height (w) kept.
        uiPanel.clipOffset = Vector2.zero;
        uiPanel.transform.localPosition = new Vector3(0, -25,0);
        uiPanel.baseClipRegion = new Vector4(0, 0, uiPanel.baseClipRegion.z, uiPanel.baseClipRegion.w);
        wrapContent.ItemList = new List<YxWrapItemData>();
    }

	// Update is called once per frame
	void Update () {
	
	}
}
