/*
 * Renders one family member row and its management actions. Clicking a row toggles selection
 * through the static current field, which unchooses the previously selected row. FreshBtns then
 * decides which of promote, demote, fire and transfer to show, based on the viewer's rank and
 * powers. Promote and demote are sent from here behind an isRequest guard and applied locally in
 * FreshUI on success. Fire and transfer are confirmed here and then forwarded to FamilyPositionUI
 * through FamilyProfileUI.i.
 */
using UnityEngine;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.Data;

public class FamilyPositionItem : YxWrapItemAttr
{
    private const string BG_SPR_NAME_0 = "select_bg5";
    private const string BG_SPR_NAME_NORMAL2 = "select_bg3";
    private const string BG_SPR_NAME_1 = "select_bg1";
    public UILabel lbLv;
    public UILabel lbName;
    public UILabel lbDonateMoney;
    public UILabel lbPosition;
    public UISprite sprPosition;
    public UITexture icon;
    public UISprite sprBg;
    public GameObject btnRemove;
    public GameObject btnRaise;
    public GameObject btnDemotion;
    public GameObject btnTransfer;

    FamilyMemData memData;

    /// <summary>
    /// Shared by all rows: holds the selected row, or null. FamilyPositionUI.Show clears it.
    /// </summary>
    public static FamilyPositionItem current;

    /// <summary>
    /// True while a promote or demote request is in flight; it blocks a second request until
    /// FreshUI receives the reply.
    /// </summary>
    private bool isRequest;

    public override void SetData(YxWrapItemData data, int realIdx, int nIndex = 0)
    {
        if (data is FamilyMemData)
        {
            memData = data as FamilyMemData;
            lbLv.text = memData.lv.ToString();
            lbName.text = memData.name;
            lbDonateMoney.text = memData.donateMoney.ToString();
            lbPosition.text = FamilyMgr.i.GetFamilyPositionName(memData.position);
            sprPosition.spriteName = FamilyMgr.i.GetFamilyPositionSprName(memData.position);
            // The default head is set first, and the download callback replaces it only if a
            // Texture2D arrives.
            GameTool.InitDefaultUserHeadImg(memData, icon);
            GameTool.GetHeadImg(memData.headUrl, memData.headVer, GetHeadImg, null);
            // Rebinding hides the buttons and clears the pending flag, since the row may now show
            // a different member.
            UnChoose();
            // Even realIdx uses select_bg5 and odd uses select_bg1; for example, row 3 gets
            // select_bg1.
            sprBg.spriteName = realIdx % 2 == 0 ? BG_SPR_NAME_0 : BG_SPR_NAME_1;
            isRequest = false;
        }
    }

    void FreshPosition()
    {
        lbPosition.text = FamilyMgr.i.GetFamilyPositionName(memData.position);
    }

    public void GetHeadImg(DownLoadData data)
    {
        if (data.obj != null && data.obj is Texture2D)
        {
            icon.mainTexture = data.obj as Texture2D;
        }
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(lbLv, lbName, lbPosition, lbDonateMoney);
        GameTool.SetBtnFont(btnRemove, btnRaise, btnDemotion, btnTransfer);
    }

    void Start()
    {
        FreshLanguage();
        GameTool.SetBtnLabelTxt(btnRaise, LocalLang.PROMOTION);
        GameTool.SetBtnLabelTxt(btnRemove, LocalLang.FIRE);
        GameTool.SetBtnLabelTxt(btnDemotion, LocalLang.DEMOTION);
        GameTool.SetBtnLabelTxt(btnTransfer, LocalLang.TRANSFER);
    }

    public void UnChoose()
    {
        HideBtns();
    }

    void HideBtns()
    {
        GameTool.SetActive(false, btnRemove, btnRaise, btnDemotion, btnTransfer);
    }

    void FreshBtns()
    {
        HideBtns();
        // Buttons appear only when the viewer is in the family and outranks the member: with the
        // viewer at 4, a member at 2 gets buttons, while one at 4 or 5 gets none.
        if (FamilyMgr.i.GetMyFamilyMem() == null || FamilyMgr.i.GetMyFamilyMem().position <= memData.position)
        {
            return;
        }
        // 职务调整
        if (FamilyMgr.i.MeetMyPower(FamilyPowerEnum.Manager_Position))
        {
            // A member at position 5 gets no promote button and one at 1 gets no demote button, so
            // the offered target position stays within 1 to 5.
            if (memData.position != 5)
            {
                GameTool.SetActive(true, btnRaise);
            }
            if (memData.position != 1)
            {
                GameTool.SetActive(true, btnDemotion);
            }
        }
        // 开除成员
        if (FamilyMgr.i.MeetMyPower(FamilyPowerEnum.Remove_Member))
        {
            GameTool.SetActive(true, btnRemove);
        }
        // 转让家族
        if (FamilyMgr.i.MeetMyPower(FamilyPowerEnum.Transfer_Family))
        {
            GameTool.SetActive(true, btnTransfer);
        }
    }

    public void Choose()
    {
        current = this;
        FreshBtns();
    }

    public void OnClickBtn(GameObject btn)
    {
        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);
        if (btn == btnRemove)
        {
            // Fire hides the buttons before asking for confirmation; promote and demote leave them
            // showing.
            HideBtns();
            TipMgr.i.Confirm(string.Format(LocalLang.CONFRIM_FIRE_MEM, 
                FamilyMgr.i.GetFamilyPositionName(memData.position), memData.name),
                param =>
                {
                    CallBackFire(memData);
                }, null);
        }
        else if (btn == btnRaise)
        {
            TipMgr.i.Confirm(string.Format(LocalLang.CONFRIM_RAISE_POSITION, 
                memData.name, 
                FamilyMgr.i.GetFamilyPositionName(memData.position), 
                FamilyMgr.i.GetFamilyPositionName(memData.position + 1)),
                param =>
                {
                    CallBackRaise(memData);
                }, null);
        }
        else if (btn == btnDemotion)
        {
            TipMgr.i.Confirm(string.Format(LocalLang.CONFRIM_DEMOTION_POSITION,
                memData.name,
                FamilyMgr.i.GetFamilyPositionName(memData.position),
                FamilyMgr.i.GetFamilyPositionName(memData.position - 1)),
                param =>
                {
                    CallBackDemotion(memData);
                }, null);
        }
        else if (btn == btnTransfer)
        {
            // Transfer is refused with an alert for members below level 35, before any
            // confirmation is shown.
            if (memData.lv < 35)
            {
                TipMgr.i.Alert(string.Format(LocalLang.FAMILY_TRANSFER_LIMIT, 35));
                return;
            }
            TipMgr.i.Confirm(string.Format(LocalLang.CONFIRM_TRANSFER_FAMILY, memData.name), CallBackTransfer, memData);
        }

    }

    void CallBackTransfer(object param)
    {
        // Uses the memData field; the confirm parameter is ignored.
        FamilyProfileUI.i.memTotalUI.positionUI.CallBackTransfer(memData);
    }

    void CallBackFire(FamilyMemData memData)
    {
        FamilyProfileUI.i.memTotalUI.positionUI.CallBackFireMem(memData);
    }

    void CallBackRaise(FamilyMemData memData)
    {
        // Guards against a double submission; FreshUI clears the flag.
        if (isRequest)
        {
            return;
        }
        isRequest = true;
        FamilyDto dto = GameTool.GetDto<FamilyDto>();
        dto.familyId = FamilyMgr.i.GetMyFamilyInfoData().id;
        dto.userId = memData.userId;
        // Example: a member at position 2 is requested to move to 3.
        dto.toPosition = memData.position + 1;
        dto.uiCallback = FreshUI;
        GetLogic<FamilyLogic>().RaisePosition(dto);
    }

    void CallBackDemotion(FamilyMemData memData)
    {
        if (isRequest)
        {
            return;
        }
        isRequest = true;
        FamilyDto dto = GameTool.GetDto<FamilyDto>();
        dto.familyId = FamilyMgr.i.GetMyFamilyInfoData().id;
        dto.userId = memData.userId;
        // Example: a member at position 3 is requested to move to 2.
        dto.toPosition = memData.position - 1;
        dto.uiCallback = FreshUI;
        GetLogic<FamilyLogic>().DemotionPosition(dto);
    }

    /// <summary>
    /// Toggle: clicking the selected row deselects it and clears current, while clicking another
    /// row unchooses the old one and chooses this one.
    /// </summary>
    public void OnClickItem()
    {
        if (current != null)
        {
            current.UnChoose();
        }
        if (current != this)
        {
            Choose();
        }
        else
        {
            current = null;
        }
    }
    
    public override void FreshUI(BaseDto dto)
    {
        base.FreshUI(dto);
        // The flag is cleared before the success check so a failed promote or demote does not
        // leave the row locked.
        if (dto.cmd == "15" || dto.cmd == "16")
        {
            isRequest = false;
        }
        if (!dto.IsSuccess)
        {
            return;
        }
        switch (dto.cmd)
        {
            case "15":
                // The local position follows the server change, then the buttons and label are
                // rebuilt; a member raised to 5 loses the promote button.
                memData.position ++;
                FreshBtns();
                FreshPosition();
                break;
            case "16":
                memData.position --;
                FreshBtns();
                FreshPosition();
                break;
        }
    }
}
