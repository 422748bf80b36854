/*
 * Shows one ranking row for a beauty-contest entry and acts on its buttons. SetData fills the
 * optional labels from the BeautyData it receives. Clicking the row itself hands the row to
 * BeautyUI.i.SelectItem. The check button passes the entry to BeautyUI, and the visit button runs
 * the same own-house or visit-by-user-id logic as the detail panel.
 */
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;

public class BeautyWrapItem : YxWrapItemAttr
{
    public UILabel id;
    public UILabel userName;
    public UILabel userPoints;
    public UILabel signUpNO;

    public GameObject btnCheck;
    public UILabel lblCheck;
    public GameObject btnVisit;
    public UILabel lblVisit;
    public GameObject btns;

    BeautyData itemData;

    void Start()
    {
        FreshLanguage();
        lblCheck.text = LocalLang.VIEW;
        lblVisit.text = LocalLang.StreetUI.VISIT;

        // The button group starts hidden, and SetBtnState is the only code here that changes it.
        SetBtnState(false);
    }

    public override void SetData(YxWrapItemData data, int realIdx, int nIndex = 0)
    {
        FreshLanguage();
        // The cast throws InvalidCastException if the data is not BeautyData.
        itemData = (BeautyData)data;
        // Each label is optional, so a missing label leaves that field out of the row.
        if (id != null)
        {
            id.text = itemData.rankId.ToString();
        }

        if (userName != null)
        {
            userName.text = itemData.m_data.m_strUserName;
        }

        if (userPoints != null)
        {
            userPoints.text = itemData.m_nVote.ToString();
        }

        if (signUpNO != null)
        {
            signUpNO.text = itemData.m_nApplyNO.ToString();
        }
    }

    public void OnBtnClick(GameObject obj)
    {
        AudioFactory.i.PlayBtnClickOk();
        if (obj == btnCheck)
        {
            DebugTool.Log("check!");
            BeautyUI.i.CheckItem(itemData);
        }
        else if (obj == btnVisit)
        {
            DebugTool.Log("visit!");
            DoVisit();
        }
        else if (obj == gameObject)
        {
            // A click on the row itself hands the row to BeautyUI to select.
            BeautyUI.i.SelectItem(this);
        }
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(new UILabel[] { id, userName, userPoints, signUpNO, lblCheck, lblVisit
        });
    }

    public void SetBtnState(bool isShow)
    {
        btns.SetActive(isShow);
    }

    public void DoVisit()
    {
        DebugTool.Log("Do Visit");
        UserDto dto = GameTool.GetDto<UserDto>();
        DebugTool.Log("nPlate : " + itemData.m_data.m_userdata.nPlate);
        // The visitor's own entry is recognised by plate number and opens the player's own house
        // rather than a visit.
        if (itemData.m_data.m_userdata.nPlate  == UserMgr.i.MyUserData.nPlate)
        {
            if (House.i != null && House.i.IsInHouse)
            {
                House.i.EnterFloor1Lobby();
            }
            else
            {
                House.OpenScene();
            }
        }
        else
        {
            DebugTool.Log("visitId : " + itemData.m_data.m_userdata.userId);
            DebugTool.Log("myId : " + UserMgr.i.MyUserData.nPlate);
            dto.visitId = itemData.m_data.m_userdata.userId;
            dto.isVisitByUserId = true;
            dto.uiCallback = House.FreshUI;
            GameBridge.logicMgr.GetLogic<UserLogic>().Visit(dto);
        }
    }
}
