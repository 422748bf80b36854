/*
 * Shows the detail panel of one pet, held in the static petData that Open sets and Start passes to
 * Init. Tab 1 shows the profile fields, partner, parents and care setting, and lets the owner edit
 * the name and sex. OnSave checks those edits and the bone cost, asks for confirmation and sends
 * them to PetLogic, and FreshPetDtoUI applies the result. Tab 2 loads the interaction list through
 * InterLogic and fills the wrap content from InterMgr's record. Other buttons visit relatives,
 * transfer, donate, change the care setting or take a pet home, mostly behind a confirmation
 * dialog.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Const;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.UI;

public class PetInfoUI : YxBaseUI
{
    /// <summary>
    /// The bone cost of a sex change, charged only once petData.changedSex is set; it is also
    /// quoted in the sex change hint.
    /// </summary>
    public const int MODIFY_SEX_BONE = 50;
    /// <summary>
    /// Only quoted in the take-home confirmation text.
    /// </summary>
    public const int GET_TO_HOME_BONE = 5;

    public const string SPR_LIMIT_NO = "limit_all";

    public const string SPR_LIMIT_FRD = "limit_frd";

    public const string SPR_LIMIT_ALL = "limit_no";
    /// <summary>
    /// The tab value last chosen in FreshUI ("1" or "2"); SaveSuccess and HideAllBtns read it to
    /// know which tab is visible.
    /// </summary>
    private string selVal;

    /// <summary>
    /// Static so that InterWrapItem can read the viewed pet; InitIcon, InitPartner, InitParents and
    /// the button handlers use this field, not the Init argument.
    /// </summary>
    public static PetData petData;
    
    public UILabel labLevel;
    public UILabel labParnterName;
    public UILabel labParnterValue;
    public UILabel labParentName;
    public UILabel labFather;
    public UILabel labMother;
    public GameObject objTab1;
    public GameObject objTab2;
    public GameObject objTab1Norm;
    public GameObject objTab1Edit;
    public GameObject objParents;
    public GameObject objFather;
    public GameObject objMother;
    public GameObject objParnter;
    public UISprite sprIcon;
    public SexChange sexChange;
    public YxTabButton tab1;
    public YxTabButton tab2;
    public YxUIWrapContent uiWrapContent;
    public GameObject objMyBtns;
    public GameObject objOtherBtns;
    public UISprite sprCare;
    public UILabel lbSaveInfo;
    public UILabel lbEidtInfo;

    public SingleNameValue age;
    public SingleNameValue birthday;
    public SingleNameValue chunZhong;
    public SingleNameValue gen;
    public SingleNameValue xueTong;
    public CommonInputAblePair name;


    static PetInfoUI _i;
    public static PetInfoUI i
    {
        get
        {
            return _i;
        }
    }

    public void Awake()
    {
        _i = this;
    }

    public static void Open(PetData petData)
    {
        if (petData == null)
        {
            DebugTool.Log("PetInfoUI  Open petData == null");
            return;
        }
        UIParent.AddUIToLayer<PetInfoUI>(UILayerDef.MiddleLayer, false, null, null);
        // Start reads this static field to call Init, so it must be assigned before Start runs; a
        // null pet is rejected above and nothing is opened.
        PetInfoUI.petData = petData;
    }    
    
    public void Init(PetData petData)
    {
        FreshLanguage();
        lbEidtInfo.text = LocalLang.MODIFY_INFO;
        lbSaveInfo.text = LocalLang.SAVE_INFO;
        labLevel.text = petData.level.ToString();
        InitInputAblePair(name, petData.m_NickName);
        InitSingleNameValue(age, LocalLang.AGE, petData.Age);                
        InitSingleNameValue(birthday, LocalLang.BIRTHDAY, CommonUtils.GetFormatDate(CommonUtils.DateParse(petData.m_Birthday), "yyyy-MM-dd"));
        InitSingleNameValue(gen, LocalLang.GENERATION, petData.Generation.ToString());
        InitSingleNameValue(xueTong, LocalLang.BLOOD_LINE, petData.BloodLine);
        // A positive hunXue labels the value as the mixed degree; zero or less falls back to the
        // purity value chunZhong.
        if (petData.hunXue > 0)
        {
            InitSingleNameValue(chunZhong, LocalLang.MIXED_DEGREE, petData.hunXue.ToString());
        }
        else
        {
            InitSingleNameValue(chunZhong, LocalLang.PURE_BLOOD, petData.chunZhong.ToString());
        }
        sexChange.Init(petData.m_Gender);
        InitIcon();
        InitPartner();
        InitParents();
        FreshCareType(petData.careType);
                
        // The owner gets the edit buttons; for another user's pet, the other buttons show only if
        // the pet is not already adopted.
        if (petData.IsMy)
        {
            GameTool.SetActive(objMyBtns, true);
            GameTool.SetActive(objOtherBtns, false);
        }
        else
        {
            GameTool.SetActive(objMyBtns, false);
            GameTool.SetActive(objOtherBtns, !petData.IsAdopted);
        }
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(new UILabel[] { labLevel, lbEidtInfo, lbSaveInfo,
        labParentName, labParnterName, labFather, labMother});
    }

    public void InitIcon()
    {
        sprIcon.spriteName = GameTool.GetPetIconSpriteName(petData);
    }

    void InitPartner()
    {
        labParnterName.text = LocalLang.PARTNER + "：";
        if (petData.partner == null)
        {
            GameTool.SetActive(objParnter, false);
        }
        else
        {
            GameTool.SetActive(objParnter, true);
            labParnterValue.text = petData.partner.m_NickName;
        }
    }

    void InitParents()
    {
        labParentName.text = LocalLang.PARENTS + "：";
        // In the parents list, index 0 is shown as the mother and index 1 as the father; with one
        // entry only the mother row shows, and with none the whole block is hidden.
        if (petData.parents == null || petData.parents.Count == 0)
        {
            GameTool.SetActive(objParents, false);
        }
        else
        {
            GameTool.SetActive(objParents, true);
            labMother.text = petData.parents[0].m_NickName;
            if (petData.parents.Count > 1)
            {
                GameTool.SetActive(objFather, true);
                labFather.text = petData.parents[1].m_NickName;
            }
            else
            {
                GameTool.SetActive(objFather, false);
            }
        }
    }

    void InitSingleNameValue(SingleNameValue pair, string name, string value)
    {
        // Appends a full-width colon to the label, so "Age" becomes "Age：".
        pair.Init(name + "：", value);
    }

    void InitInputAblePair(CommonInputAblePair pair, string value)
    {
        pair.Init(value, 10, string.Empty);
    }

    public void Close()
    {
        // Clearing _i here means PetInfoUI.i returns null from this point on.
        _i = null;
        GameTool.SetActive(gameObject, false);
        UIParent.RemoveUI<PetInfoUI>();
    }

    /// <summary>
    /// Maps care types 0, 1 and 2 to a sprite; any other value leaves the sprite as it was.
    /// </summary>
    void FreshCareType(int careType)
    {
        if (careType == 0)
        {
            sprCare.spriteName = SPR_LIMIT_NO;
        }
        else if (careType == 1)
        {
            sprCare.spriteName = SPR_LIMIT_ALL;
        }
        else if (careType == 2)
        {
            sprCare.spriteName = SPR_LIMIT_FRD;
        }
    }

    public void FreshUI(object param)
    {
        if (param == null)
        {
            return;
        }
        TabParam tab = param as TabParam;
        // The tab button's tabValue picks the tab: "1" shows the profile and "2" loads the
        // interactions; any other value only records selVal.
        this.selVal = tab.tabObj.GetComponent<YxTabButton>().tabValue;
        if ("1" == selVal)
        {
            ShowTab1();            
        }
        else if ("2" == selVal)
        {
            ShowTab2();            
        }
    }



    void ShowTab1()
    {
        GameTool.SetActive(objTab2, false);
        GameTool.SetActive(objTab1, true);
        CancelModify();
        // The tab 2 button is visible only for the owner's pet.
        GameTool.SetActive(tab2.gameObject, petData.IsMy);
    }

    CommonInputAblePair[] GetInputAblePair()
    {

        return new CommonInputAblePair[]
            {
                name
            };
    }


    void CancelModify()
    {
        name.CancelModify();
        sexChange.CancelModify();
        // Returns to display mode, showing the normal button row only for the owner and hiding the
        // edit row.
        GameTool.SetActive(objTab1Norm, petData.IsMy);
        GameTool.SetActive(objTab1Edit, false);
    }

    void ShowTab2()
    {
        GameTool.SetActive(objTab1, false);
        GameTool.SetActive(objTab2, true);
        InterDto dto = GameTool.GetDto<InterDto>();
        dto.petId = petData.m_PetId;
        dto.uiCallback = FreshInterDtoUI;
        // The list is filled later, when InterLogic calls FreshInterDtoUI.
        GetLogic<Com.Zalsafen.Game.Logic.InterLogic>().GetInterData(dto);
    }

    public void Modify()
    {
        name.ShowModify();
        sexChange.ShowModify();
        GameTool.SetActive(objTab1Norm, false);
        GameTool.SetActive(objTab1Edit, true);
    }


    public void OnSave()
    {
        // With no change detected, the panel just leaves edit mode.
        bool hasModify = HasModify();
        if (hasModify)
        {
            // An empty nickname is refused only when the name was edited.
            if (name.HasModify() && CommonUtils.IsEmpty(name.GetInputValue()))
            {
                TipMgr.i.Alert(string.Format(LocalLang.IS_NULL, LocalLang.NICK_NAME));
                return;
            }
            string hint = string.Empty;
            int needBone = 0;
            // The hint quotes the sex change cost, but needBone grows only when petData.changedSex
            // is already true: a pet with changedSex false costs 0, and one with it true costs 50.
            if (sexChange.HasModify())
            {
                hint = string.Format(LocalLang.MODIFY_PET_SEX_HINT, MODIFY_SEX_BONE);
                if (petData.changedSex)
                {
                    needBone = needBone + MODIFY_SEX_BONE;
                }
            }
            if (UserMgr.i.MyUserData.HasEnoughBone(needBone))
            {
                // There is nothing to pay, so the generic save prompt replaces the cost hint.
                if (needBone == 0)
                {
                    hint = LocalLang.SAVE_SET;
                }
                TipMgr.i.Confirm(LocalLang.HINT, hint, LocalLang.CONFIRM, CallConfirmSave, null, LocalLang.CANCEL, CallCancelSave, null);
            }
            else
            {
                // When bones are short, the alert shows the hint with the balance and the cost,
                // and the edits are discarded.
                TipMgr.i.Alert(hint + "\n" + string.Format(LocalLang.BUY_USE_BONE_LACK, UserMgr.i.MyUserData.moneyData.TotalBone, needBone));
                CancelModify();
            }
        }
        else
        {
            CancelModify();
        }
    }

    void CallCancelSave(object obj)
    {        
        CancelModify();
    }

    void CallConfirmSave(object obj)
    {
        PetDto dto = GameTool.GetDto<PetDto>();
        dto.petData = petData;
        // The widgets themselves go into the dto, not just their values; the saved name and sex
        // are written back to petData only in SaveSuccess.
        dto.sexChange = sexChange;       
        dto.nickyNamePair = name;		
        dto.uiCallback = FreshPetDtoUI;
        GetLogic<Com.Zalsafen.Game.Logic.PetLogic>().SavePetInfo(dto);
    }

    bool HasModify()
    {
        if (sexChange.HasModify())
        {
            return true;
        }
        else
        {
            sexChange.ShowModify();
        }
        if (name.HasModify())
        {
            return true;
        }
        return false;
    }

    public void FreshPetDtoUI(BaseDto dto)
    {
        PetDto pet = dto.ParseDto<PetDto>();
        if (!pet.IsSuccess)
        {
            return;
        }

        // Command "4" is the reply to an info save; "14" is the reply to a care type change, whose
        // value is stored on petData before the sprite is redrawn.
        switch (pet.cmd)
        {
            case "4":
                SaveSuccess();
                break;
            case "14":
                petData.careType = pet.careType;
                FreshCareType(petData.careType);
                break;
        }
    }

    public void FreshInterDtoUI(BaseDto dto)
    {
        InterDto inter = dto.ParseDto<InterDto>();
        if (!inter.IsSuccess)
        {
            return;
        }
        switch (inter.cmd)
        {
            // All three commands redraw the list; the remove request from InterWrapItem also lands
            // here.
            case "3":
            case "1":
            case "16":
                FreshTab2(inter);
                break;
        }
    }

    void FreshTab2(InterDto interDto)
    {
        if (interDto != null)
        {
            InterRecord interRecord = InterMgr.i.GetRecord();
            // Interactions are keyed by pet id; a pet with no entry gets an empty list, so old
            // rows are cleared.
            if (interRecord.interDict.ContainsKey(interDto.petId))
            {
                this.uiWrapContent.ItemList = interRecord.interDict[interDto.petId].Values;
            }
            else
            {
                this.uiWrapContent.ItemList = new List<YxWrapItemData>();
            }
        }        
    }

    void SaveSuccess()
    {
        name.SaveSucc();
        // SaveSucc commits each widget first, so the values read back are the new ones, and later
        // cancels restore them instead of the old ones.
        petData.m_NickName = name.GetValue();
        sexChange.SaveSucc();
        petData.m_Gender = sexChange.GetNewSex();
        // The edit controls are reset only if tab 1 is still the selected tab.
        if (this.selVal == tab1.tabValue)
        {
            GameTool.SetActive(objTab1Norm, petData.IsMy);
            GameTool.SetActive(objTab1Edit, false);
        }
    }
	
	void Start () 
	{
        Init(petData);
	}
	
	void Update () 
	{

	}

    public void VisitPartner()
    {
        // Close runs first, so the panel shuts even when there is no partner to visit.
        Close();
        if (petData.partner != null)
        {
            UserMgr.i.VisitBypetId(petData.partner.m_PetId);
        }
    }
    public void VisitFather()
    {
        Close();
        if (petData.parents.Count >= 2)
        {
            UserMgr.i.VisitBypetId(petData.parents[1].m_PetId);
        }
    }
    public void VisitMother()
    {
        Close();
        if (petData.parents.Count >= 1)
        {
            UserMgr.i.VisitBypetId(petData.parents[0].m_PetId);
        }
    }

    public void OnClickDownTab(GameObject obj)
    {
        
    }
    public void OnClickUpTab(GameObject obj)
    {
        
    }

    public void OnClickSend()
    {
        TimeSpan span = BaseData.nowServerDateTime - petData.m_lastTransferTime;
        if (span.TotalHours < 24)
        {
            // This gives the minutes left of the 24-hour wait: after 20.5 hours span.TotalMinutes
            // is 1230, which leaves 210, so hour is 3 and min is 30; zero parts are left out of
            // the text.
            int canSendMin = 1440 - (int)span.TotalMinutes;
            int hour = canSendMin / 60;
            int min = canSendMin - hour * 60;
            string minDesc = string.Empty;
            if (hour > 0)
            {
                minDesc = minDesc + hour + LocalLang.HOUR;
            }
            if (min > 0)
            {
                minDesc = minDesc + min + LocalLang.MINITE;
            }
            TipMgr.i.Alert(string.Format(LocalLang.CANNOT_SEND_PET, minDesc));
        }
        else
        {
            TipMgr.i.Confirm(string.Format(LocalLang.ADOPT_HINT, petData.m_NickName), CallBackConfirmSend);
        }
    }

    public void CallBackConfirmSend(object param)
    {
        // Confirming only shows the pet's send code; no request is sent here.
        TipMgr.i.Alert(string.Format(LocalLang.ADOPT_NUM_HINT, petData.sendCode));
    }

    public void OnClickCare()
    {
        // Cycles the care type 0 → 1 → 2 → 0; the next value reaches the confirm callback as its
        // parameter.
        int nowCareType = (petData.careType + 1) % 3;
        if (nowCareType == petData.careType)
        {
            return;
        }
        TipMgr.i.Confirm(string.Format(LocalLang.CHANGE_CARE_STATE_HINT, GetCareStr(petData.careType), GetCareStr(nowCareType)), CallBackClickCare, nowCareType);
    }

    public void OnClickDonate()
    {
        // Donation needs at least two visible pets for the user and the pet at PET_DONATE_LEVEL or
        // higher.
        if (UserMgr.i.MyUserData.GetAllVisablePetCnt(false) < 2)
        {
            TipMgr.i.Alert(LocalLang.DONATE.CANNOT_OPEN_DONATE);
            return;
        }
        if (petData.level < PetConst.PET_DONATE_LEVEL)
        {
            TipMgr.i.Alert(string.Format(LocalLang.DONATE.CANNOT_DONATE_PET, PetConst.PET_DONATE_LEVEL));
            return;
        }
		TipMgr.i.Confirm(string.Format(LocalLang.DONATE.DONATE_PET, petData.m_NickName), DoDonate);
    }

	void DoDonate(object param) {
		Close();
		PetDonateUI.OpenUI(petData);
	}

    string GetCareStr(int careType)
    {
        string realStr = string.Empty;
        if (careType == 1)
        {
            realStr = LocalLang.FORBID_CARE;
        }
        else if (careType == 2)
        {
            realStr = LocalLang.LIMIT_FRD;
        }
        else if (careType == 0)
        {
            realStr = LocalLang.NO_LIMIT;
        }
        return realStr;
    }

    void CallBackClickCare(object param)
    {
        int nowCareType = (int)param;
        // The sprite changes before the server answers; petData.careType is updated only when the
        // reply reaches FreshPetDtoUI.
        FreshCareType(nowCareType);
        PetDto dto = GameTool.GetDto<PetDto>();
        dto.careType = nowCareType;
        dto.petId = petData.m_PetId;
        dto.uiCallback = FreshPetDtoUI;
        GetLogic<Com.Zalsafen.Game.Logic.PetLogic>().ChangeCareType(dto);
    }

    public void OnClickGetToHome()
    {
        // Care type 1 forbids taking the pet, type 2 allows it only to the owner's friends, and
        // the visited user's main pet can never be taken.
        if (petData.careType == 1)
        {
            TipMgr.i.Alert(LocalLang.FORBID_CARE);
            return;
        }
        else if (petData.careType == 2 && !FrdMgr.i.ContainsFrd(petData.userId))
        {
            TipMgr.i.Alert(LocalLang.LIMIT_FRD);
            return;
        }
		if (petData.m_PetId == UserMgr.i.VisitData.m_nMainPetID) {
			TipMgr.i.Alert(LocalLang.CANNT_GET_MAIN_PET);
			return;
		}

        TipMgr.i.Confirm(string.Format(LocalLang.GET_TO_HOME_HINT, GET_TO_HOME_BONE, petData.m_NickName), CallbackConfirmGetToHome);
    }

    void CallbackConfirmGetToHome(object param)
    {
        PetDto dto = new PetDto();
        dto.userId = UserMgr.i.MyUserId;
        dto.tUserId = petData.userId;
        dto.tPetId = petData.m_PetId;
        GameBridge.logicMgr.GetLogic<Com.Zalsafen.Game.Logic.PetLogic>().AdoptUserPets(dto);
    }

    public void HideAllBtns()
    {
        // Only tab 2 has interaction rows; every InterWrapItem among the wrap children has its
        // buttons hidden.
        if ("2" == this.selVal)
        {
            for (int i = 0; i < uiWrapContent.mChildren.Count; i++)
            {
                YxWrapItemAttr attr = uiWrapContent.mChildren[i];
                if (attr is InterWrapItem)
                {
                    (attr as InterWrapItem).OnDisplayBtns(false);
                }
            }
        }
    }
}
