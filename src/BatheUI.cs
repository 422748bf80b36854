/*
 * Runs the full-screen pet bathing screen. The static OpenUI hides the other screens, binds the
 * current pet as the bath pet and enters bath mode. Start then attaches particles to that pet,
 * asks the bag for shampoo and brush, and begins washing. Bathing has three steps, wash, water and
 * brush, and only one of isWash, isWater or isBrush is set at a time. Water and brush unlock as
 * the pet's clean deficit shrinks relative to reducedClean. CallToBathe and StopBathe forward the
 * active step to the pet script, Update redraws the clean bars once a second, and CloseUI undoes
 * what OpenUI changed.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using Com.Zalsafen.Common.Tool;  
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Manager;
using System;
public class BatheUI : YxBaseUI
{

    /// <summary>
    /// Reapplies the localized font to lblInfo after the base refresh; Awake calls this once.
    /// </summary>
    public override void FreshLanguage()
    {
        base.FreshLanguage();

        GameTool.SetUILabelFont(new UILabel[] { lblInfo });
    }

    #region static fun
    /// <summary>
    /// Static because OpenUI sets it before any instance exists; Start later reads it to build
    /// particles on the pet.
    /// </summary>
    private static GameObject bathPet;

    /// <summary>
    /// Adds the screen and hides PracticeUI, MenuUI, the MainUI and PetsUI children and the right
    /// anchor of UserUI. CloseUI reverses these steps. Unity runs Start after this method returns,
    /// so the bathPet assignment in InitBathPetAI is already in place when Start reads it.
    /// </summary>
    public static void OpenUI()
    {
        UIParent.AddUIToLayer<BatheUI>(UILayerDef.FullScreenLayer);

        UIParent.HideUI<PracticeUI>();
        UIParent.HideUI<MenuUI>();
        Transform uitransform = UIParent.GetUIObject<MainUI>();
        if (uitransform != null)
        {
            uitransform.FindChild("MainUI").gameObject.SetActive(false);
            uitransform.FindChild("PetsUI").gameObject.SetActive(false);
            Transform userui = uitransform.FindChild("UserUI");
            if (userui != null)
            {
                userui.gameObject.SetActive(true);
                userui.FindChild("UserAncher").FindChild("Right").gameObject.SetActive(false);
            }
        }

        if (UIParent.GetUI<InterUI>() != null)
        {
            UIParent.RemoveUI<InterUI>();
        }
        // Binds whichever pet the AI controller has current as the bath pet, then switches the
        // controller into bath mode.
        InitBathPetAI(PetAICtrl.i.CurrPetAI.mPetData);

        PetAICtrl.i.EnterBathMode();
    }

    /// <summary>
    /// Overwrites the static pet that Start hands to InitBathPet.
    /// </summary>
    private static void SetBathPet(GameObject obj)
    {
        bathPet = obj;
    }
    #endregion

    /// <summary>
    /// Singleton set in Awake; Wash and Brush reach the particle fields through it.
    /// </summary>
    private static BatheUI _i;
    public static BatheUI i
    {
        get { return _i; }
    }

    private static int mIndex = -1;

    #region ui button
    public GameObject prefabParticles;
    public GameObject btnSwitchPet;
    public GameObject btnChangeFoam;
    public GameObject btnChangeBrush;
    public GameObject btnExit;

    /// <summary>
    /// Instance of prefabParticles parented to the bath pet. CloseUI and DoSwitchPet destroy it,
    /// and InitBathPet builds a new one for each pet.
    /// </summary>
    private GameObject partcleParent;
    #endregion

    #region ui flag
    public GameObject flagWash;
    public GameObject flagWater;
    public GameObject flagBrush;
    public GameObject flagWashEmpty;
    public GameObject flagBrushEmpty;
    #endregion

    #region particles
    /// <summary>
    /// These five particle fields are looked up by child name under partcleParent in InitBathPet.
    /// </summary>
    [HideInInspector]
    public ParticleSystem partcle;
    [HideInInspector]
    public ParticleSystem partclePao;
    [HideInInspector]
    public ParticleSystem particleFog;
    [HideInInspector]
    public ParticleEmitter particleWater;
    [HideInInspector]
    public ParticleSystem particleSpark;
    #endregion

    #region control value
    /// <summary>
    /// Accumulates frame time so that Update redraws the clean bars only once per second.
    /// </summary>
    private float timer = 0f;
    /// <summary>
    /// isWash, isWater and isBrush mark the selected step. Wash, Water and Brush each set one of
    /// them and clear the other two.
    /// </summary>
    [HideInInspector]
    public bool isWash = false;
    [HideInInspector]
    public bool isInWashing = false;
    [HideInInspector]
    public bool isWater = false;
    [HideInInspector]
    public bool isInWatering = false;
    [HideInInspector]
    public bool isBrush = false;
    [HideInInspector]
    public bool isInBrushing = false;
    /// <summary>
    /// Pairs CallToBathe with StopBathe, so a repeated start or stop call is ignored until the
    /// opposite call comes.
    /// </summary>
    private bool isCallingToBath = false;
    #endregion

    private BasePetScript petScript = null;

    #region update ui dispaly
    public UISprite sprThumb;
    public Transform subThumb;
    public UISprite subSprThumb;
    public UILabel lblInfo;
    public UITexture sprShampoo;
    public UITexture sprHairBrush;
    public UISprite sprStepFlag;
    public UISprite sprWater;

    /// <summary>
    /// Grey tint built from HSV in Awake, applied to the water and brush icons while their step is
    /// locked.
    /// </summary>
    private Color forbidColor;
    [HideInInspector]
    private int fixedWaterWorldZ = 5;
    [HideInInspector]
    private int validMinWaterLocalX = -19;
    [HideInInspector]
    private int validMaxWaterLocalX = 32;
    /// <summary>
    /// Local-space bounds that clamp the water emitter: x between -52 and 52, y between 70 and 100.
    /// </summary>
    [HideInInspector]
    private int minWaterLocalX = -52;
    [HideInInspector]
    private int maxWaterLocalX = 52;
    [HideInInspector]
    private int minLocalY = 70;
    [HideInInspector]
    private int maxLocalY = 100;
    /// <summary>
    /// Height of both clean bars. Bar lengths run from 20 pixels (nothing) to 424 pixels (full).
    /// </summary>
    private int sprThumbY = 23;
    private int maxCleanSpriteLength = 424;
    private int minCleanSpriteLength = 20;
    /// <summary>
    /// The clean deficit the pet script reports at the start of a bath. The step thresholds and
    /// sub-bar ranges are fractions of it.
    /// </summary>
    private int reducedClean = 0;
    #endregion

    #region bag items

    /// <summary>
    /// Items picked during this session, kept once per stack by sId and idx.
    /// </summary>
    private List<BagItem> usedItemList = new List<BagItem>();
    private BagItem currentItem;
    private BagItem shampooItem;
    private BagItem brushItem;
    /// <summary>
    /// Accept flags: OnSelectBathItem takes a selected shampoo or brush only while its flag is set.
    /// CheckBathItem, ChangeFoam and ChangeBrush set them; taking an item or starting any step
    /// clears them.
    /// </summary>
    public bool isAddShampoo = false;
    public bool isAddHairBrush = false;
    #endregion

    /// <summary>
    /// The done flags are cleared when their step starts and are only set true through these
    /// setters. While a flag is false, UpdateCleanState draws that step's progress.
    /// </summary>
    public bool IsWashDone
    {
        set { isWashDone = value; }
        get { return isWashDone; }
    }
    private bool isWashDone = false;

    public bool IsBrushDone
    {
        set { isBrushDone = value; }
        get { return isBrushDone; }
    }
    private bool isBrushDone = false;

    public bool IsWaterDone
    {
        set { isWaterDone = value; }
        get { return isWaterDone; }
    }
    private bool isWaterDone = false;

    /// <summary>
    /// Confirm callback used whenever no shampoo or brush is owned; it opens the shop.
    /// </summary>
    public CallFunc callFun;

    /// <summary>
    /// Publishes the singleton and subscribes to bag selections before Start asks the bag for
    /// items. OnDestroy removes the handler so the manager no longer calls into a destroyed screen.
    /// </summary>
    void Awake()
    {
        _i = this;
        BagMgr.i.SelectBathItemEvt += OnSelectBathItem;

        callFun = CheckItemCallBack;

        FreshLanguage();

        forbidColor = GameTool.GetRGBFromHSV(0, 0, 150);
    }

    private void OnDestroy()
    {
        BagMgr.i.SelectBathItemEvt -= OnSelectBathItem;
    }

    /// <summary>
    /// Order matters. InitUI reads CurBathPet, InitBathPet needs bathPet from OpenUI, ChangeLabel
    /// needs petScript for the step checks, and CheckBathItem runs last because it may start Wash.
    /// </summary>
    private void Start()
    {
        reducedClean = 0;
        isCallingToBath = false;
        InitUI();
        InitBathPet(bathPet);
        ChangeLabel();
        CheckBathItem();
        TaskMgr.i.bIsInBath = true;
    }

    private void InitUI()
    {
        // Shows the switch button only when the owner has more than one pet in the scene.
        bool canSwitch = PetAICtrl.i.PetListInCurScene(PetAICtrl.i.CurBathPet.mPetData.userId).Count != 1;
        UnityTools.SetActive(canSwitch, btnSwitchPet);
        subThumb.gameObject.SetActive(false);
        flagWash.SetActive(false);
        flagWater.SetActive(false);
        flagBrush.SetActive(false);
    }

    /// <summary>
    /// On a null pet this logs and returns, leaving petScript and the particles unset. Otherwise it
    /// attaches the particle prefab at the pet's origin and stores the pet's deficit.
    /// </summary>
    private void InitBathPet(GameObject gPet)
    {
        if (gPet == null)
        {
            DebugTool.LogError("bathpet == null!");
            return;
        }

        DebugTool.Log("Init Bath pet : ", gPet.name);
        if (prefabParticles != null)
        {
            GameObject obj = (GameObject)Instantiate(prefabParticles);
            obj.transform.parent = gPet.transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localEulerAngles = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            partcleParent = obj;
        }

        if (partcleParent != null)
        {
            partcle = partcleParent.transform.FindChild("particleClean").GetComponent<ParticleSystem>();

            partclePao = partcleParent.transform.FindChild("particlePao").GetComponent<ParticleSystem>();

            particleFog = partcleParent.transform.FindChild("particleFog").GetComponent<ParticleSystem>();

            particleWater = partcleParent.transform.FindChild("particleWater").GetComponent<ParticleEmitter>();

            particleSpark = partcleParent.transform.FindChild("particleSpark").GetComponent<ParticleSystem>();
        }

        petScript = gPet.GetComponent<BasePetScript>();

        reducedClean = petScript.SetReducedClean();
    }

    /// <summary>
    /// Finds the AI bound to the pet key, makes it CurBathPet and stores its GameObject as the
    /// static bath pet.
    /// </summary>
    private static void InitBathPetAI(PetData pet)
    {
        NNPetAI ai = PetAICtrl.i.GetBind(pet.PetKey);

        PetAICtrl.i.CurBathPet = ai;
        bathPet = ai.gameObject;
    }

    /// <summary>
    /// Restores the pet's clean state and ends bathing with BATHE_NONE before tearing down. It
    /// brings back MainUI and the UserUI right anchor; PetsUI stays hidden.
    /// </summary>
    public void CloseUI()
    {
        petScript.RecoverClean();
        petScript.EndBathing(BasePetScript.BATHE_NONE, true);
        Destroy(partcleParent.gameObject);
        UIParent.RemoveUI<BatheUI>();
        UIParent.RevealUI<PracticeUI>();
        UIParent.RevealUI<MenuUI>();
        Transform uitransform = UIParent.GetUIObject<MainUI>();
        if (uitransform != null)
        {
            uitransform.FindChild("MainUI").gameObject.SetActive(true);
            uitransform.FindChild("PetsUI").gameObject.SetActive(false);
            Transform userui = uitransform.FindChild("UserUI");
            if (userui != null)
            {
                userui.gameObject.SetActive(true);
                userui.FindChild("UserAncher").FindChild("Right").gameObject.SetActive(true);
            }
        }
        PetAICtrl.i.ExitBathMode();
        TaskMgr.i.bIsInBath = false;
        AudioFactory.i.StopSound();
    }

    /// <summary>
    /// For shampoo and then brush, if the player owns any, sets the accept flag and asks the bag to
    /// switch to the first stack. It then washes if a shampoo has already been taken; otherwise it
    /// offers the shop.
    /// </summary>
    private void CheckBathItem()
    {
        List<BagItem> list0 = BagMgr.i.GetItemsByTypeSub(UserMgr.i.strMyUserId, (int)ItemType.ITEM_TYPE_SPECEALS, (int)ItemTypeDef.CLEAN);

        if (list0 != null && list0.Count > 0)
        {
            isAddShampoo = true;
            BagMgr.i.SwitchItem(list0[0], Vector3.zero);
        }

        List<BagItem> list1 = BagMgr.i.GetItemsByTypeSub(UserMgr.i.strMyUserId, (int)ItemType.ITEM_TYPE_SPECEALS, (int)ItemTypeDef.BRUSH);

        if (list1 != null && list1.Count > 0)
        {
            isAddHairBrush = true;
            BagMgr.i.SwitchItem(list1[0], Vector3.zero);
        }

        if (shampooItem != null)
        {
            Wash();
        }
        else
        {
            TipMgr.i.Confirm(LocalLang.BATH.HAVE_NO_SHAMPOO, callFun);
        }
    }
    public void CheckItemCallBack(object param)
    {
        // Opens the shop with this fixed argument array.
        ShopUI.OpenUI(new object[] { 0, 0, 2 });
    }
    /// <summary>
    /// Handles bag selections. An empty stack is rejected with a notice. A stack is taken only
    /// while the matching accept flag is set. Taking it marks the stack used, refreshes the icons,
    /// closes the bag and shop, then washes, or brushes when step 3 is open. Both branches behave
    /// the same except for the duplicate check.
    /// </summary>
    public void OnSelectBathItem(BagItem item)
    {
        if (item.Type == (uint)ItemType.ITEM_TYPE_SPECEALS && item.Sub == (uint)ItemTypeDef.CLEAN)
        {
            if (item.num == 0)
            {
                NoticeUI.INote(LocalLang.BATH.CANNOT_SELECT_EMPTY_SHAMPOO);
                return;
            }

            if (isAddShampoo)
            {
                DebugTool.Log("添加香波! id : ", item.sId);
                if (usedItemList.Count <= 0)
                {
                    usedItemList.Add(item);
                    shampooItem = item;
                    item.IsUsed = true;
                    isAddShampoo = false;
                    ChangeLabel();
                    if (null != BagUI.i)
                    {
                        BagUI.i.OnClickClose(null);
                    }
                    if (ShopUI.i != null) ShopUI.i.OnClickClose();

                    Wash();
                }
                else
                {
                    int len = usedItemList.Count;
                    // isContain stays true only when no entry matches both sId and idx, and only
                    // then is the item appended.
                    bool isContain = true;
                    for (int i = 0; i < len; i++)
                    {
                        if (usedItemList[i].sId == item.sId && usedItemList[i].idx == item.idx)
                        {
                            isContain = false;
                            break;
                        }
                    }
                    if (isContain)
                    {
                        usedItemList.Add(item);
                    }

                    shampooItem = item;
                    item.IsUsed = true;
                    isAddShampoo = false;
                    ChangeLabel();
                    if (null != BagUI.i)
                    {
                        BagUI.i.OnClickClose(null);
                    }
                    if (ShopUI.i != null) ShopUI.i.OnClickClose();

                    Wash();
                }

                // While guide step 6 runs, picking the item advances the guide.
                if (UserGuideMgr.i.guideRecord.nCurrentGuideID == 6)
                {
                    UserGuideMgr.i.DoNextStep();
                    if (null != BagUI.i)
                    {
                        BagUI.i.OnClickClose(null);
                    }
                }
            }
        }
        else if (item.Type == (uint)ItemType.ITEM_TYPE_SPECEALS && item.Sub == (uint)ItemTypeDef.BRUSH)
        {
            if (item.num == 0)
            {
                NoticeUI.INote(LocalLang.BATH.CANNOT_SELECT_EMPTY_BRUSH);
                return;
            }

            if (isAddHairBrush)
            {
                DebugTool.Log("添加毛刷! id : ", item.sId);

                if (usedItemList.Count <= 0)
                {
                    usedItemList.Add(item);
                    brushItem = item;
                    item.IsUsed = true;
                    isAddHairBrush = false;
                    ChangeLabel();
                    if (null != BagUI.i)
                    {
                        BagUI.i.OnClickClose(null);
                    }
                    if (ShopUI.i != null) ShopUI.i.OnClickClose();

                    if (CheckStepCondition(3))
                    {
                        Brush();
                    }
                }
                else
                {
                    int len = usedItemList.Count;
                    bool isContain = true;
                    for (int i = 0; i < len; i++)
                    {
                        if (usedItemList[i].sId == item.sId && usedItemList[i].idx == item.idx)
                        {
                            isContain = false;
                            break;
                        }
                    }
                    if (isContain)
                    {
                        usedItemList.Add(item);
                    }

                    brushItem = item;
                    item.IsUsed = true;
                    isAddHairBrush = false;
                    ChangeLabel();
                    if (null != BagUI.i)
                    {
                        BagUI.i.OnClickClose(null);
                    }
                    if (ShopUI.i != null) ShopUI.i.OnClickClose();

                    if (CheckStepCondition(3))
                    {
                        Brush();
                    }
                }

                if (UserGuideMgr.i.guideRecord.nCurrentGuideID == 6)
                {
                    UserGuideMgr.i.DoNextStep();
                    if (null != BagUI.i)
                    {
                        BagUI.i.OnClickClose(null);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Asks for confirmation; SendOneKeyCleanMsg runs only when the player accepts.
    /// </summary>
    public void OnClickOneKeyClean()
    {
        TipMgr.i.Confirm(LocalLang.IF_USE_ONE_KEY_SUCCESS, LocalLang.CONFIRM, SendOneKeyCleanMsg, null);
    }
    /// <summary>
    /// Needs at least 3 bones; with 2 a notice shows and nothing is sent. Cleaning and bubble
    /// particles start before the request goes out, and 3 bones are deducted locally without
    /// waiting for the reply.
    /// </summary>
    private void SendOneKeyCleanMsg(object obj)
    {
        if (UserMgr.i.MyUserData.moneyData.TotalBone < 3)
        {
            NoticeUI.INote(LocalLang.POOR_BONE_TO_BUY);
            return;
        }
        else
        {
            isWash = true;
            partcle.Play();
            partcle.emissionRate = 10;
            partcle.startLifetime = 5f;
            partcle.maxParticles = 200;
            if (!partcle.enableEmission)
            {
                partcle.enableEmission = true;
            }
            partclePao.enableEmission = true;


            PetDto dto = GameTool.GetDto<PetDto>();
            dto.petId = petScript.mPetData.m_PetId;
            dto.uiCallback = OneKeyCleanCallBack;

            GameBridge.yxClient.logicMgr.GetLogic<PetLogic>().OneKeyClean(dto);

            GameTool.SubMyBone(3);
        }
        
    }

    /// <summary>
    /// Failed replies are ignored here, so the particles started by the request keep running.
    /// </summary>
    public void OneKeyCleanCallBack(BaseDto dto)
    {
        if (dto.IsSuccess)
        {
            int iExp = dto.resposeJSON.GetRecd<int>("exp");
            StartCoroutine(Wait4MsgCallBack(iExp));
        }
    }


    /// <summary>
    /// After a fixed 5-second wait, stops every particle, clears the dirt shader value, shows
    /// success and spawns the experience pickup at the pet.
    /// </summary>
    IEnumerator Wait4MsgCallBack(int num)
    {
        yield return new WaitForSeconds(5);
        EndBath();
        petScript.CleanMat.SetFloat("_DirtyAlpha", 0f);
        NoticeUI.INote(LocalLang.ONE_KEY_CLEAN_SUCCESS);
        GameHelper.GetPropManager().CreatPickedExp(num, petScript.petTf, petScript.mPetData.m_PetId);
    }

    #region change flag label
    /// <summary>
    /// Does nothing if washing is already selected. A fully clean pet gets a notice, but the step
    /// still proceeds. Without shampoo it opens the bag when one is owned, or offers the shop
    /// otherwise.
    /// </summary>
    public void Wash()
    {
        if (isWash) return;
        AudioFactory.i.PlayBtnClickOk();

        if (CheckIfCleanMax())
        {
            NoticeUI.INote(LocalLang.BATH.BATH_PET_CLEAN_DONE);
        }
        if (shampooItem == null)
        {
            List<BagItem> list = BagMgr.i.GetItemsByTypeSub(UserMgr.i.strMyUserId, (int)ItemType.ITEM_TYPE_SPECEALS, (int)ItemTypeDef.CLEAN);
            if (list != null && list.Count > 0)
            {
                DebugTool.LogError("CheckBathItem 2");
                ChangeFoam();
            }
            else
            {
                TipMgr.i.Confirm(LocalLang.BATH.HAVE_NO_SHAMPOO, callFun);
            }
            return;
        }

        isWashDone = false;
        currentItem = shampooItem;
        isAddShampoo = false;
        isAddHairBrush = false;
        isWater = false;
        isBrush = false;
        isWash = true;
        // Turns off the water and fog particles a previous water step may have left running.
        if (i.particleWater.emit == true)
        {
            i.particleWater.emit = false;
        }
        if (i.particleFog.enableEmission == true)
        {
            i.particleFog.enableEmission = false;
        }
        ChangeLabel();

    }

    /// <summary>
    /// Water unlocks once the deficit is at most half of reducedClean. Example: reducedClean 40,
    /// max 100: at value 75 the deficit is 25 &gt; 20, so it is blocked; at value 80 it is allowed.
    /// The flush sound loops until a later stop. currentItem is cleared because rinsing uses no
    /// item.
    /// </summary>
    public void Water()
    {
        if (isWater) return;
        AudioFactory.i.PlayBtnClickOk();

        if (CheckIfCleanMax())
        {
            NoticeUI.INote(LocalLang.BATH.BATH_PET_CLEAN_DONE);
        }

        if (!CheckStepCondition(2))
        {
            TipMgr.i.Alert(LocalLang.BATH.BATH_TIPS_STEP2);
            return;
        }

        hasPlayWash = false;
        AudioFactory.i.StopSound();
        AudioFactory.i.PlaySound("Audio/Sound/flush", true);
        isWaterDone = false;
        currentItem = null;
        isAddShampoo = false;
        isAddHairBrush = false;
        isWash = false;
        isBrush = false;
        isWater = true;
        ChangeLabel();

        if (UserGuideMgr.i.guideRecord.nCurrentGuideID == 6)
        {
            UserGuideMgr.i.DoNextStep();
        }
    }

    /// <summary>
    /// Brushing unlocks once the deficit is at most 30% of reducedClean. Without a brush it opens
    /// the bag or the shop. While a guide runs, it advances guide step 6 unless skipped; any other
    /// guide step silently returns.
    /// </summary>
    public void Brush()
    {
        if (isBrush)
        {
            return;
        }
        AudioFactory.i.PlayBtnClickOk();

        if (CheckIfCleanMax())
        {
            NoticeUI.INote(LocalLang.BATH.BATH_PET_CLEAN_DONE);
        }

        if (brushItem == null)
        {
            List<BagItem> list = BagMgr.i.GetItemsByTypeSub(UserMgr.i.strMyUserId, (int)ItemType.ITEM_TYPE_SPECEALS, (int)ItemTypeDef.BRUSH);
            if (list != null && list.Count > 0)
            {
                DebugTool.LogError("CheckBathItem 3");
                ChangeBrush();
            }
            else
            {
                if (!UserGuideMgr.i.IsGuideGoing)
                {
                    TipMgr.i.Confirm(LocalLang.BATH.HAVE_NO_BRUSH, callFun);
                }
                else if (UserGuideMgr.i.guideRecord.nCurrentGuideID == 6)
                {
                    if (!UserGuideMgr.i.bIsSkip)
                    {
                        UserGuideMgr.i.DoNextStep();
                    }
                    return;
                }
            }
            return;
        }
        if (!CheckStepCondition(3))
        {
            TipMgr.i.Alert(LocalLang.BATH.BATH_TIPS_STEP3);
            return;
        }


        isBrushDone = false;
        currentItem = brushItem;
        isAddShampoo = false;
        isAddHairBrush = false;
        isWash = false;
        isWater = false;
        isBrush = true;
        if (i.particleWater.emit == true)
        {
            i.particleWater.emit = false;
        }
        if (i.particleFog.enableEmission == true)
        {
            i.particleFog.enableEmission = false;
        }
        AudioFactory.i.StopSound();

        ChangeLabel();
    }

    /// <summary>
    /// Syncs the step markers with the flags. Shows an item's icon or the empty marker, and greys
    /// the water and brush icons while their step is locked. The brush icon is loaded whenever a
    /// brush is held, even if step 3 is still locked.
    /// </summary>
    public void ChangeLabel()
    {
        flagWater.SetActive(isWater);
        flagWash.SetActive(isWash);
        flagBrush.SetActive(isBrush);

        if (shampooItem == null)
        {
            sprShampoo.mainTexture = null;
            flagWashEmpty.SetActive(true);
        }
        else
        {
            GameTool.LoadAndSetIconTexure(shampooItem.sId, sprShampoo);
            flagWashEmpty.SetActive(false);
        }

        if (CheckStepCondition(2))
        {
            sprWater.color = Color.white;
        }
        else
        {
            sprWater.color = forbidColor;
        }


        if (CheckStepCondition(3) && brushItem != null)
        {
            GameTool.LoadAndSetIconTexure(brushItem.sId, sprHairBrush);
            sprHairBrush.color = Color.white;
            flagBrushEmpty.SetActive(false);
        }
        else
        {
            if (brushItem == null)
            {
                flagBrushEmpty.SetActive(true);
                sprHairBrush.mainTexture = null;
            }
            else
            {
                flagBrushEmpty.SetActive(false);
                GameTool.LoadAndSetIconTexure(brushItem.sId, sprHairBrush);
            }
            if (!CheckStepCondition(3))
            {
                sprHairBrush.color = forbidColor;
            }
        }
    }
    #endregion


    /// <summary>
    /// Maps the selected step to a BATHE_ constant; with no step selected the type stays 0. Wash
    /// loops the wash sound and brush loops the scratching sound, while water keeps the flush loop
    /// started in Water.
    /// </summary>
    public void CallToBathe()
    {
        if (isCallingToBath)
        {
            return;
        }

        isCallingToBath = true;

        int type = 0;
        if (isWash)
        {
            type = BasePetScript.BATHE_WASH;
            if (!hasPlayWash)
            {
                hasPlayWash = true;
            }
            AudioFactory.i.StopSound();
            AudioFactory.i.PlaySound("Audio/Sound/wash", true);
        }
        if (isWater)
        {
            type = BasePetScript.BATHE_WATER;
        }
        if (isBrush)
        {
            type = BasePetScript.BATHE_BRUSH;
            hasPlayWash = false;
            AudioFactory.i.StopSound();
            AudioFactory.i.PlaySound("Audio/Sound/scratching", true);
        }
        petScript.StartBathing(type, currentItem);
    }

    /// <summary>
    /// Recomputes the same step type and stops all sounds, including the flush loop, before telling
    /// the pet script to end.
    /// </summary>
    public void StopBathe()
    {
        if (!isCallingToBath)
        {
            return;
        }
        isCallingToBath = false;

        int type = 0;
        if (isWash)
        {
            type = BasePetScript.BATHE_WASH;
        }
        if (isWater)
        {
            type = BasePetScript.BATHE_WATER;
        }
        if (isBrush)
        {
            type = BasePetScript.BATHE_BRUSH;
        }
        AudioFactory.i.StopSound();
        petScript.EndBathing(type, false);
    }

    /// <summary>
    /// Stops all five effects. Water is a legacy ParticleEmitter, so it is turned off through emit
    /// rather than Stop.
    /// </summary>
    public void EndBath()
    {
        partcle.Stop();
        partcle.enableEmission = false;
        partclePao.Stop();
        partclePao.enableEmission = false;
        particleFog.Stop();
        particleFog.enableEmission = false;
        particleWater.emit = false;
        particleSpark.Stop();
        particleSpark.enableEmission = false;
    }

    /// <summary>
    /// Main bar length = 20 + value × 404 / max. Example: max 100, value 50 gives factor 4.04, so
    /// 202 + 20 = 222. The sub bar shows only when reducedClean &gt; 0, and then tracks the
    /// selected step that is not yet done.
    /// </summary>
    public void UpdateCleanState(PetData data)
    {
        int max = data.m_clean.mMax;
        int value = data.m_clean.mValue;

        int sprLen = 0;

        float factor = (maxCleanSpriteLength - minCleanSpriteLength) * 1f / max;
        sprLen = Mathf.RoundToInt(factor * value) + minCleanSpriteLength; 
        sprThumb.SetDimensions(sprLen, sprThumbY);
        subThumb.gameObject.SetActive(true);
        if (reducedClean > 0)
        {
            if (isWash && !isWashDone)
            {
                // The wash step spans the first half of reducedClean. Example: reducedClean 40,
                // deficit 30 gives progress 10 and factor 404 / 20 = 20.2, so 202 + 20 = 222, then
                // clamped to 20–424.
                factor = (maxCleanSpriteLength - minCleanSpriteLength) * 1f / (0.5f * reducedClean);
                sprLen = Mathf.RoundToInt(factor * (reducedClean - (max - value))) + minCleanSpriteLength;
                sprLen = Mathf.Clamp(sprLen, minCleanSpriteLength, maxCleanSpriteLength);
                subSprThumb.SetDimensions(sprLen, sprThumbY);

                lblInfo.text = LocalLang.BATH.BATH_INFO_STEP1;
                sprStepFlag.spriteName = "flag_wash";
            }
            else if (isWater && !isWaterDone)
            {
                UpdateWaterState(data);
            }
            else if (isBrush && !isBrushDone)
            {
                UpdateBrushState(data);
            }
        }
        else
        {
            subThumb.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// The brush step spans the last 30% of reducedClean, so progress is counted past the 70% mark.
    /// Example: reducedClean 40, deficit 6 gives 40 − 6 − 28 = 6 and factor 404 / 12 ≈ 33.67, so
    /// 202 + 20 = 222.
    /// </summary>
    public void UpdateBrushState(PetData data)
    {
        int max = data.m_clean.mMax;
        int value = data.m_clean.mValue;
        int sprLen = 0;
        float factor = (maxCleanSpriteLength - minCleanSpriteLength) * 1f / (0.3f * reducedClean);
        sprLen = Mathf.RoundToInt(factor * (reducedClean - (max - value) - 0.7f * reducedClean)) + minCleanSpriteLength;
        sprLen = Mathf.Clamp(sprLen, minCleanSpriteLength, maxCleanSpriteLength);
        subSprThumb.SetDimensions(sprLen, sprThumbY);

        lblInfo.text = LocalLang.BATH.BATH_INFO_STEP3;
        sprStepFlag.spriteName = "flag_brush";
    }

    /// <summary>
    /// The water step spans 50% to 70% of reducedClean. Example: reducedClean 40, deficit 16 gives
    /// 40 − 16 − 20 = 4 and factor 404 / 8 = 50.5, so 202 + 20 = 222.
    /// </summary>
    public void UpdateWaterState(PetData data)
    {
        int max = data.m_clean.mMax;
        int value = data.m_clean.mValue;
        int sprLen = 0;
        float factor = (maxCleanSpriteLength - minCleanSpriteLength) * 1f / (0.2f * reducedClean);
        sprLen = Mathf.RoundToInt(factor * (reducedClean - (max - value) - 0.5f * reducedClean)) + minCleanSpriteLength;
        sprLen = Mathf.Clamp(sprLen, minCleanSpriteLength, maxCleanSpriteLength);
        subSprThumb.SetDimensions(sprLen, sprThumbY);

        lblInfo.text = LocalLang.BATH.BATH_INFO_STEP2;
        sprStepFlag.spriteName = "flag_water";
    }

    /// <summary>
    /// Reads the live clean values from the pet script. Step 2 needs a deficit of at most half of
    /// reducedClean and step 3 at most 30%; any other step number passes. With reducedClean 0, both
    /// need a fully clean pet.
    /// </summary>
    public bool CheckStepCondition(int step)
    {
        int max = petScript.mPetData.m_clean.mMax;
        int value = petScript.mPetData.m_clean.mValue;
        if (step == 2)
        {
            if ((max - value) <= 0.5f * reducedClean)
            {
                return true;
            }
            else return false;
        }
        else if (step == 3)
        {
            if ((max - value) <= 0.3f * reducedClean)
            {
                return true;
            }
            else return false;
        }
        return true;
    }

    /// <summary>
    /// True once value reaches or passes max.
    /// </summary>
    public bool CheckIfCleanMax()
    {
        int max = petScript.mPetData.m_clean.mMax;
        int value = petScript.mPetData.m_clean.mValue;
        if ((max - value) > 0)
        {
            return false;
        }
        return true;
    }

    void Update()
    {
        timer += Time.deltaTime;
        if (timer >= 1f)
        {
            timer = 0f;
            UpdateCleanState(petScript.mPetData);
        }
    }

    /// <summary>
    /// Matches the clicked object by reference; null checks skip buttons left unassigned in the
    /// inspector. The switch case rechecks the pet count because it can change after InitUI.
    /// </summary>
    public void OnBtnClick(GameObject obj)
    {
        AudioFactory.i.PlayBtnClickOk();

        if (null != btnSwitchPet && obj == btnSwitchPet)
        {
            if (PetAICtrl.i.PetListInCurScene(PetAICtrl.i.CurBathPet.mPetData.userId).Count == 1)
            {
                NoticeUI.INote(LocalLang.HAVE_ONLY_ONE_PET);
                return;
            }
            DoSwitchPet();
        }
        else if (null != btnChangeFoam && obj == btnChangeFoam)
        {
            ChangeFoam();
        }
        else if (null != btnChangeBrush && obj == btnChangeBrush)
        {
            ChangeBrush();
        }
        else if (null != btnExit && obj == btnExit)
        {
            CloseUI();
        }
    }

    /// <summary>
    /// True while any step is selected.
    /// </summary>
    private bool CanNotSwitch()
    {
        return isWash || isWater || isBrush;
    }

    #region view bath function
    /// <summary>
    /// Moves to the next pet in the owner's scene list, wrapping around. Example: with 3 pets and
    /// the current one at index 2, index 0 is next; a key not in the list gives IndexOf −1, so
    /// index 0 again. The new pet takes the old pet's spot facing −45° in bath AI, and the old pet
    /// moves to the new pet's former place running view_bath.
    /// </summary>
    private void DoSwitchPet()
    {
        DebugTool.Log("Do switch pet");
        petScript.EndBathing(BasePetScript.BATHE_NONE, true);
        List<string> sameScenePetList = PetAICtrl.i.PetListInCurScene(PetAICtrl.i.CurBathPet.mPetData.userId);
        NNPetAI ai1 = PetAICtrl.i.CurBathPet;
        string pet1key = ai1.mPetData.PetKey;
        int pet1index = sameScenePetList.IndexOf(pet1key);
        int pet2index = pet1index + 1;
        if (pet2index >= sameScenePetList.Count)
            pet2index = 0;

        NNPetAI ai2 = PetAICtrl.i.GetBind(sameScenePetList[pet2index]);
        if (ai2 == null) return;
        Vector3 pos = ai2.transform.position;
        Vector3 rot = ai2.transform.localEulerAngles;
        ai2.ResetAI();
        if (ai2.isMoving) ai2.ForceStop("stand");
        ai2.transform.position = ai1.transform.position;
        ai2.transform.localEulerAngles = new Vector3(0, -45, 0);
        ai2.SetAI("bath", true);

        ai1.ResetAI();
        NAICmdBase aiView = NAICmdMgr.i.GetAICmd(ai1, "view_bath");
        aiView.targetTf = ai1.transform;
        aiView.PlayBehvior();
        ai1.transform.localPosition = pos;
        ai1.transform.localEulerAngles = rot;
        // The old pet's particles go now and its clean state is restored while petScript still
        // points at it. Only then is petScript rebound to the new pet.
        DestroyImmediate(partcleParent.gameObject);
        petScript.RecoverClean();
        InitBathPetAI(ai2.mPetData);
        InitBathPet(bathPet);        
        UpdateCleanState(petScript.mPetData);
        // The new pet starts with no step selected and nothing done, so the player must pick a
        // step again.
        isWashDone = false;
        isWaterDone = false;
        isBrushDone = false;
        isWater = false;
        isWash = false;
        isBrush = false;
        ChangeLabel();
    }
    #endregion

    #region change item
    /// <summary>
    /// Returns only when shampoo is both awaited and already held. Otherwise it stops any step,
    /// ends bathing and opens the bag; the chosen item comes back through OnSelectBathItem.
    /// </summary>
    public void ChangeFoam()
    {
        if (isAddShampoo && shampooItem != null)
        {
            return;
        }
        isAddShampoo = true;
        isAddHairBrush = false;
        DebugTool.Log("替换浴液!");

        isWash = false;
        isBrush = false;
        isWater = false;
        petScript.EndBathing(BasePetScript.BATHE_NONE, false);
        BagUI.OpenUI(BagUITypeDef.FEED, 1);
    }

    /// <summary>
    /// Mirrors ChangeFoam for the brush: it sets only the brush accept flag and opens the same bag
    /// view.
    /// </summary>
    public void ChangeBrush()
    {
        if (isAddHairBrush && brushItem != null)
        {
            return;
        }
        isAddShampoo = false;
        isAddHairBrush = true;
        DebugTool.Log("替换毛刷!");
        isWash = false;
        isBrush = false;
        isWater = false;
        petScript.EndBathing(BasePetScript.BATHE_NONE, false);
        BagUI.OpenUI(BagUITypeDef.FEED, 1);
    }
    #endregion

    #region water particles
    /// <summary>
    /// Projects the screen point into world space at the emitter's current depth, pins world z,
    /// then clamps the local position. Example: local (60, 50) becomes (52, 70).
    /// </summary>
    public void UpdateBathWaterPosition(Vector2 e)
    {
        if (null != particleWater)
        {
            Transform tf = particleWater.transform;
            Vector2 eventPos = e;
            Vector3 screenPos = GlobalParameters.Instance.ActCamera.GetComponent<Camera>().WorldToScreenPoint(tf.position);

            Vector3 pos = GlobalParameters.Instance.ActCamera.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(eventPos.x, eventPos.y, screenPos.z));
            pos.z = fixedWaterWorldZ;
            tf.position = pos;

            Vector3 p = tf.localPosition;

            if (p.x <= minWaterLocalX)
            {
                p.x = minWaterLocalX;
            }
            if (p.x >= maxWaterLocalX)
            {
                p.x = maxWaterLocalX;
            }
            if (p.y <= minLocalY)
            {
                p.y = minLocalY;
            }
            if (p.y >= maxLocalY)
            {
                p.y = maxLocalY;
            }
            tf.localPosition = p;
        }
    }
    #endregion

    /// <summary>
    /// Called when the active item runs out; it drops that item and stops the step. Because the
    /// step flag is cleared first, StopBathe computes type 0 for EndBathing.
    /// </summary>
    public void BathItemEmpty(BagItem item)
    {
        if (isWash)
        {
            NoticeUI.INote(LocalLang.BATH.SHAMPOO_USED_UP);
            shampooItem = null;
            currentItem = null;
            isWash = false;
            StopBathe();
            ChangeLabel();

        }
        if (isBrush)
        {
            NoticeUI.INote(LocalLang.BATH.BRUSH_USED_UP);
            brushItem = null;
            currentItem = null;
            isBrush = false;
            StopBathe();
            ChangeLabel();
        }
    }

    /// <summary>
    /// Set when washing starts in CallToBathe and cleared when switching to water or brush.
    /// </summary>
    private bool hasPlayWash = false;

}
