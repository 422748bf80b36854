/*
 * Edits the six family position titles, one CommonInputAblePair each: leader, sub-leader, three
 * ranked member titles and ordinary member. Show loads the current names from FamilyMgr's position
 * records and puts the item in view mode. Modify, which needs the Change_Position_Name power, puts
 * all six pairs into edit mode. Save either confirms and sends all six names in one request or,
 * when nothing changed, confirms a cancel; both outcomes go through CallBackSave. A successful
 * reply with cmd "26" writes the new names into the pairs and into FamilyMgr's position records.
 */
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Tool;
using UnityEngine;

public class FamilyModifyPositionNameItem : YxBaseUI
{
    /// <summary>
    /// Maximum length of each position name.
    /// </summary>
    private const int LIMIT_POSITION_NAME = 6;
    /// <summary>
    /// Separator between the encoded names. Base64 output never contains '|', so the six parts stay
    /// separable.
    /// </summary>
    private const char SPLIT_CHAR = '|';

    public GameObject btnModify;
    public GameObject btnSave;

    public CommonInputAblePair pairLeader;
    public CommonInputAblePair pairSubLeader;
    public CommonInputAblePair pairMemOne;
    public CommonInputAblePair pairMemTwo;
    public CommonInputAblePair pairMemThree;
    public CommonInputAblePair pairMemNormal;

	private FamilyInfoData infoData;

    public void Show(FamilyInfoData infoData)
    {
		this.infoData = infoData;
		GameTool.SetActive(true, gameObject);
        pairLeader.Init(FamilyMgr.i.GetFamilyPosition(FamilyPositionEnum.Leader).name, LIMIT_POSITION_NAME, string.Empty);
        pairSubLeader.Init(FamilyMgr.i.GetFamilyPosition(FamilyPositionEnum.Sub_Leader).name, LIMIT_POSITION_NAME, string.Empty);
        pairMemOne.Init(FamilyMgr.i.GetFamilyPosition(FamilyPositionEnum.Member_One).name, LIMIT_POSITION_NAME, string.Empty);
        pairMemTwo.Init(FamilyMgr.i.GetFamilyPosition(FamilyPositionEnum.Member_Two).name, LIMIT_POSITION_NAME, string.Empty);
        pairMemThree.Init(FamilyMgr.i.GetFamilyPosition(FamilyPositionEnum.Member_Three).name, LIMIT_POSITION_NAME, string.Empty);
        pairMemNormal.Init(FamilyMgr.i.GetFamilyPosition(FamilyPositionEnum.Member_Normal).name, LIMIT_POSITION_NAME, string.Empty);
        // Every Show starts in view mode, with Save hidden and Modify shown.
        GameTool.SetActive(btnSave, false);
        GameTool.SetActive(btnModify, true);
	}

    void Start()
    {
        FreshLanguage();
        GameTool.SetBtnLabelTxt(btnSave, LocalLang.SAVE);
        GameTool.SetBtnLabelTxt(btnModify, LocalLang.MODIFY);
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetBtnFont(btnModify, btnSave);
    }

	public void OnClickBtns(GameObject btn){
        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);
        if (btn == btnModify)
		{
            // Without the power an alert is shown and nothing enters edit mode.
            if (!FamilyMgr.i.MeetMyPower(FamilyPowerEnum.Change_Position_Name))
			{
                TipMgr.i.Alert(LocalLang.POWER_LACK);
				return;
			}
            GameTool.SetActive(btnSave, true);
            GameTool.SetActive(btnModify, false);
            pairLeader.ShowModify();
            pairSubLeader.ShowModify();
            pairMemOne.ShowModify();
            pairMemTwo.ShowModify();
            pairMemThree.ShowModify();
            pairMemNormal.ShowModify();
		}
		else if (btn == btnSave)
		{
            // One changed pair is enough to count as a change, but then IsNull checks all six
            // pairs, including unchanged ones.
            if (pairLeader.HasModify() || pairSubLeader.HasModify() || pairMemOne.HasModify() || 
                pairMemTwo.HasModify() || pairMemThree.HasModify() || pairMemNormal.HasModify())
			{
                // IsNull has already shown its alert, so the item stays in edit mode for a
                // correction.
                if (IsNull())
                {
                    return;
                }
                TipMgr.i.Confirm(LocalLang.SAVE_INFO_CONFIRM, CallBackSave, true);
			}else
			{
                // With nothing changed, confirming passes false, and CallBackSave cancels the
                // edits in every pair.
                TipMgr.i.Confirm(LocalLang.CONFIRM_NO_MODIFY, CallBackSave, false);
			}
		}
	}

    /// <summary>
    /// Checks the pairs in order, leader first and ordinary member last, and alerts only on the
    /// first empty one. The alert names the position by its initName because the edited name is the
    /// empty one. Returns true when an empty name was found.
    /// </summary>
    private bool IsNull()
    {
        if (CommonUtils.IsEmpty(pairLeader.GetInputValue()))
        {
            TipMgr.i.Alert(string.Format(LocalLang.POSITION_NAME_IS_NULL, FamilyMgr.i.GetFamilyPosition(FamilyPositionEnum.Leader).initName));
        }else if (CommonUtils.IsEmpty(pairSubLeader.GetInputValue()))
        {
            TipMgr.i.Alert(string.Format(LocalLang.POSITION_NAME_IS_NULL, FamilyMgr.i.GetFamilyPosition(FamilyPositionEnum.Sub_Leader).initName));
        }
        else if (CommonUtils.IsEmpty(pairMemOne.GetInputValue()))
        {
            TipMgr.i.Alert(string.Format(LocalLang.POSITION_NAME_IS_NULL, FamilyMgr.i.GetFamilyPosition(FamilyPositionEnum.Member_One).initName));
        }
        else if (CommonUtils.IsEmpty(pairMemTwo.GetInputValue()))
        {
            TipMgr.i.Alert(string.Format(LocalLang.POSITION_NAME_IS_NULL, FamilyMgr.i.GetFamilyPosition(FamilyPositionEnum.Member_Two).initName));
        }
        else if (CommonUtils.IsEmpty(pairMemThree.GetInputValue()))
        {
            TipMgr.i.Alert(string.Format(LocalLang.POSITION_NAME_IS_NULL, FamilyMgr.i.GetFamilyPosition(FamilyPositionEnum.Member_Three).initName));
        }
        else if (CommonUtils.IsEmpty(pairMemNormal.GetInputValue()))
        {
            TipMgr.i.Alert(string.Format(LocalLang.POSITION_NAME_IS_NULL, FamilyMgr.i.GetFamilyPosition(FamilyPositionEnum.Member_Normal).initName));
        }else
        {
            return false;
        }
        return true;
    }

    public override void FreshUI(BaseDto dto)
    {
        base.FreshUI(dto);
        if (dto.IsSuccess)
        {
            switch (dto.cmd)
            {
                case "26":
                    // The pairs and FamilyMgr are updated only on a successful "26" reply, not
                    // when the request is sent.
                    SaveSucc();
                    TipMgr.i.Alert(LocalLang.MODIFY_SUCC);
                    break;
            }
        }
    }

    /// <summary>
    /// Each pair commits its value first, and GetValue then copies it into the matching FamilyMgr
    /// position.
    /// </summary>
    private void SaveSucc()
    {
        pairLeader.SaveSucc();
        pairSubLeader.SaveSucc();
        pairMemOne.SaveSucc();
        pairMemTwo.SaveSucc();
        pairMemThree.SaveSucc();
        pairMemNormal.SaveSucc();
        FamilyMgr.i.GetFamilyPosition(FamilyPositionEnum.Leader).name = pairLeader.GetValue();
        FamilyMgr.i.GetFamilyPosition(FamilyPositionEnum.Sub_Leader).name = pairSubLeader.GetValue();
        FamilyMgr.i.GetFamilyPosition(FamilyPositionEnum.Member_One).name = pairMemOne.GetValue();
        FamilyMgr.i.GetFamilyPosition(FamilyPositionEnum.Member_Two).name = pairMemTwo.GetValue();
        FamilyMgr.i.GetFamilyPosition(FamilyPositionEnum.Member_Three).name = pairMemThree.GetValue();
        FamilyMgr.i.GetFamilyPosition(FamilyPositionEnum.Member_Normal).name = pairMemNormal.GetValue();
    }

    /// <summary>
    /// Joins the six names, each Base64-encoded, with '|' in a fixed order: leader, sub-leader,
    /// member one, two, three, ordinary. Six names give five separators.
    /// </summary>
    private string GetPositionNameStr()
    {
        return CommonUtils.Base64Encode(pairLeader.GetInputValue()) + SPLIT_CHAR +
            CommonUtils.Base64Encode(pairSubLeader.GetInputValue()) + SPLIT_CHAR +
            CommonUtils.Base64Encode(pairMemOne.GetInputValue()) + SPLIT_CHAR +
            CommonUtils.Base64Encode(pairMemTwo.GetInputValue()) + SPLIT_CHAR +
            CommonUtils.Base64Encode(pairMemThree.GetInputValue()) + SPLIT_CHAR +
            CommonUtils.Base64Encode(pairMemNormal.GetInputValue());
    }

    /// <summary>
    /// Both outcomes leave edit mode. true refreshes the profile and sends the joined names; false
    /// restores all six pairs through CancelModify.
    /// </summary>
    private void CallBackSave(object param)
	{
        GameTool.SetActive(false, btnSave);
        GameTool.SetActive(true, btnModify);
		if ((bool)param)
		{
            FamilyProfileUI.i.FreshFamilyInfo(infoData);
			FamilyDto dto = GameTool.GetDto<FamilyDto>();
		    dto.familyId = infoData.id;
			dto.word = GetPositionNameStr();
			dto.uiCallback = FreshUI;
			GetLogic<FamilyLogic>().ModifyFamilyPositionName(dto);
		}
		else
        {
            pairLeader.CancelModify();
            pairSubLeader.CancelModify();
            pairMemOne.CancelModify();
            pairMemTwo.CancelModify();
            pairMemThree.CancelModify();
            pairMemNormal.CancelModify();
		}
	}
}
