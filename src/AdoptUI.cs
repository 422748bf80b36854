/*
 * Runs the adopt-code panel. Confirm rejects empty input, otherwise sends the code through
 * PetLogic.ReqAdopt, and FreshUI reports success, retType 1 or any other failure as a notice.
 */
using UnityEngine;

using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;

public class AdoptUI : YxBaseUI {
	public UILabel lbTitle;
	public UILabel lbDesc;
	public UILabel lbHint;
	public UILabel lbConfirm;
	public UIInput iptCode;
	/// <summary>
	/// Static, so the value OpenUI sets after creating the panel is read later by Start and GC; it
	/// lasts until the next OpenUI call.
	/// </summary>
	private static bool m_bIsOpenSelfUI = false;
	
	public static void OpenUI(bool bIsOpenSelfUI = false)
	{	
		UIParent.AddUIToLayer<AdoptUI>(UILayerDef.MiddleLayer);
		m_bIsOpenSelfUI = bIsOpenSelfUI;
	} 
	
	void Start()
	{
		FreshLanguage();
		lbTitle.text = LocalLang.ADOPT_TITLE;
		lbDesc.text = LocalLang.SEND_HINT;
		lbHint.text = LocalLang.INPUT_ADOPT_CODE;
		lbConfirm.text = LocalLang.CONFIRM;

		if( m_bIsOpenSelfUI)
		NoticeUI.INote(LocalLang.INPUT_ADOPT_CODE);
	}

	public override void FreshLanguage ()
	{
		base.FreshLanguage ();
		GameTool.SetUILabelFont(new UILabel[]{
			lbTitle, lbDesc, lbHint, lbConfirm
		});
		
		GameTool.SetInputFont(new UIInput[]{
			iptCode
		});
	}

    /// <summary>
    /// Closing removes the panel, plays a sound and, when it was opened from self info, reopens
    /// SelfInfoUI with the current user's data.
    /// </summary>
    public override void GC()
    {
        base.GC();
        UIParent.RemoveUI<AdoptUI>();
        AudioFactory.i.PlaySound("Audio/Sound/btn_xx");
		if(m_bIsOpenSelfUI)
			SelfInfoUI.Open(UserMgr.i.MyUserData);
    }
    public void OnClickConfirm(){
		// Empty input shows an alert and sends no request.
		if(CommonUtils.IsEmpty(iptCode.value))
		{
			TipMgr.i.Alert(LocalLang.INPUT_ADOPT_CODE);
			return;
		}
		PetDto dto = GameTool.GetDto<PetDto>();
		dto.adoptCode = iptCode.value;
		dto.uiCallback = this.FreshUI;
		this.GetLogic<PetLogic>().ReqAdopt(dto);
	}
	
	public override void FreshUI (BaseDto dto)
	{
		base.FreshUI (dto);
		if(dto.IsSuccess)
		{
			NoticeUI.INote(LocalLang.ADOPT_SUC);
			return;
		}
		else if(dto.retType==1)
		{
			NoticeUI.INote(LocalLang.ADOPT_NOT_MAIN_PET);
			return;
		}
		else
		{
			NoticeUI.INote(LocalLang.ADOPT_FAIL);
			return;
		}
	}
	
	public void OnClickClose(){
        GC();
    }
}
