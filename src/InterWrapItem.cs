/*
 * Renders one row of a pet's interaction list and lets the user visit or remove the other pet.
 * SetData fills the row from InterData, using the static PetInfoUI.petData as the viewed pet. The
 * static current field keeps only one row's Visit and Remove buttons open at a time. Removal asks
 * for confirmation, then sends the row's InterData to InterLogic with PetInfoUI.FreshInterDtoUI as
 * the callback that rebuilds the list.
 */
using UnityEngine;

using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Tool;

public class InterWrapItem : YxWrapItemAttr
{
    public UISprite icon;
    public UISprite relationIcon;
    public UILabel text;
    private InterData interData;
    private int mIndex;
    public GameObject btnVisit;
    public GameObject btnRemove;

    /// <summary>
    /// The row whose buttons are open right now; it is shared by all rows, so opening one row
    /// closes the previous one.
    /// </summary>
    static InterWrapItem current;

    public override void SetData(YxWrapItemData data, int realIdx, int nIndex = 0)
    {
        if (data is InterData)
        {
            FreshLanguage();
            interData = data as InterData;
            icon.spriteName = Com.Zalsafen.Game.Tool.GameTool.GetPetIconSpriteName(interData.tPetData);
            relationIcon.spriteName = Com.Zalsafen.Game.Manager.InterMgr.i.GetRelationIconSpriteName(interData, PetInfoUI.petData);

            text.text = string.Format(LocalLang.INTER_DESC, interData.tNickName, interData.tPetData.m_NickName, PetInfoUI.petData.m_NickName, Com.Zalsafen.Game.Manager.InterMgr.i.GetInterLevelName(interData));
            this.mIndex = realIdx;
            // The buttons are hidden every time the row is filled, so a refilled row starts
            // collapsed.
            OnDisplayBtns(false);
        }
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        Com.Zalsafen.Game.Tool.GameTool.SetUILabelFont(new UILabel[] {text});
    }

    public void OnClickItem()
    {
        // The visibility of btnVisit doubles as this row's open state: a second click closes the
        // row, otherwise the previously open row is closed first.
        if (Com.Zalsafen.Game.Tool.GameTool.IsActive(btnVisit))
        {
            current = null;
            OnDisplayBtns(false);
        }
        else
        {
            if (current != null)
            {
                current.OnDisplayBtns(false);
                current = null;
            }
            OnDisplayBtns(true);
            current = this;
        }
    }

    public void OnDisplayBtns(bool isShow)
    {
        GameTool.SetActive(btnVisit, isShow);
        GameTool.SetActive(btnRemove, isShow);
    }

    public void OnClickRemove()
    {
        TipMgr.i.Confirm(string.Format(LocalLang.REMOVE_INTER_HINT, interData.petData.m_NickName, interData.tNickName, interData.tPetData.m_NickName), CallBackRemove);
    }

    void CallBackRemove(object param)
    {
        OnDisplayBtns(false);
        InterDto dto = GameTool.GetDto<InterDto>();
        dto.interData = this.interData;
        dto.uiCallback = PetInfoUI.i.FreshInterDtoUI;
        Com.Zalsafen.Game.Tool.GameBridge.logicMgr.GetLogic<Com.Zalsafen.Game.Logic.InterLogic>().DelInterData(dto); 
    }

    public void OnClickVisit()
    {
        PetInfoUI.i.Close();
        Com.Zalsafen.Game.Manager.UserMgr.i.VisitBypetId(interData.tPetData.m_PetId);
    }

}
