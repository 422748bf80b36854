/*
 * Family management tab for renaming the family for a fixed fee taken from family funds and for
 * transferring leadership to another member. It also hosts the position-name editor, which Show
 * starts with the same data. Each action follows the same chain: click, then permission, funds or
 * input checks, then a TipMgr confirm dialog, then a callback that builds a FamilyDto and calls
 * FamilyLogic. Replies reach FreshUI by cmd, "23" for rename and "24" for transfer, and both
 * refresh the family profile. btnModifyFamilyName and btnSave swap visibility to mark whether the
 * name is being edited.
 */
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Tool;
using UnityEngine;

public class FamilyMgrUI : YxBaseUI
{
    /// <summary>
    /// Maximum length given to familyNamePair for the family name.
    /// </summary>
    private const int LIMIT_FAMILY_NAME = 7;
    /// <summary>
    /// Rename fee in family donate money; it is shown in lbFamilyModifyCost, checked before the
    /// confirm and subtracted in CallBackSave.
    /// </summary>
    private const int MODIFY_NAME_COST = 100;
    public UILabel lbFamilyNameHint;
    public UILabel lbFamilyModifyCost;
    public UILabel lbFamilyTransferHint;
    public UILabel lbFamilyTransferLimit;

    public GameObject btnModifyFamilyName;
    public GameObject btnSave;
    public GameObject btnTransfer;

    public GameObject goTransferItem;
    public UIInput iptPlat;
    public FamilyModifyPositionNameItem modifyPositionItem;
    public CommonInputAblePair familyNamePair;
	private FamilyInfoData infoData;

//显示数据
    public void Show(FamilyInfoData infoData)
    {
		this.infoData = infoData;
		GameTool.SetActive(true, gameObject);
        // Show resets everything to view mode: the name is reloaded from infoData, Modify is
        // shown, Save is hidden and the transfer input is cleared, so unsaved edits are dropped.
        familyNamePair.Init(infoData.name, LIMIT_FAMILY_NAME, string.Empty);
        modifyPositionItem.Show(infoData);
        GameTool.SetActive(true, btnModifyFamilyName);
        GameTool.SetActive(false, btnSave);

        GameTool.SetActive(false, goTransferItem);

        iptPlat.value = string.Empty;
    }

    void Start()
    {
        FreshLanguage();
        lbFamilyNameHint.text = LocalLang.FAMILY_NAME;
        lbFamilyModifyCost.text = MODIFY_NAME_COST.ToString();
        GameTool.SetBtnLabelTxt(btnModifyFamilyName, LocalLang.MODIFY);
        GameTool.SetBtnLabelTxt(btnSave, LocalLang.SAVE);
        GameTool.SetBtnLabelTxt(btnTransfer, LocalLang.TRANSFER);
        iptPlat.defaultText = LocalLang.PLEASE_INPUT_OTHER_PLAT;
        lbFamilyTransferHint.text = LocalLang.FAMILY_TRANSFER;
        // 35 is the minimum level of the transfer target, the same value checked in OnClickBtn.
        lbFamilyTransferLimit.text = string.Format(LocalLang.FAMILY_TRANSFER_LIMIT, 35);
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(lbFamilyModifyCost, lbFamilyNameHint, lbFamilyTransferHint, lbFamilyTransferLimit);
        GameTool.SetBtnFont(btnModifyFamilyName, btnTransfer, btnSave);
    }

	public void OnClickBtn(GameObject btn){
        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);
        if (btn == btnModifyFamilyName)
		{
            // Without the Modify_Family_Name power an alert is shown and the panel stays in view
            // mode.
            if (!FamilyMgr.i.MeetMyPower(FamilyPowerEnum.Modify_Family_Name))
			{
                TipMgr.i.Alert(LocalLang.POWER_LACK);
				return;
			}
            GameTool.SetActive(true, btnSave);
            GameTool.SetActive(false, btnModifyFamilyName);
            familyNamePair.ShowModify();
		}
		else if (btn == btnSave)
		{
            // A changed name must be affordable: for example, donateMoney 80 below the fee of 100
            // raises an alert and stays in edit mode. An unchanged name confirms with false, which
            // CallBackSave treats as a cancel.
            if (familyNamePair.HasModify())
			{
                if (infoData.donateMoney < MODIFY_NAME_COST)
				{
                    TipMgr.i.Alert(string.Format(LocalLang.POWER_FAMILY_MONEY, MODIFY_NAME_COST));
					return;
				}
                TipMgr.i.Confirm(string.Format(LocalLang.CONFIRM_MODIFY_FAMILY_MONEY, MODIFY_NAME_COST), CallBackSave, true);
			}else
			{
				TipMgr.i.Confirm(LocalLang.CONFIRM_NO_MODIFY, CallBackSave, false);
			}
		}
        else if (btn == btnTransfer)
        {
            // The input is parsed as an int to look up a member. Empty input, an unknown member or
            // a level below 35 each raise an alert and stop.
            if (CommonUtils.IsEmpty(iptPlat.value))
            {
                TipMgr.i.Alert(LocalLang.PLEASE_INPUT_OTHER_PLAT);
                return;
            }
            FamilyMemData teamLeader = FamilyMgr.i.GetFamilyMem(CommonUtils.ParseInt(iptPlat.value));
            if (teamLeader == null)
            {
                TipMgr.i.Alert(LocalLang.NULLL_MEM);
                return;
            }
            if (teamLeader.lv < 35)
            {
                TipMgr.i.Alert(string.Format(LocalLang.FAMILY_TRANSFER_LIMIT, 35));
                return;
            }
            // The member object is the confirm parameter, so CallBackTransfer can read its userId.
            TipMgr.i.Confirm(string.Format(LocalLang.CONFIRM_TRANSFER_FAMILY, teamLeader.name), CallBackTransfer, teamLeader);
        }
    }

    public override void FreshUI(BaseDto dto)
    {
        base.FreshUI(dto);
        if (dto.IsSuccess)
        {
            switch (dto.cmd)
            {
                // The new name is committed to the pair and to infoData before the profile
                // refresh, so the profile shows it.
                case "23":
                    TipMgr.i.Alert(LocalLang.MODIFY_SUCC);
                    SaveSucc();
                    FamilyProfileUI.i.FreshFamilyInfo(infoData);
                    break;
                case "24":
                    FamilyProfileUI.i.FreshFamilyInfo(infoData);
                    break;
            }
        }
    }

    private void SaveSucc()
    {
        familyNamePair.SaveSucc();
        // Reads the pair's value after its SaveSucc and copies it into infoData.name.
        infoData.name = familyNamePair.GetValue();
    }

    /// <summary>
    /// 转让
    /// </summary>
    private void CallBackTransfer(object param)
    {
        FamilyDto dto = GameTool.GetDto<FamilyDto>();
        dto.familyId = infoData.id;
        // The parameter is the FamilyMemData passed in by the transfer confirm.
        dto.userId = ((FamilyMemData)param).userId;
        dto.uiCallback = FreshUI;
        GetLogic<FamilyLogic>().TransferFamily(dto);
    }

	/// <summary>
	/// Both confirm outcomes return the buttons to view mode. true sends the rename; false restores
	/// the pair through CancelModify.
	/// </summary>
	private void CallBackSave(object param){
		GameTool.SetActive(false, btnSave);
        GameTool.SetActive(true, btnModifyFamilyName);
		if ((bool)param)
		{
            // The fee is subtracted from infoData and the profile is refreshed here, before the
            // request is sent, not in FreshUI.
            infoData.donateMoney -= MODIFY_NAME_COST;
            FamilyProfileUI.i.FreshFamilyInfo(infoData);
			FamilyDto dto = GameTool.GetDto<FamilyDto>();
            // Sends the pair's input value; the pair's saved value is only updated when the "23"
            // reply arrives.
            dto.word = familyNamePair.GetInputValue();
            dto.familyId = infoData.id;
		    dto.uiCallback = FreshUI;
			GetLogic<FamilyLogic>().ModifyFamilyName(dto);
		}else
		{
            familyNamePair.CancelModify();
        }
	}
}
