/*
 * Shows a family's activity list. Show stores the family, clears the list and requests the
 * activities. FreshUI fills the list from FamilyMgr's cache when a command "12" reply succeeds,
 * and pulling at the list head re-sends the same request.
 */
using System.Collections.Generic;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Tool;
using UnityEngine;

public class FamilyDynamicUI : YxBaseUI
{
    public UIPanel uiPanel;

    public YxUIWrapContent wrapContent;

    private FamilyInfoData infoData;

    public void Show(FamilyInfoData infoData)
    {
        this.infoData = infoData;
        GameTool.SetActive(true, this.gameObject);
        InitListParams();
        RequestDatas();
    }

    private void Start()
    {
        // The head-refresh hook calls RequestDatas, which reads infoData.id, so it relies on Show
        // having run first.
        wrapContent.gotoHeadFreshDelegate = new YxUIWrapContent.EndFreshDelegate(RequestDatas);
    }

    private void RequestDatas()
    {
        FamilyDto paramDto = GameTool.GetDto<FamilyDto>();
        paramDto.familyId = this.infoData.id;
        paramDto.uiCallback = FreshUI;
        this.GetLogic<FamilyLogic>().GetDynamic(paramDto);
    }

    public override void FreshUI(BaseDto dto)

    {
        base.FreshUI(dto);
        DebugTool.LogError("=========================刷新界面:" + dto.IsSuccess + ", dto.cmd:" + dto.cmd + ", count:" + FamilyMgr.i.GetFamilyDynamic().Count);
        if (!dto.IsSuccess)
        {
            return;
        }

        switch (dto.cmd)
        {
            case "12":
                InitListParams();
                // The list is taken from FamilyMgr's cache under key "12", not from the dto
                // itself.
                this.wrapContent.ItemList = FamilyMgr.i.GetCacheData("12");
                break;
        }
    }

    private void InitListParams()
    {
        this.uiPanel.clipOffset = Vector2.zero;
        // Resetting the clip offset, panel position and clip center together scrolls the list back
        // to its start while keeping the clip size.
        this.uiPanel.transform.localPosition = new Vector3(0, -25, 0);
        this.uiPanel.baseClipRegion = new Vector4(0, 0, this.uiPanel.baseClipRegion.z, this.uiPanel.baseClipRegion.w);
        this.wrapContent.ItemList = new List<YxWrapItemData>();
    }

    private void Update()
    {

    }
}
