/*
 * Runs one pet's timed needs, the care actions on it (eating, drinking, touching, bathing), its
 * dirt and bomb looks, and its footprints. Each loop is a coroutine that starts a new copy of
 * itself at its end: UpdateProp every 120 seconds, DoCare and DoBathe once a second while carePet
 * is set, and CreatFootPrint every 0.5 to 0.8 seconds. Each Start method resets m_timer and
 * records the current stats in the temp fields; the ticks count m_timer up and use it to drop exp
 * every third tick and refresh the care UI every second tick. DoBathe reads the values that
 * SetReducedClean sets, and RecoverBome restores the blend and mask values saved by SetToBomed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Const;
using Com.Zalsafen.Game.Logic;

public class BasePetScript : MonoBehaviour
{
    /// <summary>
    /// Shared by all pet instances; CheckAndShowState shows a bubble only for the pet whose AI idx
    /// equals this value modulo the pet list count.
    /// </summary>
    public static int showIdx = 0;
    /// <summary>
    /// Starts in Awake, so the first toilet roll cannot happen until more than 60
    /// seconds after the pet object is created.
    /// </summary>
    private float preChkShitTime;
    /// <summary>
    /// Seconds between UpdateProp ticks; each tick lowers eat, drink and clean by 1, so a pet loses
    /// 30 points of each per hour while this object runs.
    /// </summary>
    private const int interval = 120;
    /// <summary>
    /// Bath steps for StartBathing/EndBathing: soap, water, brush; NONE when no step is running.
    /// </summary>
    public const int BATHE_NONE = 0;
    public const int BATHE_WASH = 1;
    public const int BATHE_WATER = 2;
    public const int BATHE_BRUSH = 3;
    /// <summary>
    /// Cleanliness missing when the bath starts (max minus value), set by SetReducedClean;
    /// DoBathe's step 1 and step 2 end points are fractions of it.
    /// </summary>
    private int reducedClean;
    private PetData petData;

    public PetData mPetData
    {
        get { return petData; }
        set { petData = value; }
    }
    private Material[] petMaterials;

    public Material[] mPetMaterials
    {
        get { return petMaterials; }
        set { petMaterials = value; }
    }
    private Material[] petFurMaterials;

    public Material[] mPetFurMaterials
    {
        get { return petFurMaterials; }
        set { petFurMaterials = value; }
    }
    /// <summary>
    /// Tick counter reset by each Start method and raised once per DoCare or DoBathe tick;
    /// multiples of 3 drop exp or coins, and multiples of 2 refresh the care item UI.
    /// </summary>
    private int m_timer = 0;

    [HideInInspector]
    public Transform petTf;
    public CarePet carePet;

    /// <summary>
    /// Dirt alpha removed per cleanliness point. Example: clean 40 of 100 gives startDirty 0.6 and
    /// reducedClean 60, so this is 0.01.
    /// </summary>
    private float dirtySetp;
    private Material cleanMat;
    public Material CleanMat { get { return cleanMat; } set { cleanMat = value; } }
    /// <summary>
    /// Current dirt alpha on cleanMat; DoBathe lowers it in place each tick.
    /// </summary>
    private float startDirty;

    private NNPetAI m_ai;
    /// <summary>
    /// Ids of bath runs that have not ended; a DoBathe coroutine quits after its wait once its own
    /// id is gone.
    /// </summary>
    private List<int> startIdxList = new List<int>();
    private int addedTouchValue = 0; //摸狗增加好感度值
    public bool isCanSendTouchMsg = false;//摸狗时，值达到最大，则发消息；其余时候均为false
    /// <summary>
    /// Stat values recorded at the start of an action and again at each exp drop; the gain since
    /// then sets the exp amount.
    /// </summary>
    private int tempEat = 0;
    private int tempDrink = 0;
    private int tempClean = 0;
    private int tempEmotion = 0;
    /// <summary>
    /// DoCare ticks since the last StartTouch; the mood full-checks and the stage clamp wait until
    /// this reaches 5.
    /// </summary>
    private int yieldCount = 0;

    /// <summary>
    /// Pet local position at the last footprint pass; once the pet has moved 20 or more from it,
    /// prints are made again even next to old ones.
    /// </summary>
    private Vector3 lastPrintPos;

    /// <summary>
    /// Shader values saved by SetToBomed before it zeroes them, so RecoverBome can put them back.
    /// </summary>
    private float blend;
    private float mask;

    /// <summary>
    /// Grows by one for each StartBathing, giving each bath run its own id.
    /// </summary>
    private int currentStartIdx;

    private void Awake()
    {
        string prefabPath = "ItemRes/Other/";
        GameObject footPre_1_50200001 = Resources.Load(prefabPath + "50200001") as GameObject;
        GameObject footPre_2_50200002 = Resources.Load(prefabPath + "50200002") as GameObject;
        GameObject footPre_3_50200003 = Resources.Load(prefabPath + "50200003") as GameObject;

        // Start, the bubble check, the toilet logic and every care action use this AI component.
        m_ai = GetComponent<NNPetAI>();
        preChkShitTime = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Last print made for each limb, indexed like footParents, so a foot that has not moved does
    /// not stack prints.
    /// </summary>
    GameObject[] foots = new GameObject[4];
    public void Start()
    {
        // The first UpdateProp pass waits the full interval before doing anything.
        StartCoroutine(UpdateProp());

        petTf = transform;

        // Footprints need a footprint color and one of these locations; unlike the bubble check,
        // this list includes Street.
        if (m_ai.mPetData != null && !CommonUtils.IsEmpty(m_ai.mPetData.footPrintColor))
        {
            if (GlobalParameters.CurLocation == Location.BathRoom || GlobalParameters.CurLocation == Location.BedRoom
               || GlobalParameters.CurLocation == Location.Lobby || GlobalParameters.CurLocation == Location.Lobby2
               || GlobalParameters.CurLocation == Location.Yard || GlobalParameters.CurLocation == Location.Street)
            {

                int color = CommonUtils.ParseInt(m_ai.mPetData.footPrintColor);
                // Only colors 1 to 9 start the footprint loop; any other value leaves the pet
                // without prints.
                if (color >= 1 && color <= 9)
                {
                    // Order matters: foots[i] tracks the last print made from footParents[i].
                    footParents = new Transform[4];
                    footParents[0] = GameTool.FindTransformInChildren(petTf, "Bip001_L_Finger0Nub");
                    footParents[1] = GameTool.FindTransformInChildren(petTf, "Bip001_R_Finger0Nub");
                    footParents[2] = GameTool.FindTransformInChildren(petTf, "Bip001_L_Toe0Nub");
                    footParents[3] = GameTool.FindTransformInChildren(petTf, "Bip001_R_Toe0Nub");
                    StartCoroutine(CreatFootPrint(color));
                }
            }
        }
    }

    /// <summary>
    /// 区域 为浴室、卧室、客厅和院子的时候才显示，其余时候一律不显示
    /// </summary>
    private void CheckAndShowState()
    {
        if (GlobalParameters.CurLocation != Location.BathRoom && GlobalParameters.CurLocation != Location.BedRoom
            && GlobalParameters.CurLocation != Location.Lobby && GlobalParameters.CurLocation != Location.Lobby2
            && GlobalParameters.CurLocation != Location.Yard)
            return;
        if (petData == null)
            return;
        // Only one pet per tick shows a bubble. Example: with 3 pets and showIdx 4, only the pet
        // with idx 1 passes.
        if (m_ai.idx != showIdx % PetAICtrl.i.mPetList.Count)
            return;


        // Sickness takes priority, so a sick pet never shows the need bubbles.
        if (petData.m_IsSick)
        {
            ThinkUI.Open(ThinkType.Sick, m_ai, 5);
        }
        else
        {
            List<ThinkType> list = new List<ThinkType>();

            // A stat at stage 1 or lower counts as a need; one need is picked at random per tick,
            // so a pet with several needs shows different bubbles over time.
            if (petData.m_eat != null && petData.m_eat.GetStage() <= 1)
                list.Add(ThinkType.Food);
            if (petData.m_drink != null && petData.m_drink.GetStage() <= 1)
                list.Add(ThinkType.Water);
            if (petData.m_clean != null && petData.m_clean.GetStage() <= 1)
                list.Add(ThinkType.Bath);
            if (petData.m_emotion != null && petData.m_emotion.GetStage() <= 1)
                list.Add(ThinkType.Joy);

            if (list.Count > 0)
            {
                ThinkType type = list[CommonUtils.GetRandomInt(0, list.Count)];
                ThinkUI.Open(type, m_ai, 5);
            }
        }
    }

    private IEnumerator UpdateProp()
    {
        yield return new WaitForSeconds(interval);

            if (mPetData != null)
            {
                AutoReduceProp();
                CheckAndShowState();

                // A sick pet whose sickSleepMinute has reached 60 has its health set to 100 and is
                // refreshed through PetLogic.
                if (mPetData.m_IsSick && mPetData.sickSleepMinute >= 60)
                {
                    mPetData.m_health.mValue = 100;
                    GameBridge.logicMgr.GetLogic<PetLogic>().Fresh(mPetData);
                }
            }
        // The next tick starts here as a new coroutine; it waits 120 seconds first, so the toilet
        // logic below still runs now.
        StartCoroutine(UpdateProp());

        if (mPetData != null && !mPetData.IsShitToday)
        {
            // The Yard always qualifies; the indoor rooms qualify only when the current room is
            // not the user's own.
            if (GlobalParameters.CurLocation == Location.Yard || (!UserMgr.i.IsMyRoom && (GlobalParameters.CurLocation == Location.Lobby || GlobalParameters.CurLocation == Location.Lobby2 || GlobalParameters.CurLocation == Location.BathRoom || GlobalParameters.CurLocation == Location.BedRoom)))
            {
                // With a 120 second interval, every tick after the first minute passes this check;
                // it limits rolls if ticks come closer together.
                if (Time.realtimeSinceStartup - preChkShitTime > 60)
                {
                    // Two separate rolls: 20% poop, otherwise a further 20% pee, which is 16%
                    // overall; 64% of passes do nothing. Poop is skipped while a bath runs, but
                    // the roll still counts.
                    if (CommonUtils.GetRandomInt(0, 100) < 20)
                    {
                        //拉大便
                        if (!PetAICtrl.i.mIsInBath)
                            NAIUtils.SetState(m_ai, "humer", "zl_ladabian", null);
                    }
                    else if (CommonUtils.GetRandomInt(0, 100) < 20)
                    {
                        //撒尿
                        if (CommonUtils.GetRandomInt(0, 2) == 0)
                        {
                            // The side of the pee animation is picked 50/50; both end in EndPee.
                            NAIUtils.SetState(m_ai, "humer", "zl_pee_l", EndPee);
                        }
                        else
                        {
                           NAIUtils.SetState(m_ai, "humer", "zl_pee_r", EndPee);
                        }
                    }
                    // Reset after every roll, including the ones where nothing happened.
                    preChkShitTime = Time.realtimeSinceStartup;
                }
            }
        }
    }

    private void EndPee(NAICallbackDelegateParam param)
    {
        // Moves on only if the pee behavior is still the one playing, so a late callback does not
        // override a state set after the pee started.
        if (m_ai.curPetAIParam.curPlayBehavior.name == "zl_pee_l" || m_ai.curPetAIParam.curPlayBehavior.name == "zl_pee_r")
        {
            NAIUtils.SetState(m_ai, "ai", "goto_screen", null);
        }
    }

    private void EndLadabian(NAICallbackDelegateParam param)
    {
        NAIUtils.SetState(m_ai, "ai", "zl_ai", null);
        NAIUtils.PlayAction(m_ai, "zl_paokeng", null);
       
    }

    private void AutoReduceProp()
    {
        // Auto-feed care robots turn decay off completely; emotion is never lowered here.
        if (UserMgr.i.MyUserData.careRobotType == CareRobotType.Auto_Feed || UserMgr.i.MyUserData.careRobotType == CareRobotType.Auto_Feed_Pick) return;
        if (petData == null) return;

        petData.m_eat.AddValue(-1);
        petData.m_drink.AddValue(-1);
        petData.m_clean.AddValue(-1);
    }

    private void EndDo()
    {
        // Runs after each care action ends; if all states are good and it is not sleep time, the
        // pet records a sick-sleep time, opens SickUI and tells the server.
        if (mPetData.IsAllStateGood() && !mPetData.IsSleepTime)
        {
            // The request carries only the pet id.
            PetDto dto = GameTool.GetDto<PetDto>();
            dto.petId = mPetData.m_PetId;

            mPetData.sickSleepTime = CommonUtils.GetFormatDate(System.DateTime.Now, "yyyy-MM-dd HH:mm:ss");
            SickUI.Open(m_ai);
            GameBridge.logicMgr.GetLogic<PetLogic>().SendSickSleep(dto);
            m_ai.ResetChkStateTime();
        }
    }

    public void UpdateStates()
    {
        // Only changes the UI when the main pets panel shows this same pet; it then replaces the
        // panel's data reference with this pet's data and redraws.
        if (UIParent.GetUI<MainUI>().petsUI.dogData != null && mPetData.m_PetId == UIParent.GetUI<MainUI>().petsUI.dogData.m_PetId)
        {
            UIParent.GetUI<MainUI>().petsUI.dogData = mPetData;
            UIParent.GetUI<MainUI>().petsUI.FreshValues(mPetData);
        }
    }

    /// <summary>
    /// One care tick: waits a second, applies the change through carePet, runs the limit checks,
    /// then starts the next tick if carePet is still set. Each yield break ends the loop for good
    /// until a Start method runs again.
    /// </summary>
    private IEnumerator DoCare(PetData pet, AttributeType behaviour, int addedVal)
    {
        int eat1 = pet.m_eat.mValue;
        int drink1 = pet.m_drink.mValue;
        int clean1 = pet.m_clean.mValue;
        // Recorded before the wait, so the gain from this tick's carePet call can be measured
        // below.
        int emotion1 = pet.m_emotion.mValue;

        yield return new WaitForSeconds(1);

        yieldCount++;
        if (carePet != null)
        {
            carePet(pet, behaviour, addedVal);
        }

        if (behaviour == AttributeType.Mood && isCanSendTouchMsg == false)
        {
            int emotionTemp = pet.m_emotion.mValue;
            // Adds up the mood gained during this touch; once it reaches one EMOTION_ADD_SPEED
            // step, coin drops are allowed until StartTouch or EndTouch clears the flag.
            addedTouchValue = addedTouchValue + emotionTemp - emotion1;
            if (addedTouchValue >= 1 * PetConst.EMOTION_ADD_SPEED)
            {
                isCanSendTouchMsg = true;
            }

        }

        // For another user's pet at full emotion with its flag set, one care pickup is spawned and
        // the flag removed, so it happens only once.
        if (pet.m_emotion.mValue >= pet.m_emotion.mMax && pet.userId != UserMgr.i.MyUserId
            && PetCareMgr.i.petEmotionFlag.ContainsKey(pet.m_PetId) && PetCareMgr.i.petEmotionFlag[pet.m_PetId])
        {   ///好感度  领取图 ，只创建一次
            GameHelper.GetPropManager().CreatPickedCare(1, petTf);
            PetCareMgr.i.petEmotionFlag.Remove(pet.m_PetId);
        }

        // From the fifth touch tick on, if emotion's stage is above any other stat's stage,
        // CheckEmotionState lowers it and touching stops. The check runs only when the first two
        // conditions hold.
        if (behaviour == AttributeType.Mood && yieldCount >= 5 && CheckEmotionState(pet))
        {
            NoticeUI.INote(LocalLang.BATH.CANNOT_ADD_EMOTION);
            yield break;
        }

        // Counted only after the mood stop above, so stopped ticks do not move the exp and UI
        // timing.
        m_timer++;
        UpdateStates();
        if (behaviour == AttributeType.Hanger)
        {
            // Eating ends when eat is full; the pet AI's EndEat is called and no further tick is
            // started.
            if (pet.m_eat.mValue >= pet.m_eat.mMax)
            {
                DebugTool.Log("小狗吃饱了!");
                AudioFactory.i.PlaySound("Audio/Sound/state_full", false);
                NoticeUI.INote(LocalLang.BATH.REACH_MAX_EAT);
                m_ai.EndEat();
                yield break;
            }
            else
            {
                AudioFactory.i.PlaySound("Audio/Sound/eating", false);
            }
        }
        else if (behaviour == AttributeType.Thirsty)
        {
            if (pet.m_drink.mValue >= pet.m_drink.mMax)
            {
                DebugTool.Log("小狗喝足了!");
                AudioFactory.i.PlaySound("Audio/Sound/state_full", false);
                NoticeUI.INote(LocalLang.BATH.REACH_MAX_DRINK);
                m_ai.EndDrink();
                yield break;
            }
            else
            {
                AudioFactory.i.PlaySound("Audio/Sound/drinking", false);
            }
        }
        else if (behaviour == AttributeType.Mood)
        {
            // Full-mood stopping also waits for the fifth tick; no AI end method is called here.
            if (yieldCount >= 5)
            {
                if (pet.m_emotion.mValue >= pet.m_emotion.mMax)
                {
                    DebugTool.Log("小狗已经很开心了!");
                    AudioFactory.i.PlaySound("Audio/Sound/state_full", false);
                    NoticeUI.INote(LocalLang.BATH.REACH_MAX_EMOTION);
                    yield break;
                }
            }
        }
        else if (behaviour == AttributeType.Hanger_Thirsty)
        {
            // Combined items stop only when both stats they raise are full.
            if (pet.m_eat.mValue >= pet.m_eat.mMax && pet.m_drink.mValue >= pet.m_drink.mMax)
            {
                DebugTool.Log("小狗吃饱了!");
                AudioFactory.i.PlaySound("Audio/Sound/state_full", false);
                NoticeUI.INote(LocalLang.BATH.REACH_MAX_EAT);
                m_ai.EndEat();
                yield break;
            }
        }
        else if (behaviour == AttributeType.Hanger_Cleanliness)
        {
            if (pet.m_eat.mValue >= pet.m_eat.mMax && pet.m_clean.mValue >= pet.m_clean.mMax)
            {
                DebugTool.Log("小狗吃饱了!");
                AudioFactory.i.PlaySound("Audio/Sound/state_full", false);
                NoticeUI.INote(LocalLang.BATH.REACH_MAX_EAT);
                m_ai.EndEat();
                yield break;
            }
        }

        // Each tick that gets past the checks above adds touch-task progress half a second later,
        // whatever the behaviour is.
        StartCoroutine(WaitForTaskTouch());

        // Coins drop every third mood tick once the touch threshold is reached: random values
        // below 2 give 10 coins, 2 to 4 give 3, the rest give 1.
        if (behaviour == AttributeType.Mood && m_timer % 3 == 0 && isCanSendTouchMsg == true)
        {
            int createdCoinValue = 1;
            int random = CommonUtils.GetRandomInt(0, 10);
            if (random < 2)
            {
                createdCoinValue = 10;
            }
            else if (random >= 2 && random < 5)
            {
                createdCoinValue = 3;
            }
            GameHelper.GetPropManager().CreatPickedCoin(createdCoinValue, petTf, CoinSource.TouchPet);

        }
        else if (behaviour == AttributeType.Hanger || behaviour == AttributeType.Thirsty || behaviour == AttributeType.Hanger_Thirsty || behaviour == AttributeType.Hanger_Cleanliness)
        {
            // Every third feeding tick drops exp equal to the average gain of the stats that rose.
            // Example: eat up 6, drink up 4, clean unchanged gives factors 2 and exp round(10/2) =
            // 5.
            if (m_timer % 3 == 0)
            {
                int eat2 = pet.m_eat.mValue;
                int drink2 = pet.m_drink.mValue;
                int clean2 = pet.m_clean.mValue;

                int factors = 0;
                factors = (eat2 - tempEat > 0 ? 1 : 0) + (drink2 - tempDrink > 0 ? 1 : 0) + (clean2 - tempClean > 0 ? 1 : 0);
                int expNum = Mathf.RoundToInt((float)(eat2 + drink2 + clean2 - (tempEat + tempDrink + tempClean)) / (factors * 1.0f));
                if (expNum > 0)
                {
                    GameHelper.GetPropManager().CreatPickedExp(expNum, transform, petData.m_PetId);
                }
                // Sets the new starting values for the next three-tick window.
                tempEat = pet.m_eat.mValue;
                tempDrink = pet.m_drink.mValue;
                tempClean = pet.m_clean.mValue;
                tempEmotion = pet.m_emotion.mValue;
            }
        }
        if (m_timer % 2 == 0)
        {
            PetCareUIMgr.i.SetCareItem(behaviour, m_ai);
        }
        // Starts the next tick; clearing carePet ends the loop after the current one.
        if (carePet != null)
        {
            StartCoroutine(DoCare(pet, behaviour, addedVal));
        }
    }

    /// <summary>
    /// Returns true when emotion's stage was above any of eat, drink or clean, and lowers emotion.
    /// Each comparison uses the stage read before any change, and each later SetValueByStage call
    /// overwrites the earlier one. Example: eat 1, drink 2, clean 3 and emotion 3 leave emotion at
    /// stage 2.
    /// </summary>
    private bool CheckEmotionState(PetData pet)
    {
        bool result = false;
        int eatStage = pet.m_eat.GetStage();
        int drinkStage = pet.m_drink.GetStage();
        int cleanStage = pet.m_clean.GetStage();
        int emotionStage = pet.m_emotion.GetStage();
        int maxEmotion = pet.m_emotion.mMax;

        if (emotionStage > eatStage)
        {
            result = true;
            pet.m_emotion.SetValueByStage(eatStage);
        }
        if (emotionStage > drinkStage)
        {
            result = true;
            pet.m_emotion.SetValueByStage(drinkStage);
        }
        if (emotionStage > cleanStage)
        {
            result = true;
            pet.m_emotion.SetValueByStage(cleanStage);
        }
        return result;
    }

    IEnumerator WaitForTaskTouch()
    {
        // The half-second delay is why each care tick reports touch progress a little after it
        // runs.
        yield return new WaitForSeconds(0.5f);
        TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_TOUCH_PET, 1, true, string.Empty);
    }


    public void StartEating(Transform pot)
    {
        // The pot must carry a FoodPot; its item decides the attribute type and the amount added
        // per tick.
        BagItem itdata = pot.GetComponent<FoodPot>().mData;
        PetCareMgr.i.StartAction(this, itdata);

        if (carePet != null)
        {
            // The reset makes the first exp drop come on the third tick of this meal, with gains
            // measured from the values recorded here.
            m_timer = 0;
            tempEat = petData.m_eat.mValue;
            tempDrink = petData.m_drink.mValue;
            tempClean = petData.m_clean.mValue;
            tempEmotion = petData.m_emotion.mValue;
            AttributeType type = itdata.std.attributeType;
            StartCoroutine(DoCare(petData, type, itdata.std.addAttributeValue));
        }
    }

    public void EndEat()
    {
        Debug.LogError("[BasePetScript.EndEat] start .");
        // Ends the care action, queues feed-meal task progress, then runs the post-care check in
        // EndDo.
        PetCareMgr.i.EndAction(this);

        TaskMgr.i.WaitUpdateTaskProgress(ETaskActionType.E_FEED_MEAL, 1);

        EndDo();
    }

    public void StartDrinking(Transform pot)
    {
        // Same as StartEating but reads the item from a WaterPot.
        BagItem itdata = pot.GetComponent<WaterPot>().mData;
        PetCareMgr.i.StartAction(this, itdata);

        if (carePet != null)
        {
            m_timer = 0;
            tempEat = petData.m_eat.mValue;
            tempDrink = petData.m_drink.mValue;
            tempClean = petData.m_clean.mValue;
            tempEmotion = petData.m_emotion.mValue;
            AttributeType type = itdata.std.attributeType;
            StartCoroutine(DoCare(petData, type, itdata.std.addAttributeValue));
        }
    }

    public void EndDrink()
    {
        // Queues water task progress, then runs the post-care check in EndDo.
        PetCareMgr.i.EndAction(this);
        TaskMgr.i.WaitUpdateTaskProgress(ETaskActionType.E_FEED_WATER, 1);

        EndDo();
    }

    public void StartTouch()
    {
        DebugTool.Log("StartTouch !");
        PetCareMgr.i.StartTouchAction(this);
        // A new touch session has to reach the touch threshold again before coins drop, and the
        // five-tick delay starts over.
        this.isCanSendTouchMsg = false;
        addedTouchValue = 0;

        yieldCount = 0;
        if (carePet != null)
        {
            m_timer = 0;
            // Each touch tick adds EMOTION_ADD_SPEED through carePet.
            StartCoroutine(DoCare(petData, AttributeType.Mood, PetConst.EMOTION_ADD_SPEED));
        }
    }

    public void EndTouch()
    {
        DebugTool.Log("EndTouch !");
        PetCareMgr.i.EndTouchAction(this);
        // Clearing the flag stops coin drops from any tick still pending.
        this.isCanSendTouchMsg = false;
        EndDo();
    }

    /// <summary>
    /// Prepares the bath: hides dress items, stores the missing cleanliness, and puts a dirt
    /// texture on the first pet material with alpha equal to the dirty fraction. Example: clean 40
    /// of 100 gives reducedClean 60, alpha 0.6 and step 0.01; the missing amount is returned to the
    /// caller.
    /// </summary>
    public int SetReducedClean()
    {
        PetDressMgr.i.HidePetAllDress(gameObject);
        reducedClean = petData.m_clean.mMax - petData.m_clean.mValue;
        DebugTool.Log("m_clean.mMax : ", petData.m_clean.mMax);
        DebugTool.Log("m_clean.mValue : ", petData.m_clean.mValue);
        DebugTool.Log("reducedClean : ", reducedClean);
        // Later bath ticks and RecoverClean use this material.
        cleanMat = petMaterials[0];
        cleanMat.SetTexture("_DirtyTex", UnityTools.GetResources<Texture>("Texture/dogbody/dog_dirt"));
        startDirty = 1 - petData.m_clean.mValue * 1.0f / petData.m_clean.mMax;
        cleanMat.SetFloat("_DirtyAlpha", startDirty);

        dirtySetp = startDirty / (reducedClean * 1f);
        return reducedClean;
    }

    public void SetToBomed()
    {
        // Does nothing unless the pet is marked bombed.
        if (!petData.IsBomed)
            return;

        // Saved before being set to 0 below, so RecoverBome can restore the look.
        blend = mPetMaterials[0].GetFloat("_BlendPercent");
        mask = mPetMaterials[0].GetFloat("_MaskAlpha");

        mPetMaterials[0].SetTexture("_MainTex", UnityTools.GetResources<Texture>("Texture/dogbody/dog_bomb"));
        mPetMaterials[0].SetFloat("_BlendPercent", 0);
        mPetMaterials[0].SetFloat("_MaskAlpha", 0);
        if (mPetFurMaterials != null)
        {
            mPetFurMaterials[0].SetTexture("_MainTex", UnityTools.GetResources<Texture>("Texture/dogbody/dog_bomb_fur"));
        }
        // Meshes are combined again after the texture swap.
        PetDressMgr.i.CombineMeshes(gameObject);
    }

    /// <summary>
    /// Puts back the skin texture of the skinBase item if one is set; otherwise the bomb texture
    /// stays. Blend and mask come from the last SetToBomed.
    /// </summary>
    public void RecoverBome()
    {
        string bagItemId = mPetData.skinBase;
        if (!CommonUtils.IsEmpty(bagItemId))
        {
            string path = GameTool.GetTexturePathByItemId(bagItemId);
            Texture2D tex = UnityTools.GetResources<Texture2D>(path);
            mPetMaterials[0].SetTexture("_MainTex", tex);
        }
        mPetMaterials[0].SetFloat("_BlendPercent", blend);
        mPetMaterials[0].SetFloat("_MaskAlpha", mask);
        if (mPetFurMaterials != null)
        {
            // The fur texture comes from the pet type's furName and is applied only if it loads.
            PetTypeData td = PetTypeCfgMgr.i.GetDataById(mPetData.m_PetType);
            string furName = td.furName;

            Texture tfur = UnityTools.GetResources<Texture>("Texture/dogfur/" + furName);
            if (tfur != null)
            {
                mPetFurMaterials[0].SetTexture("_MainTex", tfur);
            }
        }
    }

    public void RecoverClean()
    {
        // Shows the dress items hidden by SetReducedClean again and removes the dirt overlay.
        PetDressMgr.i.RecoverPetAllDress(gameObject);
        cleanMat.SetTexture("_DirtyTex", null);
        cleanMat.SetFloat("_DirtyAlpha", 0);
    }

    public void StartBathing(int step, BagItem currentItem)
    {
        // The new run id goes into startIdxList; EndBathing takes out the current id, so the
        // pending DoBathe tick of that run quits after its wait.
        currentStartIdx++;
        startIdxList.Add(currentStartIdx);
        PetCareMgr.i.StartBathAction(this, currentItem);

        if (carePet != null)
        {
            m_ai.StartTouch();
            m_timer = 0;
            int addedVal = 0;
            if (currentItem != null)
            {
                addedVal = currentItem.std.addAttributeValue;
            }
            else
            {
                // Bathing with no item adds 10 cleanliness per tick.
                addedVal = 10;
            }
            // Starting value for this run's exp drops, which go only by the cleanliness gained.
            tempClean = petData.m_clean.mValue;
            StartCoroutine(DoBathe(currentStartIdx, step, addedVal));
        }
    }

    public void EndBathing(int step, bool isSendMsg)
    {
        if (startIdxList.Contains(currentStartIdx))
        {
            startIdxList.Remove(currentStartIdx);
        }
        PetCareMgr.i.EndBathAction(this, isSendMsg);
        m_ai.EndTouch();
        NAIUtils.PlayAction(m_ai, "zl_wash", null);

        // The clean-to-max task advances only if cleanliness is full when the step ends.
        if (petData.m_clean.mMax <= petData.m_clean.mValue)
        {
            TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_CLEAN_TO_MAX, 1, true, string.Empty);
        }
        EndDo();
    }

    /// <summary>
    /// Each step has its own end point, checked before the wait. Example with reducedClean 60: soap
    /// ends once 30 or less is missing (clean 70 of 100), water at 18 or less (82), brush at full.
    /// </summary>
    private IEnumerator DoBathe(int idx, int step, int addedVal)
    {
        if (step == 1)
        {
            if (petData.m_clean.mMax - petData.m_clean.mValue <= 0.5f * reducedClean)
            {
                EndBathing(1, false);
                BatheUI.i.IsWashDone = true;
                BatheUI.i.UpdateWaterState(mPetData);
                NoticeUI.INote(LocalLang.BATH.BATH_STEP1_END);
                BatheUI.i.ChangeLabel();

                TaskMgr.i.WaitUpdateTaskProgress(ETaskActionType.E_BATH_WIPE_SOAP, 1);
                yield break;
            }
        }
        else if (step == 2)
        {
            if (petData.m_clean.mMax - petData.m_clean.mValue <= 0.3f * reducedClean)
            {
                EndBathing(2, false);
                BatheUI.i.IsWaterDone = true;
                BatheUI.i.UpdateBrushState(mPetData);
                NoticeUI.INote(LocalLang.BATH.BATH_STEP2_END);
                BatheUI.i.ChangeLabel();

                TaskMgr.i.WaitUpdateTaskProgress(ETaskActionType.E_BATH_WASH, 1);
                yield break;
            }
        }

        else if (step == 3)
        {
            // Both values are ints, so this holds only when nothing is missing.
            if (petData.m_clean.mMax - petData.m_clean.mValue <= float.Epsilon)
            {
                EndBathing(3, false);
                AudioFactory.i.PlaySound("Audio/Sound/state_full", false);
                NoticeUI.INote(LocalLang.BATH.BATH_STEP3_END);
                TaskMgr.i.WaitUpdateTaskProgress(ETaskActionType.E_BATH_BRUSHING, 1);
                yield break;
            }
        }
        yield return new WaitForSeconds(1);

        // The run ended during the wait, so this tick neither changes the stat nor starts another
        // tick.
        if (!startIdxList.Contains(idx))
        {
            yield break;
        }

        if (carePet != null)
        {
            carePet(petData, AttributeType.Cleanliness, addedVal);
            // The dirt fades by dirtySetp for each point added. Example: step 0.01 and 10 per tick
            // take 0.1 alpha off per second; the shown value is clamped to 0 to 1, but the stored
            // value is not.
            cleanMat.SetFloat("_DirtyAlpha", Mathf.Clamp01(startDirty -= dirtySetp * addedVal));
        }
        m_timer++;

        if (m_timer % 3 == 0)
        {
            int clean2 = petData.m_clean.mValue;
            // Exp equals the cleanliness gained over the last three ticks.
            int expNum = Mathf.RoundToInt((float)(clean2 - tempClean));
            if (expNum > 0)
            {
                GameHelper.GetPropManager().CreatPickedExp(expNum, transform, petData.m_PetId);
            }
            tempClean = petData.m_clean.mValue;
        }
        if (m_timer % 2 == 0)
        {
            PetCareUIMgr.i.SetCareItem(AttributeType.Cleanliness, m_ai);
        }
        if (carePet != null)
        {
            StartCoroutine(DoBathe(idx, step, addedVal));
        }
    }



    /**踩过泥地产生的脚印 **/
    private Transform[] footParents;//0,1前肢爪子,2,3后肢爪子

    /// <summary>
    /// Runs one footprint pass after a random 0.5 to 0.8 second delay, then starts itself again, so
    /// prints continue while this component runs.
    /// </summary>
    IEnumerator CreatFootPrint(int color)
    {
        float delay = UnityEngine.Random.Range(0.5f, 0.8f);
        Vector3 pos = this.transform.localPosition;
        yield return new WaitForSeconds(delay);

        CreatPetFootPrint(color);

        StartCoroutine(CreatFootPrint(color));
    }

    //脚上爪子位置的脚印
    private void CreatPetFootPrint(int color)
    {
        // An empty probe object is placed on each paw bone and then moved under itemTier to read
        // the paw's world position; it is destroyed after the four paws are done.
        GameObject prefab = Resources.Load("Prefab/foot") as GameObject;
        GameObject footPre = new GameObject();
        for (int i = 0; i < 4; i++)
        {
            Vector3 footPos = Vector3.zero;
            footPre.transform.parent = footParents[i];
            footPre.transform.localPosition = Vector3.zero;
            footPre.transform.parent = GlobalParameters.Instance.itemTier;
            footPos = footPre.transform.position;

            // Only paws lower than 2 in world height leave prints, so raised legs are skipped.
            if (footPos.y < 2)
            {
                // A paw is skipped if its last print is within 0.5 and the pet has moved less than
                // 20 since the last pass.
                if (foots[i] != null && (Vector3.Distance(foots[i].transform.position, footPos) <= 0.5f) && (Vector3.Distance(this.transform.localPosition, lastPrintPos) < 20))
                {
                    continue;
                }

                GameObject obj = UnityTools.Inst(prefab);
                // Parented to the pet first so that the zeroed local rotation equals the pet's;
                // moving it under itemTier keeps that world rotation.
                obj.transform.parent = this.transform;
                obj.transform.localEulerAngles = Vector3.zero; //不旋转，默认同狗的角度
                obj.transform.localScale = Vector3.one;
                obj.transform.parent = GlobalParameters.Instance.itemTier;

                // Prints are pinned at height 0.2, whatever the paw's height.
                footPos.y = 0.2f;
                obj.transform.position = footPos;

                Vector3 Vrotation = obj.transform.localEulerAngles;
                // Each print gets a random turn of up to 30 degrees either way, so prints do not
                // all face the same way.
                Vrotation.y += UnityEngine.Random.Range(-30f, 30f);
                obj.transform.localEulerAngles = Vrotation;

                PetFootPrint footScript = obj.GetComponent<PetFootPrint>();
                if (footScript != null)
                {
                    // The print gets a random lifetime of 1 to 2 along with the color.
                    float time = UnityEngine.Random.Range(1.0f, 2.0f);
                    footScript.SetTimeInfo(time, color);
                }
                foots[i] = obj;
            }
        }
        // Updated on every pass, even when all four paws were skipped.
        lastPrintPos = this.transform.localPosition;
        UnityTools.Destroy(footPre);
    }
}
