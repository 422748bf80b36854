/*
 * Lists the player's pets with checkboxes and offers two actions: recycle the checked pets or pay
 * bones for respite. Recycle joins the checked pet ids with underscores, refuses an empty
 * selection or a selection of every pet, and asks for confirmation. On confirmation it removes
 * each pet locally, sends the ids to PetLogic, and closes when the reply succeeds. Respite checks
 * the bone balance, offers the bone shop when short, and on confirmation deducts the bones, sends
 * the request and closes.
 */
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Const;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 回收狗狗ui
/// </summary>
public class RecyclePetUI : YxBaseUI
{
    /// <summary>
    /// 回收需要的骨头
    /// </summary>
    private const int RESPITE_BONE = 100;
    /// <summary>
    /// 标题
    /// </summary>
    public UILabel lbTitle;
    /// <summary>
    /// 描述
    /// </summary>
    public UILabel lbDesc;
    /// <summary>
    /// 回收按钮文字
    /// </summary>
    public UILabel lbRecycle;
    /// <summary>
    /// 休眠按钮文字
    /// </summary>
    public UILabel lbRespite;
    /// <summary>
    /// 滚动列表
    /// </summary>
    public YxUIWrapContent wrapContent;

    /// <summary>
    /// 打开ui
    /// </summary>
    public static void OpenUI()
    {
        UIParent.AddUIToLayer<RecyclePetUI>(UILayerDef.MiddleLayer);
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(new UILabel[] { lbTitle, lbDesc, lbRecycle, lbRespite });
    }

    void Start()
    {
        FreshLanguage();
        lbTitle.text = LocalLang.RECYCLE_PET;
        lbDesc.text = LocalLang.RECYCLE_PET_HINT;
        lbRecycle.text = LocalLang.RECYCLE;
        lbRespite.text = LocalLang.RESPITE;
        FreshUI();
    }


    /// <summary>
    /// Wraps every pet from GetAllMyPetDatas(false, false) as an unchecked RecyclePetData, so the
    /// list opens with nothing selected.
    /// </summary>
    void FreshUI()
    {
        var list = UserMgr.i.MyUserData.GetAllMyPetDatas(false, false);
        var data = new List<YxWrapItemData>();
        for (int i = 0; i < list.Count; i++)
        {
            var petData = list[i];
            var recyclePetData = new RecyclePetData();
            recyclePetData.petData = petData;
            recyclePetData.isChecked = false;
            data.Add(recyclePetData);
        }
        wrapContent.ItemList = data;
    }

    /// <summary>
    ///关闭ui
    /// </summary>
    public void OnClose()
    {
        UIParent.RemoveUI<RecyclePetUI>();
    }

    /// <summary>
    /// 点击回收按钮
    /// </summary>
    public void OnClickRecycle()
    {
        var petIdsStrBuilder = string.Empty;
        int index = 0;
        // Null slots are skipped; index counts the checked pets, e.g. pets A, B, C with A and C
        // checked give "A_C_" and index 2.
        for (int i = 0; i < wrapContent.ItemList.Count; i++)
        {
            var wid = wrapContent.ItemList[i];
            if (wid == null)
            {
                continue;
            }
            var data = wid as RecyclePetData;

            if (data.isChecked)
            {
                petIdsStrBuilder += data.petData.m_PetId + "_";
                index++;
            }
        }

        if (GameTool.isEmpty(petIdsStrBuilder))
        {
            TipMgr.i.Alert(LocalLang.RECYCLE_PET_HINT);
            return;
        }
        // At least one pet must stay, so checking every entry is refused; the comparison uses
        // ItemList.Count, which includes null slots.
        if (index == wrapContent.ItemList.Count)
        {
            TipMgr.i.Alert(LocalLang.RECYCLE_MUST_HAS_A_PET);
            return;
        }
        // Drops the trailing underscore, e.g. "A_C_" becomes "A_C"; this string becomes the
        // confirm callback's parameter.
        petIdsStrBuilder = petIdsStrBuilder.Substring(0, petIdsStrBuilder.Length - 1);
        TipMgr.i.Confirm(LocalLang.RECYCLE_PET_CONFIRM, CallBackConfirmRecycle, petIdsStrBuilder);
    }

    /// <summary>
    /// Each id is removed from PetAICtrl and the user data before the request is sent; ids with no
    /// cached pet data are logged and skipped, but the full id string is still sent.
    /// </summary>
    public void CallBackConfirmRecycle(object param)
    {
        string petIds = param as string;
        var ids = petIds.Split('_');
        foreach (var var in ids)
        {
            var petData = PetDataMgr.i.GetPetData(var);
            if (petData == null)
            {
                DebugTool.LogError("===================================狗狗数据没有缓存：" + var);
                continue;
            }
            PetAICtrl.i.DelPet(petData.PetKey);
            UserMgr.i.MyUserData.RemovePetData(petData);
        }
        var petDto = GameTool.GetDto<PetDto>();
        petDto.petIds = petIds;
        petDto.uiCallback = RecycleSuccess;
        GetLogic<PetLogic>().RecyclePet(petDto);
    }

    /// <summary>
    /// Closes only when the recycle reply succeeds; otherwise the dialog stays open.
    /// </summary>
    private void RecycleSuccess(BaseDto dto)
    {
        if (dto.IsSuccess)
        {
            OnClose();
        }
    }

    /// <summary>
    /// 点击休眠按钮
    /// </summary>
    public void OnClickRespite()
    {
        // When short of bones, the confirm shows the current total and the cost, and accepting
        // opens the bone shop with the confirm's parameter.
        if (!UserMgr.i.MyUserData.moneyData.HasEnoughBone(RESPITE_BONE))
        {
            TipMgr.i.Confirm(string.Format(LocalLang.BUY_USE_BONE_LACK, UserMgr.i.MyUserData.moneyData.TotalBone, RESPITE_BONE), CallBackOPenShop);
            return;
        }

        TipMgr.i.Confirm(string.Format(LocalLang.RESPITE_CONFIRM, RESPITE_BONE), CallBackConfirmRespite);
    }

    public void CallBackOPenShop(object param)
    {

        ShopMgr.i.OpenShopBone(param);
    }

    /// <summary>
    /// Deducts the bones locally, sends a fresh PetDto to RespitePet without setting any field on
    /// it, and closes without waiting for a reply.
    /// </summary>
    public void CallBackConfirmRespite(object param)
    {
        GameTool.SubMyBone(RESPITE_BONE);
        var petDto = GameTool.GetDto<PetDto>();
        GetLogic<PetLogic>().RespitePet(petDto);
        OnClose();
    }
}
