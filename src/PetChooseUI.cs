/*
 * Drives the first-pet adoption screen: a pet list whose selection callback switches to a name and
 * gender form, followed by a request to PetLogic. The static i is set in Awake so other code can
 * reach the live screen. A flag blocks repeat submits until OnAdoptPetsCallBack runs; on success
 * the screen removes itself and shows the main UI and the house lobby. Update spins the list's
 * rotatePet while a rotation is held.
 */
using UnityEngine;

using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;

public class PetChooseUI : YxBaseUI {

	public PetsChooseWrapItemAttr wrapContent;

	public UIInput inputPetsName;

	public UIToggle toggleBoy;
	public UIToggle toggleGirl;

	public UILabel lblBtnBack;
	public UILabel lblBtnOK;

	public Transform panelChoosPets;
	public Transform panelInputPetsInfo;
	public UISprite petIcon;

	bool isRotatingPet = false;
	bool isClickedOk   =  false;
    /// <summary>
    /// The pet type picked in OnClickAdopt, sent with the adopt request.
    /// </summary>
    int petsType;

    public int rotateSpeed = 30;
    /// <summary>
    /// The sex code sent to the server: 1 when the boy toggle is on, 2 otherwise; it starts at 2.
    /// </summary>
    private int petsSex = 2;

	static PetChooseUI _ins;
	public static PetChooseUI i {
		get {
			return _ins;
		}
	}

	void Awake() {
		_ins = this;
	}

	void Start() {
		FreshLanguage();
		lblBtnBack.text = LocalLang.BACK;
		lblBtnOK.text = LocalLang.OKBTN;

		inputPetsName.defaultText = LocalLang.INPUT_HERE;

		panelChoosPets.gameObject.SetActive(true);
		panelInputPetsInfo.gameObject.SetActive(false);
        InitPets();
	} 

	public static void OpenUI() {
		UIParent.AddUIToLayer<PetChooseUI>(UILayerDef.MiddleLayer,false , null, null);
	}

	public void OnClickAdopt(object param) {
		panelChoosPets.gameObject.SetActive(false);
		panelInputPetsInfo.gameObject.SetActive(true);

        PetsChooseItemData itemData = param as PetsChooseItemData;
        PetTypeData type = PetTypeCfgMgr.i.GetDataById(itemData.type);
        this.petsType = itemData.type;
        petIcon.spriteName = GameTool.GetPetIconSpriteName(itemData.type);
        }

	public void OnClickPetsBtnOK() {
        DebugTool.Log("[LoginUI.OnClickPetsBtnOK] " + inputPetsName.value);
		if (CommonUtils.IsEmpty(inputPetsName.value)) {
			TipMgr.i.Alert(LocalLang.INPUT_NAME);
			return;
		}

		if (!toggleBoy.value && !toggleGirl.value) {
			TipMgr.i.Alert(LocalLang.SEL_GENDER);
			return;
		}

		// Checked after validation, so a rejected form never sets the flag; it stays set until the
		// callback clears it, which drops repeated taps while the request is pending.
		if (isClickedOk) {
			return;
		}
		isClickedOk = true;
                
        PetDto dto = new PetDto();
        dto.petName = inputPetsName.value;
        dto.sex = petsSex;
        dto.type = petsType;
        dto.uiCallback = OnAdoptPetsCallBack;
        GetLogic<PetLogic>().ChoosePets(dto);
	}

    public void OnAdoptPetsCallBack(BaseDto dto)
    {
        // Cleared before the failure check so the user can retry after a failed request.
        isClickedOk = false;
        if (dto.IsFail)
        {
            return;
        }

        UIParent.RemoveUI<PetChooseUI>();
        GameBridge.logicMgr.GetLogic<Com.Zalsafen.Game.Logic.LoadLogic>().ChoosePetsCallBack();

        MainUI.i.gameObject.SetActive(true);
        MenuUI.i.gameObject.SetActive(true);
        House.i.chkBG(true);
        House.i.EnterFloor1Lobby();
    }

    void InitPets() {
        wrapContent.call = OnClickAdopt;
	}

	public override void FreshLanguage() {
		base.FreshLanguage();

		GameTool.SetUILabelFont(new UILabel[]{lblBtnOK, lblBtnBack});
		GameTool.SetInputFont(new UIInput[]{inputPetsName});
	}

	public void OnClickReturn() {
		panelChoosPets.gameObject.SetActive(true);
		panelInputPetsInfo.gameObject.SetActive(false);

		wrapContent.ai.ResetAI();
		wrapContent.ai.SetAI("select", true);
		InitPets();
	}

	public void OnToggleBoy() {
        // Each toggle handler derives the sex from its own toggle, so whichever toggle changed
        // last decides: turning Boy off yields 2, and turning Girl off yields 1.
        petsSex = toggleBoy.value ? 1 : 2;
	}

	public void OnToggleGirl() {
        petsSex = toggleGirl.value ? 2 : 1;
	}

    public void Update() {
		if (isRotatingPet && wrapContent.rotatePet != null) {
            // Transform.Rotate takes degrees, so at a rotateSpeed of 30 the pet turns 30 degrees
            // per second about the world up axis; RotateLeft's -30 turns it the other way.
            wrapContent.rotatePet.transform.Rotate(Vector3.up, Time.deltaTime * rotateSpeed, Space.World);
        }
    }

    public void RotatePet(GameObject obj) {
        rotateSpeed = 30;
        isRotatingPet = true;
    }

    public void RotateLeft() {
        rotateSpeed = -30;
        isRotatingPet = true;
    }

    public void EndRotatePet(GameObject obj) {
        isRotatingPet = false;
    }
}
