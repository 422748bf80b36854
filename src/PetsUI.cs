/*
 * Shows one pet's status panel: name, level, gender, icon, experience, and four need bars for
 * hunger, thirst, cleanliness and mood. Each bar gets a background sprite chosen from its value.
 * Assigning dogData, directly or through OnSelectDogChanged, activates the panel, redraws
 * everything and schedules CloseUI to hide it after 10 seconds. FreshValues updates only the
 * numbers while the same pet is shown. The train and photo clicks hide the panel and pass the pet
 * to PracticeUI or PetInfoUI.
 */
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Const;
using Com.Zalsafen.Game.Tool;
using System;
using UnityEngine;

public class PetsUI : YxBaseUI {
    [SerializeField]
    private UILabel dogName;
    [SerializeField]
    private UILabel dogLvl;
    [SerializeField]
    private UISprite dogSex;
    [SerializeField]
    private UISprite dogState;

    public UISprite petIcon;
    public UISprite sexSprite;
    public UIProgressBar expBar;

    [SerializeField]
    private UIProgressBar hungerBar;

    [SerializeField]
    private UIProgressBar thirstyBar;

    [SerializeField]
    private UIProgressBar cleanlinessBar;

    [SerializeField]
    private UIProgressBar happynessBar;

    public GameObject objTrain;
    private Int32 startTicket;


    private const String SPRITE_FULL_STATE = "fullState";
    private const String SPRITE_NOT_FULL_STATE = "notFullState";
    private const String SPRITE_LOW_STATE = "lowState";
    public UISprite spriteCleanBg;
    public UISprite spriteHungerBg;
    public UISprite spriteThirstyBg;
    public UISprite spriteEmotionBg;
    public GameObject objQingChunYongZhu;
    private PetData _petsData;
    public PetData dogData {
        get {
            return _petsData;
        }
        // A null value keeps the previously stored pet, and FreshUI still redraws it. FreshUI
        // reads _petsData, so the first assignment must not be null.
        set {
            if (value != null) {
                startTicket = System.Environment.TickCount;
                _petsData = value;
            }
            FreshUI();
        }
    }
    private void FreshUI() {
        SetAwake(true);
        // The pending close is cancelled before a new one is scheduled, so each refresh gets a
        // full 10 seconds. An older timer would otherwise hide the panel early.
        if (IsInvoking("CloseUI")) {
            CancelInvoke("CloseUI");
        }
        Invoke("CloseUI", 10f);
        startTicket = System.Environment.TickCount;
        dogState.spriteName = _petsData.m_emotion.GetStageName();

        hungerBar.value = _petsData.m_eat.GetPercent();
        thirstyBar.value = _petsData.m_drink.GetPercent();
        cleanlinessBar.value = _petsData.m_clean.GetPercent();
        happynessBar.value = _petsData.m_emotion.GetPercent();
        FreshLanguage();
        InitTxt();
        GameTool.SetActive(objTrain, _petsData.ShowPractice());
        petIcon.spriteName = GameTool.GetPetIconSpriteName(_petsData);
        // Gender "1" selects the "nan" sprite, and any other value selects "nv".
        sexSprite.spriteName = _petsData.m_Gender == "1" ? "nan" : "nv";

        expBar.value = _petsData.lvlExpPercent;
        dogName.text = _petsData.m_NickName;
        // This object is shown while m_bGrow is false.
        objQingChunYongZhu.SetActive(!_petsData.m_bGrow);
        FreshSpriteBg();
    }
    void CloseUI()
    {
        SetAwake(false);
    }
    private void InitTxt() {
        dogLvl.text = _petsData.level.ToString();
    }

    public override void FreshLanguage() {
        base.FreshLanguage();
        GameTool.SetUILabelFont(dogLvl);
    }
    /// <summary>
    /// Below 0.3 is low, 0.3 to 0.6 inclusive is not full, and above 0.6 is full. For example, 0.29
    /// gives lowState, 0.6 gives notFullState and 0.61 gives fullState. The same thresholds apply
    /// to all four bars.
    /// </summary>
    private void FreshSpriteBg() {
        if (0.3f > hungerBar.value) {
            spriteHungerBg.spriteName = SPRITE_LOW_STATE;
        } else if (0.3f <= hungerBar.value
        && 0.6f >= hungerBar.value) {
            spriteHungerBg.spriteName = SPRITE_NOT_FULL_STATE;
        } else {
            spriteHungerBg.spriteName = SPRITE_FULL_STATE;
        }

        if (0.3f > thirstyBar.value) {
            spriteThirstyBg.spriteName = SPRITE_LOW_STATE;
        } else if (0.3f <= thirstyBar.value
        && 0.6f >= thirstyBar.value) {
            spriteThirstyBg.spriteName = SPRITE_NOT_FULL_STATE;
        } else {
            spriteThirstyBg.spriteName = SPRITE_FULL_STATE;
        }

        if (0.3f > cleanlinessBar.value) {
            spriteCleanBg.spriteName = SPRITE_LOW_STATE;
        } else if (0.3f <= cleanlinessBar.value
        && 0.6f >= cleanlinessBar.value) {
            spriteCleanBg.spriteName = SPRITE_NOT_FULL_STATE;
        } else {
            spriteCleanBg.spriteName = SPRITE_FULL_STATE;
        }

        if (0.3f > happynessBar.value) {
            spriteEmotionBg.spriteName = SPRITE_LOW_STATE;
        } else if (0.3f <= happynessBar.value
        && 0.6f >= happynessBar.value) {
            spriteEmotionBg.spriteName = SPRITE_NOT_FULL_STATE;
        } else {
            spriteEmotionBg.spriteName = SPRITE_FULL_STATE;
        }
    }
    /// <summary>
    /// The argument is used only for the id check, and the values are read from the stored
    /// _petsData. Name, icon, gender and the close timer are left as they are.
    /// </summary>
    public void FreshValues(PetData petsData) {
        if (_petsData.m_PetId != petsData.m_PetId) {
            return;
        }
        dogLvl.text = _petsData.level.ToString();
        dogState.spriteName = _petsData.m_emotion.GetStageName();
        hungerBar.value = _petsData.m_eat.GetPercent();
        thirstyBar.value = _petsData.m_drink.GetPercent();
        cleanlinessBar.value = _petsData.m_clean.GetPercent();
        happynessBar.value = _petsData.m_emotion.GetPercent();
        expBar.value = _petsData.lvlExpPercent;
        FreshSpriteBg();
    }

    void Awake() {
        startTicket = System.Environment.TickCount;
    }
    private void OnDestroy() {
    }

    /// <summary>
    /// A null pet is ignored, so the panel keeps its current pet.
    /// </summary>
    void OnSelectDogChanged(NNPetAI petAI) {
        if (petAI == null) {
            return;
        }
        dogData = petAI.basePetScript.mPetData;
    }
    public void SetAwake(Boolean awake) {
        gameObject.SetActive(awake);
    }
    /// <summary>
    /// After OpenUI, PracticeUI.i is checked again, and the pet is handed over only if an instance
    /// now exists.
    /// </summary>
    void OnClickTrain() {
        DebugTool.Log("点击训练狗狗按钮");
        SetAwake(false);
        if (PracticeUI.i == null) {
            PracticeUI.OpenUI();
        }
        if (PracticeUI.i != null) {
            PracticeUI.i.OpenSelectUI(_petsData);
        }
    }
    void OnClickDogPhoto() {
        DebugTool.Log("点击狗狗头像");
        SetAwake(false);
        PetInfoUI.Open(_petsData);
    }

}
