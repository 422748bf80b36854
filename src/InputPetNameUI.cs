/*
 * Shows a screen for naming a pet that is being adopted for a baby, then sends the adoption
 * request. The static OpenUI stores the baby and pet data in static fields before adding the
 * screen to the middle layer, and Start reads them to fill the labels, icons and input. Confirm
 * rejects an empty or unchanged name, sends a BabyDto to BabyLogic.Adopt with FreshUI as its
 * callback, and closes the screen. On a successful reply the adopted pet is added to the user data
 * and spawned in the sitting room. Close goes back to pet selection for the same baby.
 */
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using System;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Dto;
using UnityEngine;

public class InputPetNameUI : YxBaseUI
{
    /// <summary>
    /// Backing field for i; GC sets it back to null whenever the screen closes.
    /// </summary>
    public static InputPetNameUI _i;
    public static InputPetNameUI i{ get{ return _i; } }

    /// <summary>
    /// Static so that OpenUI can pass the pair to the instance UIParent creates, which reads them
    /// later in Init.
    /// </summary>
    private static PetData petData;
    private static BabyData babyData;

    public UILabel labDesc;
    public UILabel labMixedDegree;

    public UISprite icon;
    public UISprite sex;
    public UIInput input;
    public GameObject btn;

    public UILabel labSex;
    public UILabel labBlood;
    public UILabel labName;

    private const string SPR_NAME_NV = "38";
    private const string SPR_NAME_NAN = "37";



    public static void OpenUI(BabyData babyData,PetData petData)
    {
        // If either argument is null, no screen is opened and the stored data from the previous
        // call stays as it was.
        if (petData == null || babyData == null)
            return;
        InputPetNameUI.petData = petData;
         InputPetNameUI.babyData = babyData;
         UIParent.AddUIToLayer<InputPetNameUI>(UILayerDef.MiddleLayer);
      
    }



	void Start ()
    {
        Init();
	}

    void Init()
    {
        FreshLanguage();
        labDesc.text = LocalLang.NAME_DES;
        GameTool.SetPetBlood(petData, labBlood,labMixedDegree);
        icon.spriteName = GameTool.GetPetIconSpriteName(petData);
        sex.spriteName = GetPetSexIconSpriteName(petData);
        // The input starts out holding the prompt text itself, which is why OnClickConfirm treats
        // that exact text as "no name entered".
        input.value = LocalLang.INPUT_NAME;
        labName.text = LocalLang.NEW_NAME + "：";
         labSex.text = LocalLang.GENDER;
        GameTool.SetBtnText(btn, LocalLang.CONFIRM);

    }
    /// <summary>
    /// Only m_Gender "1" gives SPR_NAME_NAN; "2", any other value and null data all give
    /// SPR_NAME_NV.
    /// </summary>
    public static string GetPetSexIconSpriteName(PetData data)
    {

        if (data == null)
        {
            return SPR_NAME_NV;
        }
        else
        {
            if ("1" == data.m_Gender)
            {
                return SPR_NAME_NAN;
            }
            else if ("2" == data.m_Gender)
            {
                return SPR_NAME_NV;
            }
            else
            {
                return SPR_NAME_NV;
            } 
        }

    }


    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(new UILabel[] {labDesc, labMixedDegree,labBlood, labName, labSex });
        GameTool.SetBtnFont(new GameObject[] {btn });
        GameTool.SetInputFont(new UIInput[] { input });
    }

    void Update()
    {
    }
    public void OnClickConfirm()
    {
        // Rejects a blank name and the untouched prompt text, and shows that same prompt as the
        // notice.
        if (GameTool.isEmpty(input.value) || input.value == LocalLang.INPUT_NAME)
        {
            NoticeUI.INote(LocalLang.INPUT_NAME);
            return;
        }

        BabyDto dto = GameTool.GetDto<BabyDto>();
        dto.uiCallback = FreshUI;
        dto.babyId = babyData.babyId;
        dto.petId = petData.m_PetId;
        dto.petName = input.value;
        GetLogic<Com.Zalsafen.Game.Logic.BabyLogic>().Adopt(dto);
        // The screen closes straight after the request is sent, without waiting for the reply.
        GC();
    }

    /// <summary>
    /// Applies the adoption locally only when the reply succeeds and carries adoptPetData: the pet
    /// is added to the user data, placed in the sitting room, and BabyMgr re-checks.
    /// </summary>
    public override void FreshUI(BaseDto dto)
    {
        if (dto.IsSuccess)
        {
            BabyDto adoptDto = dto as BabyDto;
            if (adoptDto.adoptPetData != null)
            {
                UserMgr.i.MyUserData.AddPetData(adoptDto.adoptPetData);
                PetAICtrl.i.GenPetAtSittingRoom(adoptDto.adoptPetData);
                BabyMgr.i.Check();
            }
        }
    }
    void GC()
    {
        _i = null;
        GameTool.SetActive(gameObject, false);
        UIParent.RemoveUI<InputPetNameUI>();
    }
    public void OnClose()
    {
        // Reopens pet selection with the stored baby before this screen removes itself.
        SelectPetUI.OpenUI(babyData);
        GC();
    }


}
