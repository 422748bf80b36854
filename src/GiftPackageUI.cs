/*
 * Lets the player type a gift-package code and redeem it. OpenUI places the panel on the middle
 * layer, and Start applies fonts and localized texts. OnClickConfirm rejects an empty code, blocks
 * repeat taps with isSending, and hands the code to UserLogic with FreshUI as the callback.
 * FreshUI clears the flag on any reply. Only for a successful reply whose cmd is "22" does it hide
 * the main screen's package button and remove this panel.
 */
using System.Collections.Generic;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;

public class GiftPackageUI : YxBaseUI 
{
    public UILabel lblTitle;
    public UILabel lblConfirm;
    public UILabel lblHint;
    public UIInput input;

    private bool isSending;
    private static Dictionary<string, int> adt;

    public static void OpenUI()
    {
        UIParent.AddUIToLayer<GiftPackageUI>(UILayerDef.MiddleLayer, false);
    }

    // Use this for initialization
    void Start()
    {
        FreshLanguage();
    }

    /// <summary>
    /// 刷新语言
    /// </summary>
    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(lblTitle, lblHint, lblConfirm);
        GameTool.SetInputFont(input);
        lblTitle.text = LocalLang.EXCHG_CODE; ;
        lblConfirm.text = LocalLang.GET_GIFT_PACKAGE;
        input.defaultText = LocalLang.INPUT_EXCHG_CODE;
    }

    public void OnClickConfirm()
    {
        if (CommonUtils.IsEmpty(input.value))
        {
            TipMgr.i.Alert(LocalLang.INPUT_PACKAGE_CODE);
            return;
        }
        // isSending stays true until FreshUI runs, so further taps do nothing while a request is
        // out.
        if (isSending)
        {
            return;
        }

        isSending = true;
        UserDto dto = GameTool.GetDto<UserDto>();
        dto.inputValue = input.value;
        dto.uiCallback = FreshUI;
        GameBridge.logicMgr.GetLogic<UserLogic>().SendGiftPackage(dto);
    }

    public void OnClickClose()
    {
        GC();
    }

    public override void GC()
    {
        base.GC();
        UIParent.RemoveUI<GiftPackageUI>();
    }

    public override void FreshUI(BaseDto dto)
    {
        base.FreshUI(dto);
        // Cleared before the cmd check so that a failed reply lets the player try again.
        isSending = false;
        switch (dto.cmd)
        {
            case "22":
                if (dto.IsSuccess)
                {
                    UIParent.GetUI<MainUI>().btnPackage.SetActive(false);
                    GC();
                }
                break;
        }
    }
}
