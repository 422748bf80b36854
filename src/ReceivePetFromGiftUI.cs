/*
 * Shows the pet from a received gift and lets the player name it, pick its sex and claim it.
 * OpenUI adds the panel on the top layer and stores the gift statically. Start sets the texts,
 * shows the item description and spawns a preview pet under tfPetParent. OnClickOK checks the
 * adoption limit, then sends a PetDto to PetLogic. ReceivePetCallBack spawns the claimed pet in
 * the scene and closes the panel.
 */
using System;
using System.Collections;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;

/// <summary>
/// 礼物里面接收宠物的页面
/// </summary>
public class ReceivePetFromGiftUI : YxBaseUI
{

    public UIInput inputPetsName;
    public UILabel lblPetsDes;
    public UIToggle toggleBoy;
    public UIToggle toggleGirl;
    public UILabel lblBtnBack;
    public UILabel lblBtnOK;
    public Transform tfPetParent;
    public UISprite boySprite;
    public UISprite girlSprite;

    private int petsType;
    //是否可以点击OK，防止连续点击
    private bool isClickedOk = false;

    //宠物性别
    private int petsSex = 2;
    private static GiftData data;

    private static ReceivePetFromGiftUI _i;
    public static ReceivePetFromGiftUI i { get { return _i; } }

    private void Awake()
    {
        _i = this;
    }

    // Use this for initialization
    void Start()
    {
        FreshLanguage();
        lblBtnBack.text = LocalLang.BACK;
        lblBtnOK.text = LocalLang.OKBTN;
        inputPetsName.defaultText = LocalLang.INPUT_HERE;
        FreshUI();
        InitPets();
    }

    public static void OpenUI(GiftData giftData)
    {
        UIParent.AddUIToLayer<ReceivePetFromGiftUI>(UILayerDef.TopLayer, false);
        // data is set after the panel is added but is read first in Start, which runs after
        // instantiation returns.
        data = giftData;
    }

    /// <summary>
    /// 刷新语言
    /// </summary>
    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(lblBtnOK, lblBtnBack, lblPetsDes);
        GameTool.SetInputFont(inputPetsName);
    }

    public void OnClickOK()
    {
        // Free slots are maxAdoptNumber minus visible pets. For example, a limit of 5 with 5 pets
        // gives 0, so a notice shows and nothing is sent.
        int leftAdptN = UserMgr.i.MyUserData.maxAdoptNumber - UserMgr.i.MyUserData.GetAllVisablePetDatas(true).Count;
        if (leftAdptN <= 0)
        {
            NoticeUI.INote(LocalLang.BUP_PET_NOT_SPACE);
            return;
        }
        if (this.isClickedOk)
        {
            return;
        }
        // Set before the request so that repeat taps return early; the capacity check above still
        // runs on every tap.
        this.isClickedOk = true;

        PetDto dto = new PetDto();
        dto.petName = inputPetsName.value;
        dto.sex = petsSex;
        dto.itemId = ReceivePetFromGiftUI.data.itemId;
        dto.GiftId = ReceivePetFromGiftUI.data.id;
        dto.uiCallback = ReceivePetCallBack;
        GameBridge.yxClient.logicMgr.GetLogic<PetLogic>().ReceiveGiftPet(dto);
    }

    public void OnToggleBoy()
    {
        // Sex codes are 1 for boy and 2 for girl, and 2 is the value before any toggle.
        petsSex = toggleBoy.value ? 1 : 2;
    }

    public void OnToggleGirl()
    {
        petsSex = toggleGirl.value ? 2 : 1;
    }

    public void FreshUI()
    {
        if (ReceivePetFromGiftUI.data == null)
            return;
        lblPetsDes.text = ItemMgr.i.GetStdItem(ReceivePetFromGiftUI.data.itemId).des;
    }

    public void InitPets()
    {
        PetTypeData goData = PetTypeCfgMgr.i.GetDataByItemId(ReceivePetFromGiftUI.data.itemId);
        if (goData == null)
            return;
        // The preview pet is built from the item's pet type, then placed at a fixed offset and
        // turned -90 degrees about the vertical axis.
        GameObject petsChild = PetFactory.GeneratePetByType((int)goData.m_petType, tfPetParent, true);

        petsChild.transform.localPosition = new Vector3(-40, 0, 6);
        petsChild.transform.localEulerAngles = new Vector3(0, -90, 0);

        //这句一定要写
        LayerTool.SetLayer(petsChild.transform, tfPetParent.gameObject.layer);

        // GiftDog is set before ResetAI so that the reset runs with it already set.
        NNPetAI petAI = petsChild.GetComponent<NNPetAI>();
        petAI.GiftDog = true;
        petAI.ResetAI();

    }

    public void ReceivePetCallBack(object param)
    {
        if (param is PetDto)
        {
            PetDto dto = param as PetDto;
            // The new pet's id comes from pets_id inside the reply's pets_data table, and
            // PetDataMgr must already hold that pet's data.
            int petId = CommonUtils.GetVal<int>(dto.resposeJSON.GetRecd<Hashtable>("pets_data"), "pets_id");
            // view data server
            PetData petData = PetDataMgr.i.GetPetData(petId);
            string petKey = petData.PetKey;
            // acture pet show
            GameObject petObj = PetFactory.GeneratePetByData(petData, PetAICtrl.i.transform, 1f, true, true);
            // The claimed pet is parented to PetAICtrl and placed at its screen-centre position.
            petObj.transform.localPosition = PetAICtrl.i.GetSceenCenterPos();
            NNPetAI petAi = petObj.transform.GetComponent<NNPetAI>();
            petAi.ResetAI();

            // bind by key
            PetAICtrl.i.Bind(petKey, petObj);
            PetAICtrl.i.ResetPetIdx();
            CloseUI();
        }
    }

    void Destroy()
    {
        data = null;
        _i = null;
    }

    public void GC()
    {
        data = null;
        _i = null;
    }

    public void CloseUI()
    {
        UIParent.RemoveUI<ReceivePetFromGiftUI>();
    }
}
